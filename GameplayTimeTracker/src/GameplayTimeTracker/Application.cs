/*
 * Represents one tracked game: it holds the game's properties, settings, accumulated statistics
 * and DPI-scaled icons, and it times the current play session. A session starts with
 * StartMonitoring and may be split by SuspendMonitoring and ResumeMonitoring. It ends with
 * StopMonitoring, which folds the open interval into the durations, reads input statistics from
 * the shared game detector and hands everything to AddApplicationSession. AddApplicationSession
 * updates this application's statistics and today's aggregate, then saves both.
 * SaveCurrentStatisticsToRegistry writes a snapshot of a running session to the registry, and
 * StopMonitoring later removes its index. SaveProperties, SaveStatistics and SaveIcons each find
 * or insert the same database row by Id and write the resulting key back to Id.
 */
using System;
using System.Drawing;
using System.IO.Compression;
using System.Linq;
using System.Speech.Synthesis;
using System.Windows.Forms;
using Microsoft.Win32;

namespace GameplayTimeTracker
{
    /// <summary>
    /// Abstract base for the kinds of tracked application. SaveProperties tells WinApiApplication,
    /// UwpApplication and EmulatedApplication apart by type tests. Run, CreateDesktopShortcut,
    /// RequiresFileSystemRedirection and InstallationFolderSize are the members derived types can
    /// override.
    /// </summary>
    public abstract class Application : IDisposable
    {
        #region Fields

        /// <summary>
        /// Created once in the constructor and exposed by reference, so callers change these
        /// objects in place and the Save methods persist whatever they hold.
        /// </summary>
        private readonly ApplicationProperties properties;
        private readonly ApplicationStatistics statistics;
        private readonly ApplicationSettings settings;

        /// <summary>
        /// Each wrapper is bound to one fixed size and is given GetIcon as its source of bitmaps.
        /// ResetProductIcon clears them and Dispose disposes them.
        /// </summary>
        private readonly CustomImage productIcon16x16;
        private readonly CustomImage productIcon32x32;
        private readonly CustomImage productIcon48x48;
        private readonly CustomImage productIcon256x256;

        /// <summary>
        /// Set once Dispose(bool) has run, so later Dispose calls do nothing.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Changed only through MoveToGroup. SaveProperties reads its Id, so it must be set before
        /// saving.
        /// </summary>
        private Group parentGroup;

        /// <summary>
        /// Non-null while a session is running. IsRunning tests it and StopMonitoring clears it.
        /// </summary>
        private DateTime? currentSessionStartTime;
        /// <summary>
        /// Start of the currently open, unsuspended interval. It is null while suspended or
        /// stopped, and time since this moment is not yet counted in the duration fields.
        /// </summary>
        private DateTime? currentSessionResumeTime;
        /// <summary>
        /// Sum of all closed intervals of the current session; SuspendMonitoring adds each interval
        /// here.
        /// </summary>
        private TimeSpan currentSessionDuration;
        /// <summary>
        /// Grows exactly like currentSessionDuration until StopMonitoring subtracts the user
        /// inactivity time from it.
        /// </summary>
        private TimeSpan currentSessionInteractiveDuration;

        /// <summary>
        /// Session runtime that must be exceeded before the next voice message is due. It is zero
        /// while no session is running.
        /// </summary>
        private TimeSpan nextVoiceIndicationInterval;

        //----------
        private Bitmap scaledProductIcon16x16;

        /// <summary>
        /// This field and the other scaledProductIcon fields cache the DPI-scaled bitmaps that the
        /// Scaled getters build on first access. Each one stays cached until ResetProductIcon or
        /// Dispose disposes it and sets it to null.
        /// </summary>
        private Bitmap scaledProductIcon32x32;

        private Bitmap scaledProductIcon48x48;

        private Bitmap scaledProductIcon256x256;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Id 0 marks an application with no database row yet; the first Save call inserts a row
        /// and stores its key here. A new instance starts stopped, with zero durations.
        /// </summary>
        public Application()
        {
            this.properties = new ApplicationProperties();
            this.statistics = new ApplicationStatistics();
            this.settings = new ApplicationSettings();

            this.productIcon16x16 = new CustomImage(16, this.GetIcon);
            this.productIcon32x32 = new CustomImage(32, this.GetIcon);
            this.productIcon48x48 = new CustomImage(48, this.GetIcon);
            this.productIcon256x256 = new CustomImage(256, this.GetIcon);

            this.Id = 0;

            this.currentSessionStartTime = null;
            this.currentSessionResumeTime = null;
            this.currentSessionDuration = new TimeSpan();
            this.currentSessionInteractiveDuration = new TimeSpan();

            this.nextVoiceIndicationInterval = new TimeSpan();
        }

        #endregion Constructors

        #region Properties

        public Int64 Id
        {
            get;
            set;
        }

        /// <summary>
        /// Properties, Statistics and Settings return the same instances on every call.
        /// </summary>
        public ApplicationProperties Properties => this.properties;

        public ApplicationStatistics Statistics => this.statistics;

