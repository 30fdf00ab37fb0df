/*
 * Holds parent and child process ids, a child window handle and whether that window is fullscreen.
 */
using System;

namespace GameplayTimeTracker
{
    internal class EnumWindowsArgs
    {
        public uint ParentProcessId { get; set; }
        public uint ChildProcessId { get; set; }
        public IntPtr ChildWindowHandle { get; set; }
        public bool ChildWindowIsFullscreen { get; set; }
    }
}
