/*
 * Helpers for URLs, window handles, quoted paths, browser launches and a stereo-3D registry
 * toggle, plus a single reusable notification window and symmetric file encryption. The helpers
 * each stand alone, with no shared state. Notifications keeps one form in a static field that
 * later calls reuse or replace. Cryptography derives the same key in both directions, so a file
 * written by EncryptFile can be restored only by DecryptFile.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Support.WindowsWinApi;
using System.Drawing;
using System.Net;
using System.Diagnostics;
using Support;
using System.Media;
using System.Speech.Synthesis;
using Microsoft.Win32;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.IO;
using System.Management;

namespace GamePlayTimeTracker
{
    public static class Helper
    {
        public static string StripParametersFromURL(string URL)
        {
            URL = URL.TrimEnd('/');

            return URL.Split(new char[] { '?' })[0];
        }

        public static Image GetSiteFavicon(string URL)
        {
            try
            {
                Uri Url = new Uri(URL);

                URL = Url.Scheme + "://" + Url.Authority + "/favicon.ico";

                WebClient MyWebClient = new WebClient();

                byte[] bytes = MyWebClient.DownloadData(URL);

                System.IO.MemoryStream reader = new System.IO.MemoryStream(bytes);

                Icon ic = new Icon(reader);

                return ic.ToBitmap();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Climbs the GetParent chain until it yields zero and returns the last non-zero handle. A
        /// window with no parent comes back unchanged.
        /// </summary>
        public static IntPtr GetApplicationTopLevelWindow(IntPtr WindowHandle)
        {
            IntPtr lastWindowHandle = new IntPtr(0);
            IntPtr parentWindowHandle = WindowHandle;

            do
            {
                lastWindowHandle = parentWindowHandle;
                parentWindowHandle = NativeMethods.GetParent(lastWindowHandle);

            } while (parentWindowHandle != IntPtr.Zero);

            return lastWindowHandle;
        }

        /// <summary>
        /// Returns the first quoted segment when the path starts with a quote: "\"C:\\a b\\x.exe\"
        /// -arg" splits into "C:\\a b\\x.exe" and " -arg", and the first is returned. A string with
        /// only quotes, such as "\"\"", has no segments and is returned as given. A null argument
        /// throws.
        /// </summary>
        public static string UnquotePath(string Path)
        {
            if (Path.StartsWith("\""))
            {
                string[] path = Path.Split(new char[] { '"' }, StringSplitOptions.RemoveEmptyEntries);

                if (path.Length == 0)
                {
                    return Path;
                }
                else
                {
                    return path[0];
                }
            }
            else
            {
                return Path;
            }
        }

        public static void OpenApplicationHomePage()
        {
            ProcessStartInfo sInfo = new ProcessStartInfo();
            sInfo.FileName = "http://www.app-homepage.example";
            sInfo.Verb = "open";
            Process.Start(sInfo);
        }

        public static void OpenUserRegistrationPage()
        {
            ProcessStartInfo sInfo = new ProcessStartInfo();
            sInfo.FileName = "http://registration-site.example/get_code";
            sInfo.Verb = "open";
            Process.Start(sInfo);
        }

        /// <summary>
        /// The Wow6432Node key is tried first. The plain key is tried only if that attempt returns
        /// false, which happens when the key is missing or writing throws.
        /// </summary>
        public static void SwapEyesIn3DVision(bool enable)
        {
            if (!SwapEyesIn3DVision(@"SOFTWARE\Wow6432Node\NVIDIA Corporation\Global\Stereo3D", enable))
            {
                SwapEyesIn3DVision(@"SOFTWARE\NVIDIA Corporation\Global\Stereo3D", enable);
            }
        }

        /// <summary>
        /// Opening the key writable under HKEY_LOCAL_MACHINE can throw. The exception is logged and
        /// false is returned so the caller falls back to the other path. Both interleave values get
        /// the same number, chosen by enable.
        /// </summary>
        private static bool SwapEyesIn3DVision(string registryPath, bool enable)
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(registryPath, true))
                {
                    if (key == null)
                    {
                        return false;
                    }

                    key.SetValue("InterleavePattern0", enable ? -16711936 : 16711935);
                    key.SetValue("InterleavePattern1", enable ? -16711936 : 16711935);
                    // Flush pushes the new values to the registry before the key is disposed.
                    key.Flush();
                }

                return true;
            }
            catch (Exception ex)
            {
                Support.Log.LogExceptionToFile(System.Windows.Forms.Application.ExecutablePath, ex);
                return false;
            }
        }

    }

    public static class Notifications
    {
        /// <summary>
        /// Shared by every call. With reuse on, it outlives Hide, so the same form can be shown
        /// again later.
        /// </summary>
        private static NotificationForm notificationForm = null;
        public static void ShowNotificationWindow(string text, bool reuseWindow, int interval)
        {
            // A new form is created and pinned topmost, 10 pixels in from the bottom-right of the
            // primary work area, without taking focus. Its previous instance is only dropped from
            // the field, not closed.
            if(!reuseWindow || notificationForm == null)
            {
                notificationForm = new NotificationForm();

                NativeMethods.SetWindowPos(notificationForm.Handle,
                    (IntPtr)NativeMethods.SpecialWindowHandles.HWND_TOPMOST,
                    Screen.PrimaryScreen.WorkingArea.Right - notificationForm.Width - 10,
                    Screen.PrimaryScreen.WorkingArea.Bottom - notificationForm.Height - 10, 0, 0,
                    NativeMethods.SetWindowPosFlags.SWP_DEFERERASE |
                    NativeMethods.SetWindowPosFlags.SWP_NOACTIVATE |
                    NativeMethods.SetWindowPosFlags.SWP_NOSIZE);
            }

            notificationForm.messageLabel.Text = text;
            // The interval is stored in Tag for the form to read. HideNotificationWindow resets it
            // to 0.
            notificationForm.Tag = interval;

            // A positive interval only starts the form's closeTimer here and does not call Show
            // itself. Zero or less shows the form at once.
            if (interval > 0)
            {
                notificationForm.closeTimer.Start();
            }
            else
            {
                notificationForm.Refresh();
                notificationForm.Show();
            }
        }

        public static void ShowNotificationWindow(string text)
        {
            // Reuses the existing window with an interval of 5.
            ShowNotificationWindow(text, true, 5);
        }

        public static void HideNotificationWindow()
        {
            if (notificationForm != null)
            {
                notificationForm.Tag = 0;
                notificationForm.Hide();
            }
        }

    }

    public static class Cryptography
    {
        /// <summary>
        /// Assembles the passphrase one character at a time. Both EncryptFile and DecryptFile hash
        /// it into the key.
        /// </summary>
        private static string GetPassword()
        {
            string lv = "";

            lv += 'P';
            lv += 'A';
            lv += 'S';
            lv += 'S';
            lv += 'W';
            lv += 'O';
            lv += 'R';
            lv += 'D';

            return lv;
        }

        public static bool EncryptFile(string inputFileName, string outputFileName)
        {
            try
            {
                byte[] data = System.Text.UTF8Encoding.UTF8.GetBytes(GetPassword());
                System.Security.Cryptography.SHA1CryptoServiceProvider sha1 = new System.Security.Cryptography.SHA1CryptoServiceProvider();

                // SHA-1 gives 20 bytes. The first 16 form the 128-bit AES key, and the same 16
                // bytes are passed as the IV below.
                byte[] sha1data = sha1.ComputeHash(data);
                byte[] sha1hash = new byte[16];

                Array.Copy(sha1data, sha1hash, 16);

                System.Security.Cryptography.RijndaelManaged rm = new System.Security.Cryptography.RijndaelManaged();
                rm.KeySize = 128;
                rm.Mode = System.Security.Cryptography.CipherMode.CBC;
                rm.Padding = System.Security.Cryptography.PaddingMode.PKCS7;

                System.Security.Cryptography.ICryptoTransform ict = rm.CreateEncryptor(sha1hash, sha1hash);

                // The whole file is read and transformed in memory in one TransformFinalBlock
                // call. PKCS7 pads the output to a multiple of 16 bytes.
                byte[] inputData = File.ReadAllBytes(inputFileName);
                byte[] encryptedBytes = ict.TransformFinalBlock(inputData, 0, inputData.Length);
                File.WriteAllBytes(outputFileName, encryptedBytes);

                return true;
            }
            catch (Exception ex)
            {
                // Only the message is logged. False tells the caller the output file may be
                // missing or unwritten.
                Log.LogEventToFile(Program.LogFileName, ex.Message);
                return false;
            }
        }

        public static bool DecryptFile(string inputFileName, string outputFileName)
        {
            try
            {
                byte[] data = System.Text.UTF8Encoding.UTF8.GetBytes(GetPassword());
                System.Security.Cryptography.SHA1CryptoServiceProvider sha1 = new System.Security.Cryptography.SHA1CryptoServiceProvider();
                
                byte[] sha1data = sha1.ComputeHash(data);
                byte[] sha1hash = new byte[16];

                Array.Copy(sha1data, sha1hash, 16);
                
                System.Security.Cryptography.RijndaelManaged rm = new System.Security.Cryptography.RijndaelManaged();
                rm.KeySize = 128;
                rm.Mode = System.Security.Cryptography.CipherMode.CBC;
                rm.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
                
                // The key and IV must match EncryptFile exactly. A different passphrase or a
                // corrupted input fails the PKCS7 padding check, which throws and ends in the
                // false return below.
                System.Security.Cryptography.ICryptoTransform ict = rm.CreateDecryptor(sha1hash, sha1hash);
                
                byte[] inputData = File.ReadAllBytes(inputFileName);
                byte[] decryptedData = ict.TransformFinalBlock(inputData, 0, inputData.Length);
                File.WriteAllBytes(outputFileName, decryptedData);

                return true;
            }
            catch (Exception ex)
            {
                Log.LogEventToFile(Program.LogFileName, ex.Message);
                return false;
            }
        }

    }

}