        public ApplicationSettings Settings => this.settings;

        public Group ParentGroup => this.parentGroup;

        /// <summary>
        /// A suspended session still counts as running, because suspending clears only the resume
        /// time, not the start time.
        /// </summary>
        public Boolean IsRunning => this.currentSessionStartTime.HasValue;

        public TimeSpan CurrentSessionRuntime
        {
            get
            {
                // Adds the live interval to the closed ones. For example, 20 closed minutes plus a
                // resume 5 minutes ago gives 25 minutes. While suspended, only the closed time is
                // returned.
                var result = this.currentSessionDuration;

                if (this.currentSessionResumeTime.HasValue)
                {
                    result += DateTime.Now - this.currentSessionResumeTime.Value;
                }

                return result;
            }
        }

        public CustomImage ProductIcon16x16 => this.productIcon16x16;

        public CustomImage ProductIcon32x32 => this.productIcon32x32;

        public CustomImage ProductIcon48x48 => this.productIcon48x48;

        public CustomImage ProductIcon256x256 => this.productIcon256x256;

        //---------
        public Bitmap ScaledProductIcon16x16
        {
            get
            {
                // The source is the smallest stored size not below the DPI-scaled target, so icons
                // are scaled down rather than up where possible, and each later step also runs if
                // the earlier scaling returned null. For example, a target of 24 fails the tests
                // for above 48 and above 32 and passes the test for above 16, so the 32x32 image
                // is scaled down.
                if (this.scaledProductIcon16x16 == null)
                {
                    int requiredDimension = Support.Drawing.ScaleToDesktopDpi(16, ApplicationCore.Instance.DesktopDpi);

                    if (requiredDimension > 48 && this.ProductIcon256x256 != null)
                    {
                        this.scaledProductIcon16x16 = Support.Drawing.GetScaledImage(this.ProductIcon256x256.Bitmap, requiredDimension, requiredDimension);
                    }

                    if (this.scaledProductIcon16x16 == null && requiredDimension > 32 && this.ProductIcon48x48 != null)
                    {
                        this.scaledProductIcon16x16 = Support.Drawing.GetScaledImage(this.ProductIcon48x48.Bitmap, requiredDimension, requiredDimension);
                    }

                    if (this.scaledProductIcon16x16 == null && requiredDimension > 16 && this.ProductIcon32x32 != null)
                    {
                        this.scaledProductIcon16x16 = Support.Drawing.GetScaledImage(this.ProductIcon32x32.Bitmap, requiredDimension, requiredDimension);
                    }

                    if (this.scaledProductIcon16x16 == null)
                    {
                        // Last resort with no size test: for a target of 16 or less, the native
                        // 16x16 image is scaled.
                        this.scaledProductIcon16x16 = Support.Drawing.GetScaledImage(this.ProductIcon16x16.Bitmap, requiredDimension, requiredDimension);
                    }
                }

                return this.scaledProductIcon16x16;
            }
        }

        public Bitmap ScaledProductIcon32x32
        {
            get
            {
                if (this.scaledProductIcon32x32 == null)
                {
                    // Same choice as the 16x16 getter but with no 16x16 step; a target of 32 or
                    // less scales the 32x32 image.
                    int requiredDimension = Support.Drawing.ScaleToDesktopDpi(32, ApplicationCore.Instance.DesktopDpi);

                    if (requiredDimension > 48 && this.ProductIcon256x256 != null)
                    {
                        this.scaledProductIcon32x32 = Support.Drawing.GetScaledImage(this.ProductIcon256x256.Bitmap, requiredDimension, requiredDimension);
                    }

                    if (this.scaledProductIcon32x32 == null && requiredDimension > 32 && this.ProductIcon48x48 != null)
                    {
                        this.scaledProductIcon32x32 = Support.Drawing.GetScaledImage(this.ProductIcon48x48.Bitmap, requiredDimension, requiredDimension);
                    }

                    if (this.scaledProductIcon32x32 == null)
                    {
                        this.scaledProductIcon32x32 = Support.Drawing.GetScaledImage(this.ProductIcon32x32.Bitmap, requiredDimension, requiredDimension);
                    }
                }

                return this.scaledProductIcon32x32;
            }
        }

        public Bitmap ScaledProductIcon48x48
        {
            get
            {
                if (this.scaledProductIcon48x48 == null)
                {
                    int requiredDimension = Support.Drawing.ScaleToDesktopDpi(48, ApplicationCore.Instance.DesktopDpi);

                    // Targets above 48 come from the 256x256 image. Otherwise the 48x48 image is
                    // scaled, and the 32x32 image is used only if that returned null.
                    if (requiredDimension > 48 && this.ProductIcon256x256 != null)
                    {
                        this.scaledProductIcon48x48 = Support.Drawing.GetScaledImage(this.ProductIcon256x256.Bitmap, requiredDimension, requiredDimension);
                    }

                    if (this.scaledProductIcon48x48 == null && this.ProductIcon48x48 != null)
                    {
                        this.scaledProductIcon48x48 = Support.Drawing.GetScaledImage(this.ProductIcon48x48.Bitmap, requiredDimension, requiredDimension);
                    }

                    if (this.scaledProductIcon48x48 == null)
                    {
                        this.scaledProductIcon48x48 = Support.Drawing.GetScaledImage(this.ProductIcon32x32.Bitmap, requiredDimension, requiredDimension);
                    }
                }

                return this.scaledProductIcon48x48;
            }
        }

