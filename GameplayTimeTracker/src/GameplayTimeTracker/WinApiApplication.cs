/*
 * Describes one installed Windows desktop game. It launches the game, makes a desktop shortcut,
 * backs up its saved-data folder, reports its version and cached folder size, and reacts when its
 * process ends. GenerateDescription fills the inherited Properties from a fixed chain of sources:
 * executable version info, a parent-folder icon, uninstall registry keys, Start Menu and desktop
 * shortcuts, GDF resource modules, GOG info files and Steam manifests. Later sources may overwrite
 * what earlier ones set, and some only fill empty fields. Most file access runs inside a
 * Wow64FileSystemRedirector scope built from RequiresFileSystemRedirection, and a
 * ProcessTerminationMonitor wired in the constructor and unwired in Dispose ends the session when
 * the process exits.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using DirectXInterface;
using IWshRuntimeLibrary;
using Newtonsoft.Json;
using Serializers;
using Support;

namespace GameplayTimeTracker
{
    // WinAPI application
    public class WinApiApplication: Application
    {
        /// <summary>
        /// Created in the constructor and owned by this object; its two events are attached there
        /// and detached in Dispose, so replacing it would also need the handlers moved.
        /// </summary>
        private readonly ProcessTerminationMonitor processTerminationMonitor;
        /// <summary>
        /// Set once Dispose has run, so a second call returns at once without touching the monitor
        /// again.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Cached size in whole megabytes; null means not measured yet, and only
        /// ResetInstallationFolderSize sets it back to null so that a later read measures again.
        /// </summary>
        private long? installationFolderSize;

        /// <summary>
        /// Offset of installation folder relative to executable file.
        /// </summary>
        public int InstallationFolderPathOffset { get; set; } = 0;
        /// <summary>
        /// Path to application executable file.
        /// </summary>
        public string ExecutableFileName { get; set; } = null;
        /// <summary>
        /// Path to application execution file instead of executable file.
        /// </summary>
        public string LauncherFileName { get; set; } = null;
        /// <summary>
        /// Additional arguments for launching application by launcher file.
        /// </summary>
        public string CommandLineArguments { get; set; } = null;
        /// <summary>
        /// Path to application GDF-file (Game Definition File) provided by Microsoft to this application.
        /// GDF-file can be used to obtain accurate information about this application instead of
        /// performing a search with more possibility of error.
        /// </summary>
        public string GameDefinitionFileName { get; set; } = null;
        /// <summary>
        /// Path to installation folder.
        /// </summary>
        public string InstallationFolderPath => Files.GetParentPathWithOffset(ExecutableFileName, InstallationFolderPathOffset);
        /// <summary>
        /// Size of installation folder.
        /// Returns 0 if installation folder is unavailable or not found.
        /// </summary>
        public override long InstallationFolderSize
        {
            get
            {
                // The folder is measured only on the first read after construction or a reset;
                // later reads return the cached number even if the folder has changed.
                if (!installationFolderSize.HasValue)
                {
                    using (Wow64FileSystemRedirector fsRedirector = new Wow64FileSystemRedirector(RequiresFileSystemRedirection))
                    {
                        if (Directory.Exists(InstallationFolderPath))
                        {
                            // Bytes are divided twice by 1024 with integer division, so the value
                            // is in whole megabytes rounded down: 5,500,000 bytes gives 5371, then
                            // 5.
                            installationFolderSize = Files.GetDirectorySize(new DirectoryInfo(InstallationFolderPath)) / 1024 / 1024;
                        }
                        else
                        {
                            // A missing folder is cached as 0 as well, so it is not checked again
                            // until the cache is reset.
                            installationFolderSize = 0;
                        }
                    }
                }

                return installationFolderSize.Value;
            }
        }
        /// <summary>
        /// Bit architecture of application process.
        /// </summary>
        public ProcessArchitecture Architecture { get; set; } = ProcessArchitecture.Unknown;
        /// <summary>
        /// Application is executed from 64-bit process and requires force of file system's behavior.
        /// </summary>
        public override bool RequiresFileSystemRedirection => (Architecture == ProcessArchitecture.Force32Bit);

        /// <summary>
        /// Application release date.
        /// </summary>
        public DateTime? ReleaseDate { get; set; } = null;
        /// <summary>
        /// Path to user data (saved games) folder.
        /// Used to check and back up user data.
        /// </summary>
        public string UserDataPath { get; set; } = null;
        /// <summary>
        /// Graphics platform of WinAPI application.
        /// </summary>
        public GraphicsPlatform Platform { get; set; } = GraphicsPlatform.Unknown;
        /// <summary>
        /// Process monitor for the process of WinAPI-based application.
        /// </summary>
        public ProcessTerminationMonitor ProcessTerminationMonitor => processTerminationMonitor;


        /// <summary>
        /// WinAPI application constructor.
        /// </summary>
        public WinApiApplication(): base()
        {
            // The handlers are attached once here; Dispose detaches the same two methods before
            // disposing the monitor.
            processTerminationMonitor = new ProcessTerminationMonitor();
            processTerminationMonitor.ProcessTerminated += ProcessTerminationMonitor_ProcessTerminated;
            processTerminationMonitor.LogUpdated += ProcessTerminationMonitor_LogUpdated;
        }

        /// <summary>
        /// Run this application.
        /// </summary>
        public override bool Run()
        {
            // The existence check and the start both run inside the redirector scope built from
            // RequiresFileSystemRedirection.
            using (Wow64FileSystemRedirector fsRedirector = new Wow64FileSystemRedirector(RequiresFileSystemRedirection))
            {
                Log.LogEventToFile("Run game: " + Properties.ProductName);

                try
                {
                    using (Process process = new Process())
                    {
                        // Shell execution is used, and the working directory is set to the folder
                        // of whichever file is started.
                        process.StartInfo.UseShellExecute = true;
                        // A launcher, when set, replaces the executable as the started file; the
                        // executable is used only when LauncherFileName is null or empty.
                        if (string.IsNullOrEmpty(LauncherFileName))
                        {
                            process.StartInfo.FileName = ExecutableFileName;
                            process.StartInfo.WorkingDirectory = Path.GetDirectoryName(ExecutableFileName);
                        }
                        else
                        {
                            process.StartInfo.FileName = LauncherFileName;
                            process.StartInfo.WorkingDirectory = Path.GetDirectoryName(LauncherFileName);
                            Log.LogEventToFile("Game launcher: " + LauncherFileName);
                        }

                        // Tests whichever file was chosen above, so when a launcher is set, a
                        // missing executable does not stop the launch; a missing chosen file shows
                        // a localized error and returns false.
                        if (!File.Exists(process.StartInfo.FileName))
                        {
                            SupportMessages.ShowErrorMessage(ApplicationCore.Instance.MainFormInstance, ApplicationCore.Instance.Localization.LocalizeString("{ErrorMessage_ApplicationIsNotInstalled}"));
                            return false;
                        }

                        // Arguments are applied only when non-empty, and they go to the launcher
                        // or the executable alike.
                        if (!string.IsNullOrEmpty(CommandLineArguments))
                        {
                            process.StartInfo.Arguments = CommandLineArguments;
                        }

                        // Disposing the Process object at the end of the using only releases this
                        // object; the started game keeps running, and true is returned without
                        // waiting for it.
                        process.Start();
                    }

                    return true;
                }
                catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
                {
                    // Any failure except OutOfMemoryException, which the filter lets propagate, is
                    // logged with the product name and reported as false.
                    Log.LogEventToFile("Unable to run game: " + Properties.ProductName);
                    Log.LogExceptionToFile(ex);

                    return false;
                }
            }
        }
        /// <summary>
        /// Create desktop shortcut for this application.
        /// </summary>
        public override bool CreateDesktopShortcut()
        {
            string filename;
            string icon;
            string path;
            string args = null;
            // Only the choice of target, icon and working folder happens inside the redirector
            // scope; the shortcut itself is written after the scope ends.
            using (Wow64FileSystemRedirector fsRedirector = new Wow64FileSystemRedirector(RequiresFileSystemRedirection))
            {
                // Same preference as Run: the launcher is the shortcut target when set, otherwise
                // the executable.
                if (!string.IsNullOrEmpty(LauncherFileName))
                    filename = LauncherFileName;
                else
                    filename = ExecutableFileName;

                // Without a separate icon file, the target itself supplies the icon.
                if (string.IsNullOrEmpty(Properties.ProductIconFileName))
                    icon = filename;
                else
                    icon = Properties.ProductIconFileName;                

                path = Path.GetDirectoryName(filename);

                // args stays null when CommandLineArguments is empty, so the shortcut then carries
                // no arguments.
                if (!string.IsNullOrEmpty(CommandLineArguments))
                    args = CommandLineArguments;
            }

            try
            {
                // The product name is passed through Files.GetValidDirectoryName before it becomes
                // the shortcut's file name.
                string shortcutName = Files.GetValidDirectoryName(Properties.ProductName);

                WshShell MyWSH = new WshShell();
                // The shortcut is placed in the user's desktop folder as the cleaned name plus
                // .lnk.
                string shortcutPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), shortcutName + ".lnk");
                // The Windows Script Host CreateShortcut returns a shortcut object for that path;
                // nothing reaches the disk until Save is called.
                IWshShortcut myShortcut = (IWshShortcut)MyWSH.CreateShortcut(shortcutPath);
                // The null-conditional leaves Description null when the product has no
                // description.
                myShortcut.Description = Properties.ProductDescription?.LimitLength(256);
                myShortcut.TargetPath = filename;
                myShortcut.IconLocation = icon;
                myShortcut.Arguments = args;
                myShortcut.WorkingDirectory = path;
                myShortcut.Save();

                return true;
            }
            catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
            {
                // Failures other than OutOfMemoryException are logged with the product name and
                // reported as false.
                Log.LogEventToFile("Unable to create desktop shortcut for game: " + Properties.ProductName);
                Log.LogExceptionToFile(ex);

                return false;
            }
        }
        /// <summary>
        /// Search information about application in available places.
        /// </summary>
        public void GenerateDescription(string windowCaption)
        {
            // All probing happens in the redirector scope; a missing executable returns before any
            // property is changed.
            using (Wow64FileSystemRedirector fsRedirector = new Wow64FileSystemRedirector(RequiresFileSystemRedirection))
            {
                if (!File.Exists(ExecutableFileName))
                    return;

                // The icon reset and the cleared GameDefinitionFileName start the search fresh,
                // because only a successful GDF parse below sets that file name again.
                ResetProductIcon();
                GameDefinitionFileName = null;
                // Version info seeds the company, product name and description first, so every
                // later source can override or complete them.
                SearchFileDescription();
                // The executable is the default icon; the jar, parent-folder, registry and
                // shortcut steps below may replace it.
                Properties.ProductIconFileName = ExecutableFileName;

                // For a .jar, the icon is taken from bin\java.exe in the first jre* folder under
                // Program Files\java, when such a folder exists.
                if (ExecutableFileName.EndsWith(".jar", StringComparison.OrdinalIgnoreCase))
                {
                    string[] folders = Directory.GetDirectories(Path.Combine(Helper.GetPathToKnownFolder(Support.FoldersWinApi.NativeMethods.KnownFolder.ProgramFiles.ToString()), "java"), "jre*");
                    if (folders.Length > 0)
                        Properties.ProductIconFileName = Path.Combine(folders[0], "bin", "java.exe");
                }

                // Parent directory icon
                try
                {
                    // Looks one folder above the executable's folder: C:\Games\Foo\bin\foo.exe
                    // gives C:\Games\Foo\gfw_high.ico. Any path error is swallowed, and the icon
                    // stays as it was.
                    string path = Path.GetDirectoryName(Path.GetDirectoryName(ExecutableFileName));
                    path = Path.Combine(path, "gfw_high.ico");
                    if (File.Exists(path))
                    {
                        Properties.ProductIconFileName = path;
                    }
                }
                catch
                {}

                // The 32-bit registry view is searched first and the 64-bit view only on a 64-bit
                // OS, so when both views match, the 64-bit entry's Publisher and Comments are
                // applied last.
                SearchInRegistry(false);
                if (Environment.Is64BitOperatingSystem)
                {
                    SearchInRegistry(true);
                }
                // Order matters here. Shortcuts fill only an empty name and company but overwrite
                // the description and icon, GDF and GOG data overwrite the name, and Steam, run
                // last, overwrites name and description when it matches.
                SearchInStartMenu();
                SearchOnDesktop();
                SearchInGameDefinitionFiles();
                SearchInGOG();
                SearchInSteam();

                // Fallback when no source gave a name: the window caption, unless it is empty or
                // equals the executable path case-insensitively. Otherwise the executable's file
                // name without extension is used, so C:\Games\foo.exe gives foo.
                if (string.IsNullOrEmpty(Properties.ProductName))
                {
                    if (!string.IsNullOrEmpty(windowCaption) && string.Compare(windowCaption, ExecutableFileName, true) != 0)
                    {
                        Properties.ProductName = windowCaption;
                    }
                    else
                    {
                        Properties.ProductName = Path.GetFileNameWithoutExtension(ExecutableFileName);
                    }
                }
            }
        }

        /// <summary>
        /// Check existence of application executable file.
        /// Returns FALSE if executable file is not found.
        /// </summary>
        public bool IsExecutableFileExist()
        {
            // Checked in the same kind of redirector scope as Run uses for its own existence
            // check.
            using (Wow64FileSystemRedirector fsRedirector = new Wow64FileSystemRedirector(RequiresFileSystemRedirection))
            {
                return File.Exists(ExecutableFileName);
            }
        }
        /// <summary>
        /// Check existence of user data folder.
        /// Returns FALSE if user data folder is unavailable or not found.
        /// </summary>
        public bool IsUserDataPathExist()
        {
            // A null or empty path counts as missing before any expansion is tried.
            if (string.IsNullOrEmpty(UserDataPath))
                return false;

            // Environment variables in the stored path are expanded through the game detector
            // before the directory test.
            string path = ApplicationCore.Instance.GameDetector.ExpandEnvironmentVariables(true, UserDataPath);
            // Here the redirector is built with true regardless of Architecture, unlike the other
            // file checks in this class.
            using (Wow64FileSystemRedirector fsRedirector = new Wow64FileSystemRedirector(true))
            {
                return Directory.Exists(path);
            }
        }
        /// <summary>
        /// Backup application preserved data on disk.
        /// </summary>
        public void BackupSavedData()
        {
            // A backup needs three conditions: the local Settings flag, the configuration flag and
            // an existing backup folder; if any of them fails, the method returns silently.
            if (!Settings.BackupGameFilesAfterEachSession || !ApplicationCore.Instance.Entities.ConfigurationSettings.BackupGameFilesAfterEachSession || !ApplicationCore.Instance.Entities.ConfigurationSettings.BackupFolderPathExists)
                return;

            // Nothing is backed up when the saved-data folder is unset or absent.
            if (!IsUserDataPathExist())
                return;

            DirectoryBackupTask backupTask = new DirectoryBackupTask();
            // The target is the backup folder plus the current profile's user name, and the source
            // is the expanded UserDataPath that IsUserDataPathExist has just confirmed.
            backupTask.PerformBackup(Properties.ProductName, Path.Combine(ApplicationCore.Instance.Entities.ConfigurationSettings.BackupFolderPath, ApplicationCore.Instance.UserProfiles.CurrentProfile.UserName), ApplicationCore.Instance.GameDetector.ExpandEnvironmentVariables(true, UserDataPath));
        }
        /// <summary>
        /// Open Windows Explorer with mark to execution file of this application.
        /// </summary>
        public void ShowExecutableFileInWindowsExplorer()
        {
            // Explorer is started only when the executable exists within the redirector scope.
            using (Wow64FileSystemRedirector fsRedirector = new Wow64FileSystemRedirector(RequiresFileSystemRedirection))
            {
                if (File.Exists(ExecutableFileName))
                {
                    try
                    {
                        // The /select switch opens the containing folder with the file
                        // highlighted; quotes keep a path with spaces as one argument.
                        Process.Start("explorer.exe", "/select,\"" + ExecutableFileName + "\"");
                    }
                    catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
                    {
                        Log.LogEventToFile("Unable to show game executable file: " + ExecutableFileName);
                        Log.LogExceptionToFile(ex);
                    }
                }
            }
        }
        /// <summary>
        /// Get version from executable file.
        /// Returns empty string if version is unknown or application has wrong executable file.
        /// </summary>
        public string GetProductVersionFromExecutableFile()
        {
            try
            {
                System.Diagnostics.FileVersionInfo versionInfo;
                using (Wow64FileSystemRedirector fsRedirector = new Wow64FileSystemRedirector(RequiresFileSystemRedirection))
                {
                    // Only reading the version resource needs the redirector; the formatting below
                    // works on the returned object.
                    versionInfo = FileVersionInfo.GetVersionInfo(ExecutableFileName);
                }

                // Builds the numeric file version: parts 1, 2, 0 and 15 give 1.2.0.15.
                string result = string.Format("{0:d}.{1:d}.{2:d}.{3:d}", versionInfo.FileMajorPart, versionInfo.FileMinorPart, versionInfo.FileBuildPart, versionInfo.FilePrivatePart);
                // An all-zero result is treated as unknown, so the text FileVersion is tried, and
                // ProductVersion is used when that is empty too.
                if (result == "0.0.0.0")
                {
                    result = versionInfo.FileVersion;
                    if (string.IsNullOrEmpty(result))
                        result = versionInfo.ProductVersion;
                }

                return result;
            }
            catch { }

            // Any exception, such as a missing or unreadable file, ends here with an empty string.
            return string.Empty;
        }
        /// <summary>
        /// Reset cache of application installation folder size on disk.
        /// </summary>
        public void ResetInstallationFolderSize()
        {
            // The next read of InstallationFolderSize measures the folder again.
            installationFolderSize = null;
        }


        /// <summary>
        /// Underlying routine to deallocate all resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Repeated calls stop here, so the handlers are detached and the monitor is disposed
            // only once.
            if (disposed)
                return;

            if (disposing)
            {
                // Dispose managed resources
                if (processTerminationMonitor != null)
                {
                    // The handlers are removed before disposal so that the monitor's events no
                    // longer hold references to this object.
                    processTerminationMonitor.ProcessTerminated -= ProcessTerminationMonitor_ProcessTerminated;
                    processTerminationMonitor.LogUpdated -= ProcessTerminationMonitor_LogUpdated;
                    processTerminationMonitor.Dispose();
                }
            }

            disposed = true;
            // The flag is set before the base class cleanup runs, on both the disposing and the
            // non-disposing path.
            base.Dispose(disposing);
        }


        /// <summary>
        ///	Search information about WinAPI application in executable files.
        /// </summary>
        private bool SearchFileDescription()
        {
            try
            {
                // Reads the executable's version resource; GenerateDescription calls this from
                // inside its redirector scope.
                FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(ExecutableFileName);

                // All three fields are overwritten, even with null when the resource lacks them.
                Properties.CompanyName = versionInfo.CompanyName;
                Properties.ProductName = versionInfo.ProductName;
                Properties.ProductDescription = versionInfo.FileDescription;
                // A product name containing both microsoft and windows, compared in lower case, is
                // replaced by the file description.
                if (!string.IsNullOrEmpty(Properties.ProductName) && Properties.ProductName.ToLower().Contains("microsoft") && Properties.ProductName.ToLower().Contains("windows"))
                    Properties.ProductName = Properties.ProductDescription;

                return true;
            }
            catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
            {
                // Any failure other than OutOfMemoryException leaves the properties untouched and
                // returns false.
                return false;
            }
        }
        /// <summary>
        /// Search for shortcut in folder.
        /// </summary>
        private bool SearchInFolder(string path)
        {
            // A folder the host does not have (Mono gives an empty path for the start menu) holds no shortcuts.
            if (!Directory.Exists(path))
                return false;

            // One WshShell instance reads every .lnk file found below path, including those in
            // subfolders.
            WshShell MyWSH = new WshShell();

            string[] filenames = Directory.GetFiles(path, "*.lnk", SearchOption.AllDirectories);
            foreach (var filename in filenames)
            {
                IWshShortcut myShortcut = (IWshShortcut)MyWSH.CreateShortcut(filename);
                // A shortcut matches only when it has no arguments and its target, after expanding
                // variables and removing quotes, equals the executable path case-insensitively;
                // the first match ends the loop.
                if (string.IsNullOrEmpty(myShortcut.Arguments) && Helper.UnquotePath(Environment.ExpandEnvironmentVariables(myShortcut.TargetPath)).Equals(ExecutableFileName, StringComparison.OrdinalIgnoreCase))
                {
                    Log.LogEventToFile("Found shortcut: " + filename);

                    // Strips the searched root, keeps the folder part and splits it: with path
                    // C:\Menu and shortcut C:\Menu\Studio\Game\Play.lnk, the parts are Studio and
                    // Game.
                    string workPath = filename.Remove(0, path.Length);
                    workPath = Path.GetDirectoryName(workPath);
                    string[] splitPath = workPath.Split(new char[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
                    // The name is filled only when still empty, from the innermost folder (Game in
                    // that example). A shortcut sitting at the root uses its own file name
                    // instead, unless that name starts with the executable's file name.
                    if (string.IsNullOrEmpty(Properties.ProductName))
                    {
                        if (splitPath.Length > 0)
                            Properties.ProductName = splitPath[splitPath.Length - 1];
                        else
                        {
                            workPath = Path.GetFileNameWithoutExtension(filename);
                            if (!workPath.StartsWith(Path.GetFileName(ExecutableFileName)))
                                Properties.ProductName = workPath;
                        }
                    }

                    // The company is the next folder out (Studio) and needs at least two folder
                    // levels.
                    if (string.IsNullOrEmpty(Properties.CompanyName) && splitPath.Length > 1)
                        Properties.CompanyName = splitPath[splitPath.Length - 2];

                    // A non-empty shortcut description overwrites whatever description earlier
                    // sources set.
                    if (!string.IsNullOrEmpty(myShortcut.Description))
                        Properties.ProductDescription = myShortcut.Description;

                    // IconLocation may end in an icon index after a comma, and a comma after the
                    // last dot marks that index. So C:\Game\game.exe,0 becomes C:\Game\game.exe,
                    // while a comma in a folder name before the extension is kept.
                    workPath = Environment.ExpandEnvironmentVariables(myShortcut.IconLocation);
                    int indexOfComma = workPath.LastIndexOf(',');
                    int indexOfDot = workPath.LastIndexOf('.');
                    if ((indexOfDot >= 0) && (indexOfComma >= 0) && (indexOfComma > indexOfDot))
                        workPath = workPath.Substring(0, indexOfComma);
                    // The icon replaces the current one only when the cleaned path names an
                    // existing file.
                    if (File.Exists(workPath))
                        Properties.ProductIconFileName = workPath;

                    // This comparison skips the unquoting used in the match above, so a shortcut
                    // with a quoted target fills the properties but reports false, and the caller
                    // goes on to its next folder.
                    return (String.Equals(Environment.ExpandEnvironmentVariables(myShortcut.TargetPath), ExecutableFileName, StringComparison.OrdinalIgnoreCase));
                }
            }

            return false;
        }
        /// <summary>
        /// Search for shortcut in Windows start menu.
        /// </summary>
        private bool SearchInStartMenu()
        {
            // The all-users Start Menu programs folder is searched before the current user's, and
            // a true result from the first skips the second.
            string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonPrograms);
            if (SearchInFolder(path))
                return true;

            path = Environment.GetFolderPath(Environment.SpecialFolder.Programs);
            if (SearchInFolder(path))
                return true;

            return false;
        }
        /// <summary>
        /// Search for shortcut on Windows desktop.
        /// </summary>
        private bool SearchOnDesktop()
        {
            // Only the current user's desktop folder is searched.
            string path = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            if (SearchInFolder(path))
                return true;

            return false;
        }
        /// <summary>
        /// Search for records in Windows registry.
        /// </summary>
        private bool SearchInRegistry(bool registryIs64Bit)
        {
            // The executable's folder in lower case with a trailing delimiter, e.g.
            // c:\games\foo\bin\, is the string that a candidate install folder must be a prefix
            // of.
            string filepath = Files.AddTrailingPathDelimiter(Path.GetDirectoryName(ExecutableFileName)).ToLower();

            // Lists the uninstall entries in the chosen registry view; a null result ends the
            // search below.
            string[] subkeys = ApplicationCore.Instance.GameDetector.GetRegistrySubkeys(registryIs64Bit, true, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall");
            // Null when the key cannot be read (it does not exist).
            if (subkeys == null)
                return false;

            foreach (var subkey in subkeys)
            {
                string regkey = Path.Combine(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall", subkey);
                // path collects the install-folder candidate and iconpath the DisplayIcon file;
                // both start as null for each entry.
                string path = null;
                string iconpath = null;

                // A DisplayIcon naming an existing file gives both an icon and its folder; one
                // naming a folder gives only the folder.
                string value = ApplicationCore.Instance.GameDetector.GetRegistryKeyValue(registryIs64Bit, true, regkey, "DisplayIcon")?.ToString();
                if (!string.IsNullOrEmpty(value))
                {
                    string temp = Helper.UnquotePath(Environment.ExpandEnvironmentVariables(value));

                    // Any exception from the path calls is swallowed so that one malformed entry
                    // does not stop the loop.
                    try
                    {
                        if (File.Exists(temp))
                        {
                            iconpath = temp;
                        }
                        if (Directory.Exists(temp))
                        {
                            path = temp;
                        }
                        else if (File.Exists(temp))
                        {
                            path = Path.GetDirectoryName(temp);
                        }
                    }
                    catch
                    { }
                }

                // UninstallString, when it resolves to an existing file or folder, replaces the
                // folder taken from DisplayIcon.
                value = ApplicationCore.Instance.GameDetector.GetRegistryKeyValue(registryIs64Bit, true, regkey, "UninstallString")?.ToString();
                if (!string.IsNullOrEmpty(value))
                {
                    string temp = Helper.UnquotePath(Environment.ExpandEnvironmentVariables(value));

                    try
                    {
                        if (Directory.Exists(temp))
                        {
                            path = temp;
                        }
                        else if (File.Exists(temp))
                        {
                            path = Path.GetDirectoryName(temp);
                        }
                    }
                    catch
                    { }
                }

                // InstallLocation is checked last and so wins over both earlier values whenever it
                // resolves.
                value = ApplicationCore.Instance.GameDetector.GetRegistryKeyValue(registryIs64Bit, true, regkey, "InstallLocation")?.ToString();
                if (!string.IsNullOrEmpty(value))
                {
                    string temp = Helper.UnquotePath(Environment.ExpandEnvironmentVariables(value));

                    try
                    {
                        if (Directory.Exists(temp))
                        {
                            path = temp;
                        }
                        else if (File.Exists(temp))
                        {
                            path = Path.GetDirectoryName(temp);
                        }
                    }
                    catch
                    { }
                }

                // Lower-casing both sides and ending them with the delimiter makes the prefix test
                // case-insensitive and whole-folder: c:\games\foo\ prefixes c:\games\foo\bin\ but
                // not c:\games\foobar\.
                if (!string.IsNullOrEmpty(path))
                    path = Files.AddTrailingPathDelimiter(path.ToLower());

                if (!string.IsNullOrEmpty(path) && filepath.StartsWith(path))
                {
                    Log.LogEventToFile("Found in registry: " + path);

                    // The icon path from this entry is stored lower-cased.
                    if (!string.IsNullOrEmpty(iconpath))
                        Properties.ProductIconFileName = iconpath.ToLower();

                    // Publisher overwrites the company, DisplayName fills the name only when still
                    // empty, and Comments overwrite the description; the first matching entry ends
                    // the search.
                    value = ApplicationCore.Instance.GameDetector.GetRegistryKeyValue(registryIs64Bit, true, regkey, "Publisher")?.ToString();
                    if (!string.IsNullOrEmpty(value))
                        Properties.CompanyName = value;
                    if (string.IsNullOrEmpty(Properties.ProductName))
                    {
                        value = ApplicationCore.Instance.GameDetector.GetRegistryKeyValue(registryIs64Bit, true, regkey, "DisplayName")?.ToString();
                        if (!string.IsNullOrEmpty(value))
                            Properties.ProductName = value;
                    }
                    value = ApplicationCore.Instance.GameDetector.GetRegistryKeyValue(registryIs64Bit, true, regkey, "Comments")?.ToString();
                    if (!string.IsNullOrEmpty(value))
                        Properties.ProductDescription = value;

                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Search for GDF modules (GFW).
        /// </summary>
        private bool SearchInGameDefinitionFiles()
        {
            // Every *gdf*.dll beside the executable is parsed, then the launcher, then the
            // executable. Each successful parse overwrites properties and GameDefinitionFileName,
            // so the executable's own resource wins when several match.
            string[] filenames = Directory.GetFiles(Path.GetDirectoryName(ExecutableFileName), "*gdf*.dll", SearchOption.TopDirectoryOnly);
            foreach (var filename in filenames)
            {
                if (ParseXmlResourceInGdfModule(filename))
                {
                    GameDefinitionFileName = filename;
                }
            }
            if (!string.IsNullOrEmpty(LauncherFileName))
            {
                if (ParseXmlResourceInGdfModule(LauncherFileName))
                {
                    GameDefinitionFileName = LauncherFileName;
                }
            }
            if (ParseXmlResourceInGdfModule(ExecutableFileName))
            {
                GameDefinitionFileName = ExecutableFileName;
            }

            // Returns true whether or not any module parsed; GenerateDescription does not use the
            // result.
            return true;
        }
        /// <summary>
        /// Search in GOG.com information.
        /// </summary>
        private bool SearchInGOG()
        {
            string path = Path.GetDirectoryName(ExecutableFileName);
            // Checks the executable's folder and up to two folders above it; for
            // C:\GOG\Foo\bin\foo.exe these are bin, Foo and GOG, and the first folder that yields
            // a match wins.
            for (int i = 1; i <= 3; i++)
            {
                if (SearchInFolderGOG(path))
                {
                    return true;
                }

                path = Path.GetDirectoryName(path);
            }

            return false;
        }
        /// <summary>
        /// Search in folder with GOG.com information.
        /// </summary>
        private bool SearchInFolderGOG(string path)
        {
            try
            {
                string infoFileName = null;
                long productId = 0;
                // Picks the first goggame-number.info file that has a goggame-number.dll beside
                // it.
                string[] infoFiles = Directory.GetFiles(path, "goggame-*.info", SearchOption.TopDirectoryOnly);
                foreach (var filename in infoFiles)
                {
                    // Removes the eight-character goggame- prefix, so goggame-123.info gives 123.
                    string filename2 = Path.GetFileNameWithoutExtension(filename).Substring(8);
                    if (long.TryParse(filename2, out productId) && File.Exists(Path.Combine(path, "goggame-" + filename2 + ".dll")))
                    {
                        infoFileName = filename;
                        break;
                    }
                }

                // When the galaxy file list exists, its first line holds the id between its first
                // and last characters, so [123] gives 123, and that id's info file replaces the
                // one chosen above.
                string galaxyFileList = Path.Combine(path, "goggame-galaxyFileList.ini");
                if (File.Exists(galaxyFileList))
                {
                    string[] text = File.ReadAllLines(galaxyFileList);
                    if ((text.Length > 0) && (text[0].Length > 2))
                    {
                        string filename2 = text[0].Substring(1, text[0].Length - 2);
                        if (long.TryParse(filename2, out productId))
                        {
                            string filename = Path.Combine(path, "goggame-" + filename2 + ".info");
                            if (File.Exists(filename))
                            {
                                infoFileName = filename;
                            }
                        }
                    }
                }

                if (infoFileName != null)
                {
                    string infoText = File.ReadAllText(infoFileName);
                    // The generic shape is read only to check its version field; an unexpected
                    // version is logged and parsing goes on.
                    GogGenericInfoFile infoCommon = JsonConvert.DeserializeObject<GogGenericInfoFile>(infoText);
                    if (infoCommon.Version != 1)
                        Log.LogEventToFile("GOG info file has unknown version: " + infoFileName);

                    GogInfoFile info = JsonConvert.DeserializeObject<GogInfoFile>(infoText);
                    // The info is used only when its game id equals productId, the number last
                    // parsed from a file name or the file list.
                    if (info.GameId == productId)
                    {
                        foreach (GogPlayTask task in info.PlayTasks)
                        {
                            // A primary game FileTask whose file name differs case-insensitively
                            // from the executable's marks the info as belonging to another
                            // program, so it is rejected.
                            if (task.Category == "game" && task.Type == "FileTask" && task.IsPrimary && string.Compare(task.Path, Path.GetFileName(ExecutableFileName), true) != 0)
                            {
                                Log.LogEventToFile("GOG info file is for another executable: " + infoFileName);
                                return false;
                            }
                        }

                        Log.LogEventToFile("GOG info file found: " + infoFileName);
                        // The GOG name overwrites any earlier name, and a matching goggame dll may
                        // then overwrite more fields through GDF parsing.
                        Properties.ProductName = info.Name;

                        string gdf = Path.Combine(path, "goggame-" + productId + ".dll");
                        if (File.Exists(gdf))
                        {
                            Log.LogEventToFile("GOG dll file found: " + gdf);

                            if (ParseXmlResourceInGdfModule(gdf))
                            {
                                GameDefinitionFileName = gdf;
                            }
                        }

                        return true;
                    }
                }
            }
            catch { }

            // Any error ends here as false, including a null path from climbing above the drive
            // root or JSON that cannot be read.
            return false;
        }
        /// <summary>
        /// Search with Steam client for application information.
        /// </summary>
        private bool SearchInSteam()
        {
            try
            {
                // Splits the executable's folder into names: C:\Steam\steamapps\common\Foo\bin
                // gives C:, Steam, steamapps, common, Foo and bin.
                string[] splitPath = Path.GetDirectoryName(ExecutableFileName).Split(new char[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
                // Fewer than four parts cannot hold a library folder, steamapps, common and a game
                // folder.
                if (splitPath.Length < 4)
                    return false;

                int indexOfParent = -1;
                // Scanning from the innermost folder, index i is the game folder when the two
                // names before it are steamapps and common; in the example, i is 4 (Foo).
                for (int i = splitPath.Length - 1; i > 1; i--)
                {
                    if (splitPath[i - 1].Equals("common", StringComparison.OrdinalIgnoreCase) && splitPath[i - 2].Equals("steamapps", StringComparison.OrdinalIgnoreCase))
                    {
                        indexOfParent = i;
                        break;
                    }
                }

                if (indexOfParent == -1)
                    return false;

                // Keeps the first indexOfParent minus 1 parts, 3 in the example, to rebuild
                // C:\Steam\steamapps, where the app manifests are searched.
                string[] newSplitPath = new string[indexOfParent - 1];
                Array.Copy(splitPath, newSplitPath, newSplitPath.Length);
                string installDir = SupportStrings.Join(Path.DirectorySeparatorChar.ToString(), newSplitPath);
                string[] filenames = Directory.GetFiles(installDir, "appmanifest_*.acf", SearchOption.TopDirectoryOnly);

                string appName = null;
                string appId = null;
                foreach (var filename in filenames)
                {
                    string[] text = File.ReadAllLines(filename);
                    // Only files whose first two lines are the quoted AppState key and an opening
                    // brace are read. The lines from the third up to the one before the last are
                    // split on tabs into quoted key and value.
                    if (text[0].Equals("\"AppState\"") && text[1].Equals("{"))
                    {
                        bool isFound = false;
                        for (int i = 2; i < text.Length - 1; i++)
                        {
                            string[] splitText = text[i].Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
                            if (splitText.Length >= 2)
                            {
                                string text1 = Helper.UnquotePath(splitText[0]);
                                string text2 = Helper.UnquotePath(splitText[1]);

                                if (text1 == "name")
                                {
                                    appName = text2;
                                }
                                else if (text1 == "appid")
                                {
                                    appId = text2;
                                }
                                else if (text1 == "installdir")
                                {
                                    // The manifest belongs to this game when its installdir equals
                                    // the game folder name found above, compared
                                    // case-insensitively.
                                    if (text2.Equals(splitPath[indexOfParent], StringComparison.OrdinalIgnoreCase))
                                    {
                                        isFound = true;
                                    }
                                }
                            }
                        }

                        // A match also needs a name. It then overwrites the name and the
                        // description, and the description carries the app id.
                        if (isFound && !string.IsNullOrEmpty(appName))
                        {
                            Properties.ProductName = appName;
                            Properties.ProductDescription = "Steam AppId: " + appId;

                            Log.LogEventToFile("Found in Steam library: " + appId);

                            return true;
                        }
                    }
                }
            }
            catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
            {
                // Errors other than OutOfMemoryException, such as a manifest shorter than two
                // lines, are logged and give false.
                Log.LogExceptionToFile(ex);
            }

            return false;
        }

        /// <summary>
        /// Extract and parse GDF data from module file.
        /// </summary>
        private bool ParseXmlResourceInGdfModule(string moduleFileName)
        {
            // The module's XML resource is extracted under the app data folder, and a failed
            // extraction ends the parse.
            if (!Files.ExtractXmlFileFromGdfModule(moduleFileName, ApplicationCore.Instance.AppDataPath))
                return false;

            try
            {
                // The same fixed Temp\GDF.xml path is read for every module parsed.
                string filename = Path.Combine(ApplicationCore.Instance.AppDataPath, "Temp", "GDF.xml");
                if (!File.Exists(filename))
                    return false;

                GdfManifestSerializer serializer = (GdfManifestSerializer)Serializer.LoadFromFile(filename, typeof(GdfManifestSerializer));
                if (serializer == null)
                {
                    Log.LogEventToFile("GDF data has wrong format!");
                    return false;
                }

                // The data counts as this game's when any listed game executable, or the primary
                // play FileTask, has the executable's file name, compared case-insensitively and
                // ignoring folders.
                bool isForThisGame = false;
                foreach (var exe in serializer.GameDefinition.GameExecutables)
                {
                    if (String.Compare(Path.GetFileName(exe.Path), Path.GetFileName(ExecutableFileName), true) == 0)
                    {
                        isForThisGame = true;
                        break;
                    }
                }
                if (serializer.GameDefinition.ExtendedProperties != null)
                {
                    if (serializer.GameDefinition.ExtendedProperties.GameTasks != null)
                    {
                        if (serializer.GameDefinition.ExtendedProperties.GameTasks.Play != null)
                        {
                            if (serializer.GameDefinition.ExtendedProperties.GameTasks.Play.Primary != null)
                            {
                                if (serializer.GameDefinition.ExtendedProperties.GameTasks.Play.Primary.FileTask != null)
                                {
                                    if (String.Compare(Path.GetFileName(serializer.GameDefinition.ExtendedProperties.GameTasks.Play.Primary.FileTask.Path), Path.GetFileName(ExecutableFileName), true) == 0)
                                    {
                                        isForThisGame = true;
                                    }
                                }
                            }
                        }
                    }
                }
                if (!isForThisGame)
                {
                    Log.LogEventToFile("GDF data belongs to another game!");
                    return false;
                }

                // A non-empty name and a non-empty description overwrite earlier values, while an
                // empty description clears the earlier one.
                if (!string.IsNullOrEmpty(serializer.GameDefinition.Name))
                {
                    Properties.ProductName = serializer.GameDefinition.Name;
                    Log.LogEventToFile("GDF data: game title = " + Properties.ProductName);
                }
                if (!string.IsNullOrEmpty(serializer.GameDefinition.Description))
                {
                    Properties.ProductDescription = serializer.GameDefinition.Description;
                    Log.LogEventToFile("GDF data: game description = " + Properties.ProductDescription);
                }
                else
                {
                    Properties.ProductDescription = null;
                }
                // Developer names are joined with a semicolon and a space, so developers A and B
                // give A; B.
                if (serializer.GameDefinition.Developers.Count > 0)
                {
                    Properties.CompanyName = String.Join("; ", serializer.GameDefinition.Developers.Select(d => d.Name));
                    Log.LogEventToFile("GDF data: game developer = " + Properties.CompanyName);
                }
                if (!string.IsNullOrEmpty(serializer.GameDefinition.ReleaseDate))
                {
                    // The date must be exactly yyyy-MM-dd; any other form throws, the catch below
                    // returns false, and the fields already set above keep their new values.
                    ReleaseDate = DateTime.ParseExact(serializer.GameDefinition.ReleaseDate, "yyyy-MM-dd", null);
                    Log.LogEventToFile("GDF data: game release date = " + ReleaseDate);
                }
                if (serializer.GameDefinition.Version != null)
                {
                    if (serializer.GameDefinition.Version.VersionNumber != null)
                    {
                        if (!string.IsNullOrEmpty(serializer.GameDefinition.Version.VersionNumber.VersionNumber))
                        {
                            Properties.ProductVersion = serializer.GameDefinition.Version.VersionNumber.VersionNumber;
                            Log.LogEventToFile("GDF data: game version = " + Properties.ProductVersion);
                        }
                    }
                }
                if (serializer.GameDefinition.SavedGames != null)
                {
                    if (!string.IsNullOrEmpty(serializer.GameDefinition.SavedGames.Path))
                    {
                        // The saved-games path is stored lower-cased and is expanded later by
                        // IsUserDataPathExist and BackupSavedData.
                        UserDataPath = serializer.GameDefinition.SavedGames.Path.ToLower();
                        Log.LogEventToFile("GDF data: game saves path = " + UserDataPath);
                    }
                }
                Log.LogEventToFile("Parsed GDF data");

                return true;
            }
            catch
            {}

            return false;
        }
        /// <summary>
        /// Callback method to handle Windows messages about terminated application.
        /// </summary>
        private void ProcessTerminationMonitor_ProcessTerminated(object sender, EventArgs e)
        {
            // Written only to the verbose log.
            VerboseLog.LogEventToFile("Process terminated: " + ExecutableFileName);

            try
            {
                // Hands the session end to the hidden form's Invoke rather than running it
                // directly in the monitor's event; any exception from that call is logged here.
                ApplicationCore.Instance.HiddenFormInstance.Invoke(new Action(EndCurrentApplicationSessionInvoker));
            }
            catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
            {
                Log.LogExceptionToFile(ex);
            }
        }
        /// <summary>
        /// Callback method to handle Windows log messages.
        /// </summary>
        private void ProcessTerminationMonitor_LogUpdated(object sender, LogMessageEventArgs e)
        {
            // Forwards the monitor's messages to the main log unchanged.
            Log.LogEventToFile(e.MessageText);
        }
        /// <summary>
        /// Invoke termination of current application session.
        /// </summary>
        private void EndCurrentApplicationSessionInvoker()
        {
            try
            {
                // Ends the session the game detector is tracking, passing false; failures are
                // logged and not rethrown.
                ApplicationCore.Instance.GameDetector.EndCurrentApplicationSession(false);
            }
            catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
            {
                Log.LogExceptionToFile(ex);
            }
        }
    }
}
