using System;

namespace GameplayTimeTracker
{
    /// <summary>
    /// Display options of a grid column.
    /// </summary>
    [Flags]
    internal enum ListViewColumnFlag
    {
        None = 0,
        DisplayProgress = 1
    }
}
