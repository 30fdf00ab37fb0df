/*
 * Implements IDirectXInterface with fixed answers and no side effects. Initialization and
 * cooperative-level checks always succeed, every input counter and the inactivity time report
 * zero, no input devices are listed, and the detection and reset methods do nothing.
 */
using System;
using System.Collections.Generic;

namespace GameplayTimeTracker
{
    class DirectXStubClass : DirectXInterface.IDirectXInterface
    {
        /// <summary>
        /// Only the private LogEvent and LogException helpers raise these events.
        /// </summary>
        public event EventHandler<DirectXInterface.LogMessageEventArgs> LogUpdated;
        public event EventHandler<DirectXInterface.LogExceptionEventArgs> LogUpdatedWithException;

        public bool Initialize(IntPtr windowHandle, int backBufferWidth, int backBufferHeight)
        {
            return true;
        }

        public bool IsInitialized()
        {
            return true;
        }

        public void SetUserInactivityTimeout(TimeSpan timeout)
        {
        }

        public bool TestCooperativeLevel()
        {
            return true;
        }

        public IEnumerable<string> GetInputDevices()
        {
            return new List<string>();
        }

        public string GetPrimaryVideoAdapterName()
        {
            // Returns fixed text instead of querying any adapter.
            return "Not available";
        }

        public void ResetControllerStatistics()
        {
        }

        public long GetMouseMovementDistance()
        {
            return 0;
        }

        public int GetMouseWheelRotation()
        {
            return 0;
        }

        public int GetMouseButtonClickCount()
        {
            return 0;
        }

        public int GetMouseButtonClicksPerMinuteCount()
        {
            return 0;
        }

        public int GetKeyboardKeyPressCount()
        {
            return 0;
        }

        public int GetKeyboardKeyPressesPerMinuteCount()
        {
            return 0;
        }

        public int GetGameControllerButtonClickCount()
        {
            return 0;
        }

        public int GetGameControllerButtonClicksPerMinuteCount()
        {
            return 0;
        }

        public bool DetectGameControllerChanges()
        {
            return false;
        }

        public void StartGameControllerUsageDetection()
        {
        }

        public void StopGameControllerUsageDetection()
        {
        }

        public void SuspendGameControllerUsageDetection()
        {
        }

        public void ResumeGameControllerUsageDetection()
        {
        }

        public TimeSpan GetUserInactivityTime()
        {
            return new TimeSpan();
        }

        // Implement IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This class holds no resources, so there is nothing to release for either value of
        /// disposing.
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
        {
        }

        //---------

        private void LogEvent(String messageText)
        {
            // The null-conditional Invoke raises the event only when at least one handler is
            // subscribed.
            LogUpdated?.Invoke(this, new DirectXInterface.LogMessageEventArgs(messageText));
        }

        private void LogException(Exception exceptionObject)
        {
            LogUpdatedWithException?.Invoke(this, new DirectXInterface.LogExceptionEventArgs(exceptionObject));
        }
    }
}
