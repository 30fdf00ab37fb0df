using System;

namespace DirectXInterface
{
    /// <summary>
    /// Common interface of the DirectX wrappers (Managed DirectX, SharpDX) that the tracker uses
    /// to detect an application holding the display in exclusive fullscreen mode.
    /// </summary>
    public interface IDirectXInterface : IDisposable
    {
        /// <summary>
        /// Occurs when the wrapper has a message to log.
        /// </summary>
        event EventHandler<LogMessageEventArgs> LogUpdated;

        /// <summary>
        /// Occurs when the wrapper caught an exception to log.
        /// </summary>
        event EventHandler<LogExceptionEventArgs> LogUpdatedWithException;

        /// <summary>
        /// Creates the Direct3D device for the window.
        /// </summary>
        /// <param name="windowHandle">Handle of the window the device renders to.</param>
        /// <param name="backBufferWidth">Width of the back buffer.</param>
        /// <param name="backBufferHeight">Height of the back buffer.</param>
        /// <returns>True if the device was created.</returns>
        bool Initialize(IntPtr windowHandle, int backBufferWidth, int backBufferHeight);

        /// <summary>
        /// Tells whether Initialize created the device.
        /// </summary>
        bool IsInitialized();

        /// <summary>
        /// Tests the device's cooperative level.
        /// </summary>
        /// <returns>False if the device is lost, as it is while another application holds the display exclusively.</returns>
        bool TestCooperativeLevel();

        /// <summary>
        /// Retrieves the description of the primary video adapter.
        /// </summary>
        string GetPrimaryVideoAdapterName();
    }
}
