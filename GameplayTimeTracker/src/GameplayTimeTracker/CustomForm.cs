/*
 * Gives derived forms two optional behaviours: closing on the Esc key, and an extra separator plus
 * About entry in the window's system menu that opens a single About dialog. ProcessCmdKey handles
 * Esc, OnHandleCreated appends the menu items once a native handle exists, and WndProc watches
 * WM_SYSCOMMAND for the entry's id. Both behaviours are on by default. ExtendSystemMenu is read
 * only when the handle is created, so it must be set before then to have any effect.
 */
namespace GameplayTimeTracker {
    using System;
    using System.Runtime.InteropServices;

    #region Support

    using Support;

    using System.Windows.Forms;

    #endregion;

    internal class CustomForm : Form {
        #region Constructor

        public CustomForm() : base() {

        }

        #endregion;

        #region Properties

        /// <summary>
        /// Return boolean that says whether or not form can be closed with Esc Key
        /// </summary>
        public bool CloseWithEscapeKey {
            get { return closeWithEscapeKey; }
            set { closeWithEscapeKey = value; }
        }

        /// <summary>
        /// Return boolean that says whether or not form support modified system menu
        /// </summary>
        public bool ExtendSystemMenu {
            get { return extendSystemMenu; }
            set { extendSystemMenu = value; }
        }

        #endregion;

        #region Methods

        /// <summary>
        /// Esc is consumed, by returning true, only when the flag is on; otherwise the key goes to
        /// normal handling, such as a dialog's CancelButton.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
            if (keyData == Keys.Escape && CloseWithEscapeKey) {
                Close();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// The base call comes first so that Handle refers to a live window before its system menu
        /// is fetched and extended.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e) {
            base.OnHandleCreated(e);

            if (ExtendSystemMenu) {
                IntPtr hSysMenu = CustomForm.NativeMethods.GetSystemMenu(Handle, false);
                CustomForm.NativeMethods.AppendMenu(hSysMenu, CustomForm.NativeMethods.MF_SEPARATOR, UIntPtr.Zero, string.Empty);
                // The caption is looked up through a null-conditional, so a missing Localization
                // does not throw here.
                CustomForm.NativeMethods.AppendMenu(hSysMenu, CustomForm.NativeMethods.MF_STRING, (UIntPtr)SysmenuAboutId, ApplicationCore.Instance.Localization?.LocalizeString("{MenuItem_About}"));
            }
        }

        /// <summary>
        /// The base handler runs first, so the standard system commands are processed before the
        /// About id is checked.
        /// </summary>
        protected override void WndProc(ref Message m) {
            base.WndProc(ref m);

            if (m.Msg == CustomForm.NativeMethods.WM_SYSCOMMAND) {
                if ((int)m.WParam == SysmenuAboutId) {
                    // If an About window is already open, it is brought to the front instead of
                    // opening a second one.
                    foreach (Form openForm in System.Windows.Forms.Application.OpenForms) {
                        if (openForm is AboutForm) {
                            openForm.Activate();
                            return;
                        }
                    }
                    try {
                        // FormDisable returns the owner that the dialog is shown against, and the
                        // finally block re-enables this form even if the dialog throws.
                        Form originalOwner = FXClass.FormDisable(this);
                        using (var form = new AboutForm()) {
                            form.StartPosition = FormStartPosition.CenterParent;
                            form.ShowDialog(originalOwner);
                        }
                    } finally {
                        FXClass.FormEnable(this);
                    }

                    return;
                }
            }
        }

        #endregion;

        #region Fields

        /// <summary>
        /// This id is passed to AppendMenu and matched against WParam, so it must not clash with
        /// the standard SC_* system command values, which start at 0xF000.
        /// </summary>
        private const uint SysmenuAboutId = 1;
        private bool closeWithEscapeKey = true;
        private bool extendSystemMenu = true;

        #endregion;

        #region Native methods

        /// <summary>
        /// Class for declaring Win32s
        /// </summary>
        internal static class NativeMethods {
            #region Constants

            /// <summary>
            /// Values of the Win32 API constants of the same names, used with
            /// GetSystemMenu/AppendMenu and the system-command message.
            /// </summary>
            public const Int32 WM_SYSCOMMAND = 0x112;
            public const Int32 MF_STRING = 0x0;
            public const Int32 MF_SEPARATOR = 0x800;

            #endregion;

            #region Methods

            [DllImport("user32.dll", SetLastError = true)]
            public static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

            [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            public static extern bool AppendMenu(IntPtr hMenu, uint uFlags, UIntPtr uIDNewItem, string lpNewItem);

            [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            public static extern bool InsertMenu(IntPtr hMenu, uint uPosition, uint uFlags, UIntPtr uIDNewItem, string lpNewItem);

            #endregion;
        }

        #endregion;
    }
}