        public Bitmap ScaledProductIcon256x256
        {
            get
            {
                if (this.scaledProductIcon256x256 == null)
                {
                    int requiredDimension = Support.Drawing.ScaleToDesktopDpi(256, ApplicationCore.Instance.DesktopDpi);

                    // Always prefers the 256x256 image whatever the DPI, falling back to the 32x32
                    // image only if scaling returned null.
                    if (this.ProductIcon256x256 != null)
                    {
                        this.scaledProductIcon256x256 = Support.Drawing.GetScaledImage(this.ProductIcon256x256.Bitmap, requiredDimension, requiredDimension);
                    }

                    if (this.scaledProductIcon256x256 == null)
                    {
                        this.scaledProductIcon256x256 = Support.Drawing.GetScaledImage(this.ProductIcon32x32.Bitmap, requiredDimension, requiredDimension);
                    }
                }

                return this.scaledProductIcon256x256;
            }
        }

        /// <summary>
        /// GetIcon passes this value to Support.Wow64FileSystemRedirector around icon extraction;
        /// derived types override it.
        /// </summary>
        public virtual Boolean RequiresFileSystemRedirection => false;

        public virtual Int64 InstallationFolderSize => 0;

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns true at most once per threshold. When the runtime passes the current threshold,
        /// the threshold moves to the next whole multiple of the configured interval above the
        /// elapsed whole minutes.
        /// </summary>
        public Boolean IsVoiceIndicationRequired()
        {
            if (!ApplicationCore.Instance.Entities.ConfigurationSettings.EnableVoiceMessagesAboutSessionDuration)
            {
                return false;
            }

            if (this.CurrentSessionRuntime > this.nextVoiceIndicationInterval)
            {
                int runningSessionTotalMinutesCount = (int)this.CurrentSessionRuntime.TotalMinutes;
                int intervalTotalMinutesCount = (int)ApplicationCore.Instance.Entities.ConfigurationSettings.IntervalOfVoiceMessagesAboutSessionDuration.TotalMinutes;
                // With a 30-minute interval and 61 minutes elapsed, 61 / 30 = 2, so the next
                // threshold is (2 + 1) * 30 = 90 minutes. A message missed at 60 minutes is
                // therefore not repeated; seconds are dropped by the int casts.
                int periodTotalMinutesCount = ((runningSessionTotalMinutesCount / intervalTotalMinutesCount) + 1) * intervalTotalMinutesCount;
                this.nextVoiceIndicationInterval = new TimeSpan(hours: 0, minutes: periodTotalMinutesCount, seconds: 0);

                return true;
            }

            return false;
        }

        /// <summary>
        /// A second call while a session runs returns early and keeps that session's times.
        /// </summary>
        public void StartMonitoring()
        {
            if (this.IsRunning)
            {
                return;
            }

            this.currentSessionStartTime = DateTime.Now;
            this.currentSessionResumeTime = this.currentSessionStartTime;
            this.currentSessionDuration = new TimeSpan();
            this.currentSessionInteractiveDuration = new TimeSpan();

            // The first voice message becomes due after one configured interval.
            this.nextVoiceIndicationInterval = ApplicationCore.Instance.Entities.ConfigurationSettings.IntervalOfVoiceMessagesAboutSessionDuration;
        }

        public void StopMonitoring()
        {
            if (!this.IsRunning)
            {
                return;
            }

            // Closing the open interval first moves all elapsed time into both duration fields
            // before inactivity is subtracted.
            this.SuspendMonitoring();

            // Inactivity is subtracted only when it does not exceed the interactive time, so the
            // interactive duration never becomes negative.
            if (ApplicationCore.Instance.GameDetector.GetUserInactivityDuration() <= this.currentSessionInteractiveDuration)
            {
                this.currentSessionInteractiveDuration -= ApplicationCore.Instance.GameDetector.GetUserInactivityDuration();
            }

            UserInputStatistics controllerStatistics;

            // When input statistics are disabled, a newly constructed UserInputStatistics is
            // recorded instead of the detector's counts.
            if (ApplicationCore.Instance.Entities.ConfigurationSettings.CollectControllerUsageStats)
            {
                controllerStatistics = ApplicationCore.Instance.GameDetector.GetUserInputStatistics();
            }
            else
            {
                controllerStatistics = new UserInputStatistics();
            }

            // The detector is reset only after its counts have been read, so the next session's
            // counts start from the reset.
            ApplicationCore.Instance.GameDetector.ResetUserInputDetector();

            // The start time must still be set here because its value is passed on. Clearing it
            // afterwards ends the session; the resume time is already null from SuspendMonitoring.
            this.AddApplicationSession(this.currentSessionStartTime.Value, this.currentSessionDuration, this.currentSessionInteractiveDuration, controllerStatistics);

            this.currentSessionStartTime = null;
            // Stays zero until the next StartMonitoring sets a threshold again.
            this.nextVoiceIndicationInterval = new TimeSpan();

            // Removes the ApplicationIndex value written by SaveCurrentStatisticsToRegistry and
            // leaves the other values in place.
            this.DeleteCurrentStatisticsFromRegistry();
        }

