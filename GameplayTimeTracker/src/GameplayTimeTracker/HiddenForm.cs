/*
 * Runs the application's invisible form, which owns the message loop, the main tray icon with its
 * context menu and a second launcher tray icon. A 500 ms timer drives the periodic work: on each
 * tick it checks for a new version, autosaves data and lets the game detector run. Window messages
 * pass through the detector's device-change filter before normal handling. The user-profile and
 * games submenus are rebuilt from ApplicationCore state each time they open. The version check
 * runs on a BackgroundWorker that returns an object array, which is unpacked on completion.
 * Closing asks for confirmation unless Windows is shutting down or Tag is set, then closes the
 * main form, hides both tray icons and stops the timer.
 */
namespace GameplayTimeTracker {
    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    #region Supports

    using Support;

    #endregion;

    #region Serializers



    #endregion;

    #endregion;

    internal class HiddenForm : Form {
        #region Constructor

        public HiddenForm() {
            InitializeComponent();

            // Localization has to follow InitializeComponent, because the designer texts are
            // placeholders in braces such as "{ApplicationTitle}".
            ApplicationCore.Instance.Localization.LocalizeForm(this);

            SupportControls.ScaleImagesInControl(this, ApplicationCore.Instance.DesktopDpi / 2f);

            // Called directly: Mono's Visible setter skips SetVisibleCore when the value does not change.
            SetVisibleCore(false);
            // Mono ticks the timers of a message loop only once its main form has loaded, which a
            // form never shown does not do by itself; Windows raises no Load for it here.
            OnCreateControl();

            // The unknown group is always appended last in the games menu, so it needs its
            // localized caption before that menu first opens.
            ApplicationCore.Instance.Entities.Groups.UnknownGroup.Name = ApplicationCore.Instance.Localization.LocalizeString("{GameGroup_Unknown}");

            // The timer starts only after localization and form setup, so the first tick sees a
            // fully initialized form.
            refreshTimer.Enabled = true;
            trayIcon.Icon = new Icon(Properties.Resources.inactive, SystemInformation.SmallIconSize);
            trayIcon.Visible = true;
            launcherTrayIcon.Icon = new Icon(Properties.Resources.play, SystemInformation.SmallIconSize);
            // These two state icons are created once and swapped in by
            // SetTrayIconActive/SetTrayIconInactive; this form owns them and releases them in
            // Dispose.
            activeApplicationIcon = new Icon(Properties.Resources.active, SystemInformation.SmallIconSize);
            inactiveApplicationIcon = new Icon(Properties.Resources.inactive, SystemInformation.SmallIconSize);
        }

        #endregion;

        #region Properties

        /// <summary>
        /// True while the exit confirmation box is open, so the exit menu item and callers can
        /// avoid starting a second close.
        /// </summary>
        public bool DialogBoxDisplayed {
            get { return dialogBoxDisplayed; }
        }

        #endregion;

        #region Methods

        public void SetLauncherTrayIconVisibility(bool visible) {
            launcherTrayIcon.Visible = visible;
        }

        public void SetTrayIconActive() {
            trayIcon.Icon = activeApplicationIcon;
        }

        public void SetTrayIconInactive() {
            trayIcon.Icon = inactiveApplicationIcon;
        }

        /// <summary>
        /// Releases both state icons and any icon currently set on either tray icon, then the
        /// designer components, which include the timer, menu and tray icons.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                activeApplicationIcon.Dispose();
                inactiveApplicationIcon.Dispose();
                if (trayIcon.Icon != null) trayIcon.Icon.Dispose();
                if (launcherTrayIcon.Icon != null) launcherTrayIcon.Icon.Dispose();

                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Every message goes to the detector's pre-filter first; it receives the message by
        /// reference, so it may change it before base handling.
        /// </summary>
        protected override void WndProc(ref Message m) {
            ApplicationCore.Instance.GameDetector.PreFilterDeviceChangeMessage(ref m);

            base.WndProc(ref m);
        }

        /// <summary>
        /// Whatever value is requested, the form stays hidden, but a handle is created so that the
        /// form still receives messages and its timer can run.
        /// </summary>
        protected override void SetVisibleCore(bool value) {
            if (!IsHandleCreated) CreateHandle();
            base.SetVisibleCore(false);
        }        

