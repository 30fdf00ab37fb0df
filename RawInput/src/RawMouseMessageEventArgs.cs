/*
 * Internal event data that pairs a device handle with the RawMouse structure from one raw mouse
 * message, stored as passed to the constructor.
 */
using System;

namespace RawInput
{
    class RawMouseMessageEventArgs : EventArgs
    {
        readonly IntPtr device;
        readonly RawInputApi.RawMouse mouseInput;

        public RawMouseMessageEventArgs(IntPtr device, RawInputApi.RawMouse mouseInput)
        {
            this.device = device;
            this.mouseInput = mouseInput;
        }

        public IntPtr Device
        {
            get { return device; }
        }

        public RawInputApi.RawMouse MouseInput
        {
            get { return mouseInput; }
        }
    }
}
