/*
 * Wraps a native handle so NativeMethods.CloseHandle runs once when the wrapper is disposed or
 * finalized, but only if ownsHandle was true; values 0 and -1 count as invalid and are never
 * released.
 */
using Microsoft.Win32.SafeHandles;
using Support.WinApi;
using System;
using System.Security.Permissions;

namespace Support
{
    [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
    internal sealed class SafeObjectHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        internal SafeObjectHandle(IntPtr preexistingHandle, bool ownsHandle)
            : base(ownsHandle) { SetHandle(preexistingHandle); }

        private SafeObjectHandle() : base(true) { }

        protected override bool ReleaseHandle()
        {
            return NativeMethods.CloseHandle(handle);
        }
    }
}