        private void ShowUserProfilesMenu() {
            // The list is cleared and rebuilt on each opening, so added or renamed profiles show
            // up without further bookkeeping.
            userProfilesToolStripMenuItem.DropDownItems.Clear();
            foreach (UserProfile profile in ApplicationCore.Instance.UserProfiles.Items) {
                var item = new ToolStripMenuItem(profile.UserName);
                item.Checked = profile == ApplicationCore.Instance.UserProfiles.CurrentProfile;
                item.Tag = profile;

                // The current profile is shown checked and gets no click handler, so picking it
                // again does nothing.
                if (!item.Checked) item.Click += new EventHandler(Item_Click);

                userProfilesToolStripMenuItem.DropDownItems.Add(item);
            }
        }

        private void CheckForNewApplicationVersion() {
            // A zero timeout turns automatic checks off.
            if (ApplicationCore.Instance.Entities.ConfigurationSettings.NewVersionCheckTimeout.TotalSeconds == 0) return;

            // Example: with the last check at 10:00 and a one-day timeout, ticks before 10:00 the
            // next day return here.
            if (DateTime.Now < ApplicationCore.Instance.Entities.ConfigurationSettings.LastVersionCheckTime + ApplicationCore.Instance.Entities.ConfigurationSettings.NewVersionCheckTimeout) return;

            // Ticks come every 500 ms, so IsBusy prevents overlapping requests while a check is
            // still running.
            if (NetworkInterface.GetIsNetworkAvailable() && !networkBackgroundWorker.IsBusy) networkBackgroundWorker.RunWorkerAsync(NetworkOperation.CheckForUpdate);
        }

        private void PerformPeriodicOperations() {
            // Runs on every timer tick in this order: version check, autosave, then detector work.
            CheckForNewApplicationVersion();

            ApplicationCore.Instance.Entities.AutosaveData();
            ApplicationCore.Instance.GameDetector.DoWork();
        }

        private void ShowApplicationLauncherMenu() {
            // Clear also drops the "No games found" placeholder added in InitializeComponent, and
            // that placeholder is not re-added.
            myGamesToolStripMenuItem.DropDownItems.Clear();
            ApplicationCore.Instance.Entities.Applications.LoadIcons();

            var groups = new List<Group>();
            groups.AddRange(ApplicationCore.Instance.Entities.Groups.Items);
            var groupComparer = new GroupComparer();
            groups.Sort(groupComparer);
            // The unknown group is added after sorting, so it always ends up last whatever the
            // comparer does.
            groups.Add(ApplicationCore.Instance.Entities.Groups.UnknownGroup);

            var applications = new List<Application>();
            var applicationComparer = new ApplicationComparer();
            ToolStripMenuItem groupItem, applicationItem;
            foreach (Group group in groups) {
                applications.Clear();
                foreach (Application application in ApplicationCore.Instance.Entities.Applications.Items) {
                    if (application.ParentGroup != group) continue;
                    // Only non-emulated WinApiApplication entries whose executable file exists can
                    // be launched from this menu.
                    if (application is EmulatedApplication) continue;
                    if (!(application is WinApiApplication)) continue;
                    if (!(application as WinApiApplication).IsExecutableFileExist()) continue;

                    applications.Add(application);
                }

                applications.Sort(applicationComparer);
                // Groups that have no launchable applications get no menu entry.
                if (applications.Count == 0) continue;

                // A group with Id 0 is set apart by a separator, unless it would be the first
                // entry in the menu.
                if (group.Id == 0 && myGamesToolStripMenuItem.DropDownItems.Count > 0) myGamesToolStripMenuItem.DropDownItems.Add(new ToolStripSeparator());

                groupItem = new ToolStripMenuItem(ApplicationCore.Instance.Localization.LocalizeString(group.Name));
                groupItem.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                groupItem.Image = group.ScaledIcon16x16;
                groupItem.ImageScaling = ToolStripItemImageScaling.None;
                myGamesToolStripMenuItem.DropDownItems.Add(groupItem);

                foreach (Application application in applications) {
                    applicationItem = new ToolStripMenuItem(application.Properties.ProductName);
                    applicationItem.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                    // A missing product icon leaves the item text-only.
                    if (application.ScaledProductIcon16x16 != null) {
                        applicationItem.Image = application.ScaledProductIcon16x16;
                        applicationItem.ImageScaling = ToolStripItemImageScaling.None;
                    }
                    applicationItem.Tag = application;
                    applicationItem.Click += new EventHandler(ApplicationMenuItem_Click);

                    groupItem.DropDownItems.Add(applicationItem);
                }
            }
        }

