/*
 * Holds the application's user settings in memory, with defaults set by the constructor, and
 * stores each one as a key/value row in the Settings table of MainEntities. Each persisted
 * property follows one pattern. Its setter ignores an unchanged value, stores the new one, runs
 * any side effect through ApplicationCore.Instance, and writes the value with SaveSetting only
 * once the loaded flag is set. Load reads the stored rows through typed helpers and assigns them
 * through those same setters, so side effects fire but nothing is written back; it sets the flag
 * only afterwards. Apply syncs autorun and the tray icon with the current values. ApplyCulture
 * fills and translates the three binding lists used for option choices.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using EFModels.Models;
using Support;


namespace GameplayTimeTracker
{
    /// <summary>
    /// Extends Notifier, but only the BackupFolderPath setter calls NotifyPropertyChanged; the
    /// other setters raise no notification in this class.
    /// </summary>
    public class ConfigurationSettings : Notifier
    {
        /// <summary>
        /// Writes the backing fields directly rather than through the properties, so construction
        /// touches no database, registry, tray icon or game detector. loaded starts false, so later
        /// setter calls stay in memory until Load succeeds. DisplayTimeUsingOnlyDigits,
        /// BackupGameFilesAfterEachSession, SkipGroups and the launcher form position are not
        /// assigned here and start at false and 0.
        /// </summary>
        public ConfigurationSettings()
        {
            loaded = false;
            // Starts empty; ApplyCulture fills it with the selectable cultures.
            interfaceCultureItems = new BindingList<CultureItem>();

            // Create an item for each value of the WindowLocation enum
            windowLocationItems = new BindingList<WindowLocationItem>();
            // Enum.GetValues returns the members ordered by underlying value, so the list follows
            // that order; ApplyCulture later sets each item's display name.
            foreach (WindowLocation windowLocation in Enum.GetValues(typeof(WindowLocation)))
            {
                windowLocationItems.Add(new WindowLocationItem(windowLocation));
            }

            // The four items have to stay in this order: ApplyCulture names them by index 0 to 3,
            // and each number is a day count matching what NewVersionCheckTimeoutInDays converts
            // to and from.
            newVersionCheckTimeoutItems = new BindingList<NumberItem>();
            newVersionCheckTimeoutItems.Add(new NumberItem(0)); // Never check
            newVersionCheckTimeoutItems.Add(new NumberItem(1)); // Once a day
            newVersionCheckTimeoutItems.Add(new NumberItem(7)); // Once a week
            newVersionCheckTimeoutItems.Add(new NumberItem(30)); // Once a month

            // Initialize settings with the default values preemptively
            interfaceCulture = Thread.CurrentThread.CurrentUICulture;
            // The interface culture default above is whatever UI culture the constructing thread
            // already has; it stays in effect when no tag is stored.
            displayBalloonTooltips = true;
            displayGameLauncherIcon = true;
            overlayWindowLocation = WindowLocation.Center;
            displayTimeInHours = false;
            displayStartupTips = true;
            hideMenuItemTooltips = false;
            hideHelpButtons = false;
            enableAutorun = true;
            enableAutosave = true;
            // One hour is 36,000,000,000 ticks, the form in which AutosaveInterval is stored;
            // AutosaveIntervalInMinutes reads it as 60.
            autosaveInterval = new TimeSpan(1, 0, 0);
            // LastAutosaveTime has no setter logic and is neither loaded nor saved in this class,
            // so each new instance starts it at construction time.
            LastAutosaveTime = DateTime.Now;
            checkForEmptyUserDataOnStartup = false;
            requireRenderLibraryReference = true;
            detectExclusiveFullscreenMode = true;
            detectVideoMemoryUsage = true;
            usedVideoMemoryPercentage = 50;
            detectGpuPowerUsage = true;
            usedGpuPowerPercentage = 90;
            monitorDetectedApplicationsRunningInTheBackground = false;
            detectUserActivity = true;
            // One minute is 600,000,000 ticks; UserInactivityTimeoutInMinutes reports it as 1.
            userInactivityTimeout = new TimeSpan(0, 1, 0);
            collectControllerUsageStats = true;
            // A zero timeout equals the 0-day item added above, the one commented as never
            // checking.
            newVersionCheckTimeout = default(TimeSpan);
            // MinValue stands until Load finds a stored check time or the setter records one.
            lastVersionCheckTime = DateTimeOffset.MinValue;
            DirectInputWrapper = default(DirectInputWrapper);
            applicationListColumn1 = default(ListViewColumnParameter);
            applicationListColumn2 = ListViewColumnParameter.TotalRuntime;
            // Null means no folder chosen; BackupFolderPathExists reports false for it.
            backupFolderPath = null;
            useVoiceMessages = false;
            voiceMessagesVolume = 50;
            enableVoiceMessagesAboutSessionDuration = false;
            intervalOfVoiceMessagesAboutSessionDuration = new TimeSpan(0, 30, 0);
            mainFormPositionX = 0;
            mainFormPositionY = 0;
            mainFormWidth = 0;
            mainFormHeight = 0;
            mainFormMaximized = false;
        }

        public CultureInfo InterfaceCulture
        {
            get
            {
                return interfaceCulture;
            }

            set
            {
                // CultureInfo is a class without an overloaded inequality operator, so this
                // compares references. Any newly built CultureInfo counts as a change even when it
                // names the same culture.
                if (interfaceCulture != value)
                {
                    interfaceCulture = value;

                    // Only the thread running the setter gets the new formatting and UI culture;
                    // other threads keep theirs.
                    Thread.CurrentThread.CurrentCulture = interfaceCulture;
                    Thread.CurrentThread.CurrentUICulture = interfaceCulture;

                    if (loaded)
                    {
                            // Stored as the IETF tag, for example "de-DE", which Load passes back
                            // to the CultureInfo constructor.
                            SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { InterfaceCulture }), interfaceCulture.IetfLanguageTag);
                    }
                }
            }
        }

        public bool DisplayBalloonTooltips
        {
            get
            {
                return displayBalloonTooltips;
            }

            set
            {
                if (displayBalloonTooltips != value)
                {
                    displayBalloonTooltips = value;

                    if (loaded)
                    {
                        // bool.ToString writes "True" or "False"; LoadBoolSetting reads these back
                        // with bool.TryParse, and any other text leaves the current value in
                        // place.
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { DisplayBalloonTooltips }), displayBalloonTooltips.ToString());
                    }
                }
            }
        }

        public bool DisplayGameLauncherIcon
        {
            get
            {
                return displayGameLauncherIcon;
            }

            set
            {
                if (displayGameLauncherIcon != value)
                {
                    displayGameLauncherIcon = value;
                    // The tray icon is updated before the save and whether or not loaded is set.
                    // HiddenFormInstance therefore has to exist whenever this value changes,
                    // including during Load.
                    ApplicationCore.Instance.HiddenFormInstance.SetLauncherTrayIconVisibility(displayGameLauncherIcon);

                    if (loaded)
                    {
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { DisplayGameLauncherIcon }), displayGameLauncherIcon.ToString());
                    }
                }
            }
        }

        public WindowLocation OverlayWindowLocation
        {
            get
            {
                return overlayWindowLocation;
            }

            set
            {
                if (overlayWindowLocation != value)
                {
                    overlayWindowLocation = value;

                    if (loaded)
                    {
                        // Enum values are stored by member name, for example "Center", and Load
                        // parses them with Enum.TryParse. A stored name that no longer parses
                        // leaves the current value.
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { OverlayWindowLocation }), overlayWindowLocation.ToString());
                    }
                }
            }
        }

        public bool DisplayTimeInHours
        {
            get
            {
                return displayTimeInHours;
            }

            set
            {
                if (displayTimeInHours != value)
                {
                    displayTimeInHours = value;

                    if (loaded)
                    {
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { DisplayTimeInHours }), displayTimeInHours.ToString());
                    }
                }
            }
        }

        public bool DisplayTimeUsingOnlyDigits
        {
            get
            {
                return displayTimeUsingOnlyDigits;
            }

            set
            {
                if (displayTimeUsingOnlyDigits != value)
                {
                    displayTimeUsingOnlyDigits = value;

                    if (loaded)
                    {
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { DisplayTimeUsingOnlyDigits }), displayTimeUsingOnlyDigits.ToString());
                    }
                }
            }
        }

        public bool EnableAutorun
        {
            get
            {
                return enableAutorun;
            }

            set
            {
                if (enableAutorun != value)
                {
                    enableAutorun = value;

                    // The autorun entry is updated on every change, before and independent of
                    // loaded. A stored false read by Load therefore removes the entry at once. A
                    // stored value equal to the current one skips this block, which is why Apply
                    // repeats the registry step unconditionally.
                    if (enableAutorun)
                    {
                        Registry.AddApplicationToAutorun("GameplayTimeTracker", System.Windows.Forms.Application.ExecutablePath);
                    }
                    else
                    {
                        Registry.RemoveApplicationFromAutorun("GameplayTimeTracker");
                    }

                    if (loaded)
                    {
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { EnableAutorun }), enableAutorun.ToString());
                    }
                }
            }
        }

        public bool DisplayStartupTips
        {
            get
            {
                return displayStartupTips;
            }

            set
            {
                if (displayStartupTips != value)
                {
                    displayStartupTips = value;

                    if (loaded)
                    {
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { DisplayStartupTips }), displayStartupTips.ToString());
                    }
                }
            }
        }

        public bool UseVoiceMessages
        {
            get
            {
                return useVoiceMessages;
            }

            set
            {
                if (useVoiceMessages != value)
                {
                    useVoiceMessages = value;

                    if (loaded)
                    {
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { UseVoiceMessages }), useVoiceMessages.ToString());
                    }
                }
            }
        }

        public int VoiceMessagesVolume
        {
            get
            {
                return voiceMessagesVolume;
            }

            set
            {
                if (voiceMessagesVolume != value)
                {
                    voiceMessagesVolume = value;

                    if (loaded)
                    {
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { VoiceMessagesVolume }), voiceMessagesVolume.ToString());
                    }

                    // Unlike most side effects here, the volume is pushed to ApplicationCore after
                    // the save step, and it is pushed even while loaded is false.
                    ApplicationCore.Instance.SetVoiceMesagesVolume(voiceMessagesVolume);
                }
            }
        }

        public bool EnableAutosave
        {
            get
            {
                return enableAutosave;
            }

            set
            {
                if (enableAutosave != value)
                {
                    enableAutosave = value;

                    if (loaded)
                    {
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { EnableAutosave }), enableAutosave.ToString());
                    }
                }
            }
        }

        public TimeSpan AutosaveInterval
        {
            get
            {
                return autosaveInterval;
            }

            set
            {
                if (autosaveInterval != value)
                {
                    autosaveInterval = value;

                    if (loaded)
                    {
                        // Stored as Ticks, so LoadLongSetting plus new TimeSpan(long) restores it
                        // exactly; 90 minutes is saved as 54,000,000,000.
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { AutosaveInterval }), autosaveInterval.Ticks.ToString());
                    }
                }
            }
        }

        public int AutosaveIntervalInMinutes
        {
            get
            {
                // Convert.ToInt32 on a double rounds to the nearest integer, sending halves to the
                // even neighbour. An interval of 2 min 30 s reads as 2, and one of 3 min 30 s
                // reads as 4. Intervals not set in whole minutes are therefore shown rounded.
                return Convert.ToInt32(AutosaveInterval.TotalMinutes);
            }

            set
            {
                // Routes through AutosaveInterval so the change check and the save happen there.
                // new TimeSpan(0, value, 0) normalises minutes over 59, so 90 becomes 1 h 30 min.
                AutosaveInterval = new TimeSpan(0, value, 0);
            }
        }

        public DateTime LastAutosaveTime { get; set; }

        public bool EnableVoiceMessagesAboutSessionDuration
        {
            get
            {
                return enableVoiceMessagesAboutSessionDuration;
            }

            set
            {
                if (enableVoiceMessagesAboutSessionDuration != value)
                {
                    enableVoiceMessagesAboutSessionDuration = value;

                    if (loaded)
                    {
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { EnableVoiceMessagesAboutSessionDuration }), enableVoiceMessagesAboutSessionDuration.ToString());
                    }
                }
            }
        }

        public TimeSpan IntervalOfVoiceMessagesAboutSessionDuration
        {
            get
            {
                return intervalOfVoiceMessagesAboutSessionDuration;
            }

            set
            {
                if (intervalOfVoiceMessagesAboutSessionDuration != value)
                {
                    intervalOfVoiceMessagesAboutSessionDuration = value;

                    if (loaded)
                    {
                        // Stored as ticks as well; the constructor's default of 30 minutes is
                        // 18,000,000,000.
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { IntervalOfVoiceMessagesAboutSessionDuration }), intervalOfVoiceMessagesAboutSessionDuration.Ticks.ToString());
                    }
                }
            }
        }

        public int IntervalOfVoiceMessagesAboutSessionDurationInMinutes
        {
            get
            {
                // Rounds the same way as AutosaveIntervalInMinutes.
                return Convert.ToInt32(IntervalOfVoiceMessagesAboutSessionDuration.TotalMinutes);
            }

            set
            {
                IntervalOfVoiceMessagesAboutSessionDuration = new TimeSpan(0, value, 0);
            }
        }

        public bool RequireRenderLibraryReference
        {
            get
            {
                return requireRenderLibraryReference;
            }

            set
            {
                if (requireRenderLibraryReference != value)
                {
                    requireRenderLibraryReference = value;

                    if (loaded)
                    {
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { RequireRenderLibraryReference }), requireRenderLibraryReference.ToString());
                    }
                }
            }
        }

        public bool DetectExclusiveFullscreenMode
        {
            get
            {
                return detectExclusiveFullscreenMode;
            }

            set
            {
                if (detectExclusiveFullscreenMode != value)
                {
                    detectExclusiveFullscreenMode = value;

                    if (loaded)
                    {
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { DetectExclusiveFullscreenMode }), detectExclusiveFullscreenMode.ToString());
                    }
                }
            }
        }

        public bool DetectVideoMemoryUsage
        {
            get
            {
                return detectVideoMemoryUsage;
            }

            set
            {
                if (detectVideoMemoryUsage != value)
                {
                    detectVideoMemoryUsage = value;

                    if (loaded)
                    {
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { DetectVideoMemoryUsage }), detectVideoMemoryUsage.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Stored as ToString text and read back with LoadLongSetting and an int cast; neither path
        /// limits the value to 0–100.
        /// </summary>
        public int UsedVideoMemoryPercentage
        {
            get
            {
                return usedVideoMemoryPercentage;
            }

            set
            {
                if (usedVideoMemoryPercentage != value)
                {
                    usedVideoMemoryPercentage = value;

                    if (loaded)
                    {
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { UsedVideoMemoryPercentage }), usedVideoMemoryPercentage.ToString());
                    }
                }
            }
        }

        public bool DetectGpuPowerUsage
        {
            get
            {
                return detectGpuPowerUsage;
            }

            set
            {
                if (detectGpuPowerUsage != value)
                {
                    detectGpuPowerUsage = value;

                    if (loaded)
                    {
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { DetectGpuPowerUsage }), detectGpuPowerUsage.ToString());
                    }
                }
            }
        }

        public int UsedGpuPowerPercentage
        {
            get
            {
                return usedGpuPowerPercentage;
            }

            set
            {
                if (usedGpuPowerPercentage != value)
                {
                    usedGpuPowerPercentage = value;

                    if (loaded)
                    {
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { UsedGpuPowerPercentage }), usedGpuPowerPercentage.ToString());
                    }
                }
            }
        }

        public bool DetectUserActivity
        {
            get
            {
                return detectUserActivity;
            }

            set
            {
                if (detectUserActivity != value)
                {
                    // The current session is ended before the field changes, so the session in
                    // progress is closed while the old setting still applies. This also runs
                    // during Load whenever the stored value differs from the default.
                    ApplicationCore.Instance.GameDetector.EndCurrentApplicationSession(false);
                    detectUserActivity = value;

                    if (loaded)
                    {
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { DetectUserActivity }), detectUserActivity.ToString());
                    }
                }
            }
        }

        public TimeSpan UserInactivityTimeout
        {
            get
            {
                return userInactivityTimeout;
            }

            set
            {
                if (userInactivityTimeout != value)
                {
                    // Same order as DetectUserActivity: end the session under the old timeout,
                    // then store the new one and pass it to the game detector. The pass happens
                    // regardless of loaded, so a value read in Load reaches the detector too.
                    ApplicationCore.Instance.GameDetector.EndCurrentApplicationSession(false);
                    userInactivityTimeout = value;
                    ApplicationCore.Instance.GameDetector.SetUserInactivityTimeout(userInactivityTimeout);

                    if (loaded)
                    {
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { UserInactivityTimeout }), userInactivityTimeout.Ticks.ToString());
                    }
                }
            }
        }

        public int UserInactivityTimeoutInMinutes
        {
            get
            {
                return Convert.ToInt32(UserInactivityTimeout.TotalMinutes);
            }

            set
            {
                UserInactivityTimeout = new TimeSpan(0, value, 0);
            }
        }

        public bool CollectControllerUsageStats
        {
            get
            {
                return collectControllerUsageStats;
            }

            set
            {
                if (collectControllerUsageStats != value)
                {
                    // Ends the current session before the change, as the other detection settings
                    // do.
                    ApplicationCore.Instance.GameDetector.EndCurrentApplicationSession(false);
                    collectControllerUsageStats = value;

                    if (loaded)
                    {
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { CollectControllerUsageStats }), collectControllerUsageStats.ToString());
                    }

                }
            }
        }

        public TimeSpan NewVersionCheckTimeout
        {
            get
            {
                return newVersionCheckTimeout;
            }

            set
            {
                if (newVersionCheckTimeout != value)
                {
                    newVersionCheckTimeout = value;

                    if (loaded)
                    {
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { NewVersionCheckTimeout }), newVersionCheckTimeout.Ticks.ToString());
                    }
                }
            }
        }

        public int NewVersionCheckTimeoutInDays
        {
            get
            {
                // TotalDays is rounded like the minute views; the four list items are whole days,
                // so for them the round trip is exact, with 7 days reading as 7.
                return Convert.ToInt32(NewVersionCheckTimeout.TotalDays);
            }

            set
            {
                // new TimeSpan(value, 0, 0, 0) counts whole days, so 30 yields a 30-day timeout,
                // the last item in newVersionCheckTimeoutItems.
                NewVersionCheckTimeout = new TimeSpan(value, 0, 0, 0);
            }
        }

        public DateTimeOffset LastVersionCheckTime
        {
            get
            {
                return lastVersionCheckTime;
            }

            set
            {
                // DateTimeOffset inequality compares UTC instants. A value for the same moment
                // with only a different offset counts as unchanged and is not saved.
                if (lastVersionCheckTime != value)
                {
                    lastVersionCheckTime = value;

                    if (loaded)
                    {
                        // The format keeps whole seconds and the offset ("zzz", e.g. +02:00) and
                        // drops fractional seconds, so a time saved as 12:00:00.750 reloads as
                        // 12:00:00. LoadDateTimeOffsetSetting parses with the identical format
                        // string.
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { LastVersionCheckTime }), lastVersionCheckTime.ToString("yyyy.MM.dd HH:mm:ss zzz"));
                    }
                }
            }
        }

        /// <summary>
        /// Plain auto-property: not loaded or saved here, and set to its default by the
        /// constructor.
        /// </summary>
        public DirectInputWrapper DirectInputWrapper { get; set; }

        public ListViewColumnParameter ApplicationListColumn1
        {
            get
            {
                return applicationListColumn1;
            }

            set
            {
                if (applicationListColumn1 != value)
                {
                    applicationListColumn1 = value;

                    if (loaded)
                    {
                        // Stored by member name like OverlayWindowLocation and parsed back with
                        // Enum.TryParse in Load.
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { ApplicationListColumn1 }), applicationListColumn1.ToString());
                    }
                }
            }
         }

        public ListViewColumnParameter ApplicationListColumn2
        {
            get
            {
                return applicationListColumn2;
            }

            set
            {
                if (applicationListColumn2 != value)
                {
                    applicationListColumn2 = value;

                    if (loaded)
                    {
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { ApplicationListColumn2 }), applicationListColumn2.ToString());
                    }
                }
            }
        }

        public string BackupFolderPath
        {
            get
            {
                return backupFolderPath;
            }

            set
            {
                if (backupFolderPath != value)
                {
                    backupFolderPath = value;

                    // Raises the notification before the save and regardless of loaded, so bound
                    // controls also update when Load assigns a stored path.
                    NotifyPropertyChanged("BackupFolderPath");

                    if (loaded)
                    {
                        // The path string is passed as the value without conversion, and
                        // LoadStringSetting returns it as stored.
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { BackupFolderPath }), backupFolderPath);
                    }
                }
            }
        }

        public bool BackupFolderPathExists
        {
            get
            {
                // Null or empty counts as no folder without touching the file system. Otherwise
                // Directory.Exists checks the path on each read, so the result can change without
                // BackupFolderPath changing, and no notification is raised for it.
                if (string.IsNullOrEmpty(backupFolderPath))
                {
                    return false;
                }

                return Directory.Exists(backupFolderPath);
            }
        }

        public bool BackupGameFilesAfterEachSession
        {
            get
            {
                return backupGameFilesAfterEachSession;
            }

            set
            {
                if (backupGameFilesAfterEachSession != value)
                {
                    backupGameFilesAfterEachSession = value;

                    if (loaded)
                    {
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { BackupGameFilesAfterEachSession }), backupGameFilesAfterEachSession.ToString());
                    }
                }
            }
        }

        public bool HideMenuItemTooltips
        {
            get
            {
                return hideMenuItemTooltips;
            }

            set
            {
                if (hideMenuItemTooltips != value)
                {
                    hideMenuItemTooltips = value;

                    if (loaded)
                    {
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { HideMenuItemTooltips }), hideMenuItemTooltips.ToString());
                    }
                }
            }
        }

        public bool HideHelpButtons
        {
            get
            {
                return hideHelpButtons;
            }

            set
            {
                if (hideHelpButtons != value)
                {
                    hideHelpButtons = value;

                    if (loaded)
                    {
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { HideHelpButtons }), hideHelpButtons.ToString());
                    }
                }
            }
        }

        public bool SkipGroups
        {
            get
            {
                return skipGroups;
            }

            set
            {
                if (skipGroups != value)
                {
                    skipGroups = value;
                    if (loaded)
                    {
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { SkipGroups }), skipGroups.ToString());
                    }
                }
            }
        }

        public bool MonitorDetectedApplicationsRunningInTheBackground
        {
            get
            {
                return monitorDetectedApplicationsRunningInTheBackground;
            }

            set
            {
                if (monitorDetectedApplicationsRunningInTheBackground != value)
                {
                    // Ends the current session before the change, like the other detection
                    // settings.
                    ApplicationCore.Instance.GameDetector.EndCurrentApplicationSession(false);
                    monitorDetectedApplicationsRunningInTheBackground = value;

                    if (loaded)
                    {
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { MonitorDetectedApplicationsRunningInTheBackground }), monitorDetectedApplicationsRunningInTheBackground.ToString());
                    }
                }
            }
        }

        public bool CheckForEmptyUserDataOnStartup
        {
            get
            {
                return checkForEmptyUserDataOnStartup;
            }

            set
            {
                if (checkForEmptyUserDataOnStartup != value)
                {
                    checkForEmptyUserDataOnStartup = value;

                    if (loaded)
                    {
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { CheckForEmptyUserDataOnStartup }), checkForEmptyUserDataOnStartup.ToString());
                    }
                }
            }
        }

        public int MainFormPositionX
        {
            get
            {
                return mainFormPositionX;
            }

            set
            {
                if (mainFormPositionX != value)
                {
                    mainFormPositionX = value;

                    if (loaded)
                    {
                        // Window geometry is saved on each single change once loaded is set, each
                        // through its own SaveSetting call. Load reads these values with
                        // LoadLongSetting and casts them to int.
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { MainFormPositionX }), mainFormPositionX.ToString());
                    }
                }
            }
        }

        public int MainFormPositionY
        {
            get
            {
                return mainFormPositionY;
            }

            set
            {
                if (mainFormPositionY != value)
                {
                    mainFormPositionY = value;

                    if (loaded)
                    {
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { MainFormPositionY }), mainFormPositionY.ToString());
                    }
                }
            }
        }

        public int MainFormWidth
        {
            get
            {
                return mainFormWidth;
            }

            set
            {
                if (mainFormWidth != value)
                {
                    mainFormWidth = value;

                    if (loaded)
                    {
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { MainFormWidth }), mainFormWidth.ToString());
                    }
                }
            }
        }

        public int MainFormHeight
        {
            get
            {
                return mainFormHeight;
            }

            set
            {
                if (mainFormHeight != value)
                {
                    mainFormHeight = value;

                    if (loaded)
                    {
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { MainFormHeight }), mainFormHeight.ToString());
                    }
                }
            }
        }

        public bool MainFormMaximized
        {
            get
            {
                return mainFormMaximized;
            }

            set
            {
                if (mainFormMaximized != value)
                {
                    mainFormMaximized = value;

                    if (loaded)
                    {
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { MainFormMaximized }), mainFormMaximized.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// The launcher form position gets no constructor default and starts at 0, 0.
        /// </summary>
        public int LauncherFormPositionX
        {
            get
            {
                return launcherFormPositionX;
            }

            set
            {
                if (launcherFormPositionX != value)
                {
                    launcherFormPositionX = value;

                    if (loaded)
                    {
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { LauncherFormPositionX }), launcherFormPositionX.ToString());
                    }
                }
            }
        }

        public int LauncherFormPositionY
        {
            get
            {
                return launcherFormPositionY;
            }

            set
            {
                if (launcherFormPositionY != value)
                {
                    launcherFormPositionY = value;

                    if (loaded)
                    {
                        SaveSetting(SupportClasses.GetPropertyNameFromInstance(new { LauncherFormPositionY }), launcherFormPositionY.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// The lists are handed out by reference for binding; ApplyCulture refills or renames their
        /// items in place, so bound controls keep the same list object.
        /// </summary>
        internal BindingList<CultureItem> InterfaceCultureItems
        {
            get
            {
                return interfaceCultureItems;
            }
        }

        internal BindingList<WindowLocationItem> WindowLocationItems
        {
            get
            {
                return windowLocationItems;
            }
        }

        internal BindingList<NumberItem> NewVersionCheckTimeoutItems
        {
            get
            {
                return newVersionCheckTimeoutItems;
            }
        }

        /// <summary>
        /// Runs every read inside one ExecuteDatabaseQueries call and returns its result. A setting
        /// is applied only when its row exists and its text parses; otherwise the constructor
        /// default stays. Values go through the public setters while loaded is still false, so side
        /// effects run but nothing is written back. Those side effects include the registry, tray
        /// icon, game detector and voice volume. loaded is set from the result only at the end.
        /// </summary>
        public bool Load()
        {
            bool loadedSuccessfully = MainEntities.ExecuteDatabaseQueries(context =>
            {
                string settingStringValue;

                if (LoadStringSetting(context, SupportClasses.GetPropertyNameFromInstance(new { InterfaceCulture }), out settingStringValue))
                {
                    // The setter sets both thread cultures, and because a new CultureInfo always
                    // differs by reference, it runs even for the current culture. A tag the
                    // CultureInfo constructor rejects throws from here.
                    InterfaceCulture = new CultureInfo(settingStringValue);

                    // Support country-specific language tags
                    // For instance, support both "en-US" and "en"
                    // However, this solution might be imperfect. Think, for instance, about a situation where culture is set to "fr-CA" and French is yet not supported and will not be supported for a couple of years.
                    // Then it might be better not to use French language for "fr-CA" at all, since other "French"-speaking people don't know such tag in the first place, and only "Canadian French"-speaking people do.
                    var interfaceCultureName = InterfaceCulture.ToString();
                    var interfaceNeutralCultureName = InterfaceCulture.TwoLetterISOLanguageName;
                    // The supported list is searched for exact entries, so matching relies on tags
                    // spelled as CultureInfo.ToString and TwoLetterISOLanguageName give them, such
                    // as "en-US" or "en".
                    var supportedCultures = ApplicationCore.Instance.Localization.GetCultures();
                    // For example, a stored "fr-CA" is kept when the list holds "fr-CA" or "fr".
                    // If the list holds neither, the culture falls back to en-US, and that
                    // fallback also goes through the setter.
                    if (supportedCultures.IndexOf(interfaceCultureName) == -1 && supportedCultures.IndexOf(interfaceNeutralCultureName) == -1)
                    {
                        InterfaceCulture = new CultureInfo("en-US");
                    }

                    Thread.CurrentThread.CurrentCulture = InterfaceCulture;
                    Thread.CurrentThread.CurrentUICulture = InterfaceCulture;

                }

                ListViewColumnParameter listViewColumnParameterValue;

                // Both checks have to pass: a missing row, or a name that is not a
                // ListViewColumnParameter member, leaves the column as it is.
                if (LoadStringSetting(context, SupportClasses.GetPropertyNameFromInstance(new { ApplicationListColumn1 }), out settingStringValue) && Enum.TryParse(settingStringValue, out listViewColumnParameterValue))
                {
                    ApplicationListColumn1 = listViewColumnParameterValue;
                }

                if (LoadStringSetting(context, SupportClasses.GetPropertyNameFromInstance(new { ApplicationListColumn2 }), out settingStringValue) && Enum.TryParse(settingStringValue, out listViewColumnParameterValue))
                {
                    ApplicationListColumn2 = listViewColumnParameterValue;
                }

                long settingInt64Value;

                // Ticks become a TimeSpan again; a stored 36000000000 restores one hour.
                if (LoadLongSetting(context, SupportClasses.GetPropertyNameFromInstance(new { AutosaveInterval }), out settingInt64Value))
                {
                    AutosaveInterval = new TimeSpan(settingInt64Value);
                }

                // Assigned through the setter, so the BackupFolderPath notification is raised
                // during Load.
                if (LoadStringSetting(context, SupportClasses.GetPropertyNameFromInstance(new { BackupFolderPath }), out settingStringValue))
                {
                    BackupFolderPath = settingStringValue;
                }

                bool settingBoolValue;

                if (LoadBoolSetting(context, SupportClasses.GetPropertyNameFromInstance(new { BackupGameFilesAfterEachSession }), out settingBoolValue))
                {
                    BackupGameFilesAfterEachSession = settingBoolValue;
                }

                if (LoadBoolSetting(context, SupportClasses.GetPropertyNameFromInstance(new { CheckForEmptyUserDataOnStartup }), out settingBoolValue))
                {
                    CheckForEmptyUserDataOnStartup = settingBoolValue;
                }

                // CollectControllerUsageStats, DetectUserActivity and
                // MonitorDetectedApplicationsRunningInTheBackground end the current session in
                // their setters. A stored value that differs from the default therefore calls into
                // ApplicationCore.Instance.GameDetector here.
                if (LoadBoolSetting(context, SupportClasses.GetPropertyNameFromInstance(new { CollectControllerUsageStats }), out settingBoolValue))
                {
                    CollectControllerUsageStats = settingBoolValue;
                }

                if (LoadBoolSetting(context, SupportClasses.GetPropertyNameFromInstance(new { DetectExclusiveFullscreenMode }), out settingBoolValue))
                {
                    DetectExclusiveFullscreenMode = settingBoolValue;
                }

                if (LoadBoolSetting(context, SupportClasses.GetPropertyNameFromInstance(new { DetectGpuPowerUsage }), out settingBoolValue))
                {
                    DetectGpuPowerUsage = settingBoolValue;
                }

                if (LoadBoolSetting(context, SupportClasses.GetPropertyNameFromInstance(new { DetectUserActivity }), out settingBoolValue))
                {
                    DetectUserActivity = settingBoolValue;
                }

                if (LoadBoolSetting(context, SupportClasses.GetPropertyNameFromInstance(new { DetectVideoMemoryUsage }), out settingBoolValue))
                {
                    DetectVideoMemoryUsage = settingBoolValue;
                }

                if (LoadBoolSetting(context, SupportClasses.GetPropertyNameFromInstance(new { DisplayBalloonTooltips }), out settingBoolValue))
                {
                    DisplayBalloonTooltips = settingBoolValue;
                }

                if (LoadBoolSetting(context, SupportClasses.GetPropertyNameFromInstance(new { DisplayGameLauncherIcon }), out settingBoolValue))
                {
                    // A stored value differing from the current one changes the tray icon right
                    // away through HiddenFormInstance.
                    DisplayGameLauncherIcon = settingBoolValue;
                }

                if (LoadBoolSetting(context, SupportClasses.GetPropertyNameFromInstance(new { DisplayStartupTips }), out settingBoolValue))
                {
                    DisplayStartupTips = settingBoolValue;
                }

                if (LoadBoolSetting(context, SupportClasses.GetPropertyNameFromInstance(new { DisplayTimeInHours }), out settingBoolValue))
                {
                    DisplayTimeInHours = settingBoolValue;
                }

                if (LoadBoolSetting(context, SupportClasses.GetPropertyNameFromInstance(new { DisplayTimeUsingOnlyDigits }), out settingBoolValue))
                {
                    DisplayTimeUsingOnlyDigits = settingBoolValue;
                }

                if (LoadBoolSetting(context, SupportClasses.GetPropertyNameFromInstance(new { EnableAutorun }), out settingBoolValue))
                {
                    // A stored value differing from the default adds or removes the autorun
                    // registry entry right away.
                    EnableAutorun = settingBoolValue;
                }

                if (LoadBoolSetting(context, SupportClasses.GetPropertyNameFromInstance(new { EnableAutosave }), out settingBoolValue))
                {
                    EnableAutosave = settingBoolValue;
                }

                if (LoadBoolSetting(context, SupportClasses.GetPropertyNameFromInstance(new { HideHelpButtons }), out settingBoolValue))
                {
                    HideHelpButtons = settingBoolValue;
                }

                if (LoadBoolSetting(context, SupportClasses.GetPropertyNameFromInstance(new { HideMenuItemTooltips }), out settingBoolValue))
                {
                    HideMenuItemTooltips = settingBoolValue;
                }

                if (LoadLongSetting(context, SupportClasses.GetPropertyNameFromInstance(new { IntervalOfVoiceMessagesAboutSessionDuration }), out settingInt64Value))
                {
                    IntervalOfVoiceMessagesAboutSessionDuration = new TimeSpan(settingInt64Value);
                }

                DateTimeOffset settingDateTimeOffsetValue;

                // Only text in the exact setter format is accepted; anything else leaves MinValue
                // or the current value.
                if (LoadDateTimeOffsetSetting(context, SupportClasses.GetPropertyNameFromInstance(new { LastVersionCheckTime }), out settingDateTimeOffsetValue))
                {
                    LastVersionCheckTime = settingDateTimeOffsetValue;
                }

                if (LoadLongSetting(context, SupportClasses.GetPropertyNameFromInstance(new { LauncherFormPositionX }), out settingInt64Value))
                {
                    // Integers are stored as decimal text and read as long; in the default
                    // unchecked context, the cast to int wraps a value outside int range instead
                    // of failing.
                    LauncherFormPositionX = (int)settingInt64Value;
                }

                if (LoadLongSetting(context, SupportClasses.GetPropertyNameFromInstance(new { LauncherFormPositionY }), out settingInt64Value))
                {
                    LauncherFormPositionY = (int)settingInt64Value;
                }

                if (LoadLongSetting(context, SupportClasses.GetPropertyNameFromInstance(new { MainFormHeight }), out settingInt64Value))
                {
                    MainFormHeight = (int)settingInt64Value;
                }

                if (LoadBoolSetting(context, SupportClasses.GetPropertyNameFromInstance(new { MainFormMaximized }), out settingBoolValue))
                {
                    MainFormMaximized = settingBoolValue;
                }

                if (LoadLongSetting(context, SupportClasses.GetPropertyNameFromInstance(new { MainFormPositionX }), out settingInt64Value))
                {
                    MainFormPositionX = (int)settingInt64Value;
                }

                if (LoadLongSetting(context, SupportClasses.GetPropertyNameFromInstance(new { MainFormPositionY }), out settingInt64Value))
                {
                    MainFormPositionY = (int)settingInt64Value;
                }

                if (LoadLongSetting(context, SupportClasses.GetPropertyNameFromInstance(new { MainFormWidth }), out settingInt64Value))
                {
                    MainFormWidth = (int)settingInt64Value;
                }

                if (LoadBoolSetting(context, SupportClasses.GetPropertyNameFromInstance(new { MonitorDetectedApplicationsRunningInTheBackground }), out settingBoolValue))
                {
                    MonitorDetectedApplicationsRunningInTheBackground = settingBoolValue;
                }

                if (LoadLongSetting(context, SupportClasses.GetPropertyNameFromInstance(new { NewVersionCheckTimeout }), out settingInt64Value))
                {
                    NewVersionCheckTimeout = new TimeSpan(settingInt64Value);
                }

                WindowLocation windowLocationValue;

                if (LoadStringSetting(context, SupportClasses.GetPropertyNameFromInstance(new { OverlayWindowLocation }), out settingStringValue) && Enum.TryParse(settingStringValue, out windowLocationValue))
                {
                    OverlayWindowLocation = windowLocationValue;
                }

                if (LoadBoolSetting(context, SupportClasses.GetPropertyNameFromInstance(new { RequireRenderLibraryReference }), out settingBoolValue))
                {
                    RequireRenderLibraryReference = settingBoolValue;
                }

                if (LoadBoolSetting(context, SupportClasses.GetPropertyNameFromInstance(new { SkipGroups }), out settingBoolValue))
                {
                    SkipGroups = settingBoolValue;
                }

                if (LoadBoolSetting(context, SupportClasses.GetPropertyNameFromInstance(new { EnableVoiceMessagesAboutSessionDuration }), out settingBoolValue))
                {
                    EnableVoiceMessagesAboutSessionDuration = settingBoolValue;
                }

                if (LoadLongSetting(context, SupportClasses.GetPropertyNameFromInstance(new { UsedGpuPowerPercentage }), out settingInt64Value))
                {
                    UsedGpuPowerPercentage = (int)settingInt64Value;
                }

                if (LoadLongSetting(context, SupportClasses.GetPropertyNameFromInstance(new { UsedVideoMemoryPercentage }), out settingInt64Value))
                {
                    UsedVideoMemoryPercentage = (int)settingInt64Value;
                }

                if (LoadLongSetting(context, SupportClasses.GetPropertyNameFromInstance(new { UserInactivityTimeout }), out settingInt64Value))
                {
                    // The setter also passes the restored timeout to the game detector.
                    UserInactivityTimeout = new TimeSpan(settingInt64Value);
                }

                if (LoadBoolSetting(context, SupportClasses.GetPropertyNameFromInstance(new { UseVoiceMessages }), out settingBoolValue))
                {
                    UseVoiceMessages = settingBoolValue;
                }

                if (LoadLongSetting(context, SupportClasses.GetPropertyNameFromInstance(new { VoiceMessagesVolume }), out settingInt64Value))
                {
                    // The volume setter hands the value to ApplicationCore even though nothing is
                    // saved during Load.
                    VoiceMessagesVolume = (int)settingInt64Value;
                }

                // The lambda always returns true, so the outcome given to the caller is decided by
                // ExecuteDatabaseQueries.
                return true;
            });

            // From here on, each setter change is persisted; if loading did not succeed, changes
            // stay in memory only.
            loaded = loadedSuccessfully;

            return loadedSuccessfully;
        }

        /// <summary>
        /// Pushes two settings to the system whether or not they changed, because their setters act
        /// only on a change. After Load, a stored value equal to the default never reached the
        /// registry or the tray icon.
        /// </summary>
        public void Apply()
        {
            if (EnableAutorun)
            {
                Registry.AddApplicationToAutorun("GameplayTimeTracker", System.Windows.Forms.Application.ExecutablePath);
            }
            else
            {
                Registry.RemoveApplicationFromAutorun("GameplayTimeTracker");
            }

            ApplicationCore.Instance.HiddenFormInstance.SetLauncherTrayIconVisibility(DisplayGameLauncherIcon);
        }

        /// <summary>
        /// Rebuilds the language choices and translates the labels of the other two lists using the
        /// localization of the current culture. The names are stored in the items, so they only
        /// follow a later culture change when this runs again.
        /// </summary>
        public void ApplyCulture()
        {
            var cultures = new List<CultureInfo>();

            // Support cultures such as "de-DE" or "de"
            foreach (var cultureTag in ApplicationCore.Instance.Localization.GetCultures())
            {
                var cultureInfo = new CultureInfo(cultureTag);
                // A neutral tag such as "de" expands to every specific culture whose two-letter
                // language is "de" (de-DE, de-AT, de-CH and so on). A specific tag such as "en-US"
                // is added as it is.
                if (cultureInfo.IsNeutralCulture)
                {
                    var specificCultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures);
                    foreach (var specificCulture in specificCultures)
                    {
                        // Compared with the tag string itself, so only neutral tags written as the
                        // bare two-letter code match. A neutral tag with a script part, such as
                        // "zh-Hans", matches nothing and adds no cultures.
                        if (specificCulture.TwoLetterISOLanguageName == cultureTag)
                        {
                            // CultureInfo equality compares the culture name, so a culture reached
                            // both through "de" and through "de-DE" is listed once.
                            if (!cultures.Contains(specificCulture))
                            {
                                cultures.Add(specificCulture);
                            }
                        }
                    }
                }
                else
                {
                    if (!cultures.Contains(cultureInfo))
                    {
                        cultures.Add(cultureInfo);
                    }
                }
            }

            // string.CompareTo uses the current culture's comparison rules, so the order of native
            // names can differ between UI languages.
            cultures.Sort((CultureInfo c1, CultureInfo c2) =>
            {
                return c1.NativeName.CompareTo(c2.NativeName);
            });

            // Clearing and refilling the same BindingList keeps existing bindings attached. Each
            // item shows the culture's own native name, for example "Deutsch (Deutschland)".
            interfaceCultureItems.Clear();
            foreach (var cultureInfo in cultures)
            {
                interfaceCultureItems.Add(new CultureItem(cultureInfo) { Name = cultureInfo.NativeName });
            }

            foreach (var windowLocationItem in windowLocationItems)
            {
                // The key is built from the enum member name: WindowLocation.Center gives
                // "{MyWindowLocationEnum_Center}".
                windowLocationItem.Name = ApplicationCore.Instance.Localization.LocalizeString("{MyWindowLocationEnum_" + windowLocationItem.Value.ToString() + "}");
            }

            // Indices 0–3 are the 0, 1, 7 and 30 day items added in the constructor; the order
            // here and there has to match for the labels to fit the values.
            newVersionCheckTimeoutItems[0].Name = ApplicationCore.Instance.Localization.LocalizeString("{Application_UpdateCheck_Interval_Never}");
            newVersionCheckTimeoutItems[1].Name = ApplicationCore.Instance.Localization.LocalizeString("{Application_UpdateCheck_Interval_EveryDay}");
            newVersionCheckTimeoutItems[2].Name = ApplicationCore.Instance.Localization.LocalizeString("{Application_UpdateCheck_Interval_EveryWeek}");
            newVersionCheckTimeoutItems[3].Name = ApplicationCore.Instance.Localization.LocalizeString("{Application_UpdateCheck_Interval_EveryMonth}");
        }

        /// <summary>
        /// Takes the first Settings row whose key equals settingKey. A present row yields its raw
        /// value and true, even when that value is empty; a missing row yields null and false.
        /// </summary>
        private bool LoadStringSetting(MainEntities context, string settingKey, out string settingValue)
        {
            var setting = context.Settings.FirstOrDefault(s => s.Key.Equals(settingKey));
            if (setting != null)
            {
                settingValue = setting.Value;
                return true;
            }
            else
            {
                settingValue = null;
                return false;
            }
        }

        /// <summary>
        /// Returns true only for an existing row whose value bool.TryParse accepts, such as "True"
        /// or "false" in any case. Otherwise it returns false with settingValue false, and callers
        /// keep their current value.
        /// </summary>
        private bool LoadBoolSetting(MainEntities context, string settingKey, out bool settingValue)
        {
            var setting = context.Settings.FirstOrDefault(s => s.Key.Equals(settingKey));
            if (setting != null)
            {
                bool tryParseResult;
                if (bool.TryParse(setting.Value, out tryParseResult))
                {
                    settingValue = tryParseResult;
                    return true;
                }
                else
                {
                    settingValue = false;
                    return false;
                }
            }
            else
            {
                settingValue = false;
                return false;
            }
        }

        /// <summary>
        /// Same shape as LoadBoolSetting for integers: a missing or unparsable value gives false
        /// and 0. Used for TimeSpan ticks and for the int settings that callers cast down.
        /// </summary>
        private bool LoadLongSetting(MainEntities context, string settingKey, out long settingValue)
        {
            var setting = context.Settings.FirstOrDefault(s => s.Key.Equals(settingKey));
            if (setting != null)
            {
                long tryParseResult;
                if (long.TryParse(setting.Value, out tryParseResult))
                {
                    settingValue = tryParseResult;
                    return true;
                }
                else
                {
                    settingValue = 0;
                    return false;
                }
            }
            else
            {
                settingValue = 0;
                return false;
            }
        }

        /// <summary>
        /// Parses with exactly the format the LastVersionCheckTime setter writes; the null provider
        /// means the current culture's formatting data is used. Failure returns false with
        /// default(DateTimeOffset).
        /// </summary>
        private bool LoadDateTimeOffsetSetting(MainEntities context, string settingKey, out DateTimeOffset settingValue)
        {
            var setting = context.Settings.FirstOrDefault(s => s.Key.Equals(settingKey));
            if (setting != null)
            {
                DateTimeOffset tryParseResult;
                if (DateTimeOffset.TryParseExact(setting.Value, "yyyy.MM.dd HH:mm:ss zzz", null, DateTimeStyles.None, out tryParseResult))
                {
                    settingValue = tryParseResult;
                    return true;
                }
                else
                {
                    settingValue = default(DateTimeOffset);
                    return false;
                }
            }
            else
            {
                settingValue = default(DateTimeOffset);
                return false;
            }
        }

        /// <summary>
        /// Upserts one row, updating the value when the key exists and adding a row otherwise, then
        /// commits with SaveChanges. Each call makes its own ExecuteDatabaseQueries call, so every
        /// property change is a separate write, and the call's result is not checked.
        /// </summary>
        private void SaveSetting(string settingKey, string settingValue)
        {
            MainEntities.ExecuteDatabaseQueries(context =>
            {
                var setting = context.Settings.FirstOrDefault(s => s.Key.Equals(settingKey));
                if (setting == null)
                {
                    context.Settings.Add(new Settings() { Key = settingKey, Value = settingValue });
                }
                else
                {
                    setting.Value = settingValue;
                }
                context.SaveChanges();

                return true;
            });
        }

        /// <summary>
        /// Created once in the constructor and never replaced; ApplyCulture only changes their
        /// contents.
        /// </summary>
        private readonly BindingList<CultureItem> interfaceCultureItems;
        private readonly BindingList<WindowLocationItem> windowLocationItems;
        private readonly BindingList<NumberItem> newVersionCheckTimeoutItems;

        /// <summary>
        /// Gates persistence: false until Load succeeds, and each persisting setter checks it
        /// before calling SaveSetting.
        /// </summary>
        private bool loaded;

        /// <summary>
        /// Backing fields for the properties above; the constructor sets most of them, and the rest
        /// start at their type defaults.
        /// </summary>
        private CultureInfo interfaceCulture;
        private bool displayGameLauncherIcon;
        private bool enableAutorun;
        private string backupFolderPath;
        private bool detectUserActivity;
        private bool collectControllerUsageStats;
        private bool monitorDetectedApplicationsRunningInTheBackground;
        private TimeSpan userInactivityTimeout;
        private bool displayBalloonTooltips;
        private WindowLocation overlayWindowLocation;
        private bool displayTimeInHours;
        private bool displayTimeUsingOnlyDigits;
        private bool displayStartupTips;
        private bool useVoiceMessages;
        private int voiceMessagesVolume;
        private bool enableAutosave;
        private TimeSpan autosaveInterval;
        private bool enableVoiceMessagesAboutSessionDuration;
        private TimeSpan intervalOfVoiceMessagesAboutSessionDuration;
        private bool requireRenderLibraryReference;
        private bool detectExclusiveFullscreenMode;
        private bool detectVideoMemoryUsage;
        private int usedVideoMemoryPercentage;
        private bool detectGpuPowerUsage;
        private int usedGpuPowerPercentage;
        private TimeSpan newVersionCheckTimeout;
        private DateTimeOffset lastVersionCheckTime;
        private ListViewColumnParameter applicationListColumn1;
        private ListViewColumnParameter applicationListColumn2;
        private bool backupGameFilesAfterEachSession;
        private bool hideMenuItemTooltips;
        private bool hideHelpButtons;
        private bool skipGroups;
        private bool checkForEmptyUserDataOnStartup;
        private int mainFormPositionX;
        private int mainFormPositionY;
        private int mainFormWidth;
        private int mainFormHeight;
        private bool mainFormMaximized;
        private int launcherFormPositionX;
        private int launcherFormPositionY;
    }
}
