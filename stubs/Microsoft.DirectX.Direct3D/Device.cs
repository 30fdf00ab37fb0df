// Stand-in for Managed DirectX (Microsoft.DirectX.Direct3D.dll): the Direct3D device and its creation
// parameters. A device exists only on an adapter from Manager.Adapters; it is lost while the window in
// front of the desktop file (GTT_DESKTOP_FILE) holds the display exclusively (`exclusive = 1`).
using System;
using System.Collections.Generic;
using System.IO;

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

            result = (int)(ExclusiveWindowInFront() ? ResultCode.DeviceLost : ResultCode.Success);
            return result == (int)ResultCode.Success;
        }

        /// <summary>
        /// Reads the desktop file anew: "key = value" lines, '#' starts a comment. A window does not
        /// outlive its process.
        /// </summary>
        static bool ExclusiveWindowInFront()
        {
            string fileName = Environment.GetEnvironmentVariable("GTT_DESKTOP_FILE");
            if (fileName == null || !File.Exists(fileName))
            {
                return false;
            }

            var values = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(fileName))
            {
                string text = line.Split('#')[0];
                int equals = text.IndexOf('=');
                if (equals >= 0)
                {
                    values[text.Substring(0, equals).Trim()] = text.Substring(equals + 1).Trim();
                }
            }

            return values.TryGetValue("exclusive", out string exclusive) && exclusive == "1" &&
                values.TryGetValue("pid", out string pid) && int.TryParse(pid, out int processId) && processId > 0 && Directory.Exists("/proc/" + processId);
        }

        public void Dispose()
        {
            this.disposed = true;
        }
    }
}