        #endregion;

        #region Event handling

        private void Item_Click(object sender, EventArgs e) {
            var userProfile = (sender as ToolStripMenuItem).Tag as UserProfile;

            // The main form saves its settings while closing, so it closes while the old profile is current.
            ApplicationCore.Instance.MainFormInstance?.Close();
            // The profile is set before ApplyCurrentUserProfile, which then applies the new
            // profile.
            ApplicationCore.Instance.UserProfiles.CurrentProfile = userProfile;
            ApplicationCore.Instance.ApplyCurrentUserProfile();
            // The notification shows the localized label, a colon and a line break, followed by
            // the new profile's user name.
            if (ApplicationCore.Instance.Entities.ConfigurationSettings.DisplayBalloonTooltips) ApplicationCore.Instance.ShowNotificationWindow(null, ApplicationCore.Instance.Localization.LocalizeString("User profile") + ":\r\n" + ApplicationCore.Instance.UserProfiles.CurrentProfile.UserName);
        }

        private void RefreshTimer_Tick(object sender, EventArgs e) {
            PerformPeriodicOperations();
        }

        private void DataAcqusitionToolStripMenuItem_Click(object sender, EventArgs e) {
            // A checked item means collection is paused: the timer is disabled, so no autosave,
            // detection or version checks run.
            dataAcqusitionToolStripMenuItem.Checked = !dataAcqusitionToolStripMenuItem.Checked;
            refreshTimer.Enabled = !dataAcqusitionToolStripMenuItem.Checked;
        }

        private void HiddenForm_FormClosing(object sender, FormClosingEventArgs e) {
            // During Windows shutdown no confirmation is shown; the current session is logged and
            // ended instead.
            if (e.CloseReason != CloseReason.WindowsShutDown) {
                // A non-null Tag skips the confirmation, so the form closes right away.
                if (Tag == null) {
                    // The flag is raised while the warning box is open, so repeated exit clicks
                    // are ignored until the user answers.
                    dialogBoxDisplayed = true;
                    if (!SupportMessages.ShowWarningMessage(ApplicationCore.Instance.MainFormInstance, ApplicationCore.Instance.Localization.LocalizeString("{ConfirmationMessage_ExitProgram}"))) {
                        dialogBoxDisplayed = false;
                        e.Cancel = true;
                        return;
                    }
                    dialogBoxDisplayed = false;
                }               
            } else {
                Log.LogEventToFile("Windows is shutting down");
                ApplicationCore.Instance.GameDetector.EndCurrentApplicationSession(true);
            }

            // Shared cleanup for every close that is not cancelled: the main form is closed and
            // the tray icons are hidden so they do not linger after exit.
            if (ApplicationCore.Instance.MainFormInstance != null) ApplicationCore.Instance.MainFormInstance.Close();

            trayIcon.Visible = false;
            launcherTrayIcon.Visible = false;
            refreshTimer.Enabled = false;
        }

        private void ЗакрытьToolStripMenuItem_Click(object sender, EventArgs e) {
            // While the exit confirmation is open, a second exit request is ignored.
            if (dialogBoxDisplayed) return;
            Close();
        }

        private void ПоказатьСтатистикуToolStripMenuItem_Click(object sender, EventArgs e) {
            ApplicationCore.Instance.DisplayMainForm();
        }

        private void TrayIcon_MouseClick(object sender, MouseEventArgs e) {
            // Only the left button opens the main window; the right button shows trayIcon's
            // context menu.
            switch (e.Button) {
                case MouseButtons.Left: {
                    ApplicationCore.Instance.DisplayMainForm();
                    break;
                }
            }
        }

