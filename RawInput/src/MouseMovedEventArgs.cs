/*
 * Immutable event data holding a mouse device handle and two integers, exposed as DX and DY, for
 * one movement report.
 */
using System;

namespace RawInput
{
    public class MouseMovedEventArgs : EventArgs
    {
        readonly IntPtr device;
        /// <summary>
        /// No scaling happens here; handlers get the integers exactly as the constructor received
        /// them.
        /// </summary>
        readonly int dx;
        readonly int dy;

        public MouseMovedEventArgs(IntPtr device, int dx, int dy)
        {
            this.device = device;
            this.dx = dx;
            this.dy = dy;
        }

        public IntPtr Device
        {
            get { return device; }
        }

        public int DX
        {
            get { return dx; }
        }

        public int DY
        {
            get { return dy; }
        }
    }
}
