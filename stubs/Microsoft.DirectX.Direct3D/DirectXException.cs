// Stand-in for Managed DirectX (Microsoft.DirectX.dll / Microsoft.DirectX.Direct3D.dll): the exceptions
// that Direct3D calls throw, carrying the HRESULT of the failed call.
using System;

namespace Microsoft.DirectX
{
    public class DirectXException : ApplicationException
    {
        public DirectXException(string message, int errorCode) : base(message)
        {
            this.ErrorCode = errorCode;
        }

        public int ErrorCode { get; }
    }
}

namespace Microsoft.DirectX.Direct3D
{
    public class GraphicsException : DirectXException
    {
        public GraphicsException(string message, int errorCode) : base(message, errorCode)
        {
        }
    }

    public class NotAvailableException : GraphicsException
    {
        public NotAvailableException(string message) : base(message, (int)ResultCode.NotAvailable)
        {
        }
    }

    public class InvalidCallException : GraphicsException
    {
        public InvalidCallException(string message) : base(message, (int)ResultCode.InvalidCall)
        {
        }
    }

    /// <summary>
    /// Direct3D 9 HRESULT codes.
    /// </summary>
    public enum ResultCode
    {
        Success = 0,
        DeviceLost = unchecked((int)0x88760868),
        DeviceNotReset = unchecked((int)0x88760869),
        NotAvailable = unchecked((int)0x8876086A),
        InvalidCall = unchecked((int)0x8876086C),
    }
}
