// Stand-in for SharpDX.Direct3D9 (SharpDX.Direct3D9.dll): the Direct3D 9 result codes, as
// descriptors of the real SharpDX core.
using SharpDX;

namespace SharpDX.Direct3D9
{
    public sealed class ResultCode
    {
        public static readonly ResultDescriptor DeviceLost = new ResultDescriptor(unchecked((int)0x88760868), "SharpDX.Direct3D9", "D3DERR_DEVICELOST", "DeviceLost", "The device has been lost but cannot be reset at this time.");

        public static readonly ResultDescriptor DeviceNotReset = new ResultDescriptor(unchecked((int)0x88760869), "SharpDX.Direct3D9", "D3DERR_DEVICENOTRESET", "DeviceNotReset", "The device has been lost but can be reset at this time.");

        public static readonly ResultDescriptor NotAvailable = new ResultDescriptor(unchecked((int)0x8876086A), "SharpDX.Direct3D9", "D3DERR_NOTAVAILABLE", "NotAvailable", "This device does not support the queried technique.");

        public static readonly ResultDescriptor InvalidCall = new ResultDescriptor(unchecked((int)0x8876086C), "SharpDX.Direct3D9", "D3DERR_INVALIDCALL", "InvalidCall", "The method call is invalid.");
    }
}
