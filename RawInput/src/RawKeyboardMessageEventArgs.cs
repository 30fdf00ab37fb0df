/*
 * Internal event data that pairs a device handle with the RawKeyboard structure from one raw
 * keyboard message; handlers get the structure unchanged.
 */
using System;

namespace RawInput
{
    class RawKeyboardMessageEventArgs : EventArgs
    {
        readonly IntPtr device;
        readonly RawInputApi.RawKeyboard keyboardInput;

        public RawKeyboardMessageEventArgs(IntPtr device, RawInputApi.RawKeyboard keyboardInput)
        {
            this.device = device;
            this.keyboardInput = keyboardInput;
        }

        public IntPtr Device
        {
            get { return device; }
        }

        public RawInputApi.RawKeyboard KeyboardInput
        {
            get { return keyboardInput; }
        }
    }
}
