/*
 * Runs the main window: the constructor localizes and titles it, scales its images for the desktop
 * DPI and adds menu tooltips, and CreateParams restores the saved window bounds before the window
 * handle exists. The user begins on a quick-start panel whose six buttons each pass one screen
 * control to ShowInterfaceScreen, which swaps in the screen panel, sets the header title and icon,
 * and shows that control; the back link hides every screen again. Window bounds and the maximized
 * flag live in the shared ConfigurationSettings, read at handle creation and on Shown and written
 * back in FormClosing. The public Show and Refresh methods forward calls from elsewhere to the
 * matching child screen control.
 */
using GameplayTimeTracker.Properties;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Support;

namespace GameplayTimeTracker
{
    partial class MainForm : CustomForm
    {
        /// <summary>
        /// InitializeComponent must run first, because every later step touches controls that it
        /// creates.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();

            this.Icon = Properties.Resources.main;

            ApplicationCore.Instance.Localization.LocalizeForm(this);

            // The scale factor comes from ApplicationCore's DesktopDpi, so the designer images are
            // resized before the form is first drawn.
            SupportControls.ScaleImagesInControl(this, ApplicationCore.Instance.DesktopDpi / 2.0f);

            // The designer title is replaced by the localized application title, a comma, the
            // localized word for version, and the assembly's ProductVersion.
            this.Text = ApplicationCore.Instance.Localization.LocalizeString("{ApplicationTitle}") + ", " +
                ApplicationCore.Instance.Localization.LocalizeString("version") + " " + System.Windows.Forms.Application.ProductVersion;

            // Tooltips are added only when the HideMenuItemTooltips setting is off; otherwise the
            // six quick-start buttons have none.
            if (!ApplicationCore.Instance.Entities.ConfigurationSettings.HideMenuItemTooltips)
            {
                menuToolTip.SetToolTip(myGamesButton, ApplicationCore.Instance.Localization.LocalizeString("{ToolTip_MyGames}"));
                menuToolTip.SetToolTip(pieChartButton, ApplicationCore.Instance.Localization.LocalizeString("{ToolTip_Achievements}"));
                menuToolTip.SetToolTip(dailyStatisticsButton, ApplicationCore.Instance.Localization.LocalizeString("{ToolTip_Statistics}"));
                menuToolTip.SetToolTip(lastPlayedGameButton, ApplicationCore.Instance.Localization.LocalizeString("{ToolTip_RecentApplication}"));
                menuToolTip.SetToolTip(gameDetectionButton, ApplicationCore.Instance.Localization.LocalizeString("{ToolTip_GameDetection}"));
                menuToolTip.SetToolTip(settingsButton, ApplicationCore.Instance.Localization.LocalizeString("{ToolTip_ConfigurationSettings}"));
            }

            Log.LogEventToFile("MainForm created");

            // The handler only logs, so the log shows both when the form was created and when it
            // was disposed.
            this.Disposed += new System.EventHandler(MainForm_Disposed);
        }

        /// <summary>
        /// Forwards to a label on the settings screen, so the text stays in that control and no
        /// copy is kept on the form.
        /// </summary>
        public string LastVersionCheckText
        {
            get
            {
                return menuSettingsUserControl.LastVersionCheckTimeLabel.Text;
            }

            set
            {
                menuSettingsUserControl.LastVersionCheckTimeLabel.Text = value;
            }
        }

        /// <summary>
        /// WinForms reads CreateParams when it creates the window handle, so the saved bounds apply
        /// before the window is first shown; each saved value is checked alone and falls back to
        /// the default if it fails.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;

                // A stored width or height of zero means no bounds were ever saved, so every
                // default is kept, including the designer's CenterScreen start position.
                if (ApplicationCore.Instance.Entities.ConfigurationSettings.MainFormWidth == 0 || 
                    ApplicationCore.Instance.Entities.ConfigurationSettings.MainFormHeight == 0)
                {
                    return createParams;
                }

                // Left position
                int value = ApplicationCore.Instance.Entities.ConfigurationSettings.MainFormPositionX;

                // The position must lie inside the primary screen, from 0 up to one less than its
                // size; a saved X of 2000 on a 1920-wide primary screen is dropped, as is any
                // negative value, such as one from a monitor placed to the left.
                if (value >= 0)
                {
                    if (value < Screen.PrimaryScreen.Bounds.Width)
                    {
                        createParams.X = value;
                    }
                }

                // Top position
                value = ApplicationCore.Instance.Entities.ConfigurationSettings.MainFormPositionY;

                if (value >= 0)
                {
                    if (value < Screen.PrimaryScreen.Bounds.Height)
                    {
                        createParams.Y = value;
                    }
                }

                // Width
                value = ApplicationCore.Instance.Entities.ConfigurationSettings.MainFormWidth;

                // The width must lie between MinimumSize.Width (800 in the designer) and the
                // primary screen width; for example, a saved 700 or 2500 on a 1920-wide screen
                // keeps the default width.
                if (value >= this.MinimumSize.Width)
                {
                    if (value <= Screen.PrimaryScreen.Bounds.Width)
                    {
                        createParams.Width = value;
                    }
                }

