using System;
using System.Runtime.InteropServices;

namespace Support.ImagesWinApi
{
    /// <summary>
    /// Windows functions for icons and images (user32).
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// uType of LoadImage.
        /// </summary>
        public enum ImageType
        {
            IMAGE_ICON = 1
        }

        /// <summary>
        /// fuLoad flags of LoadImage.
        /// </summary>
        [Flags]
        public enum LoadImageType
        {
            LR_LOADFROMFILE = 0x00000010
        }

        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr LoadImage(IntPtr hinst, string lpszName, int uType, int cxDesired, int cyDesired, int fuLoad);

        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool DestroyIcon(IntPtr hIcon);
    }
}
