using System;
using DirectXInterface;
using SharpDX;
using SharpDX.Direct3D9;

namespace DirectX_SharpDX
{
    /// <summary>
    /// IDirectXInterface over SharpDX: a windowed Direct3D 9 device for the tracker's window,
    /// whose cooperative level tells whether another application holds the display exclusively.
    /// </summary>
    public class DirectXClass : IDirectXInterface
    {
        public event EventHandler<LogMessageEventArgs> LogUpdated;
        public event EventHandler<LogExceptionEventArgs> LogUpdatedWithException;

        private Direct3D direct3D;

        private Device device;

        private bool disposed = false;

        public bool Initialize(IntPtr windowHandle, int backBufferWidth, int backBufferHeight)
        {
            try
            {
                this.direct3D = new Direct3D();

                PresentParameters presentParameters = new PresentParameters(backBufferWidth, backBufferHeight);
                presentParameters.Windowed = true;
                presentParameters.SwapEffect = SwapEffect.Discard;
                presentParameters.DeviceWindowHandle = windowHandle;

                this.device = new Device(this.direct3D, 0, DeviceType.Hardware, windowHandle, CreateFlags.SoftwareVertexProcessing, presentParameters);
                LogEvent("Direct3D device created on " + GetPrimaryVideoAdapterName());
                return true;
            }
            catch (SharpDXException ex)
            {
                LogException(ex);
                return false;
            }
        }

        public bool IsInitialized()
        {
            return this.device != null;
        }

        public bool TestCooperativeLevel()
        {
            Result result = this.device.TestCooperativeLevel();
            if (result.Success)
            {
                return true;
            }

            // A lost device means another application holds the display exclusively. A device
            // that is only waiting for a reset can be used again.
            return result != ResultCode.DeviceLost.Result;
        }

        public string GetPrimaryVideoAdapterName()
        {
            return this.direct3D.GetAdapterIdentifier(0).Description;
        }

        // Implement IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                if (this.device != null)
                {
                    this.device.Dispose();
                    this.device = null;
                }

                if (this.direct3D != null)
                {
                    this.direct3D.Dispose();
                    this.direct3D = null;
                }
            }

            this.disposed = true;
        }

        //---------

        private void LogEvent(String messageText)
        {
            LogUpdated?.Invoke(this, new LogMessageEventArgs(messageText));
        }

        private void LogException(Exception exceptionObject)
        {
            LogUpdatedWithException?.Invoke(this, new LogExceptionEventArgs(exceptionObject));
        }
    }
}
