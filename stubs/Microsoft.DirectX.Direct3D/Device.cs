// Stand-in for Managed DirectX (Microsoft.DirectX.Direct3D.dll): the Direct3D device and its creation
// parameters. A device exists only on an adapter from Manager.Adapters, which is empty on this host,
// so creating one fails as Direct3D fails where it has no adapter.
using System;

namespace Microsoft.DirectX.Direct3D
{
    public enum DeviceType
    {
        Hardware = 1,
        Reference = 2,
        Software = 3,
    }

    [Flags]
    public enum CreateFlags
    {
        FpuPreserve = 0x02,
        MultiThreaded = 0x04,
        PureDevice = 0x10,
        SoftwareVertexProcessing = 0x20,
        HardwareVertexProcessing = 0x40,
        MixedVertexProcessing = 0x80,
    }

    public enum SwapEffect
    {
        Discard = 1,
        Flip = 2,
        Copy = 3,
    }

    public class PresentParameters
    {
        public bool Windowed { get; set; }

        public SwapEffect SwapEffect { get; set; }

        public int BackBufferWidth { get; set; }

        public int BackBufferHeight { get; set; }

        public IntPtr DeviceWindowHandle { get; set; }
    }

    public class Device : IDisposable
    {
        bool disposed;

        public Device(int adapter, DeviceType deviceType, IntPtr renderWindowHandle, CreateFlags behaviorFlags, params PresentParameters[] presentationParameters)
        {
            if (presentationParameters == null || presentationParameters.Length == 0 || renderWindowHandle == IntPtr.Zero)
            {
                throw new InvalidCallException("Device needs a window and its presentation parameters.");
            }

            if (adapter < 0 || adapter >= Manager.Adapters.Count)
            {
                throw new NotAvailableException("Direct3D adapter " + adapter + " is not available on this host.");
            }

            this.PresentationParameters = presentationParameters[0];
        }

        public PresentParameters PresentationParameters { get; }

        /// <summary>
        /// Tells whether the device can render now.
        /// </summary>
        /// <param name="result">Success, or the code telling why not.</param>
        public bool CheckCooperativeLevel(out int result)
        {
            if (this.disposed)
            {
                throw new ObjectDisposedException(nameof(Device));
            }

            result = (int)ResultCode.Success;
            return true;
        }

        public void Dispose()
        {
            this.disposed = true;
        }
    }
}
