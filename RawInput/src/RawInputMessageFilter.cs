using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using RawInput.DevicesWinApi;
using RawInput.RawInputWinApi;

namespace RawInput {
    /// <summary>
    /// Message Filter for WM_INPUT raw input windows messages that also processes the bytes received via raw input
    /// and creates message objects.
    /// </summary>
    partial class RawInputMessageFilter : IMessageFilter, IDisposable {
        /// <summary>
        /// Unmanaged sizes from Marshal.SizeOf, computed once for the type rather than per message.
        /// </summary>
        static readonly uint RawInputStructSize = (uint)Marshal.SizeOf(typeof(RawInputApi.RawInput));
        static readonly uint RawInputHeaderStructSize = (uint)Marshal.SizeOf(typeof(RawInputApi.RawInputHeader));

        /// <summary>
        /// WM_INPUT, the message that carries raw keyboard, mouse or HID input.
        /// </summary>
        const int WmInput = 0x00FF;

        bool disposed;

        public event EventHandler<LogMessageEventArgs> LogUpdated;
        public event EventHandler<RawKeyboardMessageEventArgs> KeyboardMessage;
        public event EventHandler<RawMouseMessageEventArgs> MouseMessage;
        public event EventHandler<RawHidMessageEventArgs> HidMessage;

        // Dispose() calls Dispose(true)
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) {
            if ( disposed ) {
                return;
            }

            // Only sets the flag; a second call returns at the check above.
            disposed = true;
        }
    }
}
