using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Support.FoldersWinApi
{
    /// <summary>
    /// Windows functions for the paths of known folders (shell32).
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// KNOWNFOLDERID values, written as Helper.GetPathToKnownFolder takes them.
        /// </summary>
        public static class KnownFolder
        {
            public const string ProgramFiles = "{905e63b6-c1bf-494e-b29c-65b732d3d21a}";
        }

        /// <summary>
        /// Windows Vista and later. The path is allocated with CoTaskMemAlloc and must be freed by
        /// the caller; returns an HRESULT.
        /// </summary>
        [DllImport("shell32.dll")]
        public static extern int SHGetKnownFolderPath([MarshalAs(UnmanagedType.LPStruct)] Guid rfid, uint dwFlags, IntPtr hToken, out IntPtr ppszPath);

        /// <summary>
        /// The folder given by a CSIDL value; the buffer must hold MAX_PATH characters. Returns an
        /// HRESULT.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        public static extern int SHGetFolderPath(IntPtr hwndOwner, int nFolder, IntPtr hToken, uint dwFlags, StringBuilder pszPath);
    }
}
