/*
 * Describes one backup of a product's user data: the backup and data paths, file count, archive
 * size and an optional error message.
 */
using Support;

namespace GameplayTimeTracker
{
    internal class GameDataBackupArgs
    {
        public string ProductName { get; set; }
        public string BackupPath { get; set; }
        public string UserDataPath { get; set; }
        public int FilesCount { get; set; }
        public long ArchiveSize { get; set; }
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Any non-null ErrorMessage, even an empty one, marks the result as failed.
        /// </summary>
        public bool IsError
        {
            get { return ErrorMessage != null; }
        }
    }
}
