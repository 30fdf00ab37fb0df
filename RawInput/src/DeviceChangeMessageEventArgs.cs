/*
 * Event data holding one flag, fixed at construction, that says whether a device-change message
 * reported a connection.
 */
using System;

namespace RawInput
{
    class DeviceChangeMessageEventArgs : EventArgs
    {
        readonly bool connected;

        public DeviceChangeMessageEventArgs(bool connected)
        {
            this.connected = connected;
        }

        public bool Connected
        {
            get { return connected; }
        }
    }
}
