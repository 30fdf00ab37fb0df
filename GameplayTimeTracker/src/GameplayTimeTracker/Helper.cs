using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Diagnostics;
using Support;
using Support.FoldersWinApi;
using Support.WinApi;
using System.CodeDom.Compiler;

namespace GameplayTimeTracker
{
    internal static class Helper
    {
        private const int ERROR_SUCCESS = 0;
        private const int ERROR_INSUFFICIENT_BUFFER = 122;
        private const int APPMODEL_ERROR_PACKAGE_NOT_FOUND = 15700;

        public static bool UwpApplicationsSupported
        {
            get
            {
                return SupportOS.RunningWindowsEightOrLaterVersion;
            }
        }

        public static string UnquotePath(string path)
        {
            if (path.StartsWith("\"", StringComparison.Ordinal))
            {
                string[] components = path.Split(new char[] { '"' }, StringSplitOptions.RemoveEmptyEntries);
                if (components.Length == 0)
                {
                    return path;
                }
                else
                {
                    return components[0];
                }
            }
            else
            {
                return path;
            }
        }

        public static void OpenApplicationHomePage()
        {
            ProcessStartInfo info = new ProcessStartInfo
            {
                FileName = "http://www.homepage.example",
                Verb = "open"
            };
            Process.Start(info);
        }

        public static string DateTimeToString(DateTime value)
        {
            return value.ToShortTimeString() + ", " + value.ToLongDateString();
        }

        public static string DateToString(DateTime value)
        {
            return value.ToLongDateString();
        }