                value = ApplicationCore.Instance.Entities.ConfigurationSettings.MainFormHeight;

                if (value >= this.MinimumSize.Height)
                {
                    if (value <= Screen.PrimaryScreen.Bounds.Height)
                    {
                        createParams.Height = value;
                    }
                }

                return createParams;
            }
        }

        /// <summary>
        /// Rebuilds the settings screen's device list from the game detector each time, clearing it
        /// first so repeated calls don't add duplicate rows.
        /// </summary>
        public void RefreshGamingDevicesList()
        {
            var inputDevices = ApplicationCore.Instance.GameDetector.GetInputDevices();

            menuSettingsUserControl.GamingDevicesListBox.Items.Clear();

            foreach (var inputDevice in inputDevices)
            {
                menuSettingsUserControl.GamingDevicesListBox.Items.Add(inputDevice);
            }
        }

        /// <summary>
        /// Refreshes the applications screen with a null argument, then points the recent-game
        /// screen at the given application.
        /// </summary>
        public void RefreshApplicationOnForm(Application application)
		{
			this.menuApplicationsUserControl.ShowApplications(null);
			this.menuLastGameUserControl.ShowRecentApplication(application);
		}

		public void ShowLastApplication(Application application)
		{
			this.menuLastGameUserControl.ShowRecentApplication(application);
		}

		public void ShowApplicationProperties(Application application)
		{
			this.menuApplicationsUserControl.ShowApplicationProperties(application);
		}

        public void ShowForcedApplications()
        {
            this.menuGameDetectionUserControl.ShowForcedApplications();
        }

        public void ShowBlockedApplications()
        {
            this.menuGameDetectionUserControl.ShowBlockedApplications();
        }

        public void ShowGamesChart(string groupName, IEnumerable<Application> applications)
		{
			this.menuAchievementsUserControl.ShowGamesChart(groupName, applications);
		}

        /// <summary>
        /// The header icon is disposed here because ShowInterfaceScreen creates each scaled icon,
        /// so the form owns it and components doesn't track it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Clean up the image of the picture box
                if (pageIconPictureBox.Image != null)
                {
                    pageIconPictureBox.Image.Dispose();
                    pageIconPictureBox.Image = null;
                }

                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnClientSizeChanged(EventArgs e)
        {
            base.OnClientSizeChanged(e);
        }

        /// <summary>
        /// Called from FormClosed, so the statistics screen releases its resources before the form
        /// is disposed.
        /// </summary>
        private void Cleanup()
        {
            this.menuStatisticsUserControl.Cleanup();
        }

        private void MainForm_Disposed(object sender, EventArgs e)
        {
            Log.LogEventToFile("MainForm disposed");
        }

        /// <summary>
        /// Runs once before the first display: it fills the device list, shows the current
        /// profile's user name in the status bar, and may show the tips dialog.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            // Refresh the list of devices for detection
            this.RefreshGamingDevicesList();

            // Display the current user profile name
            this.userProfileToolStripStatusLabel.Text = ApplicationCore.Instance.UserProfiles.CurrentProfile.UserName;

            // Check if tips are needed
            if (ApplicationCore.Instance.Entities.ConfigurationSettings.DisplayStartupTips)
            {
                // The dialog is modal with this form as owner, and the using block disposes it
                // once ShowDialog returns.
                using (var tipsForm = new StartupTipsForm())
                {
                    tipsForm.ShowDialog(this);
                }
            }
        }

        private void ToolStripStatusLabel2_Click(object sender, EventArgs e)
        {
            Helper.OpenApplicationHomePage();
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.Cleanup();
        }

        /// <summary>
        /// This method doesn't hide other screens; it relies on the back link hiding all of them
        /// before the quick-start buttons become reachable again, so only one docked screen is
        /// visible at a time.
        /// </summary>
        private void ShowInterfaceScreen(Control screenControl)
        {
            // The control's Tag, set in the designer, is the text passed to the localizer for the
            // page title, so every screen control needs a non-null Tag.
            this.pageTitleLabel.Text = ApplicationCore.Instance.Localization.LocalizeString(screenControl.Tag.ToString());
            this.menuScreenPanel.Visible = true;
            this.backToStartPanel.Visible = true;
            this.quickStartPanel.Visible = false;
            screenControl.Show();
            screenControl.Focus();

            // Clean up the image of the picture box
            if (this.pageIconPictureBox.Image != null)
            {
                // The previous icon is disposed before a new scaled copy is made, so switching
                // screens many times doesn't pile up undisposed bitmaps.
                this.pageIconPictureBox.Image.Dispose();
                this.pageIconPictureBox.Image = null;
            }

            // The 24 matches the picture box's designer size of 24 by 24 pixels, scaled for the
            // current desktop DPI.
            var iconImageSize = Drawing.ScaleToDesktopDpi(24, ApplicationCore.Instance.DesktopDpi);

            if (screenControl is ApplicationsUserControl)
            {
                // Display the apps screen
                this.pageIconPictureBox.Image = Drawing.GetScaledImage(Resources.Gamepad24, iconImageSize, iconImageSize);
            }

            // The checks are separate ifs with no else, so a control of none of these types leaves
            // the header icon empty.
            if (screenControl is AchievementsUserControl)
            {
                // Display the achievements screen
                this.pageIconPictureBox.Image = Drawing.GetScaledImage(Resources.Medal24, iconImageSize, iconImageSize);
                // Achievements are refreshed on every visit, so the screen reflects play time
                // recorded since it was last shown.
                this.menuAchievementsUserControl.RefreshAchievements();
            }

            if (screenControl is StatisticsUserControl)
            {
                // Display the statistics screen
                this.pageIconPictureBox.Image = Drawing.GetScaledImage(Resources.Statistics24, iconImageSize, iconImageSize);
            }

            if (screenControl is RecentGameUserControl)
            {
                // Display the recent game screen
                this.pageIconPictureBox.Image = Drawing.GetScaledImage(Resources.History24, iconImageSize, iconImageSize);
            }

            if (screenControl is GameDetectionUserControl)
            {
                // Display the game detection screen
                this.pageIconPictureBox.Image = Drawing.GetScaledImage(Resources.Target24, iconImageSize, iconImageSize);
            }

            if (screenControl is SettingsUserControl)
            {
                // Display the settings screen
                this.pageIconPictureBox.Image = Drawing.GetScaledImage(Resources.Gear24, iconImageSize, iconImageSize);
            }
        }

        /// <summary>
        /// Opens My games at the group list, or, when the SkipGroups setting is on, straight at the
        /// full application list.
        /// </summary>
        private void Button8_Click(object sender, EventArgs e)
        {
            this.ShowInterfaceScreen(this.menuApplicationsUserControl);

            if (!ApplicationCore.Instance.Entities.ConfigurationSettings.SkipGroups)
            {
                this.menuApplicationsUserControl.BackToApplicationGroups();
            }
            else
            {
                this.menuApplicationsUserControl.ShowAllApplications();
            }
        }

        private void Button9_Click(object sender, EventArgs e)
        {
            this.ShowInterfaceScreen(this.menuStatisticsUserControl);
        }

        private void Button10_Click(object sender, EventArgs e)
        {
            this.ShowInterfaceScreen(this.menuLastGameUserControl);
        }

        private void Button11_Click(object sender, EventArgs e)
        {
            this.ShowInterfaceScreen(this.menuGameDetectionUserControl);
        }

        private void Button12_Click(object sender, EventArgs e)
        {
            this.ShowInterfaceScreen(this.menuSettingsUserControl);
        }

        /// <summary>
        /// Hides every child of the items panel, whichever screen was open, so the next
        /// ShowInterfaceScreen call starts with all screens hidden.
        /// </summary>
        private void LinkLabel2_LinkClicked_1(object sender, EventArgs e)
        {
            foreach (Control childControl in this.menuItemsPanel.Controls)
            {
                childControl.Hide();
            }

            this.quickStartPanel.Visible = true;
            this.menuScreenPanel.Visible = false;
            this.backToStartPanel.Visible = false;
            // Focus returns to the first quick-start button, as in MainForm_Shown.
            this.myGamesButton.Focus();
        }

        private void PieChartButton_Click(object sender, EventArgs e)
        {
            this.ShowInterfaceScreen(this.menuAchievementsUserControl);
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            // Maximizing is done on Shown, after CreateParams has applied the saved normal bounds,
            // so restoring from maximized goes back to those bounds.
            if (ApplicationCore.Instance.Entities.ConfigurationSettings.MainFormMaximized)
            {
                this.StartPosition = FormStartPosition.Manual;
                this.WindowState = FormWindowState.Maximized;
            }

            this.myGamesButton.Focus();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The maximized flag is saved first because it decides which bounds are saved next.
            ApplicationCore.Instance.Entities.ConfigurationSettings.MainFormMaximized =
                this.WindowState == FormWindowState.Maximized;

            if (ApplicationCore.Instance.Entities.ConfigurationSettings.MainFormMaximized)
            {
                // RestoreBounds gives the normal-state bounds while maximized; saving Left, Top,
                // Width and Height instead would store the full-screen size as the normal one.
                ApplicationCore.Instance.Entities.ConfigurationSettings.MainFormPositionX =
                    this.RestoreBounds.Left;
                ApplicationCore.Instance.Entities.ConfigurationSettings.MainFormPositionY =
                    this.RestoreBounds.Top;
                ApplicationCore.Instance.Entities.ConfigurationSettings.MainFormWidth =
                    this.RestoreBounds.Width;
                ApplicationCore.Instance.Entities.ConfigurationSettings.MainFormHeight =
                    this.RestoreBounds.Height;
            }
            else
            {
                ApplicationCore.Instance.Entities.ConfigurationSettings.MainFormPositionX =
                    this.Left;
                ApplicationCore.Instance.Entities.ConfigurationSettings.MainFormPositionY =
                    this.Top;
                ApplicationCore.Instance.Entities.ConfigurationSettings.MainFormWidth =
                    this.Width;
                ApplicationCore.Instance.Entities.ConfigurationSettings.MainFormHeight =
                    this.Height;
            }
        }
    }
}
