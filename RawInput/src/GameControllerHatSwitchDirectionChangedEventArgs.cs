/*
 * Immutable event data describing a hat switch after a change: its name, whether it is pressed,
 * its direction, and the handle of the device that sent it.
 */
using System;

namespace RawInput
{
    public class GameControllerHatSwitchDirectionChangedEventArgs : EventArgs
    {
        readonly IntPtr device;
        readonly string hatSwitchName;
        readonly HatSwitchState hatSwitchState;
        /// <summary>
        /// ControllerPointOfView sets its direction to Up whenever it reports a release. So Up
        /// alone does not mean the switch is held up; check the state as well.
        /// </summary>
        readonly HatSwitchDirection hatSwitchDirection;

        public GameControllerHatSwitchDirectionChangedEventArgs(IntPtr device, string hatSwitchName, HatSwitchState hatSwitchState, HatSwitchDirection hatSwitchDirection)
        {
            this.device = device;
            this.hatSwitchName = hatSwitchName;
            this.hatSwitchState = hatSwitchState;
            this.hatSwitchDirection = hatSwitchDirection;
        }

        public IntPtr Device
        {
            get { return device; }
        }

        public string HatSwitchName
        {
            get { return hatSwitchName; }
        }

        public HatSwitchState HatSwitchState
        {
            get { return hatSwitchState; }
        }

        public HatSwitchDirection HatSwitchDirection
        {
            get { return hatSwitchDirection; }
        }
    }
}
