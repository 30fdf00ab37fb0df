// Stand-in for SharpDX.Direct3D9 (SharpDX.Direct3D9.dll): the Direct3D 9 object and the display
// adapters it enumerates. This host has no Direct3D driver, so it enumerates none.
using SharpDX;

namespace SharpDX.Direct3D9
{
    public class Direct3D : DisposeBase
    {
        readonly AdapterDetails[] adapters = new AdapterDetails[0];

        public int AdapterCount
        {
            get { return this.adapters.Length; }
        }

        public AdapterDetails GetAdapterIdentifier(int adapter)
        {
            CheckAdapter(adapter);
            return this.adapters[adapter];
        }

        internal void CheckAdapter(int adapter)
        {
            if (IsDisposed)
            {
                throw new System.ObjectDisposedException(nameof(Direct3D));
            }

            if (adapter < 0 || adapter >= this.adapters.Length)
            {
                throw new SharpDXException(ResultCode.InvalidCall);
            }
        }

        protected override void Dispose(bool disposing)
        {
        }
    }

    public class AdapterDetails
    {
        public string Description { get; internal set; }

        public string DriverName { get; internal set; }

        public string DeviceName { get; internal set; }
    }
}
