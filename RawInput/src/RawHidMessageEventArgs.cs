/*
 * Internal event data for one raw HID message: the device handle, the RawHID structure, and the
 * address and size of its report bytes.
 */
using System;

namespace RawInput
{
    class RawHidMessageEventArgs: EventArgs
    {
        readonly IntPtr device;
        readonly RawInputApi.RawHID hidInput;
        /// <summary>
        /// Only the pointer is stored, not a copy of the bytes. The data must therefore be read
        /// while the memory it points to is still valid.
        /// </summary>
        readonly IntPtr rawDataPtr;
        readonly uint rawDataSize;
        
        public RawHidMessageEventArgs(IntPtr device, RawInputApi.RawHID hidInput, IntPtr rawDataPtr, uint rawDataSize)
        {
            this.device = device;
            this.hidInput = hidInput;
            this.rawDataPtr = rawDataPtr;
            this.rawDataSize = rawDataSize;
        }

        public IntPtr Device
        {
            get { return device; }
        }

        public RawInputApi.RawHID HidInput
        {
            get { return hidInput; }
        }

        public IntPtr RawDataPtr
        {
            get { return rawDataPtr; }
        }

        public uint RawDataSize
        {
            get { return rawDataSize; }
        }
    }
}
