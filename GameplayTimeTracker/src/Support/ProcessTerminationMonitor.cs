/*
 * Raises ProcessTerminated when a given process ends, using a thread-pool wait so that no thread
 * blocks. On Windows it opens the process with Synchronize access, puts that handle inside a
 * ManualResetEvent, and registers a one-shot wait with no timeout. On Unix it polls instead. Start
 * and Dispose both call Stop first, so at most one wait is active. Errors go to LogUpdated and
 * leave the monitor idle.
 */
using DirectXInterface;
using Microsoft.Win32.SafeHandles;
using Support.WinApi;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace Support
{
    using static NativeMethods;

    public class ProcessTerminationMonitor : IDisposable
    {
        public event EventHandler ProcessTerminated;
        public event EventHandler<LogMessageEventArgs> LogUpdated;

        private bool disposed;

        /// <summary>
        /// Holds the process handle on Windows, or an event that is never set on Unix. Stop
        /// disposes it and sets it to null.
        /// </summary>
        private ManualResetEvent waitObject;
        private RegisteredWaitHandle registeredWaitHandle;

        public void StartWaitingForProcessTermination(uint processId)
        {
            StopWaitingForProcessTermination();

            // Mono waits only on handles it made itself, so there an event that is never set times
            // out each second, and the callback looks for the process in /proc.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                waitObject = new ManualResetEvent(false);
                // processId is passed as the callback state so the poll can build the /proc path.
                // The 1000 ms timeout with executeOnlyOnce false makes the callback repeat every
                // second.
                registeredWaitHandle = ThreadPool.RegisterWaitForSingleObject(waitObject, new WaitOrTimerCallback(RegisterWaitForSingleObjectCallbackProc), processId, 1000, false);
                return;
            }

            IntPtr processHandle = OpenProcess(ProcessAccessFlags.Synchronize, false, processId);
            if (processHandle == IntPtr.Zero)
            {
                LogUpdated?.Invoke(this, new LogMessageEventArgs("StartWaitingForProcessTermination error: OpenProcess failed! Error code = " + Marshal.GetLastWin32Error()));
                return;
            }

            waitObject = new ManualResetEvent(false);
            // The SafeWaitHandle takes ownership of the process handle (ownsHandle true), so the
            // thread pool waits on the process itself.
            waitObject.SafeWaitHandle = new SafeWaitHandle(processHandle, true);
            if (waitObject.SafeWaitHandle.IsInvalid)
            {
                LogUpdated?.Invoke(this, new LogMessageEventArgs("StartWaitingForProcessTermination error: SafeWaitHandle is invalid!"));
                StopWaitingForProcessTermination();
                return;
            }

            // With an infinite timeout and executeOnlyOnce true, the callback runs once, with
            // timedOut false, when the process exits.
            registeredWaitHandle = ThreadPool.RegisterWaitForSingleObject(waitObject, new WaitOrTimerCallback(RegisterWaitForSingleObjectCallbackProc), null, Timeout.Infinite, true);
            if (registeredWaitHandle == null)
            {
                LogUpdated?.Invoke(this, new LogMessageEventArgs("StartWaitingForProcessTermination error: RegisterWaitForSingleObject returned null!"));
                StopWaitingForProcessTermination();
                return;
            }
        }

        public void StopWaitingForProcessTermination()
        {
            if (registeredWaitHandle != null)
            {
                // The wait is unregistered before waitObject is disposed, so the pool is not left
                // waiting on a closed handle.
                registeredWaitHandle.Unregister(waitObject);
                registeredWaitHandle = null;
            }
            if (waitObject != null)
            {
                waitObject.Dispose();
                waitObject = null;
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
                StopWaitingForProcessTermination();
            }

            disposed = true;
        }

        /// <summary>
        /// On Windows this runs only when the process handle is signaled, so timedOut is false and
        /// the event is raised directly.
        /// </summary>
        private void RegisterWaitForSingleObjectCallbackProc(object state, bool timedOut)
        {
            // Under Mono (timedOut) only the call that finds the process gone and unregisters the
            // wait raises the event: once, and not after a stop.
            if (timedOut && (Directory.Exists("/proc/" + state) || registeredWaitHandle?.Unregister(null) != true))
            {
                return;
            }

            ProcessTerminated?.Invoke(this, new EventArgs());
        }
    }
}