        /// <summary>
        /// Calling this again while suspended adds nothing. Full and interactive time grow equally
        /// here; only StopMonitoring and SaveCurrentStatisticsToRegistry subtract inactivity from
        /// the interactive time.
        /// </summary>
        public void SuspendMonitoring()
        {
            if (this.currentSessionResumeTime.HasValue)
            {
                var currentIntervalDuration = DateTime.Now - this.currentSessionResumeTime.Value;

                this.currentSessionDuration += currentIntervalDuration;
                this.currentSessionInteractiveDuration += currentIntervalDuration;

                this.currentSessionResumeTime = null;
            }
        }

        /// <summary>
        /// Opens a new interval only when none is open; it does not check IsRunning.
        /// </summary>
        public void ResumeMonitoring()
        {
            if (!this.currentSessionResumeTime.HasValue)
            {
                this.currentSessionResumeTime = DateTime.Now;
            }
        }

        /// <summary>
        /// Records one finished session. The Last values are set first, then added to the totals
        /// and compared with the longest and maximum values, so every running sum is built from the
        /// Last fields. Per-minute rates keep a maximum but no total. The application statistics
        /// are saved to the database, and then the same Last values are added to today's aggregate,
        /// which is saved separately.
        /// </summary>
        public void AddApplicationSession(DateTime sessionStartTime, TimeSpan runtimeFull, TimeSpan runtimeInteractive, UserInputStatistics userInputStatistics)
        {
            // Update application statistics
            this.Statistics.RunCount++;
            this.Statistics.LastRunDateTime = sessionStartTime;
            this.Statistics.Runtime.Last.Full = runtimeFull;
            this.Statistics.Runtime.Last.Interactive = runtimeInteractive;

            this.Statistics.Runtime.Total.Full += this.Statistics.Runtime.Last.Full;
            this.Statistics.Runtime.Total.Interactive += this.Statistics.Runtime.Last.Interactive;

            // Longest values change only when a session is strictly longer, so a tie keeps the
            // earlier record.
            if (this.Statistics.Runtime.Last.Full > this.Statistics.Runtime.Longest.Full)
            {
                this.Statistics.Runtime.Longest.Full = this.Statistics.Runtime.Last.Full;
            }

            if (this.Statistics.Runtime.Last.Interactive > this.Statistics.Runtime.Longest.Interactive)
            {
                this.Statistics.Runtime.Longest.Interactive = this.Statistics.Runtime.Last.Interactive;
            }

            // Mouse
            this.Statistics.Mouse.LastButtonClickCount = userInputStatistics.MouseButtonClickCount;
            this.Statistics.Mouse.TotalButtonClickCount += this.Statistics.Mouse.LastButtonClickCount;

            this.Statistics.Mouse.LastButtonClicksPerMinuteCount = userInputStatistics.MouseButtonClicksPerMinuteCount;

            if (this.Statistics.Mouse.LastButtonClicksPerMinuteCount > this.Statistics.Mouse.MaxButtonClicksPerMinuteCount)
            {
                this.Statistics.Mouse.MaxButtonClicksPerMinuteCount = this.Statistics.Mouse.LastButtonClicksPerMinuteCount;
            }

            this.Statistics.Mouse.LastPointerMovementDistance = userInputStatistics.MousePointerMovementDistance;
            this.Statistics.Mouse.TotalPointerMovementDistance += this.Statistics.Mouse.LastPointerMovementDistance;

            this.Statistics.Mouse.LastWheelRotation = userInputStatistics.MouseWheelRotation;
            this.Statistics.Mouse.TotalWheelRotation += this.Statistics.Mouse.LastWheelRotation;

            // Keyboard
            this.Statistics.Keyboard.LastKeyPressCount = userInputStatistics.KeyboardKeyPressCount;
            this.Statistics.Keyboard.TotalKeyPressCount += this.Statistics.Keyboard.LastKeyPressCount;

            this.Statistics.Keyboard.LastKeyPressesPerMinuteCount = userInputStatistics.KeyboardKeyPressesPerMinuteCount;

            if (this.Statistics.Keyboard.LastKeyPressesPerMinuteCount > this.Statistics.Keyboard.MaxKeyPressesPerMinuteCount)
            {
                this.Statistics.Keyboard.MaxKeyPressesPerMinuteCount = this.Statistics.Keyboard.LastKeyPressesPerMinuteCount;
            }

            // Game Controller
            this.Statistics.GameController.LastButtonPressCount = userInputStatistics.GameControllerButtonPressCount;
            this.Statistics.GameController.TotalButtonPressCount += this.Statistics.GameController.LastButtonPressCount;

            this.Statistics.GameController.LastButtonClicksPerMinuteCount = userInputStatistics.GameControllerButtonClicksPerMinuteCount;

            if (this.Statistics.GameController.LastButtonClicksPerMinuteCount > this.Statistics.GameController.MaxButtonClicksPerMinuteCount)
            {
                this.Statistics.GameController.MaxButtonClicksPerMinuteCount = this.Statistics.GameController.LastButtonClicksPerMinuteCount;
            }

            // Save application statistics
            this.SaveStatistics();

            // Update aggregated statistics

            StatisticsForDay todayStatistics = ApplicationCore.Instance.Entities.Statistics.TodayStatistics;

            // Today's aggregate counts the run and adds the same Last values, but it keeps no
            // per-minute rates or longest values.
            todayStatistics.RunCount++;
            todayStatistics.Runtime.Full += this.Statistics.Runtime.Last.Full;
            todayStatistics.Runtime.Interactive += this.Statistics.Runtime.Last.Interactive;
            todayStatistics.MouseButtonClickCount += this.Statistics.Mouse.LastButtonClickCount;
            todayStatistics.MouseMovementDistance += this.Statistics.Mouse.LastPointerMovementDistance;
            todayStatistics.MouseWheelRotation += this.Statistics.Mouse.LastWheelRotation;
            todayStatistics.KeyboardKeyPressCount += this.Statistics.Keyboard.LastKeyPressCount;
            todayStatistics.GameControllerButtonPressCount += this.Statistics.GameController.LastButtonPressCount;
            todayStatistics.Save();
        }

