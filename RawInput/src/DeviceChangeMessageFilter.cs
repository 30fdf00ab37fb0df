using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using RawInput.DevicesWinApi;

#pragma warning disable 1591

namespace RawInput {
    /// <summary>
    /// Watches WM_DEVICECHANGE and raises DeviceChangeMessage when a HID, keyboard or mouse
    /// interface arrives or its removal completes.
    /// </summary>
    class DeviceChangeMessageFilter : IMessageFilter, IDisposable {
        // The message identifier that relates to a device change
        const int WmDeviceChange = 0x0219;

        bool disposed;

        public event EventHandler<LogExceptionEventArgs> LogUpdatedWithException;
        public event EventHandler<DeviceChangeMessageEventArgs> DeviceChangeMessage;

        /// <summary>
        ///     Filters device notifications from the specified message in a thread-safe manner.
        /// </summary>
        /// <param name="m">A Windows Message to process.</param>
        /// <returns>true to filter the message and stop it from being dispatched; false to allow the message to continue to the next filter or control.</returns>
        public bool PreFilterMessage(ref Message m) {
            if ( m.Msg == WmDeviceChange ) {
                // The wParam value identifies what has happened.
                // If a device has been connected or disconnected, examine the event
                if ( (int)m.WParam == NativeMethods.DbtDeviceArrival ) {
                    DeviceConnectedOrDisconnected(m.LParam, true);
                }

                if ( (int)m.WParam == NativeMethods.DbtDeviceRemovecomplete ) {
                    DeviceConnectedOrDisconnected(m.LParam, false);
                }

                m.Result = IntPtr.Zero;
            }

            // Always false, so device-change messages still reach later filters and the window
            // after being examined here.
            return false;
        }


        // Dispose() calls Dispose(true)
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) {
            if ( disposed ) {
                return;
            }

            disposed = true;
        }

        void DeviceConnectedOrDisconnected(IntPtr structurePtr, bool connected) {
            // A bad pointer, a marshaling failure or an exception thrown by a DeviceChangeMessage
            // handler is caught here and reported through LogUpdatedWithException instead of
            // escaping the message loop.
            try {
                // The header is read first because dbcc_devicetype decides which larger structure
                // LParam points to.
                var devBroadcastHeader = (NativeMethods.DEV_BROADCAST_HDR)Marshal.PtrToStructure(structurePtr, typeof (NativeMethods.DEV_BROADCAST_HDR));

                // Only send messages for device interfaces (many more message types are possible)
                if ( devBroadcastHeader.dbcc_devicetype == NativeMethods.DbtDevTypeDeviceinterface ) {
                    var deviceInterface = (NativeMethods.DEV_BROADCAST_DEVICEINTERFACE)Marshal.PtrToStructure(structurePtr, typeof (NativeMethods.DEV_BROADCAST_DEVICEINTERFACE));

                    // Interfaces of any other class raise no event.
                    if ( deviceInterface.dbcc_classguid == NativeMethods.GUID_DEVINTERFACE_HID || deviceInterface.dbcc_classguid == NativeMethods.GUID_DEVINTERFACE_KEYBOARD || deviceInterface.dbcc_classguid == NativeMethods.GUID_DEVINTERFACE_MOUSE ) {
                        DeviceChangeMessage?.Invoke(this, new DeviceChangeMessageEventArgs(connected));
                    }
                }
            }
            catch ( Exception ex ) {
                LogUpdatedWithException?.Invoke(this, new LogExceptionEventArgs(ex));
            }
        }
    }
}