        public static void PaintDataGridViewCellWithProgress(DataGridView dataGridView, GridColumnProperties columnProperties, DataGridViewCellPaintingEventArgs e)
        {
            TextRenderingHint textRenderingHint = e.Graphics.TextRenderingHint;
            e.Graphics.TextRenderingHint = Support.Drawing.GetSystemTextRenderingHint();
            long fillValue = 0;
            TimeSpan fillTimeSpanValue = new TimeSpan();
            if (e.Value is CustomTimeSpan)
            {
                fillTimeSpanValue = ((CustomTimeSpan)e.Value).Value;
            }
            else
            {
                fillValue = (long)e.Value;
            }
            Color gradientColor = Color.LightSteelBlue;
            if ((e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected)
            {
                gradientColor = Support.Drawing.GetScaledColor(dataGridView.DefaultCellStyle.SelectionBackColor, 0.85f);
            }
            Color backgroundColor = Color.FromKnownColor(KnownColor.Window);
            if ((e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected)
            {
                backgroundColor = dataGridView.DefaultCellStyle.SelectionBackColor;
            }
            Color textColor = e.CellStyle.ForeColor;
            if ((e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected)
            {
                textColor = e.CellStyle.SelectionForeColor;
            }

            int padding = Support.Drawing.ScaleToDesktopDpi(4, ApplicationCore.Instance.DesktopDpi);
            Rectangle contentRect = new Rectangle(e.CellBounds.Left + padding, e.CellBounds.Top + padding,
                e.CellBounds.Width - 2 * padding - 1, e.CellBounds.Height - 2 * padding - 1);

            int fillWidth = 0;
            if (fillTimeSpanValue.TotalMilliseconds > 0)
            {
                TimeSpan max = (columnProperties.MaxTimeSpanValueFactory != null) ? columnProperties.MaxTimeSpanValueFactory() : TimeSpan.Zero;
                if (max.TotalMilliseconds > 0)
                {
                    fillWidth = Convert.ToInt32(contentRect.Width * fillTimeSpanValue.TotalMilliseconds / max.TotalMilliseconds);
                }
            }
            else
            {
                long max = (columnProperties.MaxIntegralValueFactory != null) ? columnProperties.MaxIntegralValueFactory() : 0;
                if (max > 0)
                {
                    fillWidth = Convert.ToInt32(contentRect.Width * fillValue / max);
                }
            }

            using (Brush brush = new SolidBrush(backgroundColor))
            {
                e.Graphics.FillRectangle(brush, e.CellBounds);
            }
            Rectangle progressBarRect = new Rectangle(contentRect.Left, contentRect.Top, fillWidth, contentRect.Height);
            using (Brush brush = new SolidBrush(gradientColor))
            {
                e.Graphics.FillRectangle(brush, progressBarRect);
            }

            string cellText;
            if (e.Value is long)
            {
                cellText = ((long)e.Value).ToString("n0");
                if (columnProperties.UnitOfMeasurement != null)
                {
                    cellText += " " + columnProperties.UnitOfMeasurement;
                }
            }
            else
            {
                cellText = e.Value.ToString();
            }
            SizeF textSize = e.Graphics.MeasureString(cellText, e.CellStyle.Font);
            int textPosX = e.CellBounds.Width - 4 - Convert.ToInt32(textSize.Width);
            int textPosY = (e.CellBounds.Height - Convert.ToInt32(textSize.Height)) / 2;
            using (Brush brush = new SolidBrush(textColor))
            {
                e.Graphics.DrawString(cellText, e.CellStyle.Font, brush,
                    e.CellBounds.Left + textPosX, e.CellBounds.Top + textPosY);
            }

            using (Pen separatorPen = new Pen(dataGridView.GridColor))
            {
                e.Graphics.DrawLine(separatorPen, e.CellBounds.Left, e.CellBounds.Bottom - 1, e.CellBounds.Right - 1, e.CellBounds.Bottom - 1);
                e.Graphics.DrawLine(separatorPen, e.CellBounds.Right - 1, e.CellBounds.Top, e.CellBounds.Right - 1, e.CellBounds.Bottom - 1);
            }

            e.Graphics.TextRenderingHint = textRenderingHint;
            e.Handled = true;
        }

        public static string GetPathToKnownFolder(string knownFolderId)
        {
            // http://blogs.msdn.com/b/patricka/archive/2010/03/18/where-should-i-store-my-data-and-configuration-files-if-i-target-multiple-os-versions.aspx
            // http://www.cgsecurity.org/wiki/Virtualisation_de_Vista
            if (SupportOS.RunningWindowsVistaOrLaterVersion)
            {
                IntPtr pszPath;
                int hresult = Support.FoldersWinApi.NativeMethods.SHGetKnownFolderPath(new Guid(knownFolderId), 0, IntPtr.Zero, out pszPath);
                if (hresult == 0)
                {
                    string path = Marshal.PtrToStringUni(pszPath);
                    Marshal.FreeCoTaskMem(pszPath);
                    return path;
                }
            }
            else
            {
                int csidlValue = KnownFolderIdToCsidl(knownFolderId);
                if (csidlValue == -1)
                {
                    return null;
                }
                StringBuilder sb = new StringBuilder(260);
                Support.FoldersWinApi.NativeMethods.SHGetFolderPath(IntPtr.Zero, csidlValue, IntPtr.Zero, 0, sb);
                return sb.ToString();
            }

            return null;
        }

        [GeneratedCodeAttribute("Windows API", "VS")]
        private static int KnownFolderIdToCsidl(string knownFolderId)
        {
            switch (knownFolderId)
            {
                case "{724EF170-A42D-4FEF-9F26-B60E846FBA4F}": return 48; // CSIDL_ADMINTOOLS
                case "{D0384E7D-BAC3-4797-8F14-CBA229B392B5}": return 47; // CSIDL_COMMON_ADMINTOOLS
                case "{0139D44E-6AFE-49F2-8690-3DAFCAE6FFB8}": return 23; // CSIDL_COMMON_PROGRAMS
                case "{A4115719-D62E-491D-AA7C-E74B8BE3B067}": return 22; // CSIDL_COMMON_STARTMENU
                case "{82A5EA35-D9CD-47C5-9629-E15D2F714E6E}": return 24; // CSIDL_COMMON_STARTUP
                case "{B94237E7-57AC-4347-9151-B08C6C32D1F7}": return 45; // CSIDL_COMMON_TEMPLATES
                case "{0AC0837C-BBF8-452A-850D-79D08E667CA7}": return 17; // CSIDL_DRIVES
                case "{6F0CD92B-2E97-45D1-88FF-B0D186B8DEDD}": return 49; // CSIDL_CONNECTIONS
                case "{82A74AEB-AEB4-465C-A014-D097EE346D63}": return 3; // CSIDL_CONTROLS
                case "{2B0F765D-C0E9-4171-908E-08A611B84FF6}": return 33; // CSIDL_COOKIES
                case "{B4BFCC3A-DB2C-424C-B029-7FE99A87C641}": return 0; // CSIDL_DESKTOP
                case "{1777F761-68AD-4D8A-87BD-30B759FA33DD}": return 6; // CSIDL_FAVORITES
                case "{FD228CB7-AE11-4AE3-864C-16F3910AB8FE}": return 20; // CSIDL_FONTS
                case "{D9DC8A3B-B784-432E-A781-5A1130A75963}": return 34; // CSIDL_HISTORY
                case "{352481E8-33BE-4251-BA85-6007CAEDCF9D}": return 32; // CSIDL_INTERNET_CACHE
                case "{4D9F7874-4E0C-4904-967B-40B0D20C3E4B}": return 1; // CSIDL_INTERNET
                case "{F1B32785-6FBA-4FCF-9D55-7B8E7F157091}": return 28; // CSIDL_LOCAL_APPDATA
                case "{C5ABBF53-E17F-4121-8900-86626FC2C973}": return 19; // CSIDL_NETHOOD
                case "{D20BEEC4-5CA8-4905-AE3B-BF251EA09B53}": return 18; // CSIDL_NETWORK
                case "{33E28130-4E1E-4676-835A-98395C3BC3BB}": return 39; // CSIDL_MYPICTURES
                case "{76FC4E2D-D6AD-4519-A663-37BD56068185}": return 4; // CSIDL_PRINTERS
                case "{9274BD8D-CFD1-41C3-B35E-B13F55A758F4}": return 27; // CSIDL_PRINTHOOD
                case "{5E6C858F-0E22-4760-9AFE-EA3317B67173}": return 40; // CSIDL_PROFILE
                case "{62AB5D82-FDC1-4DC3-A9DD-070D1D495D97}": return 35; // CSIDL_COMMON_APPDATA
                case "{905e63b6-c1bf-494e-b29c-65b732d3d21a}": return 38; // CSIDL_PROGRAM_FILES
                case "{7C5A40EF-A0FB-4BFC-874A-C0F2E0B9FA8E}": return 42; // CSIDL_PROGRAM_FILESX86
                case "{F7F1ED05-9F6D-47A2-AAAE-29D317C6F066}": return 43; // CSIDL_PROGRAM_FILES_COMMON
                case "{DE974D24-D9C6-4D3E-BF91-F4455120B917}": return 44; // CSIDL_PROGRAM_FILES_COMMONX86
                case "{A77F5D77-2E2B-44C3-A6A2-ABA601054A51}": return 2; // CSIDL_PROGRAMS
                case "{C4AA340D-F20F-4863-AFEF-F87EF2E6BA25}": return 25; // CSIDL_COMMON_DESKTOPDIRECTORY
                case "{ED4824AF-DCE4-45A8-81E2-FC7965083634}": return 46; // CSIDL_COMMON_DOCUMENTS
                case "{AE50C081-EBD2-438A-8655-8A092E34987A}": return 8; // CSIDL_RECENT
                case "{B7534046-3ECB-4C18-BE4E-64CD4CB7D6AC}": return 10; // CSIDL_BITBUCKET
                case "{3EB685DB-65F9-4CF6-A03A-E3EF65729F3D}": return 26; // CSIDL_APPDATA
                case "{8983036C-27C0-404B-8F08-102D10DCFD74}": return 9; // CSIDL_SENDTO
                case "{625B53C3-AB48-4EC1-BA1F-A1EF4146FC19}": return 11; // CSIDL_STARTMENU
                case "{B97D20BB-F46A-4C97-BA10-5E3608430854}": return 7; // CSIDL_STARTUP
                case "{D65231B0-B2F1-4857-A4CE-A8E7C6EA7D27}": return 41; // CSIDL_SYSTEMX86
                case "{A63293E8-664E-48DB-A079-DF759E0509F7}": return 21; // CSIDL_TEMPLATES
                case "{F38BF404-1D43-42F2-9305-67DE0B28FC23}": return 36; // CSIDL_WINDOWS
                default: return -1;
            }
        }

        public static string ExtractStringFromUwpResources(string packagePath, string packageName, string resourceName)
        {
            if (!String.IsNullOrEmpty(resourceName) && resourceName.ToLower().StartsWith("ms-resource:"))
            {
                string priPath = Path.Combine(packagePath, "resources.pri");
                // ms-resource:Name/Resources/inbox_devices
                string value = ExtractStringFromPriFile(priPath, resourceName.Replace("ms-resource:", "ms-resource://" + packageName + "/Resources/"));
                if (String.IsNullOrEmpty(value))
                {
                    // ms-resource:Name/inbox_devices
                    value = ExtractStringFromPriFile(priPath, resourceName);
                    if (String.IsNullOrEmpty(value))
                    {
                        value = ExtractStringFromPriFile(priPath, resourceName.Replace("ms-resource:", "ms-resource://" + packageName + "/"));
                    }
                }
                return value;
            }
            else
            {
                return resourceName;
            }
        }

        private static string ExtractStringFromPriFile(string pathToPRI, string resourceKey)
        {
            // http://blogs.msdn.com/b/chuckw/archive/2012/06/29/loadindirectstring.aspx
            string input = String.Format("@{{{0}?{1}}}", pathToPRI, resourceKey);
            StringBuilder output = new StringBuilder(1024);
            int result = Support.WinApi.NativeMethods.SHLoadIndirectString(input, output, (uint)output.Capacity, IntPtr.Zero);
            if (result == 0)
            {
                return output.ToString();
            }
            else
            {
                VerboseLog.LogEventToFile("SHLoadIndirectString error: " + result);
                return null;
            }
        }

        public static string DecodeUwpImageFileName(string fileName)
        {
            if (!string.IsNullOrEmpty(fileName) && !File.Exists(fileName))
            {
                string extension = Path.GetExtension(fileName).ToLower();
                if (extension == ".png" || extension == ".jpg")
                {
                    string filePath = Path.GetDirectoryName(fileName);
                    VerboseLog.LogEventToFile("Image file path: " + filePath);
                    string searchPattern = Path.ChangeExtension(Path.GetFileName(fileName), ".scale-*" + extension);
                    VerboseLog.LogEventToFile("Image file pattern: " + searchPattern);
                    string[] imageFiles = Directory.GetFiles(filePath, searchPattern);
                    if (imageFiles.Length > 0)
                    {
                        Array.Sort(imageFiles);
                        VerboseLog.LogEventToFile("Image file found: " + imageFiles[0]);
                        return imageFiles[0];
                    }
                }
            }
            return fileName;
        }

        public static bool GetPackageFamilyName(IntPtr processHandle, out string packageFamilyName)
        {
            packageFamilyName = null;

            if (!SupportOS.RunningWindowsEightOrLaterVersion)
            {
                VerboseLog.LogEventToFile("GetPackageFamilyName function is not available in this OS!");
                return false;
            }

            uint packageFamilyNameLength = 0;
            int binResult = Support.WinApi.NativeMethods.GetPackageFamilyName(processHandle, ref packageFamilyNameLength,
                null);
            if (binResult == ERROR_INSUFFICIENT_BUFFER)
            {
                StringBuilder messageBuffer = new StringBuilder((int)packageFamilyNameLength * 2);
                // API GetPackageFamilyName2
                binResult = Support.WinApi.NativeMethods.GetPackageFamilyName(processHandle, ref packageFamilyNameLength, messageBuffer);
                if (binResult != ERROR_SUCCESS)
                {
                    VerboseLog.LogEventToFile("GetPackageFamilyName2 error: " + binResult);
                    return false;
                }
                packageFamilyName = messageBuffer.ToString();
                VerboseLog.LogEventToFile("UWP application package family name: " + packageFamilyName);
                return true;
            }
            else
            if (binResult == APPMODEL_ERROR_PACKAGE_NOT_FOUND)
            {
                VerboseLog.LogEventToFile("UWP application package not found!");
                return false;
            }
            VerboseLog.LogEventToFile("GetPackageFamilyName error: " + binResult);
            return false;
        }

        public static bool GetPackageId(IntPtr processHandle, out string packageName, out string packageVersion)
        {
            packageName = null;
            packageVersion = null;

            if (!SupportOS.RunningWindowsEightOrLaterVersion)
            {
                VerboseLog.LogEventToFile("GetPackageId function is not available in this OS!");
                return false;
            }

            uint packageIdLength = 0;
            // API GetPackageId
            int binResult = Support.WinApi.NativeMethods.GetPackageId(processHandle, ref packageIdLength, IntPtr.Zero);
            if (binResult != ERROR_INSUFFICIENT_BUFFER)
            {
                VerboseLog.LogEventToFile("GetPackageId error: " + binResult);
                return false;
            }
            IntPtr pPackageMemory = IntPtr.Zero;
            try
            {
                pPackageMemory = Marshal.AllocHGlobal((int)packageIdLength);
                // API GetPackageId
                binResult = Support.WinApi.NativeMethods.GetPackageId(processHandle, ref packageIdLength, pPackageMemory);
                if (binResult != 0)
                {
                    VerboseLog.LogEventToFile("GetPackageId error: " + binResult);
                    return false;
                }
                Support.WinApi.NativeMethods.PACKAGE_ID packageId =
                    (Support.WinApi.NativeMethods.PACKAGE_ID)Marshal.PtrToStructure(pPackageMemory, typeof(Support.WinApi.NativeMethods.PACKAGE_ID));
                packageName = Marshal.PtrToStringUni(packageId.name);
                VerboseLog.LogEventToFile("UWP package name: " + packageName);
                string publisher = Marshal.PtrToStringUni(packageId.publisher);
                VerboseLog.LogEventToFile("UWP package publisher: " + publisher);
                packageVersion = packageId.version.Major + "." + packageId.version.Minor + "." + packageId.version.Build + "." + packageId.version.Revision;
                VerboseLog.LogEventToFile("UWP package version: " + packageVersion);
                Support.WinApi.NativeMethods.APPX_PACKAGE_ARCHITECTURE architecture = (Support.WinApi.NativeMethods.APPX_PACKAGE_ARCHITECTURE)packageId.processorArchitecture;
                VerboseLog.LogEventToFile("UWP package processor architecture: " + architecture);
            }
            finally
            {
                if (pPackageMemory != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(pPackageMemory);
                }
            }
            return true;
        }
    }
}
