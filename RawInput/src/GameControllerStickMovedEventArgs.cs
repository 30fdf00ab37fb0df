/*
 * Immutable event data giving a named stick's new X and Y positions, with the handle of the source
 * device.
 */
using System;

namespace RawInput
{
    public class GameControllerStickMovedEventArgs : EventArgs
    {
        readonly IntPtr device;
        readonly string stickName;
        /// <summary>
        /// When these come from ControllerStick.PositionX and PositionY, each stays within -1..1
        /// and their combined length never exceeds 1.
        /// </summary>
        readonly double stickPositionX;
        readonly double stickPositionY;

        public GameControllerStickMovedEventArgs(IntPtr device, string stickName, double stickPositionX, double stickPositionY)
        {
            this.device = device;
            this.stickName = stickName;
            this.stickPositionX = stickPositionX;
            this.stickPositionY = stickPositionY;
        }

        public IntPtr Device
        {
            get { return device; }
        }

        public string StickName
        {
            get { return stickName; }
        }

        public double StickPositionX
        {
            get { return stickPositionX; }
        }

        public double StickPositionY
        {
            get { return stickPositionY; }
        }
    }
}
