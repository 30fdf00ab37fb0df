using System;
using System.Runtime.InteropServices;

namespace RawInput
{
    /// <summary>
    /// Holds what was read from one HID device and owns the unmanaged preparsed-data buffer, which
    /// Dispose or the finalizer frees.
    /// </summary>
    internal class HidDeviceProperties : IDisposable
    {
        #region Constructors

        /// <summary>
        /// Initializes  a new instance of the <see cref="HidDeviceProperties"/> class.
        /// </summary>
        public HidDeviceProperties()
        {
            // Until set, Axes is null and NumberOfAxes and the button counts are zero, so a
            // GameController reading these gets no buttons or hat switches.
            DeviceHandle = IntPtr.Zero;

            PreparsedDataSize = 0;
            PreparsedDataPtr = IntPtr.Zero;

            ButtonsUsagePage = 0;
            ButtonsUsageList = null;

            NumberOfButtons = 0;
            ButtonsMinIndex = 0;

            disposed = false;
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="HidDeviceProperties"/> class.
        /// </summary>
        ~HidDeviceProperties()
        {
            // Frees the buffer when Dispose was never called.
            Dispose(false);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the device handle.
        /// </summary>
        /// <value>The device handle.</value>
        public IntPtr DeviceHandle { get; set; }

        /// <summary>
        /// Gets or sets the size, in bytes, of the memory block buffer pointed to by PreparsedDataPtr after the call to GetPreparsedData.
        /// </summary>
        /// <value>The size of the pre parsed data.</value>
        public int PreparsedDataSize { get; set; }

        /// <summary>
        /// Gets or sets a pointer to a caller allocated buffer that the function uses to return a _HIDP_PREPARSED_DATA structure that contains a top-level collection's preparsed data. PreparsedData is an opaque pointer for the HID report descriptor in the HID minidriver.
        /// </summary>
        /// <value>The pre parsed data.</value>
        public IntPtr PreparsedDataPtr { get; set; }

        /// <summary>
        /// Gets or sets the byte length of the buffer that contains the input report.
        /// </summary>
        /// <value>The length of the input report byte.</value>
        public uint InputReportByteLength { get; set; }

        /// <summary>
        /// Gets or sets the button's usage page.
        /// </summary>
        /// <value>The buttons usage page.</value>
        public ushort ButtonsUsagePage { get; set; }

        /// <summary>
        /// Gets or sets an array of button usages.
        /// </summary>
        /// <value>The buttons usage list.</value>
        public ushort[] ButtonsUsageList { get; set; }

        /// <summary>
        /// Gets or sets the number of buttons.
        /// </summary>
        /// <value>The number of buttons.</value>
        public uint NumberOfButtons { get; set; }

        /// <summary>
        /// Gets or sets the buttons min index.
        /// </summary>
        /// <value>The buttons min index.</value>
        public uint ButtonsMinIndex { get; set; }

        /// <summary>
        /// Gets or sets the number of axes.
        /// </summary>
        /// <value>The number of axes.</value>
        public int NumberOfAxes { get; set; }

        /// <summary>
        /// Gets or sets the axes.
        /// </summary>
        /// <value>The axes.</value>
        public HidDeviceAxisProperties[] Axes { get; set; }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Performs application-defined tasks associated with freeing,
        /// releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // The buffer is already freed, so the finalizer need not run.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// A value indicating whether the object is being disposed.
        /// If <b>true</b>, the object is being disposed, otherwise it is being finalized.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeat calls do nothing.
            if (disposed)
            {
                return;
            }

            // Freed on both the dispose and finalizer paths, since the buffer is unmanaged memory.
            // It must come from Marshal.AllocHGlobal to be released this way.
            if (PreparsedDataPtr != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(PreparsedDataPtr);
                // Clearing the pointer keeps any later path from freeing the same block twice.
                PreparsedDataPtr = IntPtr.Zero;
            }

            disposed = true;
        }

        #endregion

        /// <summary>
        /// A value indicating whether the object has been disposed.
        /// </summary>
        private bool disposed;
    }
}
