/*
 * Tracks how a user works a keyboard, mouse and game controllers while a game runs, and measures
 * how long they were idle. The constructor subscribes private handlers to a raw-input wrapper, and
 * Initialize ties that wrapper to a window handle. Start and Resume begin capture and stamp the
 * last-activity time. Each activity event then compares the gap since the previous one against the
 * configured timeout and adds long gaps to a running total. Separate handlers keep counts and
 * per-minute peaks that GetUserInputStatistics returns as a snapshot.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Support;

namespace GameplayTimeTracker
{
    internal class UserInputDetector : IInputDevicesWrapper, IDisposable
    {
        /// <summary>
        /// Created in the constructor and disposed by this class, so this class owns it.
        /// </summary>
        private readonly RawInput.IRawInputWrapper rawInputWrapper;
        /// <summary>
        /// Makes a second Dispose call return at once.
        /// </summary>
        private bool disposed;

        // Accumulated time of user inactivity (no keyboard press, mouse click / wheel action, or game controller button click)
        private TimeSpan userInactivityTime;

        // Timeout for user inactivity
        private TimeSpan userInactivityTimeout;

        // Flag whether user controller usage detection has been suspended
        private bool controllerUsageDetectionSuspended;

        // Timestamp of last user activity
        private DateTime lastUserActivityTimestamp = DateTime.MinValue;

        // Mouse statistics
        private double mouseMovementDistance;
        /// <summary>
        /// Holds the raw sum of Revolutions values; it is only scaled when statistics are read.
        /// </summary>
        private int mouseWheelRotation;
        private int mouseButtonClickCount;
        /// <summary>
        /// Largest number of clicks seen inside any one-minute window, not the current rate; it
        /// never decreases until ResetControllerStatistics.
        /// </summary>
        private int mouseButtonClicksPerMinuteCount;
        /// <summary>
        /// Timestamps are appended with DateTime.Now, so they stay in ascending order, and the
        /// oldest entries can be trimmed from the front.
        /// </summary>
        private readonly List<DateTime> mouseButtonClicksBuffer = new List<DateTime>();

        // Keyboard statistics
        private int keyboardKeyPressCount;
        private int keyboardKeyPressesPerMinuteCount;
        private readonly List<DateTime> keyboardKeyPressesBuffer = new List<DateTime>();

        // Game controller statistics
        private int gameControllerButtonClickCount;
        private int gameControllerButtonClicksPerMinuteCount;
        private readonly List<DateTime> gameControllerButtonClicksBuffer = new List<DateTime>();

        /// <summary>
        /// Only wires up event handlers. Nothing is captured until Initialize and Start or Resume
        /// reach the wrapper.
        /// </summary>
        public UserInputDetector()
        {
            this.rawInputWrapper = new RawInput.RawInputWrapper();
            this.rawInputWrapper.LogUpdated += this.RawInputHelper_LogUpdated;
            this.rawInputWrapper.LogUpdatedWithException += this.RawInputHelper_LogUpdatedWithException;
            this.rawInputWrapper.UserActivityDetected += this.RawInputHelper_UserActivityDetected;
            this.rawInputWrapper.KeyboardKeyPressed += this.RawInputHelper_KeyboardKeyPressed;
            this.rawInputWrapper.MouseButtonClicked += this.RawInputHelper_MouseButtonClicked;
            this.rawInputWrapper.MouseWheelRotated += this.RawInputHelper_MouseWheelRotated;
            this.rawInputWrapper.MouseMoved += this.RawInputHelper_MouseMoved;
            this.rawInputWrapper.GameControllerButtonClicked += this.RawInputHelper_GameControllerButtonClicked;
            this.rawInputWrapper.GameControllerHatSwitchDirectionChanged += this.RawInputWrapper_GameControllerHatSwitchDirectionChanged;
            this.rawInputWrapper.DeviceConnectedOrDisconnected += this.RawInputHelper_DeviceConnectedOrDisconnected;
        }

        /// <summary>
        /// This is a lazy iterator, so GetDevices runs and logging happens only when the result is
        /// enumerated. Every device is logged, even those skipped from the result.
        /// </summary>
        public IEnumerable<string> GetInputDevices()
        {
            // Only the first keyboard and the first mouse are listed
            bool keyboardListed = false;
            bool mouseListed = false;

            foreach (RawInput.RawInputDeviceInfo device in this.rawInputWrapper.GetDevices())
            {
                VerboseLog.LogEventToFile($"Input device: {device.Type}, {device.Path}");

                switch (device.Type)
                {
                    case RawInput.RawInputDeviceType.RIM_TYPEKEYBOARD:
                        {
                            // Only the first keyboard is listed; later keyboards are still logged
                            // but not returned. The same applies to mice below.
                            if (keyboardListed)
                            {
                                break;
                            }

                            keyboardListed = true;

                            // A missing device name falls back to a generic label, so the result
                            // never contains null.
                            if (device.Name != null)
                            {
                                yield return device.Name;
                            }
                            else
                            {
                                yield return "Keyboard";
                            }

                            break;
                        }

                    case RawInput.RawInputDeviceType.RIM_TYPEMOUSE:
                        {
                            if (mouseListed)
                            {
                                break;
                            }

                            mouseListed = true;

                            if (device.Name != null)
                            {
                                yield return device.Name;
                            }
                            else
                            {
                                yield return "Mouse";
                            }

                            break;
                        }

                    // HID and joystick devices are not de-duplicated, so each one found is listed.
                    case RawInput.RawInputDeviceType.RIM_TYPEHID:
                        {
                            if (device.Name != null)
                            {
                                yield return device.Name;
                            }
                            else
                            {
                                yield return "Gamepad";
                            }

                            break;
                        }

                    case RawInput.RawInputDeviceType.RIM_TYPEJOYSTICK:
                        {
                            if (device.Name != null)
                            {
                                yield return device.Name;
                            }
                            else
                            {
                                yield return "Joystick";
                            }

                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Until this is called the timeout is a zero TimeSpan, so any positive gap between
        /// activities counts as inactivity.
        /// </summary>
        public void SetUserInactivityTimeout(TimeSpan timeout)
        {
            this.userInactivityTimeout = timeout;
        }

        /// <summary>
        /// The total only changes when an activity event arrives or detection is suspended, so a
        /// gap still in progress is not included.
        /// </summary>
        public TimeSpan GetUserInactivityDuration()
        {
            return this.userInactivityTime;
        }

        public UserInputStatistics GetUserInputStatistics()
        {
            // The distance is truncated to a whole number, and the wheel sum uses integer
            // division. For example, 50 becomes 2 and -50 becomes -2.
            return new UserInputStatistics
            {
                MouseButtonClickCount = this.mouseButtonClickCount,
                MouseButtonClicksPerMinuteCount = this.mouseButtonClicksPerMinuteCount,
                MousePointerMovementDistance = (long)this.mouseMovementDistance,
                MouseWheelRotation = this.mouseWheelRotation / 24,
                KeyboardKeyPressCount = this.keyboardKeyPressCount,
                KeyboardKeyPressesPerMinuteCount = this.keyboardKeyPressesPerMinuteCount,
                GameControllerButtonPressCount = this.gameControllerButtonClickCount,
                GameControllerButtonClicksPerMinuteCount = this.gameControllerButtonClicksPerMinuteCount
            };
        }

        /// <summary>
        /// Reading Handle creates the form's window handle if it does not exist yet, so renderForm
        /// must not be null.
        /// </summary>
        public void Initialize(Form renderForm)
        {
            this.rawInputWrapper.Initialize(renderForm.Handle, true);
        }

        /// <summary>
        /// Clearing the timestamp to MinValue makes CheckUserInactivityTimeout skip until a new
        /// baseline exists. The next activity after this reset only sets that baseline and adds no
        /// time.
        /// </summary>
        public void ResetUserInputDetector()
        {
            this.userInactivityTime = default(TimeSpan);
            this.lastUserActivityTimestamp = DateTime.MinValue;
        }

        /// <summary>
        /// Stamping the current time makes the first gap be measured from the start of detection.
        /// The wrapper is started even if it is already running, because the suspended flag is not
        /// checked here.
        /// </summary>
        public void StartGameControllerUsageDetection()
        {
            this.userInactivityTime = default(TimeSpan);
            this.lastUserActivityTimestamp = DateTime.Now;
            this.controllerUsageDetectionSuspended = false;
            this.rawInputWrapper.Start();
        }

        /// <summary>
        /// Behaves the same as a suspend; no counters or totals are cleared.
        /// </summary>
        public void StopGameControllerUsageDetection()
        {
            this.SuspendGameControllerUsageDetection();
        }

        /// <summary>
        /// The flag guard makes repeated calls harmless. The final check counts a trailing idle gap
        /// between the last activity and the moment of suspension.
        /// </summary>
        public void SuspendGameControllerUsageDetection()
        {
            if (this.controllerUsageDetectionSuspended == false)
            {
                VerboseLog.LogEventToFile("Game controller usage detection suspended");
                this.controllerUsageDetectionSuspended = true;
                this.rawInputWrapper.Stop();
                this.CheckUserInactivityTimeout();
            }
        }

        /// <summary>
        /// Restamping the time on resume keeps the suspended period from being counted as
        /// inactivity when the next activity arrives.
        /// </summary>
        public void ResumeGameControllerUsageDetection()
        {
            if (this.controllerUsageDetectionSuspended)
            {
                VerboseLog.LogEventToFile("Game controller usage detection resumed");
                this.controllerUsageDetectionSuspended = false;
                this.rawInputWrapper.Start();
                this.lastUserActivityTimestamp = DateTime.Now;
            }
        }

        /// <summary>
        /// Clears only the input statistics; the inactivity total and timestamp are left as they
        /// are.
        /// </summary>
        public void ResetControllerStatistics()
        {
            this.mouseMovementDistance = 0;
            this.mouseWheelRotation = 0;
            this.mouseButtonClickCount = 0;
            this.mouseButtonClicksPerMinuteCount = 0;
            this.mouseButtonClicksBuffer.Clear();
            this.keyboardKeyPressCount = 0;
            this.keyboardKeyPressesPerMinuteCount = 0;
            this.keyboardKeyPressesBuffer.Clear();
            this.gameControllerButtonClickCount = 0;
            this.gameControllerButtonClicksPerMinuteCount = 0;
            this.gameControllerButtonClicksBuffer.Clear();
        }

        public bool PreFilterDeviceChangeMessage(ref Message m)
        {
            // Forwards the window message to the wrapper and returns its result unchanged.
            return this.rawInputWrapper.PreFilterDeviceChangeMessage(ref m);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Event handlers are removed before the wrapper is disposed, so no disposed wrapper calls
        /// back into this object. The disposed flag is set even when disposing is false.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                if (this.rawInputWrapper != null)
                {
                    this.rawInputWrapper.LogUpdated -= this.RawInputHelper_LogUpdated;
                    this.rawInputWrapper.LogUpdatedWithException -= this.RawInputHelper_LogUpdatedWithException;
                    this.rawInputWrapper.UserActivityDetected -= this.RawInputHelper_UserActivityDetected;
                    this.rawInputWrapper.KeyboardKeyPressed -= this.RawInputHelper_KeyboardKeyPressed;
                    this.rawInputWrapper.MouseButtonClicked -= this.RawInputHelper_MouseButtonClicked;
                    this.rawInputWrapper.MouseWheelRotated -= this.RawInputHelper_MouseWheelRotated;
                    this.rawInputWrapper.MouseMoved -= this.RawInputHelper_MouseMoved;
                    this.rawInputWrapper.GameControllerButtonClicked -= this.RawInputHelper_GameControllerButtonClicked;
                    this.rawInputWrapper.DeviceConnectedOrDisconnected -= this.RawInputHelper_DeviceConnectedOrDisconnected;

                    ((IDisposable)this.rawInputWrapper).Dispose();
                }
            }

            this.disposed = true;
        }

        /// <summary>
        /// Keeps a one-minute sliding window. Take clicks at 0 s, 30 s and 70 s: at 70 s the 0 s
        /// entry is older than a minute and is removed, leaving 2. A peak of 2 stays in place.
        /// </summary>
        private void UpdateMouseButtonClicks()
        {
            // Remove mouse clicks older than 1 minute
            DateTime oneMinuteAgo = DateTime.Now.AddMinutes(-1);
            // The loop stops at the first recent entry, which is correct because the buffer is in
            // time order.
            while (this.mouseButtonClicksBuffer.Count > 0 &&
                   this.mouseButtonClicksBuffer[0] < oneMinuteAgo)
            {
                this.mouseButtonClicksBuffer.RemoveAt(0);
            }

            // Add new mouse click
            this.mouseButtonClickCount++;
            this.mouseButtonClicksBuffer.Add(DateTime.Now);
            // The peak is compared after the new click is added, so a single click in an empty
            // window already gives a peak of 1.
            if (this.mouseButtonClicksBuffer.Count > this.mouseButtonClicksPerMinuteCount)
            {
                this.mouseButtonClicksPerMinuteCount = this.mouseButtonClicksBuffer.Count;
            }
        }

        private void UpdateKeyboardKeyPresses()
        {
            // Remove key presses older than 1 minute
            DateTime oneMinuteAgo = DateTime.Now.AddMinutes(-1);
            while (this.keyboardKeyPressesBuffer.Count > 0 &&
                   this.keyboardKeyPressesBuffer[0] < oneMinuteAgo)
            {
                this.keyboardKeyPressesBuffer.RemoveAt(0);
            }

            // Add new key press
            this.keyboardKeyPressCount++;
            this.keyboardKeyPressesBuffer.Add(DateTime.Now);
            if (this.keyboardKeyPressesBuffer.Count > this.keyboardKeyPressesPerMinuteCount)
            {
                this.keyboardKeyPressesPerMinuteCount = this.keyboardKeyPressesBuffer.Count;
            }
        }

        private void UpdateGameControllerButtonClicks()
        {
            // Remove button clicks older than 1 minute
            DateTime oneMinuteAgo = DateTime.Now.AddMinutes(-1);
            while (this.gameControllerButtonClicksBuffer.Count > 0 &&
                   this.gameControllerButtonClicksBuffer[0] < oneMinuteAgo)
            {
                this.gameControllerButtonClicksBuffer.RemoveAt(0);
            }

            // Add new button click
            this.gameControllerButtonClickCount++;
            this.gameControllerButtonClicksBuffer.Add(DateTime.Now);
            if (this.gameControllerButtonClicksBuffer.Count > this.gameControllerButtonClicksPerMinuteCount)
            {
                this.gameControllerButtonClicksPerMinuteCount = this.gameControllerButtonClicksBuffer.Count;
            }
        }

        /// <summary>
        /// Activity is ignored while suspended, so the gap runs from the last stamp before
        /// suspension to the resume stamp, and Resume overwrites it.
        /// </summary>
        private void LogUserActivity()
        {
            if (this.controllerUsageDetectionSuspended)
            {
                return;
            }

            // Check user inactivity timeout before registering the new user activity
            this.CheckUserInactivityTimeout();

            // User activity - new timestamp
            this.lastUserActivityTimestamp = DateTime.Now;
        }

        /// <summary>
        /// Adds nothing when activity detection is turned off in the settings, or when there is no
        /// baseline timestamp yet.
        /// </summary>
        private void CheckUserInactivityTimeout()
        {
            if (ApplicationCore.Instance.Entities.ConfigurationSettings.DetectUserActivity == false)
            {
                return;
            }

            if (this.lastUserActivityTimestamp == DateTime.MinValue)
            {
                return;
            }

            // Difference between previous user activity timestamp and current timestamp
            TimeSpan inactivityDuration = DateTime.Now - this.lastUserActivityTimestamp;
            // The whole gap is added, not just the part over the timeout. With a 5-minute timeout,
            // a 7-minute gap adds 7 minutes, while a 4-minute gap adds nothing.
            if (inactivityDuration > this.userInactivityTimeout)
            {
                // Add the measured inactivity duration since last user activity
                this.userInactivityTime += inactivityDuration;
                Log.LogEventToFile("User inactivity for " + inactivityDuration);
            }
        }

        private void RawInputHelper_MouseMoved(object sender, RawInput.MouseMovedEventArgs e)
        {
            // Adds the straight-line length of each move. For example, DX 3 and DY 4 add 5 to the
            // distance.
            this.mouseMovementDistance += System.Math.Sqrt((e.DX * e.DX) + (e.DY * e.DY));
        }

        private void RawInputHelper_MouseWheelRotated(object sender, RawInput.MouseWheelRotatedEventArgs e)
        {
            this.mouseWheelRotation += e.Revolutions;
        }

        private void RawInputHelper_MouseButtonClicked(object sender, RawInput.MouseButtonClickedEventArgs e)
        {
            this.UpdateMouseButtonClicks();
        }

        private void RawInputHelper_GameControllerButtonClicked(object sender, RawInput.GameControllerButtonClickedEventArgs e)
        {
            // Only button-down states count, so a press followed by a release counts once.
            if (e.ButtonState == RawInput.ButtonState.ButtonDown)
            {
                this.UpdateGameControllerButtonClicks();
            }
        }

        private void RawInputWrapper_GameControllerHatSwitchDirectionChanged(object sender, RawInput.GameControllerHatSwitchDirectionChangedEventArgs e)
        {
            // Hat-switch presses are counted as game controller button clicks, using the same
            // counters and the same one-minute window.
            if (e.HatSwitchState == RawInput.HatSwitchState.HatSwitchPressed)
            {
                this.UpdateGameControllerButtonClicks();
            }
        }

        private void RawInputHelper_KeyboardKeyPressed(object sender, RawInput.KeyboardKeyPressedEventArgs e)
        {
            // Only the Pressed state counts, so a key's release does not add a second press.
            if (e.KeyState == RawInput.KeyState.Pressed)
            {
                this.UpdateKeyboardKeyPresses();
            }
        }

        /// <summary>
        /// This is the only handler that drives inactivity measurement. The statistics handlers
        /// never touch the activity timestamp.
        /// </summary>
        private void RawInputHelper_UserActivityDetected(object sender, EventArgs e)
        {
            this.LogUserActivity();
        }

        private void RawInputHelper_LogUpdated(object sender, RawInput.LogMessageEventArgs e)
        {
            Log.LogEventToFile(e.MessageText);
        }

        private void RawInputHelper_LogUpdatedWithException(object sender, RawInput.LogExceptionEventArgs e)
        {
            Log.LogExceptionToFile(e.ExceptionObject);
        }

        /// <summary>
        /// Always logs the change and speaks a message. A balloon notification is shown only when
        /// that setting is on, and the device list is refreshed only if the main form exists. The
        /// English message doubles as the localization key.
        /// </summary>
        private void RawInputHelper_DeviceConnectedOrDisconnected(object sender, RawInput.DeviceConnectedEventArgs e)
        {
            Log.LogEventToFile(e.Connected ? "Game controller connected" : "Game controller disconnected");

            if (ApplicationCore.Instance.Entities.ConfigurationSettings.DisplayBalloonTooltips)
            {
                ApplicationCore.Instance.ShowNotificationWindow(null, ApplicationCore.Instance.Localization.LocalizeString(e.Connected ? "Game controller connected" : "Game controller disconnected"));
            }

            if (ApplicationCore.Instance.MainFormInstance != null)
            {
                ApplicationCore.Instance.MainFormInstance.RefreshGamingDevicesList();
            }

            ApplicationCore.Instance.SpeakText(e.Connected ? "Controller connected" : "Controller disconnected");
        }
    }
}