        private void LauncherTrayIcon_MouseClick(object sender, MouseEventArgs e) {
            // A new launcher form is created on every click, whichever button was pressed.
            var form = new LauncherGroupsForm();
            form.Show();
            form.BringToFront();
            form.Activate();
        }

        private void ApplicationMenuItem_Click(object sender, EventArgs e) {
            // Items without a Tag, such as group headers, start nothing.
            if ((sender as ToolStripMenuItem).Tag == null) return;

            ((sender as ToolStripMenuItem).Tag as Application).Run();
        }

        private void TrayContextMenuStrip_Opening(object sender, CancelEventArgs e) {
            ShowUserProfilesMenu();
        }

        /// <summary>
        /// Runs on a worker thread and touches no UI; it only fills e.Result for the completion
        /// handler.
        /// </summary>
        private void NetworkBackgroundWorker_DoWork(object sender, DoWorkEventArgs e) {
            e.Result = null;

            bool equal;
            HttpWebResponse response = null;
            Stream stream = null;
            StreamReader reader = null;
            var networkOperation = (NetworkOperation)e.Argument;
            switch (networkOperation) {
                case NetworkOperation.CheckForUpdate: {
                    equal = false;
                    string newVersion = null;
                    try {
                        var webRequest = (HttpWebRequest)WebRequest.Create("http://www.version-check.example/handlers/versionhandler.ashx");
                        webRequest.KeepAlive = false;
                        webRequest.Credentials = CredentialCache.DefaultCredentials;
                        response = (HttpWebResponse)webRequest.GetResponse();
                        stream = response.GetResponseStream();
                        // The response body is read in full as an ASCII version string.
                        reader = new StreamReader(stream, Encoding.ASCII);
                        newVersion = reader.ReadToEnd();
                        if (Regex.IsMatch(newVersion, @"^(\d*\.\d*\.\d*)$")) equal = !System.Windows.Forms.Application.ProductVersion.StartsWith(newVersion);
                    } catch {
                    } finally {
                        // Closing the reader also closes the underlying response stream.
                        if (reader != null) reader.Close();
                        if (response != null) response.Close();
                    }

                    // Result layout: [0] is the operation, [1] is the flag and [2] is the reply
                    // text; the completion handler reads them by these indices.
                    e.Result = new object[] { NetworkOperation.CheckForUpdate, equal, newVersion };
                    break;
                }
            }
        }

        /// <summary>
        /// Raised on the thread that started the worker, the UI thread of the timer, so showing
        /// message boxes and touching forms here is allowed.
        /// </summary>
        private void NetworkBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            if (e.Error != null) {
                Log.LogExceptionToFile(e.Error);
                return;
            }

            if (e.Result == null) return;

            object[] result = (object[])e.Result;
            var networkOperation = (NetworkOperation)result[0];
            switch (networkOperation) {
                case NetworkOperation.TestInternetConnection: {
                    if ((bool)result[1]) {
                        MessageBox.Show("Connected to Internet");
                    } else {
                        MessageBox.Show("Not connected to Internet");
                    }
                    break;
                }
                case NetworkOperation.CheckForUpdate: {
                    // The check time is recorded even when the request failed, so the next attempt
                    // waits a full timeout.
                    ApplicationCore.Instance.Entities.ConfigurationSettings.LastVersionCheckTime = DateTime.Now;
                    if (ApplicationCore.Instance.MainFormInstance != null) ApplicationCore.Instance.MainFormInstance.LastVersionCheckText = ApplicationCore.Instance.Entities.ConfigurationSettings.LastVersionCheckTime.ToString("yyyy.MM.dd HH:mm:ss");

                    // The reply text in result[2] is shown in parentheses, and the home page opens
                    // only if the user confirms.
                    if ((bool)result[1] && SupportMessages.ShowConfirmationMessage(null, ApplicationCore.Instance.Localization.LocalizeString("{InfoMessage_NewApplicationVersionAvailable}") + " (" + (string)result[2] + ")!\r\n" + ApplicationCore.Instance.Localization.LocalizeString("{ConfirmationMessage_BrowseHomePage}"))) {
                        Helper.OpenApplicationHomePage();
                    }
                    break;
                }
                case NetworkOperation.UploadUserData: {
                    break;
                }
            }
        }

