// Stand-in for SharpDX.Direct3D9 (SharpDX.Direct3D9.dll): the Direct3D 9 device and its creation
// parameters. A device exists only on an adapter of its Direct3D object, which enumerates none on
// this host, so creating one fails as Direct3D fails where it has no adapter.
using System;
using SharpDX;

namespace SharpDX.Direct3D9
{
    public enum DeviceType
    {
        Hardware = 1,
        Reference = 2,
        Software = 3,
        NullReference = 4,
    }

    [Flags]
    public enum CreateFlags
    {
        None = 0,
        FpuPreserve = 0x02,
        Multithreaded = 0x04,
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

    public struct PresentParameters
    {
        public PresentParameters(int backBufferWidth, int backBufferHeight) : this()
        {
            this.BackBufferWidth = backBufferWidth;
            this.BackBufferHeight = backBufferHeight;
            this.Windowed = true;
            this.SwapEffect = SwapEffect.Discard;
        }

        public int BackBufferWidth;

        public int BackBufferHeight;

        public bool Windowed;

        public SwapEffect SwapEffect;

        public IntPtr DeviceWindowHandle;
    }

    public class Device : DisposeBase
    {
        public Device(Direct3D direct3D, int adapter, DeviceType deviceType, IntPtr controlHandle, CreateFlags createFlags, params PresentParameters[] presentationParametersRef)
        {
            if (direct3D == null || presentationParametersRef == null || presentationParametersRef.Length == 0 || controlHandle == IntPtr.Zero)
            {
                throw new SharpDXException(ResultCode.InvalidCall);
            }

            if (adapter < 0 || adapter >= direct3D.AdapterCount)
            {
                throw new SharpDXException(ResultCode.NotAvailable);
            }
        }

        /// <summary>
        /// Tells whether the device can render now: success, or the code telling why not.
        /// </summary>
        public Result TestCooperativeLevel()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(nameof(Device));
            }

            return Result.Ok;
        }

        protected override void Dispose(bool disposing)
        {
        }
    }
}
