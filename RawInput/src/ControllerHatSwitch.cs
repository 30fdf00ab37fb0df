/*
 * Gives a hat switch a name on top of a ControllerPointOfView that holds all its state. Every
 * position, state and direction property reads straight through to that object, so values change
 * as soon as its SetValue runs.
 */
namespace RawInput
{
    internal class ControllerHatSwitch
    {
        readonly string name;
        readonly ControllerPointOfView hatSwitchPointOfView;

        public ControllerHatSwitch(string name, ControllerPointOfView hatSwitchPointOfView)
        {
            this.name = name;
            this.hatSwitchPointOfView = hatSwitchPointOfView;
        }

        public string Name
        {
            get { return name; }
        }

        public ControllerPointOfView HatSwitchPointOfView
        {
            get { return hatSwitchPointOfView; }
        }

        public int? Position
        {
            get { return hatSwitchPointOfView.Position; }
        }

        public HatSwitchState State
        {
            get { return hatSwitchPointOfView.State; }
        }

        public HatSwitchDirection Direction
        {
            get { return hatSwitchPointOfView.Direction; }
        }

        /// <summary>
        /// The Prev values are those from before the latest SetValue, so a caller can compare them
        /// with State and Direction to spot a change.
        /// </summary>
        public HatSwitchState StatePrev
        {
            get { return hatSwitchPointOfView.StatePrev; }
        }

        public HatSwitchDirection DirectionPrev
        {
            get { return hatSwitchPointOfView.DirectionPrev; }
        }
    }
}
