using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Support.WinApi
{
    /// <summary>
    /// Windows functions for processes, packages, strings and paths (kernel32, shlwapi, user32).
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Process access rights for OpenProcess.
        /// </summary>
        [Flags]
        public enum ProcessAccessFlags : uint
        {
            QueryLimitedInformation = 0x00001000,
            Synchronize = 0x00100000
        }

        /// <summary>
        /// Processor architecture of a package (PACKAGE_ID.processorArchitecture).
        /// </summary>
        public enum APPX_PACKAGE_ARCHITECTURE
        {
            APPX_PACKAGE_ARCHITECTURE_X86 = 0,
            APPX_PACKAGE_ARCHITECTURE_ARM = 5,
            APPX_PACKAGE_ARCHITECTURE_X64 = 9,
            APPX_PACKAGE_ARCHITECTURE_NEUTRAL = 11,
            APPX_PACKAGE_ARCHITECTURE_ARM64 = 12
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct PACKAGE_VERSION
        {
            public ushort Revision;
            public ushort Build;
            public ushort Minor;
            public ushort Major;
        }

        /// <summary>
        /// The strings point into the buffer that GetPackageId filled.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct PACKAGE_ID
        {
            public uint reserved;
            public uint processorArchitecture;
            public PACKAGE_VERSION version;
            public IntPtr name;
            public IntPtr publisher;
            public IntPtr resourceId;
            public IntPtr publisherId;
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr OpenProcess(ProcessAccessFlags processAccess, [MarshalAs(UnmanagedType.Bool)] bool bInheritHandle, uint processId);

        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool CloseHandle(IntPtr hObject);

        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool IsWow64Process(IntPtr hProcess, [MarshalAs(UnmanagedType.Bool)] out bool wow64Process);

        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool Wow64DisableWow64FsRedirection(ref IntPtr oldValue);

        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool Wow64RevertWow64FsRedirection(IntPtr oldValue);

        /// <summary>
        /// Returns ERROR_SUCCESS, ERROR_INSUFFICIENT_BUFFER (length then holds the needed size,
        /// with the terminating null) or APPMODEL_ERROR_NO_PACKAGE.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        public static extern int GetPackageFamilyName(IntPtr hProcess, ref uint packageFamilyNameLength, StringBuilder packageFamilyName);

        /// <summary>
        /// Fills buffer with a PACKAGE_ID followed by its strings; bufferLength is in bytes.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern int GetPackageId(IntPtr hProcess, ref uint bufferLength, IntPtr buffer);

        /// <summary>
        /// Resolves an indirect string such as "@{file.pri?ms-resource://...}"; returns an HRESULT.
        /// </summary>
        [DllImport("shlwapi.dll", CharSet = CharSet.Unicode)]
        public static extern int SHLoadIndirectString(string pszSource, StringBuilder pszOutBuf, uint cchOutBuf, IntPtr ppvReserved);

        /// <summary>
        /// Appends a backslash unless the path already ends with one; the buffer must hold
        /// MAX_PATH characters.
        /// </summary>
        [DllImport("shlwapi.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr PathAddBackslash(StringBuilder lpszPath);

        /// <summary>
        /// The localized text of a standard message box button (0 OK, 1 Cancel, 5 Yes, 6 No, ...),
        /// as a pointer to a Unicode string owned by the system.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr MB_GetString(uint wBtn);
    }
}
