/*
 * Shows and edits three lists of application entries kept on HiddenForm.Instance: forced
 * executables, blocked applications and browser-based URLs. Each change goes straight to the
 * shared Entries collection, and the matching Show method then rebuilds its list box from that
 * collection, so the box always mirrors the stored data. Forced entries come from a file dialog
 * and browser-based ones from a one-field data-entry form. Blocked entries can only be removed.
 * The add and edit handlers disable the parent form while their modal dialog is open. Selection
 * handlers switch the remove, edit and restore buttons on and off.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Support;
using GamePlayTimeTracker.Properties;

namespace GamePlayTimeTracker.Controls
{
    public class GameDetectionUserControl : UserControl
    {
        /// <summary>
        /// Only builds and wires the child controls; the lists are filled later by the Load
        /// handler.
        /// </summary>
        public GameDetectionUserControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Clears the box and refills it from Entries. The list box has Sorted set, so the items
        /// appear in alphabetical order, not in collection order. Each forced-list handler calls
        /// this after changing the collection.
        /// </summary>
        internal void ShowForcedApplications()
        {
            forcedAppsListBox.Items.Clear();
            forcedAppsListBox.Items.AddRange(HiddenForm.Instance.ForcedApplications.Entries.ToArray());
        }

        internal void ShowBlockedApplications()
        {
            blockedAppsListBox.Items.Clear();
            blockedAppsListBox.Items.AddRange(HiddenForm.Instance.BlockedApplications.Entries.ToArray());
        }

        internal void ShowBrowserBasedApplications()
        {
            browserBasedAppsListBox.Items.Clear();
            browserBasedAppsListBox.Items.AddRange(HiddenForm.Instance.BrowserBasedApplications.Entries.ToArray());
        }
        
        private void addForcedAppButton_Click(object sender, EventArgs e)
        {
            // Disables the parent form before the modal dialog opens. It is enabled again
            // afterwards whether the user picks OK or cancels.
            FXClass.FormDisable(this.ParentForm);

            if (openExecutableFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Lowercases the chosen path before storing it, so "C:\Games\Foo.EXE" is stored as
                // "c:\games\foo.exe".
                HiddenForm.Instance.ForcedApplications.Entries.Add(openExecutableFileDialog.FileName.ToLower());
                this.ShowForcedApplications();
            }

            FXClass.FormEnable(this.ParentForm);
        }

        private void removeForcedAppButton_Click(object sender, EventArgs e)
        {
            // Returns quietly when the list is empty or nothing is selected, so SelectedItem is
            // never dereferenced while null.
            if (forcedAppsListBox.Items.Count == 0) return;
            if (forcedAppsListBox.SelectedItem == null) return;

            // Removes by the displayed string. The box was filled from Entries, so this string is
            // the stored entry itself.
            HiddenForm.Instance.ForcedApplications.Entries.Remove(forcedAppsListBox.SelectedItem.ToString());
            this.ShowForcedApplications();
            forcedAppsListBox.Refresh();
        }

        private void restoreGameButton_Click(object sender, EventArgs e)
        {
            if (blockedAppsListBox.Items.Count == 0) return;
            if (blockedAppsListBox.SelectedItem == null) return;

            // Only takes the entry off the blocked list; nothing is added to any other list.
            HiddenForm.Instance.BlockedApplications.Entries.Remove(blockedAppsListBox.SelectedItem.ToString());
            this.ShowBlockedApplications();
            blockedAppsListBox.Refresh();
        }

        private void addBrowserBasedAppButton_Click(object sender, EventArgs e)
        {
            // A one-field form. The array is passed by ref, so the dialog can write the typed
            // value back into data[0].result.
            DataEntry[] data = new DataEntry[1];

            data[0] = new DataEntry
            {
                dataFormat = DataEntry.DataFormat.StringData,
                isRequired = true,
                label = HiddenForm.GetLocalizedString("Server URL"),
                result = "http://"
            };

            FXClass.FormDisable(this.ParentForm);

            // The entry is stored only when this call returns true; otherwise only the parent form
            // is enabled again.
            if (CustomForms.ShowDataEntryForm(this.ParentForm, 0, 0, HiddenForm.GetLocalizedString("Add browser-based application"), HiddenForm.GetLocalizedString("Browser-based application"), HiddenForm.GetLocalizedString("OK"), HiddenForm.GetLocalizedString("Cancel"), ref data))
            {
                // Lowercased like forced entries, so the stored URLs stay consistent in case.
                HiddenForm.Instance.BrowserBasedApplications.Entries.Add(data[0].result.ToString().ToLower());
                this.ShowBrowserBasedApplications();
            }

            FXClass.FormEnable(this.ParentForm);
        }

        private void editBrowserBasedAppButton_Click(object sender, EventArgs e)
        {
            if (browserBasedAppsListBox.Items.Count == 0) return;
            if (browserBasedAppsListBox.SelectedItem == null) return;

            DataEntry[] data = new DataEntry[1];

            // The field is prefilled with the selected entry, so the user edits the existing URL
            // rather than typing it again.
            data[0] = new DataEntry
            {
                dataFormat = DataEntry.DataFormat.StringData,
                isRequired = true,
                label = HiddenForm.GetLocalizedString("Product detection URL"),
                result = browserBasedAppsListBox.SelectedItem.ToString()
            };

            FXClass.FormDisable(this.ParentForm);

            if (CustomForms.ShowDataEntryForm(this.ParentForm, 0, 0, HiddenForm.GetLocalizedString("Edit browser-based application"), HiddenForm.GetLocalizedString("Browser-based application"), HiddenForm.GetLocalizedString("OK"), HiddenForm.GetLocalizedString("Cancel"), ref data))
            {
                // An edit is a remove of the old text followed by an add of the new one. The
                // remove must come before ShowBrowserBasedApplications, because that call clears
                // the box and with it SelectedItem.
                HiddenForm.Instance.BrowserBasedApplications.Entries.Remove(browserBasedAppsListBox.SelectedItem.ToString());
                HiddenForm.Instance.BrowserBasedApplications.Entries.Add(data[0].result.ToString().ToLower());
                this.ShowBrowserBasedApplications();
            }

            FXClass.FormEnable(this.ParentForm);
        }

        private void removeBrowserBasedAppButton_Click(object sender, EventArgs e)
        {
            if (browserBasedAppsListBox.Items.Count == 0) return;
            if (browserBasedAppsListBox.SelectedItem == null) return;

            HiddenForm.Instance.BrowserBasedApplications.Entries.Remove(browserBasedAppsListBox.SelectedItem.ToString());
            this.ShowBrowserBasedApplications();
            browserBasedAppsListBox.Refresh();
        }
        
        private void GameDetectionUserControl_Load(object sender, EventArgs e)
        {
            // When ForcedApplications is null, none of the three lists is filled, including
            // blocked and browser-based.
            if (HiddenForm.Instance.ForcedApplications == null) return;
            
            this.ShowForcedApplications();
            this.ShowBlockedApplications();
            this.ShowBrowserBasedApplications();
        }

        private void blockedAppsListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A SelectedIndex of -1 means there is no selection. The button starts disabled in the
            // designer settings and only becomes usable once an item is chosen.
            restoreGameButton.Enabled = (blockedAppsListBox.SelectedIndex != -1);
        }

        private void browserBasedAppsListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            removeBrowserBasedAppButton.Enabled = (browserBasedAppsListBox.SelectedIndex != -1);
            // Edit and remove need the same precondition, one selected URL, so edit copies
            // remove's state.
            editBrowserBasedAppButton.Enabled = removeBrowserBasedAppButton.Enabled;
        }

        private void forcedAppsListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            removeForcedAppButton.Enabled = (forcedAppsListBox.SelectedIndex != -1);
        }

        /// <summary>
        /// Dispose releases this container only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit Dispose call (disposing true), not from
            // the finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label29 = new System.Windows.Forms.Label();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.forcedApplicationsTabPage = new System.Windows.Forms.TabPage();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.forcedAppsListBox = new System.Windows.Forms.ListBox();
            this.label28 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.blockedApplicationsTabPage = new System.Windows.Forms.TabPage();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.blockedAppsListBox = new System.Windows.Forms.ListBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.browserBasedApplicationsTabPage = new System.Windows.Forms.TabPage();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.label33 = new System.Windows.Forms.Label();
            this.browserBasedAppsListBox = new System.Windows.Forms.ListBox();
            this.label32 = new System.Windows.Forms.Label();
            this.removeForcedAppButton = new System.Windows.Forms.Button();
            this.addForcedAppButton = new System.Windows.Forms.Button();
            this.restoreGameButton = new System.Windows.Forms.Button();
            this.editBrowserBasedAppButton = new System.Windows.Forms.Button();
            this.removeBrowserBasedAppButton = new System.Windows.Forms.Button();
            this.addBrowserBasedAppButton = new System.Windows.Forms.Button();
            this.openExecutableFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.tabControl2.SuspendLayout();
            this.forcedApplicationsTabPage.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.blockedApplicationsTabPage.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.browserBasedApplicationsTabPage.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.SuspendLayout();
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.ForeColor = System.Drawing.Color.Green;
            this.label29.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label29.Location = new System.Drawing.Point(3, 0);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(351, 16);
            this.label29.TabIndex = 13;
            this.label29.Text = "Here you can manually tweak game detection logic.";
            // 
            // tabControl2
            // 
            this.tabControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl2.Controls.Add(this.forcedApplicationsTabPage);
            this.tabControl2.Controls.Add(this.blockedApplicationsTabPage);
            this.tabControl2.Controls.Add(this.browserBasedApplicationsTabPage);
            this.tabControl2.Location = new System.Drawing.Point(3, 19);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(796, 579);
            this.tabControl2.TabIndex = 12;
            // 
            // forcedApplicationsTabPage
            // 
            this.forcedApplicationsTabPage.Controls.Add(this.groupBox5);
            this.forcedApplicationsTabPage.Location = new System.Drawing.Point(4, 25);
            this.forcedApplicationsTabPage.Name = "forcedApplicationsTabPage";
            this.forcedApplicationsTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.forcedApplicationsTabPage.Size = new System.Drawing.Size(788, 550);
            this.forcedApplicationsTabPage.TabIndex = 0;
            this.forcedApplicationsTabPage.Text = "Forced applications";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.forcedAppsListBox);
            this.groupBox5.Controls.Add(this.removeForcedAppButton);
            this.groupBox5.Controls.Add(this.addForcedAppButton);
            this.groupBox5.Controls.Add(this.label28);
            this.groupBox5.Controls.Add(this.label27);
            this.groupBox5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox5.ForeColor = System.Drawing.Color.SteelBlue;
            this.groupBox5.Location = new System.Drawing.Point(3, 3);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(782, 544);
            this.groupBox5.TabIndex = 15;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Applications that always should be detected as games";
            // 
            // forcedAppsListBox
            // 
            this.forcedAppsListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.forcedAppsListBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.forcedAppsListBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.forcedAppsListBox.FormattingEnabled = true;
            this.forcedAppsListBox.HorizontalScrollbar = true;
            this.forcedAppsListBox.IntegralHeight = false;
            this.forcedAppsListBox.ItemHeight = 16;
            this.forcedAppsListBox.Location = new System.Drawing.Point(6, 22);
            this.forcedAppsListBox.Name = "forcedAppsListBox";
            this.forcedAppsListBox.Size = new System.Drawing.Size(770, 433);
            this.forcedAppsListBox.Sorted = true;
            this.forcedAppsListBox.TabIndex = 10;
            this.forcedAppsListBox.SelectedIndexChanged += new System.EventHandler(this.forcedAppsListBox_SelectedIndexChanged);
            // 
            // label28
            // 
            this.label28.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label28.AutoSize = true;
            this.label28.ForeColor = System.Drawing.Color.Green;
            this.label28.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label28.Location = new System.Drawing.Point(3, 458);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(369, 16);
            this.label28.TabIndex = 12;
            this.label28.Text = "Forced applications will always be detected as games.";
            // 
            // label27
            // 
            this.label27.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label27.AutoSize = true;
            this.label27.ForeColor = System.Drawing.Color.Green;
            this.label27.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label27.Location = new System.Drawing.Point(3, 474);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(617, 16);
            this.label27.TabIndex = 13;
            this.label27.Text = "Made a mistake? Remove that application and it will not be detected again on the" +
    " next run!";
            // 
            // blockedApplicationsTabPage
            // 
            this.blockedApplicationsTabPage.Controls.Add(this.groupBox6);
            this.blockedApplicationsTabPage.Location = new System.Drawing.Point(4, 25);
            this.blockedApplicationsTabPage.Name = "blockedApplicationsTabPage";
            this.blockedApplicationsTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.blockedApplicationsTabPage.Size = new System.Drawing.Size(788, 550);
            this.blockedApplicationsTabPage.TabIndex = 1;
            this.blockedApplicationsTabPage.Text = "Blocked applications";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.blockedAppsListBox);
            this.groupBox6.Controls.Add(this.label15);
            this.groupBox6.Controls.Add(this.label16);
            this.groupBox6.Controls.Add(this.restoreGameButton);
            this.groupBox6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox6.ForeColor = System.Drawing.Color.SteelBlue;
            this.groupBox6.Location = new System.Drawing.Point(3, 3);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(782, 544);
            this.groupBox6.TabIndex = 10;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Applications that are blocked from being detected as games";
            // 
            // blockedAppsListBox
            // 
            this.blockedAppsListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.blockedAppsListBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.blockedAppsListBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.blockedAppsListBox.FormattingEnabled = true;
            this.blockedAppsListBox.HorizontalScrollbar = true;
            this.blockedAppsListBox.IntegralHeight = false;
            this.blockedAppsListBox.ItemHeight = 16;
            this.blockedAppsListBox.Location = new System.Drawing.Point(6, 22);
            this.blockedAppsListBox.Name = "blockedAppsListBox";
            this.blockedAppsListBox.Size = new System.Drawing.Size(770, 433);
            this.blockedAppsListBox.Sorted = true;
            this.blockedAppsListBox.TabIndex = 0;
            this.blockedAppsListBox.SelectedIndexChanged += new System.EventHandler(this.blockedAppsListBox_SelectedIndexChanged);
            // 
            // label15
            // 
            this.label15.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label15.AutoSize = true;
            this.label15.ForeColor = System.Drawing.Color.Green;
            this.label15.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label15.Location = new System.Drawing.Point(3, 458);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(412, 16);
            this.label15.TabIndex = 8;
            this.label15.Text = "Blocked applications will not be detected as games anymore.";
            // 
            // label16
            // 
            this.label16.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label16.AutoSize = true;
            this.label16.ForeColor = System.Drawing.Color.Green;
            this.label16.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label16.Location = new System.Drawing.Point(3, 474);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(553, 16);
            this.label16.TabIndex = 9;
            this.label16.Text = "Made a mistake? Restore that game and it will be detected again on the next run!" +
    "";
            // 
            // browserBasedApplicationsTabPage
            // 
            this.browserBasedApplicationsTabPage.Controls.Add(this.groupBox8);
            this.browserBasedApplicationsTabPage.Location = new System.Drawing.Point(4, 25);
            this.browserBasedApplicationsTabPage.Name = "browserBasedApplicationsTabPage";
            this.browserBasedApplicationsTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.browserBasedApplicationsTabPage.Size = new System.Drawing.Size(788, 550);
            this.browserBasedApplicationsTabPage.TabIndex = 2;
            this.browserBasedApplicationsTabPage.Text = "Browser-based applications";
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.editBrowserBasedAppButton);
            this.groupBox8.Controls.Add(this.label33);
            this.groupBox8.Controls.Add(this.browserBasedAppsListBox);
            this.groupBox8.Controls.Add(this.removeBrowserBasedAppButton);
            this.groupBox8.Controls.Add(this.addBrowserBasedAppButton);
            this.groupBox8.Controls.Add(this.label32);
            this.groupBox8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox8.ForeColor = System.Drawing.Color.SteelBlue;
            this.groupBox8.Location = new System.Drawing.Point(3, 3);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(782, 544);
            this.groupBox8.TabIndex = 16;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Applications that run in your Internet browser";
            // 
            // label33
            // 
            this.label33.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label33.AutoSize = true;
            this.label33.ForeColor = System.Drawing.Color.Green;
            this.label33.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label33.Location = new System.Drawing.Point(3, 458);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(712, 16);
            this.label33.TabIndex = 15;
            this.label33.Text = "Currently supported browsers: Microsoft Internet Explorer, Mozilla Firefox, Oper" +
    "a Browser, Google Chrome.";
            // 
            // browserBasedAppsListBox
            // 
            this.browserBasedAppsListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.browserBasedAppsListBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.browserBasedAppsListBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.browserBasedAppsListBox.FormattingEnabled = true;
            this.browserBasedAppsListBox.HorizontalScrollbar = true;
            this.browserBasedAppsListBox.IntegralHeight = false;
            this.browserBasedAppsListBox.ItemHeight = 16;
            this.browserBasedAppsListBox.Location = new System.Drawing.Point(6, 22);
            this.browserBasedAppsListBox.Name = "browserBasedAppsListBox";
            this.browserBasedAppsListBox.Size = new System.Drawing.Size(770, 433);
            this.browserBasedAppsListBox.Sorted = true;
            this.browserBasedAppsListBox.TabIndex = 10;
            this.browserBasedAppsListBox.SelectedIndexChanged += new System.EventHandler(this.browserBasedAppsListBox_SelectedIndexChanged);
            // 
            // label32
            // 
            this.label32.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label32.AutoSize = true;
            this.label32.ForeColor = System.Drawing.Color.Green;
            this.label32.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label32.Location = new System.Drawing.Point(3, 474);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(527, 16);
            this.label32.TabIndex = 12;
            this.label32.Text = "Use wildcards (* and ?) in web page URL to tweak application detection logic.";
            // 
            // removeForcedAppButton
            // 
            this.removeForcedAppButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.removeForcedAppButton.Enabled = false;
            this.removeForcedAppButton.ForeColor = System.Drawing.Color.Black;
            this.removeForcedAppButton.Image = global::GamePlayTimeTracker.Properties.Resources.delete21;
            this.removeForcedAppButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.removeForcedAppButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.removeForcedAppButton.Location = new System.Drawing.Point(192, 493);
            this.removeForcedAppButton.Name = "removeForcedAppButton";
            this.removeForcedAppButton.Size = new System.Drawing.Size(180, 45);
            this.removeForcedAppButton.TabIndex = 14;
            this.removeForcedAppButton.Text = "Remove application";
            this.removeForcedAppButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.removeForcedAppButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.removeForcedAppButton.Click += new System.EventHandler(this.removeForcedAppButton_Click);
            // 
            // addForcedAppButton
            // 
            this.addForcedAppButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addForcedAppButton.ForeColor = System.Drawing.Color.Black;
            this.addForcedAppButton.Image = global::GamePlayTimeTracker.Properties.Resources.add21;
            this.addForcedAppButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.addForcedAppButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.addForcedAppButton.Location = new System.Drawing.Point(6, 493);
            this.addForcedAppButton.Name = "addForcedAppButton";
            this.addForcedAppButton.Size = new System.Drawing.Size(180, 45);
            this.addForcedAppButton.TabIndex = 11;
            this.addForcedAppButton.Text = "Add application";
            this.addForcedAppButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.addForcedAppButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.addForcedAppButton.Click += new System.EventHandler(this.addForcedAppButton_Click);
            // 
            // restoreGameButton
            // 
            this.restoreGameButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.restoreGameButton.Enabled = false;
            this.restoreGameButton.ForeColor = System.Drawing.Color.Black;
            this.restoreGameButton.Image = global::GamePlayTimeTracker.Properties.Resources.undo;
            this.restoreGameButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.restoreGameButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.restoreGameButton.Location = new System.Drawing.Point(6, 493);
            this.restoreGameButton.Name = "restoreGameButton";
            this.restoreGameButton.Size = new System.Drawing.Size(180, 45);
            this.restoreGameButton.TabIndex = 6;
            this.restoreGameButton.Text = "Restore game";
            this.restoreGameButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.restoreGameButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.restoreGameButton.Click += new System.EventHandler(this.restoreGameButton_Click);
            // 
            // editBrowserBasedAppButton
            // 
            this.editBrowserBasedAppButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.editBrowserBasedAppButton.Enabled = false;
            this.editBrowserBasedAppButton.ForeColor = System.Drawing.Color.Black;
            this.editBrowserBasedAppButton.Image = global::GamePlayTimeTracker.Properties.Resources.document_edit;
            this.editBrowserBasedAppButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.editBrowserBasedAppButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.editBrowserBasedAppButton.Location = new System.Drawing.Point(192, 493);
            this.editBrowserBasedAppButton.Name = "editBrowserBasedAppButton";
            this.editBrowserBasedAppButton.Size = new System.Drawing.Size(180, 45);
            this.editBrowserBasedAppButton.TabIndex = 16;
            this.editBrowserBasedAppButton.Text = "Edit application";
            this.editBrowserBasedAppButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.editBrowserBasedAppButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.editBrowserBasedAppButton.Click += new System.EventHandler(this.editBrowserBasedAppButton_Click);
            // 
            // removeBrowserBasedAppButton
            // 
            this.removeBrowserBasedAppButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.removeBrowserBasedAppButton.Enabled = false;
            this.removeBrowserBasedAppButton.ForeColor = System.Drawing.Color.Black;
            this.removeBrowserBasedAppButton.Image = global::GamePlayTimeTracker.Properties.Resources.delete21;
            this.removeBrowserBasedAppButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.removeBrowserBasedAppButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.removeBrowserBasedAppButton.Location = new System.Drawing.Point(378, 493);
            this.removeBrowserBasedAppButton.Name = "removeBrowserBasedAppButton";
            this.removeBrowserBasedAppButton.Size = new System.Drawing.Size(180, 45);
            this.removeBrowserBasedAppButton.TabIndex = 14;
            this.removeBrowserBasedAppButton.Text = "Remove application";
            this.removeBrowserBasedAppButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.removeBrowserBasedAppButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.removeBrowserBasedAppButton.Click += new System.EventHandler(this.removeBrowserBasedAppButton_Click);
            // 
            // addBrowserBasedAppButton
            // 
            this.addBrowserBasedAppButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addBrowserBasedAppButton.ForeColor = System.Drawing.Color.Black;
            this.addBrowserBasedAppButton.Image = global::GamePlayTimeTracker.Properties.Resources.add21;
            this.addBrowserBasedAppButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.addBrowserBasedAppButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.addBrowserBasedAppButton.Location = new System.Drawing.Point(6, 493);
            this.addBrowserBasedAppButton.Name = "addBrowserBasedAppButton";
            this.addBrowserBasedAppButton.Size = new System.Drawing.Size(180, 45);
            this.addBrowserBasedAppButton.TabIndex = 11;
            this.addBrowserBasedAppButton.Text = "Add application";
            this.addBrowserBasedAppButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.addBrowserBasedAppButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.addBrowserBasedAppButton.Click += new System.EventHandler(this.addBrowserBasedAppButton_Click);
            // 
            // openExecutableFileDialog
            // 
            this.openExecutableFileDialog.Filter = "Executables (*.exe)|*.exe";
            this.openExecutableFileDialog.RestoreDirectory = true;
            this.openExecutableFileDialog.Title = "Select executable file";
            // 
            // GameDetectionUserControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.label29);
            this.Controls.Add(this.tabControl2);
            this.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Name = "GameDetectionUserControl";
            this.Size = new System.Drawing.Size(800, 600);
            this.Load += new System.EventHandler(this.GameDetectionUserControl_Load);
            this.tabControl2.ResumeLayout(false);
            this.forcedApplicationsTabPage.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.blockedApplicationsTabPage.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.browserBasedApplicationsTabPage.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Designer-created controls. The handlers use only the three list boxes, their buttons and
        /// the file dialog.
        /// </summary>
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage forcedApplicationsTabPage;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.ListBox forcedAppsListBox;
        private System.Windows.Forms.Button removeForcedAppButton;
        private System.Windows.Forms.Button addForcedAppButton;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.TabPage blockedApplicationsTabPage;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.ListBox blockedAppsListBox;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Button restoreGameButton;
        private System.Windows.Forms.TabPage browserBasedApplicationsTabPage;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.Button editBrowserBasedAppButton;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.ListBox browserBasedAppsListBox;
        private System.Windows.Forms.Button removeBrowserBasedAppButton;
        private System.Windows.Forms.Button addBrowserBasedAppButton;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.OpenFileDialog openExecutableFileDialog;
    }
}
