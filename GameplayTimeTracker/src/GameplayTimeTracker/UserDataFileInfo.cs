using DirectXInterface;
using Support;
using Support.WindowsWinApi;
using System;
using System.Runtime.ExceptionServices;

namespace GameplayTimeTracker
{
    /// <summary>
    /// Size and modification time of one user data file, for detecting changes to saves.
    /// </summary>
    internal class UserDataFileInfo
    {
        public string FileName { get; set; }
        public long FileSize { get; set; }
        public DateTime ModifiedDate { get; set; }
    }
}
