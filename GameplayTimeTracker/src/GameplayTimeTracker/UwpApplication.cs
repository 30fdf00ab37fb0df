/*
 * Launches a UWP app through its activation link and ends the current tracked session when a
 * package termination monitor reports the package has stopped. Run checks platform support and the
 * link, then asks the Windows activation manager to start the app. A caller then passes the
 * package full name to StartWaitingForPackageTermination; the monitor's terminated event is
 * marshalled onto the hidden form's thread, where the game detector closes the session. Monitor
 * log messages go to the log file, and disposal detaches both handlers before disposing the
 * monitor.
 */
using DirectXInterface;
using Support;
using Support.WindowsWinApi;
using System;

namespace GameplayTimeTracker
{
    public class UwpApplication : WinApiApplication
    {
        public UwpApplication(PackageDebugSettings packageDebugSettings) : base()
        {
            // The debug settings object is handed to the monitor through its COM interface.
            packageTerminationMonitor = new PackageTerminationMonitor(packageDebugSettings as IPackageDebugSettings);
            packageTerminationMonitor.PackageTerminated += PackageTerminationMonitor_PackageTerminated;
            packageTerminationMonitor.LogUpdated += PackageTerminationMonitor_LogUpdated;

            // Package identity and activation link start unset; Run refuses to launch until
            // ActivationLink is assigned.
            PackageName = null;
            PackageFamilyName = null;
            ActivationLink = null;
        }

        public string PackageName { get; set; }
        public string PackageFamilyName { get; set; }
        public string ActivationLink { get; set; }
        public string LargeImageFileName { get; set; }

        /// <summary>
        /// Returns true only when activation reports success; an unsupported platform, a missing
        /// link or a non-zero activation result shows an error and returns false, while an
        /// exception is only logged.
        /// </summary>
        public override bool Run()
        {
            if (!Helper.UwpApplicationsSupported)
            {
                SupportMessages.ShowErrorMessage(ApplicationCore.Instance.MainFormInstance, ApplicationCore.Instance.Localization.LocalizeString("{ErrorMessage_UwpApplicationsNotSupported}"));
                return false;
            }

            if (ActivationLink == null)
            {
                Log.LogEventToFile("UWP application has no activation link!");
                SupportMessages.ShowErrorMessage(ApplicationCore.Instance.MainFormInstance, ApplicationCore.Instance.Localization.LocalizeString("{ErrorMessage_ApplicationIsNotInstalled}"));
                return false;
            }

            try
            {
                uint processId;
                IntPtr ptr = ((IApplicationActivationManager)new ApplicationActivationManager()).ActivateApplication(ActivationLink, null, ActivateOptions.None, out processId);
                // A zero result is taken as success; any other value is reported to the user as
                // the app not being installed.
                if (ptr == IntPtr.Zero)
                {
                    Log.LogEventToFile("UWP application [" + ActivationLink + "] activated");
                    return true;
                }
                else
                {
                    Log.LogEventToFile("UWP application [" + ActivationLink + "] not activated!");
                    SupportMessages.ShowErrorMessage(ApplicationCore.Instance.MainFormInstance, ApplicationCore.Instance.Localization.LocalizeString("{ErrorMessage_ApplicationIsNotInstalled}"));
                    return false;
                }
            }
            catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
            {
                Log.LogExceptionToFile(ex);
                return false;
            }
        }

        public void StartWaitingForPackageTermination(string packageFullName)
        {
            packageTerminationMonitor.StartWaitingForPackageTermination(packageFullName);
        }

        public void StopWaitingForPackageTermination()
        {
            packageTerminationMonitor.StopWaitingForPackageTermination();
        }

        protected override void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls no-ops, so handlers are detached and the
            // monitor disposed only once.
            if (disposed)
            {
                return;
            }

            if (disposing && packageTerminationMonitor != null)
            {
                // Handlers are detached first so no terminated or log event reaches this object
                // while the monitor is being disposed.
                packageTerminationMonitor.PackageTerminated -= PackageTerminationMonitor_PackageTerminated;
                packageTerminationMonitor.LogUpdated -= PackageTerminationMonitor_LogUpdated;
                packageTerminationMonitor.Dispose();
            }

            disposed = true;
            base.Dispose(disposing);
        }

        private void PackageTerminationMonitor_LogUpdated(object sender, LogMessageEventArgs e)
        {
            Log.LogEventToFile(e.MessageText);
        }

        private void PackageTerminationMonitor_PackageTerminated(object sender, EventArgs e)
        {
            VerboseLog.LogEventToFile("Package terminated: " + PackageName);

            try
            {
                // Invoke runs the session end synchronously on the hidden form's thread; any
                // failure to marshal is logged and swallowed.
                ApplicationCore.Instance.HiddenFormInstance.Invoke(new Action(EndCurrentApplicationSessionInvoker), null);
            }
            catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
            {
                Log.LogExceptionToFile(ex);
            }
        }

        private void EndCurrentApplicationSessionInvoker()
        {
            try
            {
                ApplicationCore.Instance.GameDetector.EndCurrentApplicationSession(false);
            }
            catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
            {
                Log.LogExceptionToFile(ex);
            }
        }

        private readonly PackageTerminationMonitor packageTerminationMonitor;

        private bool disposed;
    }
}
