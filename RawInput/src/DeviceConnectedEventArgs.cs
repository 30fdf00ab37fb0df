/*
 * Public event data with one read-only flag that tells handlers whether a device was connected.
 */
using System;

namespace RawInput
{
    public class DeviceConnectedEventArgs : EventArgs
    {
        readonly bool connected;

        public DeviceConnectedEventArgs(bool connected)
        {
            this.connected = connected;
        }

        public bool Connected
        {
            get { return connected; }
        }
    }
}
