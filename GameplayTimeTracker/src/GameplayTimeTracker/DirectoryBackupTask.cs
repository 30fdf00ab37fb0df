/*
 * Backs up a game's save files into zip archives on a background thread and reports the result.
 * PerformBackup hands the product name and paths to a BackgroundWorker. The work handler builds
 * the folder <backup path>/Saved games/<product> and reads the earlier backup archives there to
 * learn each saved file's newest size and time. It then zips only files that are new or changed.
 * The completed handler shows an error or a notification, using the same GameDataBackupArgs
 * object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace GameplayTimeTracker
{
    internal class DirectoryBackupTask
    {
        public const string SavedGamesFolderName = "Saved games";
        /// <summary>
        /// Product folder names longer than this are cut, e.g. a 130-character name keeps its first
        /// 100 characters.
        /// </summary>
        public const int MaxProductFolderNameLength = 100;

        private const string UserDataBackupFileNameTemplatePrefix = "Backup ";
        private const string UserDataBackupFileNameTemplate = "Backup {0}.zip";
        private const string CustomDateTimeFormat = "yyyy-MM-dd HHmm";

        #region Main public methods

        public DirectoryBackupTask()
        {
        }

        public void PerformBackup(string productName, string backupPath, string userDataPath)
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += Worker_DoWork;
            worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
            worker.RunWorkerAsync(new GameDataBackupArgs { ProductName = productName, BackupPath = backupPath, UserDataPath = userDataPath });
        }

        #endregion

        #region Private methods

        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Arbitrary code to execute on the new thread.

            GameDataBackupArgs args = (GameDataBackupArgs)e.Argument;
            // Set before any work so early returns and caught exceptions still hand the args, with
            // any error text, to the completed handler.
            e.Result = args;    // Passing the argument back.

            TextWriter tw = new StringWriter();
            try
            {
                string folderPath = Path.Combine(args.BackupPath, DirectoryBackupTask.SavedGamesFolderName);
                Directory.CreateDirectory(folderPath);

                string productFolderName = Support.Files.GetValidDirectoryName(args.ProductName);
                if (productFolderName.Length > DirectoryBackupTask.MaxProductFolderNameLength)
                {
                    productFolderName = productFolderName.Substring(0, DirectoryBackupTask.MaxProductFolderNameLength);
                }
                string productFoldePath = Path.Combine(folderPath, productFolderName);
                Directory.CreateDirectory(productFoldePath);

                // Backups already present decide what is skipped: a file is zipped only if it is
                // absent from them or differs in size or time.
                IEnumerable<UserDataFileInfo> existingFiles = GetFilesFromBackups(productFoldePath);
                IEnumerable<string> filesToBackup = GetModifiedFiles(args.UserDataPath, existingFiles);

                // Count() walks the lazy GetModifiedFiles sequence once and the foreach below
                // walks it again, so the directory is scanned twice.
                int filesToBackupCount = filesToBackup.Count();
                if (filesToBackupCount == 0)
                {
                    // Nothing changed: no archive is written and FilesCount is not set here.
                    return;
                }

                // The name holds the time to the minute, e.g. "Backup 2024-03-05 1432.zip", so two
                // runs in the same minute give the same name and the files are added to that archive.
                string archiveName = String.Format(UserDataBackupFileNameTemplate, DateTime.Now.ToString(CustomDateTimeFormat));
                string archivePath = Path.Combine(productFoldePath, archiveName);
                // An archive from the same minute is reopened and extended; otherwise a new one is
                // created.
                using (var zip = File.Exists(archivePath) ? Ionic.Zip.ZipFile.Read(archivePath) : new Ionic.Zip.ZipFile())
                {
                    zip.StatusMessageTextWriter = tw;
                    zip.CompressionLevel = Ionic.Zlib.CompressionLevel.BestCompression;
                    // Entries that fail are skipped instead of stopping the whole backup.
                    zip.ZipErrorAction = Ionic.Zip.ZipErrorAction.Skip;
                    foreach (string fileName in filesToBackup)
                    {
                        // The entry folder is the file's directory relative to the user data path.
                        // With path C:\Data, C:\Data\Saves\slot1.sav goes under Saves and
                        // C:\Data\a.sav at the archive root. The +1 skips the separator, so the
                        // path is expected without a trailing one.
                        string entryName = Path.GetDirectoryName(fileName);
                        if (entryName.Length > args.UserDataPath.Length)
                        {
                            entryName = entryName.Substring(args.UserDataPath.Length + 1);
                        }
                        else
                        {
                            entryName = string.Empty;
                        }
                        // UpdateFile adds the file or replaces an entry of the same name, so a
                        // second run in the same minute does not duplicate entries.
                        zip.UpdateFile(fileName, entryName);
                    }
                    zip.Save(archivePath);

                    args.FilesCount = zip.Count;
                }

                FileInfo info = new FileInfo(archivePath);
                args.ArchiveSize = info.Length;
            }
            catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
            {
                // The exception is logged and its message, plus any zip status text, is stored in
                // ErrorMessage for the completed handler.
                Support.Log.LogExceptionToFile(ex);
                args.ErrorMessage += ex.Message;
                string zipMessage = tw.ToString();
                if (!string.IsNullOrEmpty(zipMessage))
                {
                    Support.Log.LogEventToFile(zipMessage);
                    args.ErrorMessage += "\r\n\n" + zipMessage;
                }
            }
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            GameDataBackupArgs args = (GameDataBackupArgs)e.Result;
            if (args.IsError == true)
            {
                Support.SupportMessages.ShowErrorMessage(null, ApplicationCore.Instance.Localization.LocalizeString("{ErrorMessage_UnableToBackupGameData}") + "\r\n\n" + args.ErrorMessage);
                return;
            }
            // A notification appears only when the archive holds files; size is shown in whole
            // kilobytes by integer division, e.g. 5,000 bytes shows as 4 Kb.
            if (args.FilesCount > 0)
            {
                // Notify user.
                string message = ApplicationCore.Instance.Localization.LocalizeString("Save game backup completed") + "\r\n\n" +
                                 ApplicationCore.Instance.Localization.LocalizeString("Files") + ": " + args.FilesCount + "\r\n" +
                                 ApplicationCore.Instance.Localization.LocalizeString("Size") + ": " + (args.ArchiveSize / 1024).ToString("n0") + " Kb";
                ApplicationCore.Instance.ShowNotificationWindow(args.ProductName, message);
            }
        }

        /// <summary>
        /// Builds one record per saved file across all backup archives in the product folder, keyed
        /// by lowercase entry name and holding the newest modified time with the size from that
        /// archive.
        /// </summary>
        private IEnumerable<UserDataFileInfo> GetFilesFromBackups(string path)
        {
            Dictionary<string, UserDataFileInfo> existingFiles = new Dictionary<string, UserDataFileInfo>();
            DateTime dt;
            // Only names shaped like the backup template are listed, and TryParseExact keeps those
            // whose timestamp part parses; the parsed date is not used further.
            foreach (string archiveFileName in Directory.GetFiles(path, String.Format(UserDataBackupFileNameTemplate, "????-??-?? ????"), SearchOption.TopDirectoryOnly))
            {
                if (DateTime.TryParseExact(Path.GetFileNameWithoutExtension(archiveFileName).Substring(UserDataBackupFileNameTemplatePrefix.Length, CustomDateTimeFormat.Length), CustomDateTimeFormat, null, System.Globalization.DateTimeStyles.None, out dt))
                {
                    try
                    {
                        using (var zip = Ionic.Zip.ZipFile.Read(archiveFileName))
                        {
                            foreach (Ionic.Zip.ZipEntry entry in zip.Entries)
                            {
                                if (!entry.IsDirectory)
                                {
                                    UserDataFileInfo info;
                                    if (existingFiles.TryGetValue(entry.FileName.ToLower(), out info))
                                    {
                                        // Example: slot1.sav at 10:00 with 100 bytes in one
                                        // archive and at 11:00 with 120 bytes in another ends as
                                        // 11:00 and 120.
                                        if (entry.ModifiedTime > info.ModifiedDate)
                                        {
                                            info.ModifiedDate = entry.ModifiedTime;
                                            info.FileSize = entry.UncompressedSize;
                                        }
                                    }
                                    else
                                    {
                                        info = new UserDataFileInfo();
                                        info.FileName = entry.FileName;
                                        info.FileSize = entry.UncompressedSize;
                                        info.ModifiedDate = entry.ModifiedTime;
                                        existingFiles.Add(info.FileName.ToLower(), info);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
                    {
                        Support.Log.LogExceptionToFile(ex);
                    }
                }
            }
            return existingFiles.Values.AsEnumerable();
        }

        private IEnumerable<string> GetModifiedFiles(string path, IEnumerable<UserDataFileInfo> existingFiles)
        {
            foreach (string fileName in Directory.GetFiles(path, "*.*", SearchOption.AllDirectories))
            {
                // Relative name with forward slashes, matching how zip entry names are written,
                // e.g. Saves\slot1.sav becomes Saves/slot1.sav.
                string relativeFileName = fileName.Substring(path.Length + 1).Replace('\\', '/');
                UserDataFileInfo info = existingFiles.Where(f => String.Compare(f.FileName, relativeFileName, true) == 0).FirstOrDefault();
                if (info != null)
                {
                    FileInfo fileInfo = new FileInfo(fileName);
                    // A file is skipped only when both its length and its UTC last write time
                    // equal the newest backed-up copy; any difference, or no copy, yields it.
                    if (fileInfo.Length == info.FileSize && fileInfo.LastWriteTimeUtc == info.ModifiedDate)
                    {
                        continue;
                    }
                }
                yield return fileName;
            }
        }

        #endregion
    }
}
