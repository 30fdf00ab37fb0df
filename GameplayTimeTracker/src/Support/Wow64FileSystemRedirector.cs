using System;
using Support.WinApi;

namespace Support
{
    /// <summary>
    /// Disables WOW64 file system redirection for the current thread and
    /// restores it when the instance of this class is disposed.
    /// </summary>
    internal class Wow64FileSystemRedirector : IDisposable
    {
        private bool disposed = false;
        private IntPtr oldValue = IntPtr.Zero;
        private bool redirected = false;

        /// <summary>
        /// Creates an instance of this class and disables
        /// WOW64 file system redirection if the parameter is true.
        /// </summary>
        /// <param name="redirect">true if WOW64 file system redirection should
        /// be disabled, false if it should not be disabled</param>
        public Wow64FileSystemRedirector(bool redirect)
        {
            if (!redirect)
            {
                return;
            }

            // On older versions redirected stays false, so disposal does nothing.
            if (!SupportOS.RunningWindowsVistaOrLaterVersion)
            {
                return;
            }

            // oldValue must be kept and passed back unchanged to revert; redirected is true only
            // on success, so disposal reverts only then.
            redirected = NativeMethods.Wow64DisableWow64FsRedirection(ref oldValue);

            if (!redirected)
            {
                Log.LogEventToFile("Failed to disable WOW64 file system redirection!");
            }
        }

        ~Wow64FileSystemRedirector()
        {
            Dispose(false);
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            // Redirection is already restored, so the finalizer need not run.
            GC.SuppressFinalize(this);
        }

        #endregion

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (redirected)
            {
                // Cleared before reverting so a repeated call never reverts twice, even when the
                // revert fails.
                redirected = false;
                if (!NativeMethods.Wow64RevertWow64FsRedirection(oldValue))
                {
                    Log.LogEventToFile("Failed to re-enable WOW64 file system redirection!");
                }
            }

            disposed = true;
        }
    }
}