        /// <summary>
        /// Snapshots a running session without changing its state. The durations are copied to
        /// locals, and the live interval and inactivity are applied only to those copies, so
        /// monitoring continues unchanged. Does nothing when no session is running.
        /// </summary>
        public void SaveCurrentStatisticsToRegistry()
        {
            if (!this.IsRunning)
            {
                return;
            }

            var currentSessionDuration = this.currentSessionDuration;
            var currentSessionInteractiveDuration = this.currentSessionInteractiveDuration;

            // While the session is suspended, the stored durations are written as they are, with
            // no inactivity subtracted.
            if (currentSessionResumeTime.HasValue)
            {
                currentSessionDuration += DateTime.Now - this.currentSessionResumeTime.Value;
                currentSessionInteractiveDuration += DateTime.Now - this.currentSessionResumeTime.Value;
                currentSessionInteractiveDuration -= ApplicationCore.Instance.GameDetector.GetUserInactivityDuration();
            }

            UserInputStatistics controllerUsageStatistics;

            if (ApplicationCore.Instance.Entities.ConfigurationSettings.CollectControllerUsageStats)
            {
                controllerUsageStatistics = ApplicationCore.Instance.GameDetector.GetUserInputStatistics();
            }
            else
            {
                controllerUsageStatistics = new UserInputStatistics();
            }

            try
            {
                using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\garrotra\GameplayTimeTracker\LastApplication"))
                {
                    if (rk != null)
                    {
                        // The application is identified only by its position in the shared
                        // Applications list, so the stored index matches this application only
                        // while that list keeps the same order.
                        int applicationIndex = ApplicationCore.Instance.Entities.Applications.Items.IndexOf(this);

                        // Identification block
                        rk.SetValue("ApplicationIndex", applicationIndex, RegistryValueKind.DWord);

                        // Statistics block
                        rk.SetValue("LastRuntime", currentSessionDuration.Ticks, RegistryValueKind.QWord);
                        // Durations and the start time are written as tick counts in QWORD values,
                        // which hold the full 64-bit range. The input counts use DWORD values,
                        // except the movement distance, which uses QWORD.
                        rk.SetValue("LastInteractiveRuntime", currentSessionInteractiveDuration.Ticks, RegistryValueKind.QWord);
                        rk.SetValue("LastRunDateTime", this.currentSessionStartTime.Value.Ticks, RegistryValueKind.QWord);

                        rk.SetValue("LastMouseButtonClickCount", controllerUsageStatistics.MouseButtonClickCount, RegistryValueKind.DWord);
                        rk.SetValue("LastMouseButtonClicksPerMinuteCount", controllerUsageStatistics.MouseButtonClicksPerMinuteCount, RegistryValueKind.DWord);
                        rk.SetValue("LastMouseMovementDistance", controllerUsageStatistics.MousePointerMovementDistance, RegistryValueKind.QWord);
                        rk.SetValue("LastMouseWheelRotation", controllerUsageStatistics.MouseWheelRotation, RegistryValueKind.DWord);

                        rk.SetValue("LastKeyboardKeyPressCount", controllerUsageStatistics.KeyboardKeyPressCount, RegistryValueKind.DWord);
                        rk.SetValue("LastKeyboardKeyPressesPerMinuteCount", controllerUsageStatistics.KeyboardKeyPressesPerMinuteCount, RegistryValueKind.DWord);

                        rk.SetValue("LastGameControllerButtonPressCount", controllerUsageStatistics.GameControllerButtonPressCount, RegistryValueKind.DWord);
                        rk.SetValue("LastGameControllerButtonClicksPerMinuteCount", controllerUsageStatistics.GameControllerButtonClicksPerMinuteCount, RegistryValueKind.DWord);

                        // Flush writes the values out before the key is closed by the using block.
                        rk.Flush();

                        Support.Log.LogEventToFile("Current application statistics were auto-saved to registry");
                    }
                }
            }
            catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
            {
                // Any exception except OutOfMemoryException is logged and not passed to the
                // caller.
                Support.Log.LogExceptionToFile(ex);
            }
        }

