// Stand-in for Managed DirectX (Microsoft.DirectX.Direct3D.dll): Manager and the list of display
// adapters that Direct3D can drive: one, the X display (DISPLAY) the program's windows are on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.DirectX.Direct3D
{
    public static class Manager
    {
        static readonly AdapterListCollection adapters = new AdapterListCollection(new List<AdapterInformation>
        {
            new AdapterInformation(0, new AdapterDetails { Description = "X display " + Environment.GetEnvironmentVariable("DISPLAY") }),
        });

        public static AdapterListCollection Adapters
        {
            get { return adapters; }
        }
    }

    public sealed class AdapterListCollection : IEnumerable
    {
        readonly IList<AdapterInformation> list;

        internal AdapterListCollection(IList<AdapterInformation> list)
        {
            this.list = list;
        }

        public int Count
        {
            get { return this.list.Count; }
        }

        /// <summary>
        /// The primary adapter (ordinal 0).
        /// </summary>
        public AdapterInformation Default
        {
            get
            {
                if (this.list.Count == 0)
                {
                    throw new NotAvailableException("No Direct3D display adapter on this host.");
                }

                return this.list[0];
            }
        }

        public IEnumerator GetEnumerator()
        {
            return this.list.GetEnumerator();
        }
    }

    public sealed class AdapterInformation
    {
        internal AdapterInformation(int adapter, AdapterDetails information)
        {
            this.Adapter = adapter;
            this.Information = information;
        }

        public int Adapter { get; }

        public AdapterDetails Information { get; }
    }

    public struct AdapterDetails
    {
        public string Description { get; internal set; }

        public string DriverName { get; internal set; }
    }
}
