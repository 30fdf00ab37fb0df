using System;
using System.Runtime.InteropServices;

namespace Support.ResourcesWinApi
{
    /// <summary>
    /// Windows functions for the resources of executable modules (kernel32, user32).
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Resource types (MAKEINTRESOURCE values).
        /// </summary>
        public static readonly IntPtr RT_ICON = (IntPtr)3;
        public static readonly IntPtr RT_GROUP_ICON = (IntPtr)14;

        /// <summary>
        /// EnumResourceNames callback: return true to continue the enumeration.
        /// </summary>
        public delegate bool EnumResNameProcDelegate(IntPtr hModule, IntPtr lpszType, IntPtr lpszName, IntPtr lParam);

        /// <summary>
        /// Header of an RT_GROUP_ICON resource; idCount GrpIconDirEntry items follow it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 2)]
        public struct GrpIconDir
        {
            public ushort idReserved;
            public ushort idType;
            public ushort idCount;
        }

        /// <summary>
        /// One image of an icon group; nId is the RT_ICON resource that holds it. A width or
        /// height of 0 means 256.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 2)]
        public struct GrpIconDirEntry
        {
            public byte bWidth;
            public byte bHeight;
            public byte bColorCount;
            public byte bReserved;
            public ushort wPlanes;
            public ushort wBitCount;
            public uint dwBytesInRes;
            public ushort nId;
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr LoadLibraryEx(string lpFileName, IntPtr hFile, uint dwFlags);

        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool FreeLibrary(IntPtr hModule);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool EnumResourceNames(IntPtr hModule, IntPtr lpszType, EnumResNameProcDelegate lpEnumFunc, IntPtr lParam);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr FindResource(IntPtr hModule, string lpName, string lpType);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr FindResource(IntPtr hModule, IntPtr lpName, IntPtr lpType);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr LoadResource(IntPtr hModule, IntPtr hResInfo);

        [DllImport("kernel32.dll")]
        public static extern IntPtr LockResource(IntPtr hResData);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern uint SizeofResource(IntPtr hModule, IntPtr hResInfo);

        /// <summary>
        /// Makes an icon from the bytes of one RT_ICON resource; the icon must be destroyed with
        /// DestroyIcon.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr CreateIconFromResourceEx(byte[] presbits, uint dwResSize, [MarshalAs(UnmanagedType.Bool)] bool fIcon, uint dwVer, int cxDesired, int cyDesired, uint Flags);
    }
}