        /// <summary>
        /// Reference comparison makes moving to the current group a no-op. Otherwise the
        /// application is removed from its old group, if it has one, then added to the new group
        /// and recorded as its parent.
        /// </summary>
        public void MoveToGroup(Group group)
        {
            if (!Object.ReferenceEquals(group, this.parentGroup))
            {
                if (this.parentGroup != null)
                {
                    this.parentGroup.RemoveApplication(this);
                }

                group.AddApplication(this);
                this.parentGroup = group;
            }
        }

        /// <summary>
        /// Clears the four stored icons and disposes the cached scaled bitmaps, so the next Scaled
        /// access rebuilds them from the cleared sources.
        /// </summary>
        public void ResetProductIcon()
        {
            this.ProductIcon16x16.Clear();
            this.ProductIcon32x32.Clear();
            this.ProductIcon48x48.Clear();
            this.ProductIcon256x256.Clear();

            if (this.scaledProductIcon16x16 != null)
            {
                this.scaledProductIcon16x16.Dispose();
                this.scaledProductIcon16x16 = null;
            }

            if (this.scaledProductIcon32x32 != null)
            {
                this.scaledProductIcon32x32.Dispose();
                this.scaledProductIcon32x32 = null;
            }

            if (this.scaledProductIcon48x48 != null)
            {
                this.scaledProductIcon48x48.Dispose();
                this.scaledProductIcon48x48 = null;
            }

            if (this.scaledProductIcon256x256 != null)
            {
                this.scaledProductIcon256x256.Dispose();
                this.scaledProductIcon256x256 = null;
            }
        }

        /// <summary>
        /// Updates the row with this Id, or adds a new row when none is found, as for an Id of 0.
        /// After SaveChanges, the key the database generated for an inserted row is copied to Id,
        /// so later saves update that same row.
        /// </summary>
        public Boolean SaveProperties()
        {
            return MainEntities.ExecuteDatabaseQueries(context =>
            {
                // Try to find specified database record
                EFModels.Models.Applications databaseRecord = context.Applications.FirstOrDefault(a => a.Id == this.Id);

                // Create new database record if the specified record was not found
                if (databaseRecord == null)
                {
                    databaseRecord = new EFModels.Models.Applications();
                    context.Applications.Add(databaseRecord);
                }

                // Update database record
                databaseRecord.GroupId = this.ParentGroup.Id != 0 ? this.ParentGroup.Id : (Int64?)null;

                // Common data
                databaseRecord.CompanyName = this.Properties.CompanyName;
                databaseRecord.ProductDescription = this.Properties.ProductDescription;
                databaseRecord.IconFileName = this.Properties.ProductIconFileName;
                databaseRecord.ProductName = this.Properties.ProductName;
                databaseRecord.ProductVersion = this.Properties.ProductVersion;

                // Settings
                databaseRecord.OptShouldBeFinished = this.Settings.ShouldBeFinished;
                databaseRecord.OptBackupGameFilesAfterEachSession = this.Settings.BackupGameFilesAfterEachSession;
                databaseRecord.OptOverrideOverlayWindowLocation = this.Settings.OverrideOverlayWindowLocation;
                // The overlay location is stored as its ToString text.
                databaseRecord.OptOverlayWindowLocation = this.Settings.OverlayWindowLocation.ToString();

                // Additional data
                databaseRecord.InfoComment = this.Properties.Comment;
                databaseRecord.InfoFinished = this.Properties.Finished;

                // WinAPI specific data
                WinApiApplication winApiApplication = this as WinApiApplication;

                if (winApiApplication != null)
                {
                    databaseRecord.ProcessArchitecture = winApiApplication.Architecture.ToString();
                    databaseRecord.ExecutableFileName = winApiApplication.ExecutableFileName;
                    databaseRecord.CommandLineArguments = winApiApplication.CommandLineArguments;
                    databaseRecord.GameDefinitionFileName = winApiApplication.GameDefinitionFileName;
                    databaseRecord.UserDataPath = winApiApplication.UserDataPath;
                    databaseRecord.LauncherFileName = winApiApplication.LauncherFileName;
                    databaseRecord.InstallationFolderPathOffset = winApiApplication.InstallationFolderPathOffset;

                    databaseRecord.GraphicsPlatform = winApiApplication.Platform.ToString();
                    databaseRecord.ReleaseDate = winApiApplication.ReleaseDate;

                    databaseRecord.ApplicationType = ApplicationType.WinApi.ToString();
                }

                // UWP specific data
                UwpApplication uwpApplication = this as UwpApplication;

                if (uwpApplication != null)
                {
                    databaseRecord.UwpPackageName = uwpApplication.PackageName;
                    databaseRecord.UwpPackageFamilyName = uwpApplication.PackageFamilyName;
                    databaseRecord.UwpActivationLink = uwpApplication.ActivationLink;
                    databaseRecord.UwpLargeImageFileName = uwpApplication.LargeImageFileName;

                    databaseRecord.ApplicationType = ApplicationType.Uwp.ToString();
                }

                // Emulated data
                EmulatedApplication emulatedApplication = this as EmulatedApplication;

                if (emulatedApplication != null)
                {
                    databaseRecord.ApplicationType = ApplicationType.Emulated.ToString();
                }

                context.SaveChanges();

                // Writing the key back is what turns a first insert into updates on later calls of
                // any Save method.
                this.Id = databaseRecord.Id;

                return true;
            });
        }

