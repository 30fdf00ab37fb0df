/*
 * Owns the per-profile data containers (applications, groups, configuration, forced, blocked and
 * recently used applications, daily statistics and emulators) and handles their lifecycle. Startup
 * first calls LoadUserData, which makes sure the profile's SQLite database exists, converting
 * older XML data or copying a template if it does not, and then fills each container.
 * CheckLastApplicationStatistics restores a session left in the registry after an abnormal exit.
 * AutosaveData, BackupUserData and ClearUserData handle periodic saving, dated zip backups and
 * emptying the containers. All paths and settings come from the ApplicationCore singleton's
 * current profile.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Ionic.Zip;
using System.Collections.Generic;
using Support;
using System.Diagnostics;
using System.Data.Entity.Core;
using EFModels.Models;

namespace GameplayTimeTracker
{
    public sealed class Entities : IDisposable
    {
        private readonly Applications applications;
        private readonly Groups groups;
        private readonly ConfigurationSettings configurationSettings;
        private readonly ForcedApplications forcedApplications;
        private readonly BlockedApplications blockedApplications;
        /// <summary>
        /// WinAPI and UWP applications keep separate recently-used lists, so one kind never pushes
        /// the other kind out.
        /// </summary>
        private readonly SelectedApplications recentlyUsedWinApiApplications;
        private readonly SelectedApplications recentlyUsedUwpApplications;
        private readonly Statistics statistics;
        private readonly Emulators emulators;
        private bool disposed;


        /// <summary>
        /// Only creates empty containers; nothing is read from disk until LoadUserData runs.
        /// </summary>
        public Entities()
        {
            configurationSettings = new ConfigurationSettings();
            applications = new Applications();
            forcedApplications = new ForcedApplications();
            blockedApplications = new BlockedApplications();
            recentlyUsedWinApiApplications = new SelectedApplications();
            recentlyUsedUwpApplications = new SelectedApplications();
            statistics = new Statistics();
            groups = new Groups();
            emulators = new Emulators();
        }


        public Groups Groups { get { return groups; } }
        public ConfigurationSettings ConfigurationSettings { get { return configurationSettings; } }
        public Applications Applications { get { return applications; } }
        public ForcedApplications ForcedApplications { get { return forcedApplications; } }
        public BlockedApplications BlockedApplications { get { return blockedApplications; } }
        public SelectedApplications RecentlyUsedWinApiApplications { get { return recentlyUsedWinApiApplications; } }
        public SelectedApplications RecentlyUsedUwpApplications { get { return recentlyUsedUwpApplications; } }
        public Statistics Statistics { get { return statistics; } }
        public Emulators Emulators { get { return emulators; } }


        /// <summary>
        /// Returns false if any container failed to load, but it keeps loading the rest, so the
        /// user may see several error messages in one call.
        /// </summary>
        public bool LoadUserData()
        {
            bool success = true;
            string databasePath = Path.Combine(ApplicationCore.Instance.UserProfiles.CurrentProfile.Path, "GameplayTimeTracker.sqlite");

            // When the database is missing, the external migration tool gets one chance to build
            // it from XML files before the user is asked to create an empty one.
            if (!(File.Exists(databasePath)))
            {
                MigrateXmlToSqlite(ApplicationCore.Instance.UserProfiles.CurrentProfile.Path);

                // The second existence check is what detects whether the migration worked, because
                // MigrateXmlToSqlite reports nothing back.
                if (!(File.Exists(databasePath)))
                {
                    string query = ApplicationCore.Instance.Localization.LocalizeString("{ConfirmationMessage_UserDataFileNotFound}") + "\r\n"
                                 + ApplicationCore.Instance.Localization.LocalizeString("{ConfirmationMessage_CreateUserDataFile}") + "\r\n\n"
                                 + "\"" + databasePath + "\"";

                    // If the user declines, no database exists and loading stops with false.
                    if (!(SupportMessages.ShowConfirmationMessage(null, query)))
                    {
                        SupportMessages.ShowErrorMessage(null, ApplicationCore.Instance.Localization.LocalizeString("{ErrorMessage_UserDataFileRequired}"));
                        return false;
                    }

                    // The new database is a copy of the template shipped in the DB folder beside
                    // the executable. File.Copy without overwrite is safe here because the target
                    // was just confirmed missing.
                    string templatePath = Path.Combine(System.Windows.Forms.Application.StartupPath, "DB", "GameplayTimeTrackerTemplate.sqlite");

                    try
                    {
                        File.Copy(templatePath, databasePath);
                    }
                    catch (Exception exception)
                    {
                        // OutOfMemoryException is rethrown in this and every other catch block;
                        // any other failure is logged and reported.
                        if (exception is OutOfMemoryException) throw;

                        Log.LogExceptionToFile(exception);
                        SupportMessages.ShowErrorMessage(null, "Unable to copy database template file: " + exception.Message);
                        return false;
                    }
                }
            }

            // Read-only attributes are cleared on both the profile folder and the database,
            // because the loaders need to write to them later.
            Files.RemoveReadOnlyAttributeFromDirectory(ApplicationCore.Instance.UserProfiles.CurrentProfile.Path);
            Files.RemoveReadOnlyAttributeFromFile(databasePath);

            // Each loader's result is checked on its own, so one failure does not skip the loaders
            // after it.
            if (!(this.ConfigurationSettings.Load()))
            {
                SupportMessages.ShowErrorMessage(null, ApplicationCore.Instance.Localization.LocalizeString("Error: unable to load configuration from file!"));
                success = false;
            }

            if (!(this.ForcedApplications.Load()))
            {
                SupportMessages.ShowErrorMessage(null, ApplicationCore.Instance.Localization.LocalizeString("Error: unable to load forced applications from file!"));
                success = false;
            }

            if (!(this.BlockedApplications.Load()))
            {
                SupportMessages.ShowErrorMessage(null, ApplicationCore.Instance.Localization.LocalizeString("Error: unable to load blocked applications from file!"));
                success = false;
            }

            if (!(this.Emulators.Load()))
            {
                SupportMessages.ShowErrorMessage(null, ApplicationCore.Instance.Localization.LocalizeString("Error: unable to load emulators from file!"));
                success = false;
            }

            if (!(this.Statistics.LoadForToday()))
            {
                SupportMessages.ShowErrorMessage(null, ApplicationCore.Instance.Localization.LocalizeString("Error: unable to load daily statistics from file!"));
                success = false;
            }

            if (!(this.Groups.Load()))
            {
                SupportMessages.ShowErrorMessage(null, ApplicationCore.Instance.Localization.LocalizeString("Error: unable to load application groups from file!"));
                success = false;
            }

            if (!(this.Applications.Load()))
            {
                SupportMessages.ShowErrorMessage(null, ApplicationCore.Instance.Localization.LocalizeString("Error: unable to load application statistics from file!"));
                success = false;
            }

            // The warning appears if either the Applications or the Statistics table is empty, not
            // just when both are empty.
            if ((configurationSettings.CheckForEmptyUserDataOnStartup) && (!(DatabaseContainsRecords())))
            {
                // The notification is only a warning and does not change the value this method
                // returns.
                ApplicationCore.Instance.ShowNotificationWindow(System.Windows.Forms.Application.ProductName, ApplicationCore.Instance.Localization.LocalizeString("{WarningMessage_UserDataNotFound}"), 0, NotificationMessageType.Warning);
            }

            return success;
        }


        /// <summary>
        /// Rebuilds one application session from values stored under the current user's
        /// LastApplication registry key and adds it to that application's history. Any error is
        /// logged and swallowed.
        /// </summary>
        public void CheckLastApplicationStatistics()
        {
            try
            {
                using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\garrotra\\GameplayTimeTracker\\LastApplication", true))
                {
                    // A missing key or a missing ApplicationIndex value means there is nothing to
                    // recover, and the method returns without logging.
                    if (key==null) return;

                    object value = key.GetValue("ApplicationIndex");
                    if (value==null) return;

                    // The index is deleted and flushed before the session is added, so the same
                    // session cannot be recovered twice even if a later step throws.
                    key.DeleteValue("ApplicationIndex");
                    key.Flush();  // otherwise the value won't be deleted possibly

                    Int32 index = Convert.ToInt32(value);
                    // ApplicationIndex is a position in Applications.Items, which is only
                    // meaningful after LoadUserData has filled the list. A position past the end
                    // is ignored.
                    if (index>=ApplicationCore.Instance.Entities.Applications.Items.Count) return;

                    Application application = ApplicationCore.Instance.Entities.Applications.Items[index];

                    // Durations and the start time are stored as 64-bit tick counts and rebuilt
                    // with the TimeSpan and DateTime tick constructors.
                    Int64 ticks = (Int64)key.GetValue("LastRuntime", 0);
                    TimeSpan runtime = new TimeSpan(ticks);

                    ticks = (Int64)key.GetValue("LastInteractiveRuntime", 0);
                    TimeSpan interactiveRuntime = new TimeSpan(ticks);

                    ticks = (Int64)key.GetValue("LastRunDateTime", 0);
                    DateTime runDateTime = new DateTime(ticks);

                    UserInputStatistics userInputStatistics = new UserInputStatistics();
                    // Each input counter falls back to 0 when its value is absent.
                    userInputStatistics.MouseButtonClickCount = Convert.ToInt32(key.GetValue("LastMouseButtonClickCount", 0));
                    userInputStatistics.MouseButtonClicksPerMinuteCount = Convert.ToInt32(key.GetValue("LastMouseButtonClicksPerMinuteCount", 0));
                    userInputStatistics.MousePointerMovementDistance = Convert.ToInt64(key.GetValue("LastMouseMovementDistance", 0));
                    userInputStatistics.MouseWheelRotation = Convert.ToInt32(key.GetValue("LastMouseWheelRotation", 0));
                    userInputStatistics.KeyboardKeyPressCount = Convert.ToInt32(key.GetValue("LastKeyboardKeyPressCount", 0));
                    userInputStatistics.KeyboardKeyPressesPerMinuteCount = Convert.ToInt32(key.GetValue("LastKeyboardKeyPressesPerMinuteCount", 0));
                    userInputStatistics.GameControllerButtonPressCount = Convert.ToInt32(key.GetValue("LastGameControllerButtonPressCount", 0));
                    userInputStatistics.GameControllerButtonClicksPerMinuteCount = Convert.ToInt32(key.GetValue("LastGameControllerButtonClicksPerMinuteCount", 0));

                    application.AddApplicationSession(runDateTime, runtime, interactiveRuntime, userInputStatistics);
                }

                // Reached only when the using block ran to completion, because each early return
                // above leaves the whole method; so this line logs only when a session was
                // actually restored.
                Log.LogEventToFile("Unexpected shutdown detected, recovered some data from registry");
            }
            catch (Exception exception)
            {
                if (exception is OutOfMemoryException) throw;

                Log.LogExceptionToFile(exception);
            }
        }


        /// <summary>
        /// Works in two stages: it writes today's zip into the profile's Backup folder, then copies
        /// that zip into the configured backup folder. Failures are logged, never shown to the
        /// user.
        /// </summary>
        public void BackupUserData()
        {
            // zipPath is declared outside the first try because the second stage copies the file
            // it points to.
            string zipPath;
            List<string> backupZipFilePaths;

            try
            {
                // Copy the user data file to the local backup folder and delete the old ones:
                if (!File.Exists(Path.Combine(ApplicationCore.Instance.UserProfiles.CurrentProfile.Path, "GameplayTimeTracker.sqlite"))) return;

                string backupFolderPath = Path.Combine(ApplicationCore.Instance.UserProfiles.CurrentProfile.Path, "Backup");
                Directory.CreateDirectory(backupFolderPath);
                Files.RemoveReadOnlyAttributeFromDirectory(backupFolderPath);

                // The yyyy-MM-dd stamp gives one file per day. Running twice on the same day
                // replaces the earlier file, which is deleted here first; File.Delete does nothing
                // when the file is absent.
                zipPath = Path.Combine(backupFolderPath, "GameplayTimeTracker-Backup-(" + DateTime.Now.ToString("yyyy-MM-dd") + ").zip");
                if (File.Exists(zipPath)) Files.RemoveReadOnlyAttributeFromFile(zipPath);
                File.Delete(zipPath);

                // In this format, sorting the names alphabetically also sorts them by date, so
                // index 0 is always the oldest file. Note that every .zip file in the folder
                // counts toward the limit, not only backups.
                backupZipFilePaths = new List<string>(Directory.GetFiles(backupFolderPath, "*.zip", SearchOption.TopDirectoryOnly));
                backupZipFilePaths.Sort();
                // Prunes down to 9 before the new zip is written, leaving at most 10 afterwards.
                // For example, 12 existing zips lose the 3 oldest, and today's zip brings the
                // total back to 10.
                while (backupZipFilePaths.Count > 9)
                {
                    Files.RemoveReadOnlyAttributeFromFile(backupZipFilePaths[0]);
                    File.Delete(backupZipFilePaths[0]);
                    backupZipFilePaths.RemoveAt(0);
                }

                using (ZipFile zipFile = new ZipFile())
                {
                    // Passing an empty archive directory puts the database at the root of the zip.
                    zipFile.AddFile(Path.Combine(ApplicationCore.Instance.UserProfiles.CurrentProfile.Path, "GameplayTimeTracker.sqlite"), string.Empty);
                    zipFile.Save(zipPath);
                }
            }
            catch (Exception exception)
            {
                if (exception is OutOfMemoryException) throw;

                Log.LogEventToFile("Unable to back up user data!");
                Log.LogExceptionToFile(exception);

                // Returning here skips the external copy, which needs the zip that was just
                // written.
                return;
            }

            // Copy the user data file to the specified backup folder and delete the old ones:
            try
            {
                // Nothing more is done when no external folder is set or when it does not exist,
                // for example an unplugged drive. The root folder is never created.
                if (string.IsNullOrEmpty(ApplicationCore.Instance.Entities.ConfigurationSettings.BackupFolderPath) || 
                    (!(Directory.Exists(ApplicationCore.Instance.Entities.ConfigurationSettings.BackupFolderPath)))) return;

                // Each profile gets a subfolder named after its user name, so several profiles can
                // share one backup location.
                string backupFolderPath = Path.Combine(ApplicationCore.Instance.Entities.ConfigurationSettings.BackupFolderPath, ApplicationCore.Instance.UserProfiles.CurrentProfile.UserName);
                Directory.CreateDirectory(backupFolderPath);
                Files.RemoveReadOnlyAttributeFromDirectory(backupFolderPath);

                string newZipFilePath = Path.Combine(backupFolderPath, "GameplayTimeTracker-Backup-(" + DateTime.Now.ToString("yyyy-MM-dd") + ").zip");
                if (File.Exists(newZipFilePath)) Files.RemoveReadOnlyAttributeFromFile(newZipFilePath);
                File.Delete(newZipFilePath);

                // This stricter pattern only matches backup files named by date, so other zips in
                // the shared folder are never counted or deleted.
                backupZipFilePaths = new List<string>(Directory.GetFiles(backupFolderPath, "GameplayTimeTracker-Backup-(????-??-??).zip", SearchOption.TopDirectoryOnly));
                backupZipFilePaths.Sort();
                while (backupZipFilePaths.Count > 9)
                {
                    Files.RemoveReadOnlyAttributeFromFile(backupZipFilePaths[0]);
                    File.Delete(backupZipFilePaths[0]);
                    backupZipFilePaths.RemoveAt(0);
                }

                // Copies the zip made in the first stage rather than zipping the database again.
                // The overwrite flag covers a file that appeared after the delete above.
                File.Copy(zipPath, newZipFilePath, true);
            }
            catch (Exception exception)
            {
                if (exception is OutOfMemoryException) throw;

                Log.LogEventToFile("Unable to back up user data!");
                Log.LogExceptionToFile(exception);
            }
        }


        /// <summary>
        /// Runs often, but does work only once per AutosaveInterval. It saves the running
        /// application's current statistics through that application's own method.
        /// </summary>
        public void AutosaveData()
        {
            if (!this.ConfigurationSettings.EnableAutosave) return;

            // Don't perform the autosave if the configuration form is opened:
            if (ApplicationCore.Instance.MainFormInstance != null) return;

            // For example, if the last autosave was at 10:00 with a 5-minute interval, the first
            // call after 10:05 does the work.
            if (DateTime.Now > this.ConfigurationSettings.LastAutosaveTime + this.ConfigurationSettings.AutosaveInterval)
            {
                Application runningApplication = this.Applications.GetRunningApplication();
                if (runningApplication != null)
                {
                    runningApplication.SaveCurrentStatisticsToRegistry();
                }

                // The timestamp moves forward even when no application is running, so the next
                // check waits a full interval either way.
                this.ConfigurationSettings.LastAutosaveTime = DateTime.Now;
            }
        }


        /// <summary>
        /// Empties every data container and the group icon images. Configuration settings and both
        /// recently-used lists are left unchanged.
        /// </summary>
        public void ClearUserData()
        {
            groups.ClearGroups();
            applications.ClearApplications();
            forcedApplications.ClearApplications();
            blockedApplications.ClearApplications();
            statistics.ClearStatistics();
            emulators.ClearEmulators();
            ApplicationCore.Instance.GroupIcons.Images.Clear();
        }


        /// <summary>
        /// The order matters: the first step moves files from the executable's folder into
        /// UserDataPath, and the second then moves everything in UserDataPath into the current
        /// profile folder.
        /// </summary>
        public void MoveUserDataFromOlderVersions()
        {
            MoveUserDataFromVersionsPriorTo_1_2(); // Files are in the application directory
            MoveUserDataFromVersionsPriorTo_1_6(); // "GameplayTimeTracker Data" directory
        }


        #region Dispose stuff

        // Implement IDisposable.
        // Do not make this method virtual.
        // A derived class should not be able to override this method.
        public void Dispose()
        {
            Dispose(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SuppressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly
        // or indirectly by a user's code. Managed and unmanaged resources
        // can be disposed.
        // If disposing equals false, the method has been called by the
        // runtime from inside the finalizer and you should not reference
        // other objects. Only unmanaged resources can be disposed.
        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (disposed) return;

            // If disposing equals true, dispose all managed
            // and unmanaged resources.
            if (disposing)
            {
                // Dispose managed resources.
                if (applications != null) applications.Dispose();
                // Only the applications and groups containers are disposed here.
                if (groups != null) groups.Dispose();
            }

            // Note disposing has been done.
            disposed = true;
        }
        #endregion Dispose stuff


        #region Private stuff


        #region MoveUserDataFromOlderVersions()
        /// <summary>
        /// Moves only the known data files, matched by lowercased file name, so capitalization does
        /// not matter. Other XML files in the executable's folder stay where they are.
        /// </summary>
        private void MoveUserDataFromVersionsPriorTo_1_2()
        {
            string sourceFilePath, targetFilePath;
            string[] fileNames;
            string fileName;

            fileNames = Directory.GetFiles(System.Windows.Forms.Application.StartupPath, "*.xml");
            foreach (string filePath in fileNames)
            {
                fileName = Path.GetFileNameWithoutExtension(filePath).ToLower();
                if ((fileName == "applicationiconcache") ||
                    (fileName == "applications") ||
                    (fileName == "blockedapplications") ||
                    (fileName == "browserbasedapplications") ||
                    (fileName == "config") ||
                    (fileName == "dailystatistics") ||
                    (fileName == "forcedapplications") ||
                    (fileName == "groups"))
                {
                    try
                    {
                        sourceFilePath = filePath;
                        // The target is built by joining strings rather than with Path.Combine, so
                        // UserDataPath must already end with a directory separator.
                        targetFilePath = ApplicationCore.Instance.UserDataPath + Path.GetFileName(filePath);
                        // Any existing target is deleted first because File.Move will not
                        // overwrite a file, so the moved file replaces the existing one.
                        File.Delete(targetFilePath);
                        File.Move(sourceFilePath, targetFilePath);
                    }
                    catch
                    {
                        // A failure is reported for that one file, and the loop goes on with the
                        // rest.
                        SupportMessages.ShowErrorMessage(null, "Unable to move user data file!\r\n" + "\"" + filePath + "\"");
                    }
                }
            }
        }


        /// <summary>
        /// Unlike the earlier step, this moves every top-level XML file in UserDataPath into the
        /// current profile, with no name filter.
        /// </summary>
        private void MoveUserDataFromVersionsPriorTo_1_6()
        {
            string sourceFilePath, targetFilePath;
            string[] fileNames = Directory.GetFiles(ApplicationCore.Instance.UserDataPath, "*.xml", SearchOption.TopDirectoryOnly);
            foreach (string filePath in fileNames)
            {
                try
                {
                    sourceFilePath = filePath;
                    targetFilePath = Path.Combine(ApplicationCore.Instance.UserProfiles.CurrentProfile.Path, Path.GetFileName(filePath));
                    File.Delete(targetFilePath);
                    File.Move(sourceFilePath, targetFilePath);
                }
                catch
                {
                    SupportMessages.ShowErrorMessage(null, "Unable to move user data file!\r\n" + "\"" + filePath + "\"");
                }
            }
        }
        #endregion MoveUserDataFromOlderVersions()


        /// <summary>
        /// Runs the external migration tool on the profile folder and blocks until it exits. The
        /// exit code is not read; the caller checks the outcome by looking for the database file.
        /// </summary>
        private void MigrateXmlToSqlite(string userProfilePath)
        {
            try
            {
                using (Process process = new Process())
                {
                    process.StartInfo.FileName = Path.Combine(System.Windows.Forms.Application.StartupPath, "MigrateXmlToSqlite.exe");
                    // The path is quoted so a profile path containing spaces reaches the tool as
                    // one argument.
                    process.StartInfo.Arguments = "\"" + userProfilePath + "\"";
                    process.StartInfo.WorkingDirectory = System.Windows.Forms.Application.StartupPath;
                    process.StartInfo.UseShellExecute = true;
                    process.Start();
                    process.WaitForExit();
                }
            }
            catch (Exception exception)
            {
                if (exception is OutOfMemoryException) throw;

                // A failed start, such as a missing executable, is only logged, and LoadUserData
                // then falls through to its create-new-database prompt.
                Log.LogExceptionToFile(exception);
            }
        }


        private bool DatabaseContainsRecords()
        {
            // True only when both tables have at least one row. The && means Statistics is not
            // counted when Applications is empty.
            return MainEntities.ExecuteDatabaseQueries((MainEntities context) => { return context.Applications.Count() > 0 && context.Statistics.Count() > 0; });
        }


        /// <summary>
        /// In quiet mode the message goes only to the log file; otherwise it is shown in a dialog.
        /// </summary>
        private void DisplayErrorMessage(string errorMessage, Boolean quietMode)
        {
            if (quietMode)
            {
                Log.LogEventToFile(errorMessage);
            }
            else
            {
                SupportMessages.ShowErrorMessage(null, errorMessage);
            }
        }
        #endregion Private stuff
    }
}