        private void AboutToolStripMenuItem_Click(object sender, EventArgs e) {
            // If an About window is already open, it is activated instead of opening a second one.
            foreach (Form openForm in System.Windows.Forms.Application.OpenForms) {
                if (openForm is AboutForm) {
                    openForm.Activate();
                    return;
                }
            }

            using (var form = new AboutForm()) {
                form.ShowDialog(this);
            }
        }

        private void MyGamesToolStripMenuItem_DropDownOpening(object sender, EventArgs e) {
            // Rebuilding on every opening means the menu reflects applications added, removed or
            // moved between groups since it was last shown.
            ShowApplicationLauncherMenu();
        }

        #region Generated code

        /// <summary>
        /// Creates the tray menu, both tray icons, the 500 ms refresh timer and the background
        /// worker, and wires their events; only trayIcon gets the context menu, while the launcher
        /// icon reacts only to clicks.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.refreshTimer = new System.Windows.Forms.Timer(this.components);
            this.trayContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.gameplayTimeTrackerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.myGamesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.noGamesFoundToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.userProfilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataAcqusitionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.показатьСтатистикуToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.закрытьToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.оПрограммеToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.launcherTrayIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.trayIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.networkBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.trayContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // refreshTimer
            // 
            this.refreshTimer.Interval = 500;
            this.refreshTimer.Tick += new System.EventHandler(this.RefreshTimer_Tick);
            // 
            // trayContextMenuStrip
            // 
            this.trayContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.gameplayTimeTrackerToolStripMenuItem,
            this.toolStripSeparator1,
            this.myGamesToolStripMenuItem,
            this.userProfilesToolStripMenuItem,
            this.dataAcqusitionToolStripMenuItem,
            this.показатьСтатистикуToolStripMenuItem,
            this.toolStripSeparator2,
            this.закрытьToolStripMenuItem});
            this.trayContextMenuStrip.Name = "trayContextMenuStrip";
            this.trayContextMenuStrip.Size = new System.Drawing.Size(204, 266);
            this.trayContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.TrayContextMenuStrip_Opening);
            // 
            // gameplayTimeTrackerToolStripMenuItem
            // 
            this.gameplayTimeTrackerToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.gameplayTimeTrackerToolStripMenuItem.Image = global::GameplayTimeTracker.Properties.Resources.icon16;
            this.gameplayTimeTrackerToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.gameplayTimeTrackerToolStripMenuItem.Name = "gameplayTimeTrackerToolStripMenuItem";
            this.gameplayTimeTrackerToolStripMenuItem.Size = new System.Drawing.Size(203, 38);
            this.gameplayTimeTrackerToolStripMenuItem.Text = "{ApplicationTitle}";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Image = global::GameplayTimeTracker.Properties.Resources.info_32;
            this.aboutToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(191, 38);
            this.aboutToolStripMenuItem.Text = "{MenuItem_About}";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.AboutToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(200, 6);
            // 
            // myGamesToolStripMenuItem
            // 
            this.myGamesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.noGamesFoundToolStripMenuItem});
            this.myGamesToolStripMenuItem.Image = global::GameplayTimeTracker.Properties.Resources.play_32;
            this.myGamesToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.myGamesToolStripMenuItem.Name = "myGamesToolStripMenuItem";
            this.myGamesToolStripMenuItem.Size = new System.Drawing.Size(203, 38);
            this.myGamesToolStripMenuItem.Text = "Start the game";
            this.myGamesToolStripMenuItem.DropDownOpening += new System.EventHandler(this.MyGamesToolStripMenuItem_DropDownOpening);
            // 
            // noGamesFoundToolStripMenuItem
            // 
            this.noGamesFoundToolStripMenuItem.Name = "noGamesFoundToolStripMenuItem";
            this.noGamesFoundToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.noGamesFoundToolStripMenuItem.Text = "No games found";
            // 
            // userProfilesToolStripMenuItem
            // 
            this.userProfilesToolStripMenuItem.Image = global::GameplayTimeTracker.Properties.Resources.user_32;
            this.userProfilesToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.userProfilesToolStripMenuItem.Name = "userProfilesToolStripMenuItem";
            this.userProfilesToolStripMenuItem.Size = new System.Drawing.Size(203, 38);
            this.userProfilesToolStripMenuItem.Text = "User profile";
            // 
            // dataAcqusitionToolStripMenuItem
            // 
            this.dataAcqusitionToolStripMenuItem.Image = global::GameplayTimeTracker.Properties.Resources.pause_32;
            this.dataAcqusitionToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.dataAcqusitionToolStripMenuItem.Name = "dataAcqusitionToolStripMenuItem";
            this.dataAcqusitionToolStripMenuItem.Size = new System.Drawing.Size(203, 38);
            this.dataAcqusitionToolStripMenuItem.Text = "Stop data collection";
            this.dataAcqusitionToolStripMenuItem.Click += new System.EventHandler(this.DataAcqusitionToolStripMenuItem_Click);
            // 
            // показатьСтатистикуToolStripMenuItem
            // 
            this.показатьСтатистикуToolStripMenuItem.Image = global::GameplayTimeTracker.Properties.Resources.form_32;
            this.показатьСтатистикуToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.показатьСтатистикуToolStripMenuItem.Name = "показатьСтатистикуToolStripMenuItem";
            this.показатьСтатистикуToolStripMenuItem.Size = new System.Drawing.Size(203, 38);
            this.показатьСтатистикуToolStripMenuItem.Text = "Display main window";
            this.показатьСтатистикуToolStripMenuItem.Click += new System.EventHandler(this.ПоказатьСтатистикуToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(200, 6);
            // 
            // закрытьToolStripMenuItem
            // 
            this.закрытьToolStripMenuItem.Image = global::GameplayTimeTracker.Properties.Resources.remove_32;
            this.закрытьToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.закрытьToolStripMenuItem.Name = "закрытьToolStripMenuItem";
            this.закрытьToolStripMenuItem.Size = new System.Drawing.Size(203, 38);
            this.закрытьToolStripMenuItem.Text = "Exit application";
            this.закрытьToolStripMenuItem.Click += new System.EventHandler(this.ЗакрытьToolStripMenuItem_Click);
            // 
            // оПрограммеToolStripMenuItem
            // 
            this.оПрограммеToolStripMenuItem.Name = "оПрограммеToolStripMenuItem";
            this.оПрограммеToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            // 
            // launcherTrayIcon
            // 
            this.launcherTrayIcon.Text = "Start the game";
            this.launcherTrayIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.LauncherTrayIcon_MouseClick);
            // 
            // trayIcon
            // 
            this.trayIcon.ContextMenuStrip = this.trayContextMenuStrip;
            this.trayIcon.Text = "{ApplicationTitle}";
            this.trayIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.TrayIcon_MouseClick);
            // 
            // networkBackgroundWorker
            // 
            this.networkBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.NetworkBackgroundWorker_DoWork);
            this.networkBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.NetworkBackgroundWorker_RunWorkerCompleted);
            // 
            // HiddenForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.CausesValidation = false;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HiddenForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Gameplay Time Tracker";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HiddenForm_FormClosing);
            this.trayContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion;

        #endregion;

        #region Fields

        /// <summary>
        /// Set only while the exit confirmation is shown; read through DialogBoxDisplayed and by
        /// the exit menu item.
        /// </summary>
        private bool dialogBoxDisplayed;
        /// <summary>
        /// Owned by this form and released in Dispose.
        /// </summary>
        private Icon activeApplicationIcon;
        private Icon inactiveApplicationIcon;

        #region Generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer refreshTimer;
        private System.Windows.Forms.ContextMenuStrip trayContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem gameplayTimeTrackerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem оПрограммеToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem показатьСтатистикуToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem закрытьToolStripMenuItem;
        private System.Windows.Forms.NotifyIcon trayIcon;
        private System.Windows.Forms.ToolStripMenuItem dataAcqusitionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem myGamesToolStripMenuItem;
        private BackgroundWorker networkBackgroundWorker;
        private ToolStripMenuItem userProfilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private NotifyIcon launcherTrayIcon;
        private ToolStripMenuItem noGamesFoundToolStripMenuItem;

        #endregion;

        #endregion;
    }
}