        /// <summary>
        /// Writes every statistics column to the same row SaveProperties uses, inserting the row if
        /// it is missing. Each DateTimeOffset is split into a UTC DateTime and its offset in ticks,
        /// and every TimeSpan is stored as ticks.
        /// </summary>
        public Boolean SaveStatistics()
        {
            return MainEntities.ExecuteDatabaseQueries(context =>
            {
                // Try to find specified database record
                EFModels.Models.Applications databaseRecord = context.Applications.FirstOrDefault(a => a.Id == this.Id);

                // Create new database record if the specified record was not found
                if (databaseRecord == null)
                {
                    databaseRecord = new EFModels.Models.Applications();
                    context.Applications.Add(databaseRecord);
                }

                // Update database record
                databaseRecord.StatFirstRunDateTimeUtc = this.Statistics.FirstRunDateTime.UtcDateTime;
                databaseRecord.StatFirstRunDateTimeOffset = this.Statistics.FirstRunDateTime.Offset.Ticks;

                databaseRecord.StatLastGameControllerButtonClicksPerMinuteCount = this.Statistics.GameController.LastButtonClicksPerMinuteCount;
                databaseRecord.StatLastGameControllerButtonPressCount = this.Statistics.GameController.LastButtonPressCount;

                databaseRecord.StatLastInteractiveRuntime = this.Statistics.Runtime.Last.Interactive.Ticks;

                databaseRecord.StatLastKeyboardKeyPressCount = this.Statistics.Keyboard.LastKeyPressCount;
                databaseRecord.StatLastKeyboardKeyPressesPerMinuteCount = this.Statistics.Keyboard.LastKeyPressesPerMinuteCount;

                databaseRecord.StatLastMouseButtonClickCount = this.Statistics.Mouse.LastButtonClickCount;
                databaseRecord.StatLastMouseButtonClicksPerMinuteCount = this.Statistics.Mouse.LastButtonClicksPerMinuteCount;
                databaseRecord.StatLastMousePointerMovementDistance = this.Statistics.Mouse.LastPointerMovementDistance;
                databaseRecord.StatLastMouseWheelRotation = this.Statistics.Mouse.LastWheelRotation;

                databaseRecord.StatLastRunDateTimeUtc = this.Statistics.LastRunDateTime.UtcDateTime;
                databaseRecord.StatLastRunDateTimeOffset = this.Statistics.LastRunDateTime.Offset.Ticks;

                databaseRecord.StatLastFullRuntime = this.Statistics.Runtime.Last.Full.Ticks;

                databaseRecord.StatLongestInteractiveRuntime = this.Statistics.Runtime.Longest.Interactive.Ticks;
                databaseRecord.StatLongestFullRuntime = this.Statistics.Runtime.Longest.Full.Ticks;

                databaseRecord.StatMaxGameControllerButtonClicksPerMinuteCount = this.Statistics.GameController.MaxButtonClicksPerMinuteCount;
                databaseRecord.StatMaxKeyboardKeyPressesPerMinuteCount = this.Statistics.Keyboard.MaxKeyPressesPerMinuteCount;
                databaseRecord.StatMaxMouseButtonClicksPerMinuteCount = this.Statistics.Mouse.MaxButtonClicksPerMinuteCount;

                databaseRecord.StatRunCount = this.Statistics.RunCount;

                databaseRecord.StatTotalGameControllerButtonPressCount = this.Statistics.GameController.TotalButtonPressCount;
                databaseRecord.StatTotalInteractiveRuntime = this.Statistics.Runtime.Total.Interactive.Ticks;
                databaseRecord.StatTotalKeyboardKeyPressCount = this.Statistics.Keyboard.TotalKeyPressCount;
                databaseRecord.StatTotalMouseButtonClickCount = this.Statistics.Mouse.TotalButtonClickCount;
                databaseRecord.StatTotalMousePointerMovementDistance = this.Statistics.Mouse.TotalPointerMovementDistance;
                databaseRecord.StatTotalMouseWheelRotation = this.Statistics.Mouse.TotalWheelRotation;
                databaseRecord.StatTotalFullRuntime = this.Statistics.Runtime.Total.Full.Ticks;

                context.SaveChanges();

                this.Id = databaseRecord.Id;

                return true;
            });
        }

