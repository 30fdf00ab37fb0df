using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Support.OpenedFilesWinApi;

namespace Support
{
    /// <summary>
    /// Lists the files that a process holds open, from the system handle table.
    /// </summary>
    internal static class OpenedFilesDetector
    {
        /// <summary>
        /// Yields the files and directories on disks that the process has open; pipes and other
        /// objects are skipped. The process is opened when the enumeration starts and closed when
        /// the enumerator is disposed. MoveNext throws Win32Exception when the process cannot be
        /// opened, and InvalidOperationException when the handle table cannot be read.
        /// </summary>
        public static IEnumerator<FileSystemInfo> GetOpenFilesEnumerator(uint processId)
        {
            using (SafeProcessHandle processHandle = NativeMethods.OpenProcess(NativeMethods.ProcessAccessFlags.DuplicateHandle, false, processId))
            {
                if (processHandle.IsInvalid)
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }

                foreach (IntPtr handleValue in GetProcessHandles(processId))
                {
                    // Fails for handles the process has closed meanwhile and for some kinds of
                    // objects; those are skipped.
                    if (!NativeMethods.DuplicateHandle(processHandle, handleValue, NativeMethods.GetCurrentProcess(), out SafeObjectHandle fileHandle, 0, false, NativeMethods.DUPLICATE_SAME_ACCESS))
                    {
                        continue;
                    }

                    using (fileHandle)
                    {
                        string path = GetFilePath(fileHandle);
                        if (path != null)
                        {
                            yield return Directory.Exists(path) ? (FileSystemInfo)new DirectoryInfo(path) : new FileInfo(path);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The values of the handles that the process holds, read from the table of all handles
        /// in the system.
        /// </summary>
        private static List<IntPtr> GetProcessHandles(uint processId)
        {
            int length = 0x10000;
            IntPtr buffer = Marshal.AllocHGlobal(length);
            try
            {
                int status;
                while ((status = NativeMethods.NtQuerySystemInformation(NativeMethods.SYSTEM_INFORMATION_CLASS.SystemExtendedHandleInformation, buffer, length, out int returnLength)) == NativeMethods.STATUS_INFO_LENGTH_MISMATCH)
                {
                    // The table can grow before the next call, so more than the size asked for is
                    // taken.
                    length = System.Math.Max(length * 2, returnLength + 0x10000);
                    buffer = Marshal.ReAllocHGlobal(buffer, (IntPtr)length);
                }

                if (status != NativeMethods.STATUS_SUCCESS)
                {
                    throw new InvalidOperationException("NtQuerySystemInformation error: 0x" + status.ToString("X8"));
                }

                var header = (NativeMethods.SYSTEM_HANDLE_INFORMATION_EX)Marshal.PtrToStructure(buffer, typeof(NativeMethods.SYSTEM_HANDLE_INFORMATION_EX));
                int headerSize = Marshal.SizeOf(typeof(NativeMethods.SYSTEM_HANDLE_INFORMATION_EX));
                int entrySize = Marshal.SizeOf(typeof(NativeMethods.SYSTEM_HANDLE_TABLE_ENTRY_INFO_EX));

                var handles = new List<IntPtr>();
                ulong count = header.NumberOfHandles.ToUInt64();
                for (ulong i = 0; i < count; i++)
                {
                    var entry = (NativeMethods.SYSTEM_HANDLE_TABLE_ENTRY_INFO_EX)Marshal.PtrToStructure(buffer + headerSize + (int)i * entrySize, typeof(NativeMethods.SYSTEM_HANDLE_TABLE_ENTRY_INFO_EX));
                    if (entry.UniqueProcessId.ToUInt64() == processId)
                    {
                        handles.Add((IntPtr)(long)entry.HandleValue.ToUInt64());
                    }
                }

                return handles;
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        /// <summary>
        /// The path of a file on a disk, or null for other objects. The file type is checked
        /// first because the path query can block on pipes.
        /// </summary>
        private static string GetFilePath(SafeObjectHandle fileHandle)
        {
            if (NativeMethods.GetFileType(fileHandle) != NativeMethods.FILE_TYPE_DISK)
            {
                return null;
            }

            var path = new StringBuilder(260);
            uint length = NativeMethods.GetFinalPathNameByHandle(fileHandle, path, (uint)path.Capacity, NativeMethods.FILE_NAME_NORMALIZED | NativeMethods.VOLUME_NAME_DOS);
            if (length >= path.Capacity)
            {
                // Too small: length is the size needed, with the terminating null.
                path.Capacity = (int)length;
                length = NativeMethods.GetFinalPathNameByHandle(fileHandle, path, (uint)path.Capacity, NativeMethods.FILE_NAME_NORMALIZED | NativeMethods.VOLUME_NAME_DOS);
            }

            if (length == 0 || length >= path.Capacity)
            {
                return null;
            }

            // \\?\C:\dir\file gives C:\dir\file, \\?\UNC\server\share\file gives \\server\share\file.
            string name = path.ToString();
            if (name.StartsWith(@"\\?\UNC\", StringComparison.Ordinal))
            {
                return @"\" + name.Substring(7);
            }
            if (name.StartsWith(@"\\?\", StringComparison.Ordinal))
            {
                return name.Substring(4);
            }
            return name;
        }
    }
}
