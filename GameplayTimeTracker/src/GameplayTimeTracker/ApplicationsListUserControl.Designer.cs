using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using EFModels.Models;
using GameplayTimeTracker.Properties;
using Newtonsoft.Json;
using Serializers;
using Support;

namespace GameplayTimeTracker
{
    internal partial class ApplicationsListUserControl : UserControl
    {
        private System.ComponentModel.IContainer components;

        [System.CodeDom.Compiler.GeneratedCode("WinForms Designer", "VS")]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApplicationsListUserControl));
            this.applicationContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.runApplicationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.addGameplayTimeManuallyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeLocationOfExecutableFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mergeWithAnotherEntryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetGameDescriptionToDefaultsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createDesktopShortcut = new System.Windows.Forms.ToolStripMenuItem();
            this.removeAndorBlockGameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openExecutableFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.applicationsListGroupBox = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.helpButton2 = new System.Windows.Forms.Button();
            this.applicationsDataGridView = new System.Windows.Forms.DataGridView();
            this.showMoreActionsButton = new System.Windows.Forms.Button();
            this.gamesCountLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.iconPictureBox = new System.Windows.Forms.PictureBox();
            this.backToGroupsButton = new System.Windows.Forms.Button();
            this.editApplicationButton = new System.Windows.Forms.Button();
            this.totalRuntimeLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.actionsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.displayPieChartGraphToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.findGamesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectColumnsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addNotInstalledGameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importStatisticsFromRaptrToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportStatisticsToCSVFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openJsonFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.applicationContextMenuStrip.SuspendLayout();
            this.applicationsListGroupBox.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.applicationsDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).BeginInit();
            this.actionsContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // applicationContextMenuStrip
            // 
            this.applicationContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.runApplicationToolStripMenuItem,
            this.toolStripSeparator2,
            this.addGameplayTimeManuallyToolStripMenuItem,
            this.changeLocationOfExecutableFileToolStripMenuItem,
            this.mergeWithAnotherEntryToolStripMenuItem,
            this.resetGameDescriptionToDefaultsToolStripMenuItem,
            this.createDesktopShortcut,
            this.removeAndorBlockGameToolStripMenuItem});
            this.applicationContextMenuStrip.Name = "applicationContextMenuStrip";
            this.applicationContextMenuStrip.Size = new System.Drawing.Size(309, 276);
            this.applicationContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.ApplicationContextMenuStrip_Opening);
            // 
            // runApplicationToolStripMenuItem
            // 
            this.runApplicationToolStripMenuItem.Image = global::GameplayTimeTracker.Properties.Resources.play_32;
            this.runApplicationToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.runApplicationToolStripMenuItem.Name = "runApplicationToolStripMenuItem";
            this.runApplicationToolStripMenuItem.Size = new System.Drawing.Size(308, 38);
            this.runApplicationToolStripMenuItem.Text = "Run game";
            this.runApplicationToolStripMenuItem.Click += new System.EventHandler(this.RunApplicationToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(305, 6);
            // 
            // addGameplayTimeManuallyToolStripMenuItem
            // 
            this.addGameplayTimeManuallyToolStripMenuItem.Image = global::GameplayTimeTracker.Properties.Resources.add_32;
            this.addGameplayTimeManuallyToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.addGameplayTimeManuallyToolStripMenuItem.Name = "addGameplayTimeManuallyToolStripMenuItem";
            this.addGameplayTimeManuallyToolStripMenuItem.Size = new System.Drawing.Size(308, 38);
            this.addGameplayTimeManuallyToolStripMenuItem.Text = "Add gameplay time manually";
            this.addGameplayTimeManuallyToolStripMenuItem.Click += new System.EventHandler(this.AddGameplayTimeManuallyToolStripMenuItem_Click);
            // 
            // changeLocationOfExecutableFileToolStripMenuItem
            // 
            this.changeLocationOfExecutableFileToolStripMenuItem.Image = global::GameplayTimeTracker.Properties.Resources.edit_32;
            this.changeLocationOfExecutableFileToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.changeLocationOfExecutableFileToolStripMenuItem.Name = "changeLocationOfExecutableFileToolStripMenuItem";
            this.changeLocationOfExecutableFileToolStripMenuItem.Size = new System.Drawing.Size(308, 38);
            this.changeLocationOfExecutableFileToolStripMenuItem.Text = "Change location of executable file";
            this.changeLocationOfExecutableFileToolStripMenuItem.Click += new System.EventHandler(this.ChangeLocationOfExecutableFileToolStripMenuItem_Click);
            // 
            // mergeWithAnotherEntryToolStripMenuItem
            // 
            this.mergeWithAnotherEntryToolStripMenuItem.Image = global::GameplayTimeTracker.Properties.Resources.export_32;
            this.mergeWithAnotherEntryToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mergeWithAnotherEntryToolStripMenuItem.Name = "mergeWithAnotherEntryToolStripMenuItem";
            this.mergeWithAnotherEntryToolStripMenuItem.Size = new System.Drawing.Size(308, 38);
            this.mergeWithAnotherEntryToolStripMenuItem.Text = "Transfer statistics to another game";
            this.mergeWithAnotherEntryToolStripMenuItem.Click += new System.EventHandler(this.MergeWithAnotherEntryToolStripMenuItem_Click);
            // 
            // resetGameDescriptionToDefaultsToolStripMenuItem
            // 
            this.resetGameDescriptionToDefaultsToolStripMenuItem.Image = global::GameplayTimeTracker.Properties.Resources.undo_32;
            this.resetGameDescriptionToDefaultsToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.resetGameDescriptionToDefaultsToolStripMenuItem.Name = "resetGameDescriptionToDefaultsToolStripMenuItem";
            this.resetGameDescriptionToDefaultsToolStripMenuItem.Size = new System.Drawing.Size(308, 38);
            this.resetGameDescriptionToDefaultsToolStripMenuItem.Text = "Automatically generate game description";
            this.resetGameDescriptionToDefaultsToolStripMenuItem.Click += new System.EventHandler(this.ResetGameDescriptionToDefaultsToolStripMenuItem_Click);
            // 
            // createDesktopShortcut
            // 
            this.createDesktopShortcut.Image = global::GameplayTimeTracker.Properties.Resources.add_32;
            this.createDesktopShortcut.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.createDesktopShortcut.Name = "createDesktopShortcut";
            this.createDesktopShortcut.Size = new System.Drawing.Size(308, 38);
            this.createDesktopShortcut.Text = "Create shortcut on desktop";
            this.createDesktopShortcut.Click += new System.EventHandler(this.CreateDesktopShortcut_Click);
            // 
            // removeAndorBlockGameToolStripMenuItem
            // 
            this.removeAndorBlockGameToolStripMenuItem.Image = global::GameplayTimeTracker.Properties.Resources.delete_32;
            this.removeAndorBlockGameToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.removeAndorBlockGameToolStripMenuItem.Name = "removeAndorBlockGameToolStripMenuItem";
            this.removeAndorBlockGameToolStripMenuItem.Size = new System.Drawing.Size(308, 38);
            this.removeAndorBlockGameToolStripMenuItem.Text = "Remove and (or) block game";
            this.removeAndorBlockGameToolStripMenuItem.Click += new System.EventHandler(this.RemoveAndorBlockGameToolStripMenuItem_Click);
            // 
            // openExecutableFileDialog
            // 
            this.openExecutableFileDialog.RestoreDirectory = true;
            this.openExecutableFileDialog.Title = "Select executable file";
            // 
            // applicationsListGroupBox
            // 
            this.applicationsListGroupBox.Controls.Add(this.panel1);
            this.applicationsListGroupBox.Controls.Add(this.showMoreActionsButton);
            this.applicationsListGroupBox.Controls.Add(this.gamesCountLabel);
            this.applicationsListGroupBox.Controls.Add(this.label2);
            this.applicationsListGroupBox.Controls.Add(this.iconPictureBox);
            this.applicationsListGroupBox.Controls.Add(this.backToGroupsButton);
            this.applicationsListGroupBox.Controls.Add(this.editApplicationButton);
            this.applicationsListGroupBox.Controls.Add(this.totalRuntimeLabel);
            this.applicationsListGroupBox.Controls.Add(this.label1);
            this.applicationsListGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.applicationsListGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.applicationsListGroupBox.Location = new System.Drawing.Point(5, 5);
            this.applicationsListGroupBox.Name = "applicationsListGroupBox";
            this.applicationsListGroupBox.Size = new System.Drawing.Size(790, 590);
            this.applicationsListGroupBox.TabIndex = 11;
            this.applicationsListGroupBox.TabStop = false;
            this.applicationsListGroupBox.Text = "My games";
            // 
            // panel1
            // 
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.helpButton2);
            this.panel1.Controls.Add(this.applicationsDataGridView);
            this.panel1.Location = new System.Drawing.Point(8, 57);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(776, 476);
            this.panel1.TabIndex = 20;
            // 
            // helpButton2
            // 
            this.helpButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.helpButton2.Image = global::GameplayTimeTracker.Properties.Resources.help_64;
            this.helpButton2.Location = new System.Drawing.Point(730, 430);
            this.helpButton2.Name = "helpButton2";
            this.helpButton2.Size = new System.Drawing.Size(40, 40);
            this.helpButton2.TabIndex = 21;
            this.helpButton2.TabStop = false;
            this.helpButton2.UseVisualStyleBackColor = true;
            this.helpButton2.Click += new System.EventHandler(this.HelpButton2_Click);
            // 
            // applicationsDataGridView
            // 
            this.applicationsDataGridView.AllowUserToAddRows = false;
            this.applicationsDataGridView.AllowUserToDeleteRows = false;
            this.applicationsDataGridView.AllowUserToResizeColumns = false;
            this.applicationsDataGridView.AllowUserToResizeRows = false;
            this.applicationsDataGridView.BackgroundColor = System.Drawing.SystemColors.Control;
            this.applicationsDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.applicationsDataGridView.CausesValidation = false;
            this.applicationsDataGridView.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.applicationsDataGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.applicationsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.applicationsDataGridView.ContextMenuStrip = this.applicationContextMenuStrip;
            this.applicationsDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.applicationsDataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.applicationsDataGridView.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.applicationsDataGridView.Location = new System.Drawing.Point(0, 0);
            this.applicationsDataGridView.MultiSelect = false;
            this.applicationsDataGridView.Name = "applicationsDataGridView";
            this.applicationsDataGridView.ReadOnly = true;
            this.applicationsDataGridView.RowHeadersVisible = false;
            this.applicationsDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.applicationsDataGridView.RowTemplate.Height = 40;
            this.applicationsDataGridView.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.applicationsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.applicationsDataGridView.ShowCellErrors = false;
            this.applicationsDataGridView.ShowEditingIcon = false;
            this.applicationsDataGridView.ShowRowErrors = false;
            this.applicationsDataGridView.Size = new System.Drawing.Size(774, 474);
            this.applicationsDataGridView.StandardTab = true;
            this.applicationsDataGridView.TabIndex = 1;
            this.applicationsDataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.ApplicationsDataGridView_CellDoubleClick);
            this.applicationsDataGridView.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.ApplicationsDataGridView_CellPainting);
            this.applicationsDataGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ApplicationsDataGridView_KeyDown);
            // 
            // showMoreActionsButton
            // 
            this.showMoreActionsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.showMoreActionsButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.showMoreActionsButton.Image = global::GameplayTimeTracker.Properties.Resources.gear_64;
            this.showMoreActionsButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.showMoreActionsButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.showMoreActionsButton.Location = new System.Drawing.Point(338, 539);
            this.showMoreActionsButton.Name = "showMoreActionsButton";
            this.showMoreActionsButton.Size = new System.Drawing.Size(220, 45);
            this.showMoreActionsButton.TabIndex = 3;
            this.showMoreActionsButton.Text = "Show more actions...";
            this.showMoreActionsButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.showMoreActionsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.showMoreActionsButton.Click += new System.EventHandler(this.ShowMoreActionsButton_Click);
            // 
            // gamesCountLabel
            // 
            this.gamesCountLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.gamesCountLabel.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gamesCountLabel.ForeColor = System.Drawing.Color.SteelBlue;
            this.gamesCountLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.gamesCountLabel.Location = new System.Drawing.Point(687, 38);
            this.gamesCountLabel.Name = "gamesCountLabel";
            this.gamesCountLabel.Size = new System.Drawing.Size(100, 16);
            this.gamesCountLabel.TabIndex = 19;
            this.gamesCountLabel.Text = "---";
            this.gamesCountLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(587, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(200, 16);
            this.label2.TabIndex = 18;
            this.label2.Text = "Number of games";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // iconPictureBox
            // 
            this.iconPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.iconPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.iconPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.iconPictureBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.iconPictureBox.Location = new System.Drawing.Point(6, 539);
            this.iconPictureBox.Name = "iconPictureBox";
            this.iconPictureBox.Size = new System.Drawing.Size(45, 45);
            this.iconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.iconPictureBox.TabIndex = 16;
            this.iconPictureBox.TabStop = false;
            // 
            // backToGroupsButton
            // 
            this.backToGroupsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.backToGroupsButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.backToGroupsButton.Image = global::GameplayTimeTracker.Properties.Resources.previous_64;
            this.backToGroupsButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.backToGroupsButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.backToGroupsButton.Location = new System.Drawing.Point(57, 539);
            this.backToGroupsButton.Name = "backToGroupsButton";
            this.backToGroupsButton.Size = new System.Drawing.Size(220, 45);
            this.backToGroupsButton.TabIndex = 2;
            this.backToGroupsButton.Text = "Go back to the list of groups";
            this.backToGroupsButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.backToGroupsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.backToGroupsButton.Click += new System.EventHandler(this.BackToGroupsButton_Click);
            // 
            // editApplicationButton
            // 
            this.editApplicationButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.editApplicationButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.editApplicationButton.Image = global::GameplayTimeTracker.Properties.Resources.edit_64;
            this.editApplicationButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.editApplicationButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.editApplicationButton.Location = new System.Drawing.Point(564, 539);
            this.editApplicationButton.Name = "editApplicationButton";
            this.editApplicationButton.Size = new System.Drawing.Size(220, 45);
            this.editApplicationButton.TabIndex = 5;
            this.editApplicationButton.Text = "Edit game info and statistics";
            this.editApplicationButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.editApplicationButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.editApplicationButton.Click += new System.EventHandler(this.EditApplicationButton_Click);
            // 
            // totalRuntimeLabel
            // 
            this.totalRuntimeLabel.AutoSize = true;
            this.totalRuntimeLabel.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.totalRuntimeLabel.ForeColor = System.Drawing.Color.SteelBlue;
            this.totalRuntimeLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.totalRuntimeLabel.Location = new System.Drawing.Point(6, 38);
            this.totalRuntimeLabel.Name = "totalRuntimeLabel";
            this.totalRuntimeLabel.Size = new System.Drawing.Size(29, 16);
            this.totalRuntimeLabel.TabIndex = 10;
            this.totalRuntimeLabel.Text = "---";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(6, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 16);
            this.label1.TabIndex = 9;
            this.label1.Text = "Total runtime";
            // 
            // actionsContextMenuStrip
            // 
            this.actionsContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.displayPieChartGraphToolStripMenuItem,
            this.findGamesToolStripMenuItem,
            this.selectColumnsToolStripMenuItem,
            this.addNotInstalledGameToolStripMenuItem,
            this.importStatisticsFromRaptrToolStripMenuItem,
            this.exportStatisticsToCSVFilesToolStripMenuItem});
            this.actionsContextMenuStrip.Name = "actionsContextMenuStrip";
            this.actionsContextMenuStrip.Size = new System.Drawing.Size(294, 424);
            this.actionsContextMenuStrip.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.ActionsContextMenuStrip_Closed);
            // 
            // displayPieChartGraphToolStripMenuItem
            // 
            this.displayPieChartGraphToolStripMenuItem.Image = global::GameplayTimeTracker.Properties.Resources.pie_chart_64;
            this.displayPieChartGraphToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.displayPieChartGraphToolStripMenuItem.Name = "displayPieChartGraphToolStripMenuItem";
            this.displayPieChartGraphToolStripMenuItem.Size = new System.Drawing.Size(293, 70);
            this.displayPieChartGraphToolStripMenuItem.Text = "Display games chart";
            this.displayPieChartGraphToolStripMenuItem.Click += new System.EventHandler(this.DisplayPieChartGraphToolStripMenuItem_Click);
            // 
            // findGamesToolStripMenuItem
            // 
            this.findGamesToolStripMenuItem.Image = global::GameplayTimeTracker.Properties.Resources.find_64;
            this.findGamesToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.findGamesToolStripMenuItem.Name = "findGamesToolStripMenuItem";
            this.findGamesToolStripMenuItem.Size = new System.Drawing.Size(293, 70);
            this.findGamesToolStripMenuItem.Text = "Find games";
            this.findGamesToolStripMenuItem.Click += new System.EventHandler(this.FindGamesToolStripMenuItem_Click);
            // 
            // selectColumnsToolStripMenuItem
            // 
            this.selectColumnsToolStripMenuItem.Image = global::GameplayTimeTracker.Properties.Resources.columns_64;
            this.selectColumnsToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.selectColumnsToolStripMenuItem.Name = "selectColumnsToolStripMenuItem";
            this.selectColumnsToolStripMenuItem.Size = new System.Drawing.Size(293, 70);
            this.selectColumnsToolStripMenuItem.Text = "Select columns";
            this.selectColumnsToolStripMenuItem.Click += new System.EventHandler(this.SelectColumnsToolStripMenuItem_Click);
            // 
            // addNotInstalledGameToolStripMenuItem
            // 
            this.addNotInstalledGameToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("addNotInstalledGameToolStripMenuItem.Image")));
            this.addNotInstalledGameToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.addNotInstalledGameToolStripMenuItem.Name = "addNotInstalledGameToolStripMenuItem";
            this.addNotInstalledGameToolStripMenuItem.Size = new System.Drawing.Size(293, 70);
            this.addNotInstalledGameToolStripMenuItem.Text = "Add game (not installed)";
            this.addNotInstalledGameToolStripMenuItem.Click += new System.EventHandler(this.AddNotInstalledGameToolStripMenuItem_Click);
            // 
            // importStatisticsFromRaptrToolStripMenuItem
            // 
            this.importStatisticsFromRaptrToolStripMenuItem.Image = global::GameplayTimeTracker.Properties.Resources.import_64;
            this.importStatisticsFromRaptrToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.importStatisticsFromRaptrToolStripMenuItem.Name = "importStatisticsFromRaptrToolStripMenuItem";
            this.importStatisticsFromRaptrToolStripMenuItem.Size = new System.Drawing.Size(293, 70);
            this.importStatisticsFromRaptrToolStripMenuItem.Text = "Import statistics from Raptr.com";
            this.importStatisticsFromRaptrToolStripMenuItem.Click += new System.EventHandler(this.ImportStatisticsFromRaptrToolStripMenuItem_Click);
            // 
            // exportStatisticsToCSVFilesToolStripMenuItem
            // 
            this.exportStatisticsToCSVFilesToolStripMenuItem.Image = global::GameplayTimeTracker.Properties.Resources.export_64;
            this.exportStatisticsToCSVFilesToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.exportStatisticsToCSVFilesToolStripMenuItem.Name = "exportStatisticsToCSVFilesToolStripMenuItem";
            this.exportStatisticsToCSVFilesToolStripMenuItem.Size = new System.Drawing.Size(293, 70);
            this.exportStatisticsToCSVFilesToolStripMenuItem.Text = "Export statistics to CSV files";
            this.exportStatisticsToCSVFilesToolStripMenuItem.Click += new System.EventHandler(this.ExportStatisticsToCSVFilesToolStripMenuItem_Click);
            // 
            // openJsonFileDialog
            // 
            this.openJsonFileDialog.RestoreDirectory = true;
            this.openJsonFileDialog.Title = "Select JSON file";
            // 
            // ApplicationsListUserControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.applicationsListGroupBox);
            this.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Name = "ApplicationsListUserControl";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(800, 600);
            this.Load += new System.EventHandler(this.ApplicationsUserControl_Load);
            this.applicationContextMenuStrip.ResumeLayout(false);
            this.applicationsListGroupBox.ResumeLayout(false);
            this.applicationsListGroupBox.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.applicationsDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).EndInit();
            this.actionsContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private ContextMenuStrip applicationContextMenuStrip;
        private ToolStripMenuItem runApplicationToolStripMenuItem;
        private ToolStripMenuItem addGameplayTimeManuallyToolStripMenuItem;
        private ToolStripMenuItem changeLocationOfExecutableFileToolStripMenuItem;
        private ToolStripMenuItem removeAndorBlockGameToolStripMenuItem;
        private ToolStripMenuItem resetGameDescriptionToDefaultsToolStripMenuItem;
        private OpenFileDialog openExecutableFileDialog;
        private GroupBox applicationsListGroupBox;
        private PictureBox iconPictureBox;
        private Button backToGroupsButton;
        private Button editApplicationButton;
        private Label totalRuntimeLabel;
        private Label label1;
        private DataGridView applicationsDataGridView;
        private Label gamesCountLabel;
        private Label label2;
        private Button showMoreActionsButton;
        private ContextMenuStrip actionsContextMenuStrip;
        private ToolStripMenuItem selectColumnsToolStripMenuItem;
        private ToolStripMenuItem displayPieChartGraphToolStripMenuItem;
        private ToolStripMenuItem addNotInstalledGameToolStripMenuItem;
        private ToolStripMenuItem importStatisticsFromRaptrToolStripMenuItem;
        private OpenFileDialog openJsonFileDialog;
        private ToolStripMenuItem findGamesToolStripMenuItem;
        private ToolStripMenuItem mergeWithAnotherEntryToolStripMenuItem;
        private ToolStripMenuItem createDesktopShortcut;
        private ToolStripSeparator toolStripSeparator2;
        private Panel panel1;
        private Button helpButton2;
        private ToolStripMenuItem exportStatisticsToCSVFilesToolStripMenuItem;
    }
}
