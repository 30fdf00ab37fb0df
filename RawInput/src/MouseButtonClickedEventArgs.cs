/*
 * Immutable event data that pairs a MouseButton value with the handle of the mouse that produced
 * it, so several mice can be told apart.
 */
using System;

namespace RawInput
{
    public class MouseButtonClickedEventArgs : EventArgs
    {
        readonly IntPtr device;
        readonly MouseButton button;

        public MouseButtonClickedEventArgs(IntPtr device, MouseButton button)
        {
            this.device = device;
            this.button = button;
        }

        public IntPtr Device
        {
            get { return device; }
        }

        public MouseButton Button
        {
            get { return button; }
        }
    }
}
