using System;
using System.Runtime.InteropServices;

namespace Support
{
    /// <summary>
    /// HRESULT values.
    /// </summary>
    internal static class ErrorCodes
    {
        public const int S_OK = 0;
    }

    /// <summary>
    /// Execution state of a store (UWP) package.
    /// </summary>
    public enum PACKAGE_EXECUTION_STATE
    {
        PES_UNKNOWN = 0,
        PES_RUNNING = 1,
        PES_SUSPENDING = 2,
        PES_SUSPENDED = 3,
        PES_TERMINATED = 4
    }

    /// <summary>
    /// Receives the execution state changes of a package registered through
    /// IPackageDebugSettings.RegisterForPackageStateChanges.
    /// </summary>
    [ComImport]
    [Guid("1BB12A62-2AD8-432B-8CCF-0C2C52AFCD5B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPackageExecutionStateChangeNotification
    {
        [PreserveSig]
        int OnStateChanged([In, MarshalAs(UnmanagedType.LPWStr)] string pszPackageFullName, [In] PACKAGE_EXECUTION_STATE pesNewState);
    }

    /// <summary>
    /// Debug settings and execution state of store (UWP) packages (Windows 8 and later). The
    /// methods keep the interface's order; each returns its HRESULT.
    /// </summary>
    [ComImport]
    [Guid("F27C3930-8029-4AD1-94E3-3DBA417810C1")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPackageDebugSettings
    {
        [PreserveSig]
        int EnableDebugging([MarshalAs(UnmanagedType.LPWStr)] string packageFullName, [MarshalAs(UnmanagedType.LPWStr)] string debuggerCommandLine, IntPtr environment);

        [PreserveSig]
        int DisableDebugging([MarshalAs(UnmanagedType.LPWStr)] string packageFullName);

        [PreserveSig]
        int Suspend([MarshalAs(UnmanagedType.LPWStr)] string packageFullName);

        [PreserveSig]
        int Resume([MarshalAs(UnmanagedType.LPWStr)] string packageFullName);

        [PreserveSig]
        int TerminateAllProcesses([MarshalAs(UnmanagedType.LPWStr)] string packageFullName);

        [PreserveSig]
        int SetTargetSessionId(uint sessionId);

        [PreserveSig]
        int EnumerateBackgroundTasks([MarshalAs(UnmanagedType.LPWStr)] string packageFullName, out uint taskCount, out IntPtr taskIds, out IntPtr taskNames);

        [PreserveSig]
        int ActivateBackgroundTask(IntPtr taskId);

        [PreserveSig]
        int StartServicing([MarshalAs(UnmanagedType.LPWStr)] string packageFullName);

        [PreserveSig]
        int StopServicing([MarshalAs(UnmanagedType.LPWStr)] string packageFullName);

        [PreserveSig]
        int StartSessionRedirection([MarshalAs(UnmanagedType.LPWStr)] string packageFullName, uint sessionId);

        [PreserveSig]
        int StopSessionRedirection([MarshalAs(UnmanagedType.LPWStr)] string packageFullName);

        [PreserveSig]
        int GetPackageExecutionState([MarshalAs(UnmanagedType.LPWStr)] string packageFullName, out PACKAGE_EXECUTION_STATE packageExecutionState);

        [PreserveSig]
        int RegisterForPackageStateChanges([MarshalAs(UnmanagedType.LPWStr)] string packageFullName, IPackageExecutionStateChangeNotification pPackageExecutionStateChangeNotification, out uint pdwCookie);

        [PreserveSig]
        int UnregisterForPackageStateChanges(uint dwCookie);
    }

    /// <summary>
    /// The PackageDebugSettings COM class (CLSID_PackageDebugSettings).
    /// </summary>
    [ComImport]
    [Guid("B1AEC16F-2383-4852-B0E9-8F0B1DC66B4D")]
    public class PackageDebugSettings
    {
    }
}
