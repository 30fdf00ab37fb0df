using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Support.DisplayDeviceWinApi
{
    /// <summary>
    /// Video memory and GPU time of a process on the adapter of the primary screen, read from the
    /// display driver statistics (gdi32 D3DKMT functions, in their Windows 8 and later layout).
    /// </summary>
    internal static class DisplayDeviceHelper
    {
        /// <summary>
        /// Sums the bytes committed in all memory segments of the adapter, all of them and those
        /// of the process, and the running time of all its engines (nodes), in total and for the
        /// process, in 100 ns ticks. The times only grow, so callers compare two samples. Returns
        /// false, leaving the values as they were, when the process or the adapter cannot be
        /// opened or a query fails.
        /// </summary>
        public static bool GetAllocatedVideoMemoryForProcess(uint processId, ref ulong totalAllocatedMemory, ref ulong processAllocatedMemory, ref ulong totalGpuTimeUsed, ref ulong processGpuTimeUsed)
        {
            IntPtr processHandle = Support.WinApi.NativeMethods.OpenProcess(Support.WinApi.NativeMethods.ProcessAccessFlags.QueryLimitedInformation, false, processId);
            if (processHandle == IntPtr.Zero)
            {
                return false;
            }

            try
            {
                var openAdapter = new NativeMethods.D3DKMT_OPENADAPTERFROMGDIDISPLAYNAME { DeviceName = Screen.PrimaryScreen.DeviceName };
                if (NativeMethods.D3DKMTOpenAdapterFromGdiDisplayName(ref openAdapter) != NativeMethods.STATUS_SUCCESS)
                {
                    return false;
                }

                try
                {
                    var statistics = new NativeMethods.D3DKMT_QUERYSTATISTICS { Type = NativeMethods.D3DKMT_QUERYSTATISTICS_TYPE.D3DKMT_QUERYSTATISTICS_ADAPTER, AdapterLuid = openAdapter.AdapterLuid };
                    if (NativeMethods.D3DKMTQueryStatistics(ref statistics) != NativeMethods.STATUS_SUCCESS)
                    {
                        return false;
                    }

                    uint segmentCount = statistics.QueryResult.AdapterInformation.NbSegments;
                    uint nodeCount = statistics.QueryResult.AdapterInformation.NodeCount;

                    ulong totalMemory = 0;
                    ulong processMemory = 0;
                    ulong totalTime = 0;
                    ulong processTime = 0;

                    for (uint segmentId = 0; segmentId < segmentCount; segmentId++)
                    {
                        statistics = new NativeMethods.D3DKMT_QUERYSTATISTICS { Type = NativeMethods.D3DKMT_QUERYSTATISTICS_TYPE.D3DKMT_QUERYSTATISTICS_SEGMENT, AdapterLuid = openAdapter.AdapterLuid };
                        statistics.Query.QuerySegment.SegmentId = segmentId;
                        if (NativeMethods.D3DKMTQueryStatistics(ref statistics) != NativeMethods.STATUS_SUCCESS)
                        {
                            return false;
                        }
                        totalMemory += statistics.QueryResult.SegmentInformation.BytesCommitted;

                        statistics = new NativeMethods.D3DKMT_QUERYSTATISTICS { Type = NativeMethods.D3DKMT_QUERYSTATISTICS_TYPE.D3DKMT_QUERYSTATISTICS_PROCESS_SEGMENT, AdapterLuid = openAdapter.AdapterLuid, hProcess = processHandle };
                        statistics.Query.QueryProcessSegment.SegmentId = segmentId;
                        if (NativeMethods.D3DKMTQueryStatistics(ref statistics) != NativeMethods.STATUS_SUCCESS)
                        {
                            return false;
                        }
                        processMemory += statistics.QueryResult.ProcessSegmentInformation.BytesCommitted;
                    }

                    for (uint nodeId = 0; nodeId < nodeCount; nodeId++)
                    {
                        statistics = new NativeMethods.D3DKMT_QUERYSTATISTICS { Type = NativeMethods.D3DKMT_QUERYSTATISTICS_TYPE.D3DKMT_QUERYSTATISTICS_NODE, AdapterLuid = openAdapter.AdapterLuid };
                        statistics.Query.QueryNode.NodeId = nodeId;
                        if (NativeMethods.D3DKMTQueryStatistics(ref statistics) != NativeMethods.STATUS_SUCCESS)
                        {
                            return false;
                        }
                        totalTime += (ulong)statistics.QueryResult.NodeInformation.GlobalInformation.RunningTime;

                        statistics = new NativeMethods.D3DKMT_QUERYSTATISTICS { Type = NativeMethods.D3DKMT_QUERYSTATISTICS_TYPE.D3DKMT_QUERYSTATISTICS_PROCESS_NODE, AdapterLuid = openAdapter.AdapterLuid, hProcess = processHandle };
                        statistics.Query.QueryProcessNode.NodeId = nodeId;
                        if (NativeMethods.D3DKMTQueryStatistics(ref statistics) != NativeMethods.STATUS_SUCCESS)
                        {
                            return false;
                        }
                        processTime += (ulong)statistics.QueryResult.ProcessNodeInformation.RunningTime;
                    }

                    totalAllocatedMemory = totalMemory;
                    processAllocatedMemory = processMemory;
                    totalGpuTimeUsed = totalTime;
                    processGpuTimeUsed = processTime;
                    return true;
                }
                finally
                {
                    var closeAdapter = new NativeMethods.D3DKMT_CLOSEADAPTER { hAdapter = openAdapter.hAdapter };
                    NativeMethods.D3DKMTCloseAdapter(ref closeAdapter);
                }
            }
            finally
            {
                Support.WinApi.NativeMethods.CloseHandle(processHandle);
            }
        }

        /// <summary>
        /// Nested, so that GameDetector, which imports this namespace and Support.WindowsWinApi,
        /// sees one NativeMethods only.
        /// </summary>
        private static class NativeMethods
        {
            public const int STATUS_SUCCESS = 0;

            public enum D3DKMT_QUERYSTATISTICS_TYPE
            {
                D3DKMT_QUERYSTATISTICS_ADAPTER = 0,
                D3DKMT_QUERYSTATISTICS_SEGMENT = 3,
                D3DKMT_QUERYSTATISTICS_PROCESS_SEGMENT = 4,
                D3DKMT_QUERYSTATISTICS_NODE = 5,
                D3DKMT_QUERYSTATISTICS_PROCESS_NODE = 6
            }

            [StructLayout(LayoutKind.Sequential)]
            public struct LUID
            {
                public uint LowPart;
                public int HighPart;
            }

            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            public struct D3DKMT_OPENADAPTERFROMGDIDISPLAYNAME
            {
                [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
                public string DeviceName;
                public uint hAdapter;
                public LUID AdapterLuid;
                public uint VidPnSourceId;
            }

            [StructLayout(LayoutKind.Sequential)]
            public struct D3DKMT_CLOSEADAPTER
            {
                public uint hAdapter;
            }

            [StructLayout(LayoutKind.Sequential)]
            public struct D3DKMT_QUERYSTATISTICS_ADAPTER_INFORMATION
            {
                public uint NbSegments;
                public uint NodeCount;
            }

            [StructLayout(LayoutKind.Sequential)]
            public struct D3DKMT_QUERYSTATISTICS_SEGMENT_INFORMATION
            {
                public ulong CommitLimit;
                public ulong BytesCommitted;
            }

            [StructLayout(LayoutKind.Sequential)]
            public struct D3DKMT_QUERYSTATISTICS_PROCESS_SEGMENT_INFORMATION
            {
                public ulong BytesCommitted;
            }

            [StructLayout(LayoutKind.Sequential)]
            public struct D3DKMT_QUERYSTATISTICS_PROCESS_NODE_INFORMATION
            {
                public long RunningTime;
            }

            [StructLayout(LayoutKind.Sequential)]
            public struct D3DKMT_QUERYSTATISTICS_NODE_INFORMATION
            {
                public D3DKMT_QUERYSTATISTICS_PROCESS_NODE_INFORMATION GlobalInformation;
            }

            /// <summary>
            /// The union of the query results: 776 bytes, the members read here at its start.
            /// </summary>
            [StructLayout(LayoutKind.Explicit, Size = 776)]
            public struct D3DKMT_QUERYSTATISTICS_RESULT
            {
                [FieldOffset(0)] public D3DKMT_QUERYSTATISTICS_ADAPTER_INFORMATION AdapterInformation;
                [FieldOffset(0)] public D3DKMT_QUERYSTATISTICS_SEGMENT_INFORMATION SegmentInformation;
                [FieldOffset(0)] public D3DKMT_QUERYSTATISTICS_PROCESS_SEGMENT_INFORMATION ProcessSegmentInformation;
                [FieldOffset(0)] public D3DKMT_QUERYSTATISTICS_NODE_INFORMATION NodeInformation;
                [FieldOffset(0)] public D3DKMT_QUERYSTATISTICS_PROCESS_NODE_INFORMATION ProcessNodeInformation;
            }

            [StructLayout(LayoutKind.Sequential)]
            public struct D3DKMT_QUERYSTATISTICS_QUERY_SEGMENT
            {
                public uint SegmentId;
            }

            [StructLayout(LayoutKind.Sequential)]
            public struct D3DKMT_QUERYSTATISTICS_QUERY_NODE
            {
                public uint NodeId;
            }

            /// <summary>
            /// The union of the query inputs that follows the result.
            /// </summary>
            [StructLayout(LayoutKind.Explicit)]
            public struct D3DKMT_QUERYSTATISTICS_QUERY
            {
                [FieldOffset(0)] public D3DKMT_QUERYSTATISTICS_QUERY_SEGMENT QuerySegment;
                [FieldOffset(0)] public D3DKMT_QUERYSTATISTICS_QUERY_SEGMENT QueryProcessSegment;
                [FieldOffset(0)] public D3DKMT_QUERYSTATISTICS_QUERY_NODE QueryNode;
                [FieldOffset(0)] public D3DKMT_QUERYSTATISTICS_QUERY_NODE QueryProcessNode;
            }

            /// <summary>
            /// 0x328 bytes in a 64-bit process, 0x320 in a 32-bit one.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public struct D3DKMT_QUERYSTATISTICS
            {
                public D3DKMT_QUERYSTATISTICS_TYPE Type;
                public LUID AdapterLuid;
                public IntPtr hProcess;
                public D3DKMT_QUERYSTATISTICS_RESULT QueryResult;
                public D3DKMT_QUERYSTATISTICS_QUERY Query;
            }

            [DllImport("gdi32.dll")]
            public static extern int D3DKMTOpenAdapterFromGdiDisplayName(ref D3DKMT_OPENADAPTERFROMGDIDISPLAYNAME pData);

            [DllImport("gdi32.dll")]
            public static extern int D3DKMTCloseAdapter(ref D3DKMT_CLOSEADAPTER pData);

            [DllImport("gdi32.dll")]
            public static extern int D3DKMTQueryStatistics(ref D3DKMT_QUERYSTATISTICS pData);
        }
    }
}
