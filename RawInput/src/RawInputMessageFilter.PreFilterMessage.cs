using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using RawInput.RawInputWinApi;

namespace RawInput {
    partial class RawInputMessageFilter {
        /// <summary>
        /// Reads the raw input behind a WM_INPUT message and raises KeyboardMessage, MouseMessage
        /// or HidMessage. The message always goes on, so the window's default handling still
        /// releases the raw input.
        /// </summary>
        /// <param name="m">A Windows Message to process.</param>
        /// <returns>Always false.</returns>
        public bool PreFilterMessage(ref Message m) {
            if ( m.Msg != WmInput || disposed ) {
                return false;
            }

            uint size = 0;
            NativeMethods.GetRawInputData(m.LParam, RawInputApi.RID_INPUT, IntPtr.Zero, ref size, RawInputHeaderStructSize);

            // A HID report can be shorter than the RAWINPUT union, so the buffer holds at least a
            // whole RAWINPUT for PtrToStructure.
            IntPtr buffer = Marshal.AllocHGlobal((int)Math.Max(size, RawInputStructSize));
            try {
                if ( NativeMethods.GetRawInputData(m.LParam, RawInputApi.RID_INPUT, buffer, ref size, RawInputHeaderStructSize) != size ) {
                    LogUpdated?.Invoke(this, new LogMessageEventArgs("GetRawInputData failed, error " + Marshal.GetLastWin32Error()));
                    return false;
                }

                var rawInput = (RawInputApi.RawInput)Marshal.PtrToStructure(buffer, typeof (RawInputApi.RawInput));

                switch ( rawInput.header.dwType ) {
                    case RawInputApi.RIM_TYPEKEYBOARD:
                        KeyboardMessage?.Invoke(this, new RawKeyboardMessageEventArgs(rawInput.header.hDevice, rawInput.data.keyboard));
                        break;

                    case RawInputApi.RIM_TYPEMOUSE:
                        MouseMessage?.Invoke(this, new RawMouseMessageEventArgs(rawInput.header.hDevice, rawInput.data.mouse));
                        break;

                    case RawInputApi.RIM_TYPEHID:
                        // The reports follow the RAWHID header; they live in this buffer, which is
                        // freed once the handlers return.
                        IntPtr rawDataPtr = buffer + (int)RawInputHeaderStructSize + Marshal.SizeOf(typeof (RawInputApi.RawHID));
                        HidMessage?.Invoke(this, new RawHidMessageEventArgs(rawInput.header.hDevice, rawInput.data.hid, rawDataPtr, rawInput.data.hid.dwSizeHid * rawInput.data.hid.dwCount));
                        break;
                }
            }
            finally {
                Marshal.FreeHGlobal(buffer);
            }

            return false;
        }
    }
}
