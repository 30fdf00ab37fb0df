using System.ComponentModel;
using System.Windows.Forms;

namespace GameplayTimeTracker
{
    partial class GameDetectionUserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GameDetectionUserControl));
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.forcedApplicationsTabPage = new System.Windows.Forms.TabPage();
            this.helpButton = new System.Windows.Forms.Button();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.addRecentAppButton = new System.Windows.Forms.Button();
            this.forcedAppsListBox = new System.Windows.Forms.ListBox();
            this.removeForcedAppButton = new System.Windows.Forms.Button();
            this.addForcedAppButton = new System.Windows.Forms.Button();
            this.blockedApplicationsTabPage = new System.Windows.Forms.TabPage();
            this.helpButton2 = new System.Windows.Forms.Button();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.blockedAppsListBox = new System.Windows.Forms.ListBox();
            this.restoreGameButton = new System.Windows.Forms.Button();
            this.openExecutableFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.recentApplicationsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tabControl2.SuspendLayout();
            this.forcedApplicationsTabPage.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.blockedApplicationsTabPage.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl2
            // 
            this.tabControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl2.Controls.Add(this.forcedApplicationsTabPage);
            this.tabControl2.Controls.Add(this.blockedApplicationsTabPage);
            this.tabControl2.Location = new System.Drawing.Point(8, 8);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(786, 585);
            this.tabControl2.TabIndex = 12;
            // 
            // forcedApplicationsTabPage
            // 
            this.forcedApplicationsTabPage.Controls.Add(this.helpButton);
            this.forcedApplicationsTabPage.Controls.Add(this.groupBox5);
            this.forcedApplicationsTabPage.Location = new System.Drawing.Point(4, 25);
            this.forcedApplicationsTabPage.Name = "forcedApplicationsTabPage";
            this.forcedApplicationsTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.forcedApplicationsTabPage.Size = new System.Drawing.Size(778, 556);
            this.forcedApplicationsTabPage.TabIndex = 0;
            this.forcedApplicationsTabPage.Text = "Forced applications";
            // 
            // helpButton
            // 
            this.helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.helpButton.Image = global::GameplayTimeTracker.Properties.Resources.help_64;
            this.helpButton.Location = new System.Drawing.Point(723, 447);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(40, 40);
            this.helpButton.TabIndex = 16;
            this.helpButton.TabStop = false;
            this.helpButton.UseVisualStyleBackColor = true;
            this.helpButton.Click += new System.EventHandler(this.HelpButton_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.addRecentAppButton);
            this.groupBox5.Controls.Add(this.forcedAppsListBox);
            this.groupBox5.Controls.Add(this.removeForcedAppButton);
            this.groupBox5.Controls.Add(this.addForcedAppButton);
            this.groupBox5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox5.ForeColor = System.Drawing.Color.SteelBlue;
            this.groupBox5.Location = new System.Drawing.Point(3, 3);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(772, 550);
            this.groupBox5.TabIndex = 15;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Applications that always should be detected as games";
            // 
            // addRecentAppButton
            // 
            this.addRecentAppButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addRecentAppButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.addRecentAppButton.Image = ((System.Drawing.Image)(resources.GetObject("addRecentAppButton.Image")));
            this.addRecentAppButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.addRecentAppButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.addRecentAppButton.Location = new System.Drawing.Point(232, 499);
            this.addRecentAppButton.Name = "addRecentAppButton";
            this.addRecentAppButton.Size = new System.Drawing.Size(220, 45);
            this.addRecentAppButton.TabIndex = 14;
            this.addRecentAppButton.Text = "Add recently used application";
            this.addRecentAppButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.addRecentAppButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.addRecentAppButton.Click += new System.EventHandler(this.AddRecentAppButton_Click);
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
            this.forcedAppsListBox.Size = new System.Drawing.Size(760, 471);
            this.forcedAppsListBox.Sorted = true;
            this.forcedAppsListBox.TabIndex = 10;
            this.forcedAppsListBox.SelectedIndexChanged += new System.EventHandler(this.ForcedAppsListBox_SelectedIndexChanged);
            // 
            // removeForcedAppButton
            // 
            this.removeForcedAppButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.removeForcedAppButton.Enabled = false;
            this.removeForcedAppButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.removeForcedAppButton.Image = global::GameplayTimeTracker.Properties.Resources.delete_64;
            this.removeForcedAppButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.removeForcedAppButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.removeForcedAppButton.Location = new System.Drawing.Point(458, 499);
            this.removeForcedAppButton.Name = "removeForcedAppButton";
            this.removeForcedAppButton.Size = new System.Drawing.Size(220, 45);
            this.removeForcedAppButton.TabIndex = 15;
            this.removeForcedAppButton.Text = "Remove application";
            this.removeForcedAppButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.removeForcedAppButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.removeForcedAppButton.Click += new System.EventHandler(this.RemoveForcedAppButton_Click);
            // 
            // addForcedAppButton
            // 
            this.addForcedAppButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addForcedAppButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.addForcedAppButton.Image = ((System.Drawing.Image)(resources.GetObject("addForcedAppButton.Image")));
            this.addForcedAppButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.addForcedAppButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.addForcedAppButton.Location = new System.Drawing.Point(6, 499);
            this.addForcedAppButton.Name = "addForcedAppButton";
            this.addForcedAppButton.Size = new System.Drawing.Size(220, 45);
            this.addForcedAppButton.TabIndex = 11;
            this.addForcedAppButton.Text = "Add application";
            this.addForcedAppButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.addForcedAppButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.addForcedAppButton.Click += new System.EventHandler(this.AddForcedAppButton_Click);
            // 
            // blockedApplicationsTabPage
            // 
            this.blockedApplicationsTabPage.Controls.Add(this.helpButton2);
            this.blockedApplicationsTabPage.Controls.Add(this.groupBox6);
            this.blockedApplicationsTabPage.Location = new System.Drawing.Point(4, 25);
            this.blockedApplicationsTabPage.Name = "blockedApplicationsTabPage";
            this.blockedApplicationsTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.blockedApplicationsTabPage.Size = new System.Drawing.Size(778, 556);
            this.blockedApplicationsTabPage.TabIndex = 1;
            this.blockedApplicationsTabPage.Text = "Blocked applications";
            // 
            // helpButton2
            // 
            this.helpButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.helpButton2.Image = global::GameplayTimeTracker.Properties.Resources.help_64;
            this.helpButton2.Location = new System.Drawing.Point(723, 447);
            this.helpButton2.Name = "helpButton2";
            this.helpButton2.Size = new System.Drawing.Size(40, 40);
            this.helpButton2.TabIndex = 17;
            this.helpButton2.TabStop = false;
            this.helpButton2.UseVisualStyleBackColor = true;
            this.helpButton2.Click += new System.EventHandler(this.HelpButton2_Click);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.blockedAppsListBox);
            this.groupBox6.Controls.Add(this.restoreGameButton);
            this.groupBox6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox6.ForeColor = System.Drawing.Color.SteelBlue;
            this.groupBox6.Location = new System.Drawing.Point(3, 3);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(772, 550);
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
            this.blockedAppsListBox.Size = new System.Drawing.Size(760, 471);
            this.blockedAppsListBox.Sorted = true;
            this.blockedAppsListBox.TabIndex = 0;
            this.blockedAppsListBox.SelectedIndexChanged += new System.EventHandler(this.BlockedAppsListBox_SelectedIndexChanged);
            // 
            // restoreGameButton
            // 
            this.restoreGameButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.restoreGameButton.Enabled = false;
            this.restoreGameButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.restoreGameButton.Image = global::GameplayTimeTracker.Properties.Resources.undo_64;
            this.restoreGameButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.restoreGameButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.restoreGameButton.Location = new System.Drawing.Point(6, 499);
            this.restoreGameButton.Name = "restoreGameButton";
            this.restoreGameButton.Size = new System.Drawing.Size(220, 45);
            this.restoreGameButton.TabIndex = 6;
            this.restoreGameButton.Text = "Restore game";
            this.restoreGameButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.restoreGameButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.restoreGameButton.Click += new System.EventHandler(this.RestoreGameButton_Click);
            // 
            // openExecutableFileDialog
            // 
            this.openExecutableFileDialog.RestoreDirectory = true;
            this.openExecutableFileDialog.Title = "Select executable file";
            // 
            // recentApplicationsContextMenuStrip
            // 
            this.recentApplicationsContextMenuStrip.Name = "recentApplicationsContextMenuStrip";
            this.recentApplicationsContextMenuStrip.Size = new System.Drawing.Size(61, 4);
            this.recentApplicationsContextMenuStrip.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.RecentApplicationsContextMenuStrip_Closed);
            // 
            // GameDetectionUserControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.tabControl2);
            this.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Name = "GameDetectionUserControl";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(800, 600);
            this.Load += new System.EventHandler(this.GameDetectionUserControl_Load);
            this.tabControl2.ResumeLayout(false);
            this.forcedApplicationsTabPage.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.blockedApplicationsTabPage.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private TabControl tabControl2;
        private TabPage forcedApplicationsTabPage;
        private GroupBox groupBox5;
        private ListBox forcedAppsListBox;
        private Button removeForcedAppButton;
        private Button addForcedAppButton;
        private TabPage blockedApplicationsTabPage;
        private GroupBox groupBox6;
        private ListBox blockedAppsListBox;
        private Button restoreGameButton;
        private OpenFileDialog openExecutableFileDialog;
        private Button addRecentAppButton;
        private ContextMenuStrip recentApplicationsContextMenuStrip;
        private Button helpButton;
        private Button helpButton2;
    }
}
