using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Support.OpenedFilesWinApi
{
    /// <summary>
    /// Windows functions for the handles a process holds (ntdll, kernel32).
    /// </summary>
    internal static class NativeMethods
    {
        public const int STATUS_SUCCESS = 0;
        public const int STATUS_INFO_LENGTH_MISMATCH = unchecked((int)0xC0000004);

        public const uint DUPLICATE_SAME_ACCESS = 0x00000002;
        public const uint FILE_TYPE_DISK = 0x0001;
        public const uint FILE_NAME_NORMALIZED = 0x0;
        public const uint VOLUME_NAME_DOS = 0x0;

        public enum SYSTEM_INFORMATION_CLASS
        {
            SystemExtendedHandleInformation = 64
        }

        [Flags]
        public enum ProcessAccessFlags : uint
        {
            DuplicateHandle = 0x00000040
        }

        /// <summary>
        /// Header of SYSTEM_HANDLE_INFORMATION_EX; NumberOfHandles entries follow it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SYSTEM_HANDLE_INFORMATION_EX
        {
            public UIntPtr NumberOfHandles;
            public UIntPtr Reserved;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct SYSTEM_HANDLE_TABLE_ENTRY_INFO_EX
        {
            public IntPtr Object;
            public UIntPtr UniqueProcessId;
            public UIntPtr HandleValue;
            public uint GrantedAccess;
            public ushort CreatorBackTraceIndex;
            public ushort ObjectTypeIndex;
            public uint HandleAttributes;
            public uint Reserved;
        }

        [DllImport("ntdll.dll")]
        public static extern int NtQuerySystemInformation(SYSTEM_INFORMATION_CLASS systemInformationClass, IntPtr systemInformation, int systemInformationLength, out int returnLength);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern SafeProcessHandle OpenProcess(ProcessAccessFlags processAccess, [MarshalAs(UnmanagedType.Bool)] bool bInheritHandle, uint processId);

        [DllImport("kernel32.dll")]
        public static extern IntPtr GetCurrentProcess();

        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool DuplicateHandle(SafeProcessHandle hSourceProcessHandle, IntPtr hSourceHandle, IntPtr hTargetProcessHandle, out SafeObjectHandle lpTargetHandle, uint dwDesiredAccess, [MarshalAs(UnmanagedType.Bool)] bool bInheritHandle, uint dwOptions);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern uint GetFileType(SafeObjectHandle hFile);

        /// <summary>
        /// Returns the length of the path, or the buffer size needed when the buffer is too small,
        /// or 0 on failure. The path starts with \\?\.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern uint GetFinalPathNameByHandle(SafeObjectHandle hFile, StringBuilder lpszFilePath, uint cchFilePath, uint dwFlags);
    }
}