        /// <summary>
        /// Stores the byte form of each of the four product icons in its own column, with the same
        /// find-or-insert and Id write-back as the other Save methods.
        /// </summary>
        public Boolean SaveIcons()
        {
            return MainEntities.ExecuteDatabaseQueries(context =>
            {
                // Try to find specified database record
                EFModels.Models.Applications databaseRecord = context.Applications.FirstOrDefault(a => a.Id == this.Id);

                // Create new database record if the specified record was not found
                if (databaseRecord == null)
                {
                    databaseRecord = new EFModels.Models.Applications();
                    context.Applications.Add(databaseRecord);
                }

                // Update database record
                databaseRecord.Icon16x16 = this.ProductIcon16x16.GetByteArray();
                databaseRecord.Icon32x32 = this.ProductIcon32x32.GetByteArray();
                databaseRecord.Icon48x48 = this.ProductIcon48x48.GetByteArray();
                databaseRecord.Icon256x256 = this.ProductIcon256x256.GetByteArray();

                context.SaveChanges();

                this.Id = databaseRecord.Id;

                return true;
            });
        }

        /// <summary>
        /// Run and CreateDesktopShortcut return false in this base class; derived types override
        /// them.
        /// </summary>
        public virtual Boolean Run()
        {
            return false;
        }

        public virtual Boolean CreateDesktopShortcut()
        {
            return false;
        }

        /// <summary>
        /// Shows the product name followed by the total full runtime as formatted by
        /// CustomTimeSpan.
        /// </summary>
        public override String ToString()
        {
            return this.properties.ProductName + " (" + new CustomTimeSpan(this.statistics.Runtime.Total.Full).ToString() + ")";
        }

        // Implement IDisposable

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the icon wrappers and cached bitmaps only when disposing is true. The disposed
        /// flag turns every later call into a no-op.
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (this.productIcon16x16 != null)
                    {
                        this.productIcon16x16.Dispose();
                    }

                    if (this.productIcon32x32 != null)
                    {
                        this.productIcon32x32.Dispose();
                    }

                    if (this.productIcon48x48 != null)
                    {
                        this.productIcon48x48.Dispose();
                    }

                    if (this.productIcon256x256 != null)
                    {
                        this.productIcon256x256.Dispose();
                    }

                    if (this.scaledProductIcon16x16 != null)
                    {
                        this.scaledProductIcon16x16.Dispose();
                        this.scaledProductIcon16x16 = null;
                    }

                    if (this.scaledProductIcon32x32 != null)
                    {
                        this.scaledProductIcon32x32.Dispose();
                        this.scaledProductIcon32x32 = null;
                    }

                    if (this.scaledProductIcon48x48 != null)
                    {
                        this.scaledProductIcon48x48.Dispose();
                        this.scaledProductIcon48x48 = null;
                    }

                    if (this.scaledProductIcon256x256 != null)
                    {
                        this.scaledProductIcon256x256.Dispose();
                        this.scaledProductIcon256x256 = null;
                    }
                }

                this.disposed = true;
            }
        }

        //---------
        private Bitmap GetIcon(int size)
        {
            // Source callback for the CustomImage wrappers: it extracts the icon of the requested
            // size from the product icon file inside a redirector scope set by
            // RequiresFileSystemRedirection. It returns null when extraction gives no bitmap.
            using (new Support.Wow64FileSystemRedirector(this.RequiresFileSystemRedirection))
            {
                Bitmap image = Icons.ExtractIconFromFile(this.Properties.ProductIconFileName, size);

                if (image != null)
                {
                    // An all-white icon is drawn onto a mid-gray (128, 128, 128) background, which
                    // keeps it distinct from a white surface.
                    if (Support.Drawing.IsBitmapPureWhite(image))
                    {
                        image = Support.Drawing.GetImageWithBackgroundColor(image, Color.FromArgb(128, 128, 128));
                    }

                    // The result is then scaled to exactly size by size pixels.
                    image = Support.Drawing.GetScaledImage(image, size, size);
                }

                return image;
            }
        }

        /// <summary>
        /// Removes only the ApplicationIndex value. Passing false means a missing value is not an
        /// error, and when the key itself is missing, OpenSubKey returns null and nothing is done.
        /// Failures other than OutOfMemoryException are logged and not passed on.
        /// </summary>
        private void DeleteCurrentStatisticsFromRegistry()
        {
            try
            {
                using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\garrotra\GameplayTimeTracker\LastApplication", true))
                {
                    if (rk != null)
                    {
                        // Identification block
                        rk.DeleteValue("ApplicationIndex", false);

                        rk.Flush();
                    }
                }
            }
            catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
            {
                Support.Log.LogExceptionToFile(ex);
            }
        }

        #endregion Methods
    }
}
