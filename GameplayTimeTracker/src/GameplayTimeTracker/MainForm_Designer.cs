/*
 * Builds the main window's control tree: a status strip at the bottom, a quick-start panel whose
 * six buttons sit in a panel with no anchors, and a screen panel holding a header bar above six
 * docked, hidden screen controls. Each screen control's Tag is the text used for the page title,
 * and the handlers for load, shown, closing, closed and all clicks are wired here.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Support;

namespace GameplayTimeTracker
{
    partial class MainForm : CustomForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.StatusStrip mainStatusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;

        private Panel quickStartPanel;
        private Button myGamesButton;
        private Button pieChartButton;
        private Button dailyStatisticsButton;
        private Button lastPlayedGameButton;
        private Button gameDetectionButton;
        private Button settingsButton;
        private Panel backToStartPanel;
        private Label linkLabel2;
        private Label pageTitleLabel;
        private ToolStripStatusLabel toolStripStatusLabel3;
        private ToolStripStatusLabel toolStripStatusLabel4;
        private GameDetectionUserControl menuGameDetectionUserControl;
        private RecentGameUserControl menuLastGameUserControl;
        private StatisticsUserControl menuStatisticsUserControl;
        private Panel menuItemsPanel;
        private Panel menuScreenPanel;
        private ApplicationsUserControl menuApplicationsUserControl;
        private ToolStripStatusLabel userProfileToolStripStatusLabel;
        private SettingsUserControl menuSettingsUserControl;
        private Panel centeredPanel;
        /// <summary>
        /// Created with components, so it is disposed along with them; the constructor assigns its
        /// texts only when tooltips are enabled.
        /// </summary>
        private ToolTip menuToolTip;
        private PictureBox pageIconPictureBox;
        private AchievementsUserControl menuAchievementsUserControl;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainStatusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.userProfileToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel4 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.quickStartPanel = new System.Windows.Forms.Panel();
            this.centeredPanel = new System.Windows.Forms.Panel();
            this.myGamesButton = new System.Windows.Forms.Button();
            this.pieChartButton = new System.Windows.Forms.Button();
            this.dailyStatisticsButton = new System.Windows.Forms.Button();
            this.lastPlayedGameButton = new System.Windows.Forms.Button();
            this.gameDetectionButton = new System.Windows.Forms.Button();
            this.settingsButton = new System.Windows.Forms.Button();
            this.backToStartPanel = new System.Windows.Forms.Panel();
            this.pageIconPictureBox = new System.Windows.Forms.PictureBox();
            this.pageTitleLabel = new System.Windows.Forms.Label();
            this.linkLabel2 = new System.Windows.Forms.Label();
            this.menuItemsPanel = new System.Windows.Forms.Panel();
            this.menuSettingsUserControl = new SettingsUserControl();
            this.menuAchievementsUserControl = new AchievementsUserControl();
            this.menuGameDetectionUserControl = new GameDetectionUserControl();
            this.menuLastGameUserControl = new RecentGameUserControl();
            this.menuStatisticsUserControl = new StatisticsUserControl();
            this.menuApplicationsUserControl = new ApplicationsUserControl();
            this.menuScreenPanel = new System.Windows.Forms.Panel();
            this.menuToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.mainStatusStrip.SuspendLayout();
            this.quickStartPanel.SuspendLayout();
            this.centeredPanel.SuspendLayout();
            this.backToStartPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pageIconPictureBox)).BeginInit();
            this.menuItemsPanel.SuspendLayout();
            this.menuScreenPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainStatusStrip
            // 
            this.mainStatusStrip.AllowMerge = false;
            this.mainStatusStrip.BackColor = System.Drawing.SystemColors.ControlLight;
            this.mainStatusStrip.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.mainStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel3,
            this.userProfileToolStripStatusLabel,
            this.toolStripStatusLabel4,
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2});
            this.mainStatusStrip.Location = new System.Drawing.Point(0, 540);
            this.mainStatusStrip.Name = "mainStatusStrip";
            this.mainStatusStrip.Size = new System.Drawing.Size(784, 22);
            this.mainStatusStrip.SizingGrip = false;
            this.mainStatusStrip.TabIndex = 3;
            this.mainStatusStrip.Text = "statusStrip1";
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Size = new System.Drawing.Size(82, 17);
            this.toolStripStatusLabel3.Text = "User profile";
            // 
            // userProfileToolStripStatusLabel
            // 
            this.userProfileToolStripStatusLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.userProfileToolStripStatusLabel.ForeColor = System.Drawing.Color.FromArgb(0, 96, 240);
            this.userProfileToolStripStatusLabel.LinkColor = System.Drawing.Color.FromArgb(0, 0, 255);
            this.userProfileToolStripStatusLabel.Name = "userProfileToolStripStatusLabel";
            this.userProfileToolStripStatusLabel.Size = new System.Drawing.Size(55, 17);
            this.userProfileToolStripStatusLabel.Text = "Default";
            // 
            // toolStripStatusLabel4
            // 
            this.toolStripStatusLabel4.Name = "toolStripStatusLabel4";
            this.toolStripStatusLabel4.Size = new System.Drawing.Size(252, 17);
            this.toolStripStatusLabel4.Spring = true;
            this.toolStripStatusLabel4.Text = " ";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(108, 17);
            this.toolStripStatusLabel1.Text = "Visit homepage";
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabel2.IsLink = true;
            this.toolStripStatusLabel2.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.toolStripStatusLabel2.LinkColor = System.Drawing.Color.FromArgb(0, 96, 240);
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(272, 17);
            this.toolStripStatusLabel2.Text = "http://www.homepage.example";
            this.toolStripStatusLabel2.Click += new System.EventHandler(this.ToolStripStatusLabel2_Click);
            // 
            // quickStartPanel
            // 
            this.quickStartPanel.Controls.Add(this.centeredPanel);
            this.quickStartPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.quickStartPanel.Location = new System.Drawing.Point(0, 0);
            this.quickStartPanel.Name = "quickStartPanel";
            this.quickStartPanel.Size = new System.Drawing.Size(784, 540);
            this.quickStartPanel.TabIndex = 4;
            // 
            // centeredPanel
            // 
            this.centeredPanel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.centeredPanel.Controls.Add(this.myGamesButton);
            this.centeredPanel.Controls.Add(this.pieChartButton);
            this.centeredPanel.Controls.Add(this.dailyStatisticsButton);
            this.centeredPanel.Controls.Add(this.lastPlayedGameButton);
            this.centeredPanel.Controls.Add(this.gameDetectionButton);
            this.centeredPanel.Controls.Add(this.settingsButton);
            this.centeredPanel.Location = new System.Drawing.Point(142, 13);
            this.centeredPanel.Name = "centeredPanel";
            this.centeredPanel.Size = new System.Drawing.Size(500, 515);
            this.centeredPanel.TabIndex = 12;
            // 
            // myGamesButton
            // 
            this.myGamesButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.myGamesButton.FlatAppearance.BorderColor = System.Drawing.Color.DarkGray;
            this.myGamesButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.myGamesButton.Font = new System.Drawing.Font("Segoe UI", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.myGamesButton.Image = global::GameplayTimeTracker.Properties.Resources.Gamepad;
            this.myGamesButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myGamesButton.Location = new System.Drawing.Point(3, 3);
            this.myGamesButton.Name = "myGamesButton";
            this.myGamesButton.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.myGamesButton.Size = new System.Drawing.Size(494, 80);
            this.myGamesButton.TabIndex = 2;
            this.myGamesButton.Text = "My games";
            this.myGamesButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myGamesButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.myGamesButton.UseVisualStyleBackColor = false;
            this.myGamesButton.Click += new System.EventHandler(this.Button8_Click);
            // 
            // pieChartButton
            // 
            this.pieChartButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pieChartButton.FlatAppearance.BorderColor = System.Drawing.Color.DarkGray;
            this.pieChartButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pieChartButton.Font = new System.Drawing.Font("Segoe UI", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.pieChartButton.Image = global::GameplayTimeTracker.Properties.Resources.Medal;
            this.pieChartButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.pieChartButton.Location = new System.Drawing.Point(3, 89);
            this.pieChartButton.Name = "pieChartButton";
            this.pieChartButton.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.pieChartButton.Size = new System.Drawing.Size(494, 80);
            this.pieChartButton.TabIndex = 3;
            this.pieChartButton.Text = "Achievements and ratings";
            this.pieChartButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.pieChartButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.pieChartButton.UseVisualStyleBackColor = false;
            this.pieChartButton.Click += new System.EventHandler(this.PieChartButton_Click);
            // 
            // dailyStatisticsButton
            // 
            this.dailyStatisticsButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dailyStatisticsButton.FlatAppearance.BorderColor = System.Drawing.Color.DarkGray;
            this.dailyStatisticsButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.dailyStatisticsButton.Font = new System.Drawing.Font("Segoe UI", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.dailyStatisticsButton.Image = global::GameplayTimeTracker.Properties.Resources.Statistics;
            this.dailyStatisticsButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dailyStatisticsButton.Location = new System.Drawing.Point(3, 175);
            this.dailyStatisticsButton.Name = "dailyStatisticsButton";
            this.dailyStatisticsButton.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.dailyStatisticsButton.Size = new System.Drawing.Size(494, 80);
            this.dailyStatisticsButton.TabIndex = 4;
            this.dailyStatisticsButton.Text = "Gameplay statistics";
            this.dailyStatisticsButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dailyStatisticsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.dailyStatisticsButton.UseVisualStyleBackColor = false;
            this.dailyStatisticsButton.Click += new System.EventHandler(this.Button9_Click);
            // 
            // lastPlayedGameButton
            // 
            this.lastPlayedGameButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lastPlayedGameButton.FlatAppearance.BorderColor = System.Drawing.Color.DarkGray;
            this.lastPlayedGameButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lastPlayedGameButton.Font = new System.Drawing.Font("Segoe UI", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lastPlayedGameButton.Image = global::GameplayTimeTracker.Properties.Resources.History;
            this.lastPlayedGameButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lastPlayedGameButton.Location = new System.Drawing.Point(3, 261);
            this.lastPlayedGameButton.Name = "lastPlayedGameButton";
            this.lastPlayedGameButton.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lastPlayedGameButton.Size = new System.Drawing.Size(494, 80);
            this.lastPlayedGameButton.TabIndex = 5;
            this.lastPlayedGameButton.Text = "Last played game";
            this.lastPlayedGameButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lastPlayedGameButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.lastPlayedGameButton.UseVisualStyleBackColor = false;
            this.lastPlayedGameButton.Click += new System.EventHandler(this.Button10_Click);
            // 
            // gameDetectionButton
            // 
            this.gameDetectionButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gameDetectionButton.FlatAppearance.BorderColor = System.Drawing.Color.DarkGray;
            this.gameDetectionButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.gameDetectionButton.Font = new System.Drawing.Font("Segoe UI", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gameDetectionButton.Image = global::GameplayTimeTracker.Properties.Resources.Target;
            this.gameDetectionButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.gameDetectionButton.Location = new System.Drawing.Point(3, 347);
            this.gameDetectionButton.Name = "gameDetectionButton";
            this.gameDetectionButton.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.gameDetectionButton.Size = new System.Drawing.Size(494, 80);
            this.gameDetectionButton.TabIndex = 6;
            this.gameDetectionButton.Text = "Game detection";
            this.gameDetectionButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.gameDetectionButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.gameDetectionButton.UseVisualStyleBackColor = false;
            this.gameDetectionButton.Click += new System.EventHandler(this.Button11_Click);
            // 
            // settingsButton
            // 
            this.settingsButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.settingsButton.FlatAppearance.BorderColor = System.Drawing.Color.DarkGray;
            this.settingsButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.settingsButton.Font = new System.Drawing.Font("Segoe UI", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.settingsButton.Image = global::GameplayTimeTracker.Properties.Resources.Gear1;
            this.settingsButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.settingsButton.Location = new System.Drawing.Point(3, 433);
            this.settingsButton.Name = "settingsButton";
            this.settingsButton.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.settingsButton.Size = new System.Drawing.Size(494, 80);
            this.settingsButton.TabIndex = 7;
            this.settingsButton.Text = "Settings";
            this.settingsButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.settingsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.settingsButton.UseVisualStyleBackColor = false;
            this.settingsButton.Click += new System.EventHandler(this.Button12_Click);
            // 
            // backToStartPanel
            // 
            this.backToStartPanel.BackColor = System.Drawing.SystemColors.ControlLight;
            this.backToStartPanel.Controls.Add(this.pageIconPictureBox);
            this.backToStartPanel.Controls.Add(this.pageTitleLabel);
            this.backToStartPanel.Controls.Add(this.linkLabel2);
            this.backToStartPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.backToStartPanel.Location = new System.Drawing.Point(0, 0);
            this.backToStartPanel.Name = "backToStartPanel";
            this.backToStartPanel.Size = new System.Drawing.Size(784, 32);
            this.backToStartPanel.TabIndex = 11;
            this.backToStartPanel.Visible = false;
            // 
            // pageIconPictureBox
            // 
            this.pageIconPictureBox.Location = new System.Drawing.Point(7, 4);
            this.pageIconPictureBox.Name = "pageIconPictureBox";
            this.pageIconPictureBox.Size = new System.Drawing.Size(24, 24);
            this.pageIconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pageIconPictureBox.TabIndex = 8;
            this.pageIconPictureBox.TabStop = false;
            // 
            // pageTitleLabel
            // 
            this.pageTitleLabel.AutoSize = true;
            this.pageTitleLabel.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.pageTitleLabel.ForeColor = System.Drawing.Color.SteelBlue;
            this.pageTitleLabel.Location = new System.Drawing.Point(32, 2);
            this.pageTitleLabel.Name = "pageTitleLabel";
            this.pageTitleLabel.Size = new System.Drawing.Size(91, 25);
            this.pageTitleLabel.TabIndex = 7;
            this.pageTitleLabel.Text = "Page title";
            // 
            // linkLabel2
            // 
            this.linkLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabel2.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.linkLabel2.ForeColor = System.Drawing.Color.FromArgb(0, 96, 240);
            this.linkLabel2.Location = new System.Drawing.Point(415, 5);
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.Size = new System.Drawing.Size(366, 21);
            this.linkLabel2.TabIndex = 6;
            this.linkLabel2.TabStop = true;
            this.linkLabel2.Text = "Go back to startup screen";
            this.linkLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.linkLabel2.Click += new System.EventHandler(this.LinkLabel2_LinkClicked_1);
            // 
            // menuItemsPanel
            // 
            this.menuItemsPanel.Controls.Add(this.menuSettingsUserControl);
            this.menuItemsPanel.Controls.Add(this.menuAchievementsUserControl);
            this.menuItemsPanel.Controls.Add(this.menuGameDetectionUserControl);
            this.menuItemsPanel.Controls.Add(this.menuLastGameUserControl);
            this.menuItemsPanel.Controls.Add(this.menuStatisticsUserControl);
            this.menuItemsPanel.Controls.Add(this.menuApplicationsUserControl);
            this.menuItemsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.menuItemsPanel.Location = new System.Drawing.Point(0, 32);
            this.menuItemsPanel.Name = "menuItemsPanel";
            this.menuItemsPanel.Size = new System.Drawing.Size(784, 508);
            this.menuItemsPanel.TabIndex = 12;
            // 
            // menuSettingsUserControl
            // 
            this.menuSettingsUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.menuSettingsUserControl.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.menuSettingsUserControl.Location = new System.Drawing.Point(0, 0);
            this.menuSettingsUserControl.Name = "menuSettingsUserControl";
            this.menuSettingsUserControl.Padding = new System.Windows.Forms.Padding(5);
            this.menuSettingsUserControl.Size = new System.Drawing.Size(784, 508);
            this.menuSettingsUserControl.TabIndex = 18;
            this.menuSettingsUserControl.Tag = "Settings";
            this.menuSettingsUserControl.Visible = false;
            // 
            // menuAchievementsUserControl
            // 
            this.menuAchievementsUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.menuAchievementsUserControl.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.menuAchievementsUserControl.Location = new System.Drawing.Point(0, 0);
            this.menuAchievementsUserControl.Name = "menuAchievementsUserControl";
            this.menuAchievementsUserControl.Padding = new System.Windows.Forms.Padding(5);
            this.menuAchievementsUserControl.Size = new System.Drawing.Size(784, 508);
            this.menuAchievementsUserControl.TabIndex = 19;
            this.menuAchievementsUserControl.Tag = "Achievements and ratings";
            this.menuAchievementsUserControl.Visible = false;
            // 
            // menuGameDetectionUserControl
            // 
            this.menuGameDetectionUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.menuGameDetectionUserControl.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.menuGameDetectionUserControl.Location = new System.Drawing.Point(0, 0);
            this.menuGameDetectionUserControl.Name = "menuGameDetectionUserControl";
            this.menuGameDetectionUserControl.Padding = new System.Windows.Forms.Padding(5);
            this.menuGameDetectionUserControl.Size = new System.Drawing.Size(784, 508);
            this.menuGameDetectionUserControl.TabIndex = 0;
            this.menuGameDetectionUserControl.Tag = "Game detection";
            this.menuGameDetectionUserControl.Visible = false;
            // 
            // menuLastGameUserControl
            // 
            this.menuLastGameUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.menuLastGameUserControl.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.menuLastGameUserControl.Location = new System.Drawing.Point(0, 0);
            this.menuLastGameUserControl.Name = "menuLastGameUserControl";
            this.menuLastGameUserControl.Padding = new System.Windows.Forms.Padding(5);
            this.menuLastGameUserControl.Size = new System.Drawing.Size(784, 508);
            this.menuLastGameUserControl.TabIndex = 0;
            this.menuLastGameUserControl.Tag = "Last played game";
            this.menuLastGameUserControl.Visible = false;
            // 
            // menuStatisticsUserControl
            // 
            this.menuStatisticsUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.menuStatisticsUserControl.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.menuStatisticsUserControl.Location = new System.Drawing.Point(0, 0);
            this.menuStatisticsUserControl.Name = "menuStatisticsUserControl";
            this.menuStatisticsUserControl.Padding = new System.Windows.Forms.Padding(5);
            this.menuStatisticsUserControl.Size = new System.Drawing.Size(784, 508);
            this.menuStatisticsUserControl.TabIndex = 0;
            this.menuStatisticsUserControl.Tag = "Gameplay statistics";
            this.menuStatisticsUserControl.Visible = false;
            // 
            // menuApplicationsUserControl
            // 
            this.menuApplicationsUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.menuApplicationsUserControl.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.menuApplicationsUserControl.Location = new System.Drawing.Point(0, 0);
            this.menuApplicationsUserControl.Name = "menuApplicationsUserControl";
            this.menuApplicationsUserControl.Padding = new System.Windows.Forms.Padding(5);
            this.menuApplicationsUserControl.Size = new System.Drawing.Size(784, 508);
            this.menuApplicationsUserControl.TabIndex = 8;
            this.menuApplicationsUserControl.Tag = "My games";
            this.menuApplicationsUserControl.Visible = false;
            // 
            // menuScreenPanel
            // 
            this.menuScreenPanel.Controls.Add(this.menuItemsPanel);
            this.menuScreenPanel.Controls.Add(this.backToStartPanel);
            this.menuScreenPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.menuScreenPanel.Location = new System.Drawing.Point(0, 0);
            this.menuScreenPanel.Name = "menuScreenPanel";
            this.menuScreenPanel.Size = new System.Drawing.Size(784, 540);
            this.menuScreenPanel.TabIndex = 13;
            this.menuScreenPanel.Visible = false;
            // 
            // menuToolTip
            // 
            this.menuToolTip.AutoPopDelay = 5000;
            this.menuToolTip.InitialDelay = 500;
            this.menuToolTip.IsBalloon = true;
            this.menuToolTip.ReshowDelay = 500;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.quickStartPanel);
            this.Controls.Add(this.menuScreenPanel);
            this.Controls.Add(this.mainStatusStrip);
            this.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "MainForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "{ApplicationTitle}";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.mainStatusStrip.ResumeLayout(false);
            this.mainStatusStrip.PerformLayout();
            this.quickStartPanel.ResumeLayout(false);
            this.centeredPanel.ResumeLayout(false);
            this.backToStartPanel.ResumeLayout(false);
            this.backToStartPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pageIconPictureBox)).EndInit();
            this.menuItemsPanel.ResumeLayout(false);
            this.menuScreenPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
