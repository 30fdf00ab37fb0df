/*
 * Immutable event data with the mouse's handle and an integer count named revolutions for one
 * wheel report, stored exactly as passed.
 */
using System;

namespace RawInput
{
    public class MouseWheelRotatedEventArgs : EventArgs
    {
        readonly IntPtr device;
        readonly int revolutions;

        public MouseWheelRotatedEventArgs(IntPtr device, int revolutions)
        {
            this.device = device;
            this.revolutions = revolutions;
        }

        public IntPtr Device
        {
            get { return device; }
        }

        public int Revolutions
        {
            get { return revolutions; }
        }
    }
}
