using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GameplayTimeTracker.Controls
{
    /// <summary>
    /// List view whose icon spacing can be set (the large icon view of the list of groups).
    /// </summary>
    internal class CustomListView : ListView
    {
        private const int LVM_FIRST = 0x1000;
        private const int LVM_SETICONSPACING = LVM_FIRST + 53;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Sets the distance in pixels between the left and top edges of neighbouring icons.
        /// </summary>
        public void ListView_SetSpacing(short cx, short cy)
        {
            // The two values travel packed in lParam: cx in the low word, cy in the high word.
            SendMessage(Handle, LVM_SETICONSPACING, IntPtr.Zero, (IntPtr)((ushort)cx | (cy << 16)));
        }
    }
}
