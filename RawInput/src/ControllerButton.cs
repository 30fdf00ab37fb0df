/*
 * Holds a named button's state, which starts at ButtonUp; the public State setter is the only way
 * it changes.
 */
namespace RawInput
{
    internal class ControllerButton
    {
        readonly string name;
        ButtonState state;

        public ControllerButton(string name)
        {
            this.name = name;
            this.state = ButtonState.ButtonUp;
        }

        public string Name
        {
            get { return name; }
        }

        public ButtonState State
        {
            get { return state; }
            set { state = value; }
        }
    }
}
