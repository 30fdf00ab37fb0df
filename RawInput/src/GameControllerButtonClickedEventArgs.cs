/*
 * Public, immutable event data that names a controller button and the ButtonState it moved to,
 * along with the source device handle.
 */
using System;

namespace RawInput
{
    public class GameControllerButtonClickedEventArgs : EventArgs
    {
        /// <summary>
        /// Handle of the source device, which lets handlers tell several connected controllers
        /// apart.
        /// </summary>
        readonly IntPtr device;
        readonly string buttonName;
        readonly ButtonState buttonState;

        public GameControllerButtonClickedEventArgs(IntPtr device, string buttonName, ButtonState buttonState)
        {
            this.device = device;
            this.buttonName = buttonName;
            this.buttonState = buttonState;
        }

        public IntPtr Device
        {
            get { return device; }
        }

        public string ButtonName
        {
            get { return buttonName; }
        }

        public ButtonState ButtonState
        {
            get { return buttonState; }
        }
    }
}
