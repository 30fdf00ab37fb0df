/*
 * Watches a packaged app through IPackageDebugSettings and raises PackageTerminated when the
 * system reports that the package has terminated. Start registers this object as the state-change
 * callback and keeps the returned cookie. Stop and Dispose unregister with that cookie and then
 * clear it. A failure in either call is reported through LogUpdated and is not thrown.
 */
using DirectXInterface;
using System;
using System.Runtime.InteropServices;

namespace Support
{
    internal class PackageTerminationMonitor : IPackageExecutionStateChangeNotification, IDisposable
    {
        public event EventHandler PackageTerminated;
        public event EventHandler<LogMessageEventArgs> LogUpdated;

        private readonly IPackageDebugSettings packageDebugSettingsInterface;
        private bool disposed;

        /// <summary>
        /// Registration token from RegisterForPackageStateChanges. A value of 0 means nothing is
        /// registered, and Stop uses that to skip unregistering.
        /// </summary>
        private uint cookie;

        public PackageTerminationMonitor(IPackageDebugSettings packageDebugSettingsInterface)
        {
            this.packageDebugSettingsInterface = packageDebugSettingsInterface;
        }

        /// <summary>
        /// PreserveSig makes the int the native return code. It is 0 for every state, and only
        /// PES_TERMINATED raises the event.
        /// </summary>
        [PreserveSig]
        public int OnStateChanged
        (
            [In][MarshalAs(UnmanagedType.LPWStr)] string pszPackageFullName,
            [In] PACKAGE_EXECUTION_STATE pesNewState
        )
        {
            if (pesNewState == PACKAGE_EXECUTION_STATE.PES_TERMINATED)
            {
                PackageTerminated?.Invoke(this, new EventArgs());
            }

            return 0;
        }

        public void StartWaitingForPackageTermination(string packageFullName)
        {
            // Clears any earlier registration first, so a repeated Start leaves only one callback
            // registered.
            StopWaitingForPackageTermination();

            int errorCode = packageDebugSettingsInterface.RegisterForPackageStateChanges(packageFullName, this, out cookie);
            if (errorCode != ErrorCodes.S_OK)
            {
                LogUpdated?.Invoke(this, new LogMessageEventArgs("RegisterForPackageStateChanges error! Error code = " + errorCode));
                cookie = 0;
                return;
            }
        }

        public void StopWaitingForPackageTermination()
        {
            if (cookie != 0)
            {
                int errorCode = packageDebugSettingsInterface.UnregisterForPackageStateChanges(cookie);
                if (errorCode != ErrorCodes.S_OK)
                {
                    LogUpdated?.Invoke(this, new LogMessageEventArgs("UnregisterForPackageStateChanges error! Error code = " + errorCode));
                }

                cookie = 0;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                StopWaitingForPackageTermination();
            }

            disposed = true;
        }
    }
}
