using System;
using DirectXInterface;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace DirectX_MDX
{
    /// <summary>
    /// IDirectXInterface over Managed DirectX: a windowed Direct3D device for the tracker's window,
    /// whose cooperative level tells whether another application holds the display exclusively.
    /// </summary>
    public class DirectXClass : IDirectXInterface
    {
        public event EventHandler<LogMessageEventArgs> LogUpdated;
        public event EventHandler<LogExceptionEventArgs> LogUpdatedWithException;

        private Device device;

        private bool disposed = false;

        public bool Initialize(IntPtr windowHandle, int backBufferWidth, int backBufferHeight)
        {
            try
            {
                PresentParameters presentParameters = new PresentParameters();
                presentParameters.Windowed = true;
                presentParameters.SwapEffect = SwapEffect.Discard;
                presentParameters.BackBufferWidth = backBufferWidth;
                presentParameters.BackBufferHeight = backBufferHeight;
                presentParameters.DeviceWindowHandle = windowHandle;

                this.device = new Device(Manager.Adapters.Default.Adapter, DeviceType.Hardware, windowHandle, CreateFlags.SoftwareVertexProcessing, presentParameters);
                LogEvent("Direct3D device created on " + GetPrimaryVideoAdapterName());
                return true;
            }
            catch (DirectXException ex)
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
            int result;
            if (this.device.CheckCooperativeLevel(out result))
            {
                return true;
            }

            // A lost device means another application holds the display exclusively. A device
            // that is only waiting for a reset can be used again.
            return result != (int)ResultCode.DeviceLost;
        }

        public string GetPrimaryVideoAdapterName()
        {
            return Manager.Adapters.Default.Information.Description;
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

            if (disposing && this.device != null)
            {
                this.device.Dispose();
                this.device = null;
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
