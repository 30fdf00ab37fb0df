namespace GameplayTimeTracker
{
    partial class ApplicationForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage propertiesTabPage;
        private System.Windows.Forms.TabPage settingsTabPage;
        private System.Windows.Forms.TabPage notesTabPage;
        private System.Windows.Forms.Label productNameLabel;
        private System.Windows.Forms.TextBox productNameTextBox;
        private System.Windows.Forms.Label productDescriptionLabel;
        private System.Windows.Forms.TextBox productDescriptionTextBox;
        private System.Windows.Forms.Label companyNameLabel;
        private System.Windows.Forms.TextBox companyNameTextBox;
        private System.Windows.Forms.Label productVersionLabel;
        private System.Windows.Forms.TextBox productVersionTextBox;
        private System.Windows.Forms.Label groupLabel;
        private System.Windows.Forms.ComboBox groupComboBox;
        private System.Windows.Forms.Label iconFileNameLabel;
        private System.Windows.Forms.TextBox iconFileNameTextBox;
        private System.Windows.Forms.Label executableFileNameLabel;
        private System.Windows.Forms.TextBox executableFileNameTextBox;
        private System.Windows.Forms.Label launcherFileNameLabel;
        private System.Windows.Forms.TextBox launcherFileNameTextBox;
        private System.Windows.Forms.Label commandLineArgumentsLabel;
        private System.Windows.Forms.TextBox commandLineArgumentsTextBox;
        private System.Windows.Forms.Label userDataPathLabel;
        private System.Windows.Forms.TextBox userDataPathTextBox;
        private System.Windows.Forms.Button selectIconFileButton;
        private System.Windows.Forms.CheckBox finishedCheckBox;
        private System.Windows.Forms.CheckBox shouldBeFinishedCheckBox;
        private System.Windows.Forms.CheckBox backupGameFilesCheckBox;
        private System.Windows.Forms.CheckBox overrideOverlayWindowLocationCheckBox;
        private System.Windows.Forms.Label overlayWindowLocationLabel;
        private System.Windows.Forms.ComboBox overlayWindowLocationComboBox;
        private System.Windows.Forms.TextBox commentTextBox;
        private System.Windows.Forms.PictureBox iconPictureBox;
        private System.Windows.Forms.Button applyButton;
        private System.Windows.Forms.Button exitButton;
        private System.Windows.Forms.OpenFileDialog openIconFileDialog;

        #region Component Designer generated code

        /// <summary>
        /// Initializes the GUI components.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("WinForms Designer", "VS")]
        private void InitializeComponent()
        {
            tabControl = new System.Windows.Forms.TabControl();
            propertiesTabPage = new System.Windows.Forms.TabPage();
            settingsTabPage = new System.Windows.Forms.TabPage();
            notesTabPage = new System.Windows.Forms.TabPage();
            productNameLabel = new System.Windows.Forms.Label();
            productNameTextBox = new System.Windows.Forms.TextBox();
            productDescriptionLabel = new System.Windows.Forms.Label();
            productDescriptionTextBox = new System.Windows.Forms.TextBox();
            companyNameLabel = new System.Windows.Forms.Label();
            companyNameTextBox = new System.Windows.Forms.TextBox();
            productVersionLabel = new System.Windows.Forms.Label();
            productVersionTextBox = new System.Windows.Forms.TextBox();
            groupLabel = new System.Windows.Forms.Label();
            groupComboBox = new System.Windows.Forms.ComboBox();
            iconFileNameLabel = new System.Windows.Forms.Label();
            iconFileNameTextBox = new System.Windows.Forms.TextBox();
            executableFileNameLabel = new System.Windows.Forms.Label();
            executableFileNameTextBox = new System.Windows.Forms.TextBox();
            launcherFileNameLabel = new System.Windows.Forms.Label();
            launcherFileNameTextBox = new System.Windows.Forms.TextBox();
            commandLineArgumentsLabel = new System.Windows.Forms.Label();
            commandLineArgumentsTextBox = new System.Windows.Forms.TextBox();
            userDataPathLabel = new System.Windows.Forms.Label();
            userDataPathTextBox = new System.Windows.Forms.TextBox();
            selectIconFileButton = new System.Windows.Forms.Button();
            finishedCheckBox = new System.Windows.Forms.CheckBox();
            shouldBeFinishedCheckBox = new System.Windows.Forms.CheckBox();
            backupGameFilesCheckBox = new System.Windows.Forms.CheckBox();
            overrideOverlayWindowLocationCheckBox = new System.Windows.Forms.CheckBox();
            overlayWindowLocationLabel = new System.Windows.Forms.Label();
            overlayWindowLocationComboBox = new System.Windows.Forms.ComboBox();
            commentTextBox = new System.Windows.Forms.TextBox();
            iconPictureBox = new System.Windows.Forms.PictureBox();
            applyButton = new System.Windows.Forms.Button();
            exitButton = new System.Windows.Forms.Button();
            openIconFileDialog = new System.Windows.Forms.OpenFileDialog();
            tabControl.SuspendLayout();
            propertiesTabPage.SuspendLayout();
            settingsTabPage.SuspendLayout();
            notesTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)iconPictureBox).BeginInit();
            SuspendLayout();
            // 
            // tabControl
            // 
            tabControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            tabControl.Controls.Add(propertiesTabPage);
            tabControl.Controls.Add(settingsTabPage);
            tabControl.Controls.Add(notesTabPage);
            tabControl.Location = new System.Drawing.Point(12, 12);
            tabControl.Name = "tabControl";
            tabControl.SelectedIndex = 0;
            tabControl.Size = new System.Drawing.Size(600, 390);
            tabControl.TabIndex = 0;
            // 
            // propertiesTabPage
            // 
            propertiesTabPage.Controls.Add(productNameLabel);
            propertiesTabPage.Controls.Add(productNameTextBox);
            propertiesTabPage.Controls.Add(productDescriptionLabel);
            propertiesTabPage.Controls.Add(productDescriptionTextBox);
            propertiesTabPage.Controls.Add(companyNameLabel);
            propertiesTabPage.Controls.Add(companyNameTextBox);
            propertiesTabPage.Controls.Add(productVersionLabel);
            propertiesTabPage.Controls.Add(productVersionTextBox);
            propertiesTabPage.Controls.Add(groupLabel);
            propertiesTabPage.Controls.Add(groupComboBox);
            propertiesTabPage.Controls.Add(iconFileNameLabel);
            propertiesTabPage.Controls.Add(iconFileNameTextBox);
            propertiesTabPage.Controls.Add(selectIconFileButton);
            propertiesTabPage.Controls.Add(executableFileNameLabel);
            propertiesTabPage.Controls.Add(executableFileNameTextBox);
            propertiesTabPage.Controls.Add(launcherFileNameLabel);
            propertiesTabPage.Controls.Add(launcherFileNameTextBox);
            propertiesTabPage.Controls.Add(commandLineArgumentsLabel);
            propertiesTabPage.Controls.Add(commandLineArgumentsTextBox);
            propertiesTabPage.Controls.Add(userDataPathLabel);
            propertiesTabPage.Controls.Add(userDataPathTextBox);
            propertiesTabPage.Controls.Add(finishedCheckBox);
            propertiesTabPage.Location = new System.Drawing.Point(4, 25);
            propertiesTabPage.Name = "propertiesTabPage";
            propertiesTabPage.Padding = new System.Windows.Forms.Padding(3);
            propertiesTabPage.Size = new System.Drawing.Size(592, 361);
            propertiesTabPage.TabIndex = 0;
            propertiesTabPage.Text = "Properties";
            propertiesTabPage.UseVisualStyleBackColor = true;
            // 
            // productNameLabel
            // 
            productNameLabel.AutoSize = true;
            productNameLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            productNameLabel.Location = new System.Drawing.Point(6, 15);
            productNameLabel.Name = "productNameLabel";
            productNameLabel.Size = new System.Drawing.Size(120, 16);
            productNameLabel.TabIndex = 1;
            productNameLabel.Text = "Product name";
            // 
            // productNameTextBox
            // 
            productNameTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            productNameTextBox.ForeColor = System.Drawing.SystemColors.ControlText;
            productNameTextBox.Location = new System.Drawing.Point(202, 12);
            productNameTextBox.Name = "productNameTextBox";
            productNameTextBox.Size = new System.Drawing.Size(384, 23);
            productNameTextBox.TabIndex = 2;
            // 
            // productDescriptionLabel
            // 
            productDescriptionLabel.AutoSize = true;
            productDescriptionLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            productDescriptionLabel.Location = new System.Drawing.Point(6, 45);
            productDescriptionLabel.Name = "productDescriptionLabel";
            productDescriptionLabel.Size = new System.Drawing.Size(120, 16);
            productDescriptionLabel.TabIndex = 3;
            productDescriptionLabel.Text = "Product description";
            // 
            // productDescriptionTextBox
            // 
            productDescriptionTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            productDescriptionTextBox.ForeColor = System.Drawing.SystemColors.ControlText;
            productDescriptionTextBox.Location = new System.Drawing.Point(202, 42);
            productDescriptionTextBox.Name = "productDescriptionTextBox";
            productDescriptionTextBox.Size = new System.Drawing.Size(384, 23);
            productDescriptionTextBox.TabIndex = 4;
            // 
            // companyNameLabel
            // 
            companyNameLabel.AutoSize = true;
            companyNameLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            companyNameLabel.Location = new System.Drawing.Point(6, 75);
            companyNameLabel.Name = "companyNameLabel";
            companyNameLabel.Size = new System.Drawing.Size(120, 16);
            companyNameLabel.TabIndex = 5;
            companyNameLabel.Text = "Product developer";
            // 
            // companyNameTextBox
            // 
            companyNameTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            companyNameTextBox.ForeColor = System.Drawing.SystemColors.ControlText;
            companyNameTextBox.Location = new System.Drawing.Point(202, 72);
            companyNameTextBox.Name = "companyNameTextBox";
            companyNameTextBox.Size = new System.Drawing.Size(384, 23);
            companyNameTextBox.TabIndex = 6;
            // 
            // productVersionLabel
            // 
            productVersionLabel.AutoSize = true;
            productVersionLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            productVersionLabel.Location = new System.Drawing.Point(6, 105);
            productVersionLabel.Name = "productVersionLabel";
            productVersionLabel.Size = new System.Drawing.Size(120, 16);
            productVersionLabel.TabIndex = 7;
            productVersionLabel.Text = "Product version";
            // 
            // productVersionTextBox
            // 
            productVersionTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            productVersionTextBox.ForeColor = System.Drawing.SystemColors.ControlText;
            productVersionTextBox.Location = new System.Drawing.Point(202, 102);
            productVersionTextBox.Name = "productVersionTextBox";
            productVersionTextBox.Size = new System.Drawing.Size(384, 23);
            productVersionTextBox.TabIndex = 8;
            // 
            // groupLabel
            // 
            groupLabel.AutoSize = true;
            groupLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            groupLabel.Location = new System.Drawing.Point(6, 135);
            groupLabel.Name = "groupLabel";
            groupLabel.Size = new System.Drawing.Size(120, 16);
            groupLabel.TabIndex = 9;
            groupLabel.Text = "Group";
            // 
            // groupComboBox
            // 
            groupComboBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            groupComboBox.ForeColor = System.Drawing.SystemColors.ControlText;
            groupComboBox.Location = new System.Drawing.Point(202, 132);
            groupComboBox.Name = "groupComboBox";
            groupComboBox.Size = new System.Drawing.Size(384, 23);
            groupComboBox.TabIndex = 10;
            groupComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            groupComboBox.Format += GroupComboBox_Format;
            // 
            // iconFileNameLabel
            // 
            iconFileNameLabel.AutoSize = true;
            iconFileNameLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            iconFileNameLabel.Location = new System.Drawing.Point(6, 165);
            iconFileNameLabel.Name = "iconFileNameLabel";
            iconFileNameLabel.Size = new System.Drawing.Size(120, 16);
            iconFileNameLabel.TabIndex = 11;
            iconFileNameLabel.Text = "Product icon file";
            // 
            // iconFileNameTextBox
            // 
            iconFileNameTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            iconFileNameTextBox.ForeColor = System.Drawing.SystemColors.ControlText;
            iconFileNameTextBox.Location = new System.Drawing.Point(202, 162);
            iconFileNameTextBox.Name = "iconFileNameTextBox";
            iconFileNameTextBox.Size = new System.Drawing.Size(184, 23);
            iconFileNameTextBox.TabIndex = 12;
            iconFileNameTextBox.ReadOnly = true;
            // 
            // selectIconFileButton
            // 
            selectIconFileButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            selectIconFileButton.ForeColor = System.Drawing.SystemColors.ControlText;
            selectIconFileButton.Image = Properties.Resources.edit_2_32;
            selectIconFileButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            selectIconFileButton.Location = new System.Drawing.Point(392, 159);
            selectIconFileButton.Name = "selectIconFileButton";
            selectIconFileButton.Size = new System.Drawing.Size(194, 30);
            selectIconFileButton.TabIndex = 13;
            selectIconFileButton.Text = "Select file";
            selectIconFileButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            selectIconFileButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            selectIconFileButton.UseVisualStyleBackColor = true;
            selectIconFileButton.Click += SelectIconFileButton_Click;
            // 
            // executableFileNameLabel
            // 
            executableFileNameLabel.AutoSize = true;
            executableFileNameLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            executableFileNameLabel.Location = new System.Drawing.Point(6, 201);
            executableFileNameLabel.Name = "executableFileNameLabel";
            executableFileNameLabel.Size = new System.Drawing.Size(120, 16);
            executableFileNameLabel.TabIndex = 14;
            executableFileNameLabel.Text = "Executable file";
            // 
            // executableFileNameTextBox
            // 
            executableFileNameTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            executableFileNameTextBox.ForeColor = System.Drawing.SystemColors.ControlText;
            executableFileNameTextBox.Location = new System.Drawing.Point(202, 198);
            executableFileNameTextBox.Name = "executableFileNameTextBox";
            executableFileNameTextBox.Size = new System.Drawing.Size(384, 23);
            executableFileNameTextBox.TabIndex = 15;
            executableFileNameTextBox.ReadOnly = true;
            // 
            // launcherFileNameLabel
            // 
            launcherFileNameLabel.AutoSize = true;
            launcherFileNameLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            launcherFileNameLabel.Location = new System.Drawing.Point(6, 231);
            launcherFileNameLabel.Name = "launcherFileNameLabel";
            launcherFileNameLabel.Size = new System.Drawing.Size(120, 16);
            launcherFileNameLabel.TabIndex = 16;
            launcherFileNameLabel.Text = "Launcher file";
            // 
            // launcherFileNameTextBox
            // 
            launcherFileNameTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            launcherFileNameTextBox.ForeColor = System.Drawing.SystemColors.ControlText;
            launcherFileNameTextBox.Location = new System.Drawing.Point(202, 228);
            launcherFileNameTextBox.Name = "launcherFileNameTextBox";
            launcherFileNameTextBox.Size = new System.Drawing.Size(384, 23);
            launcherFileNameTextBox.TabIndex = 17;
            // 
            // commandLineArgumentsLabel
            // 
            commandLineArgumentsLabel.AutoSize = true;
            commandLineArgumentsLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            commandLineArgumentsLabel.Location = new System.Drawing.Point(6, 261);
            commandLineArgumentsLabel.Name = "commandLineArgumentsLabel";
            commandLineArgumentsLabel.Size = new System.Drawing.Size(120, 16);
            commandLineArgumentsLabel.TabIndex = 18;
            commandLineArgumentsLabel.Text = "Command line arguments";
            // 
            // commandLineArgumentsTextBox
            // 
            commandLineArgumentsTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            commandLineArgumentsTextBox.ForeColor = System.Drawing.SystemColors.ControlText;
            commandLineArgumentsTextBox.Location = new System.Drawing.Point(202, 258);
            commandLineArgumentsTextBox.Name = "commandLineArgumentsTextBox";
            commandLineArgumentsTextBox.Size = new System.Drawing.Size(384, 23);
            commandLineArgumentsTextBox.TabIndex = 19;
            // 
            // userDataPathLabel
            // 
            userDataPathLabel.AutoSize = true;
            userDataPathLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            userDataPathLabel.Location = new System.Drawing.Point(6, 291);
            userDataPathLabel.Name = "userDataPathLabel";
            userDataPathLabel.Size = new System.Drawing.Size(120, 16);
            userDataPathLabel.TabIndex = 20;
            userDataPathLabel.Text = "Saved games folder";
            // 
            // userDataPathTextBox
            // 
            userDataPathTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            userDataPathTextBox.ForeColor = System.Drawing.SystemColors.ControlText;
            userDataPathTextBox.Location = new System.Drawing.Point(202, 288);
            userDataPathTextBox.Name = "userDataPathTextBox";
            userDataPathTextBox.Size = new System.Drawing.Size(384, 23);
            userDataPathTextBox.TabIndex = 21;
            // 
            // finishedCheckBox
            // 
            finishedCheckBox.AutoSize = true;
            finishedCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
            finishedCheckBox.Location = new System.Drawing.Point(202, 318);
            finishedCheckBox.Name = "finishedCheckBox";
            finishedCheckBox.Size = new System.Drawing.Size(170, 20);
            finishedCheckBox.TabIndex = 22;
            finishedCheckBox.Text = "The game is finished";
            finishedCheckBox.UseVisualStyleBackColor = true;
            // 
            // settingsTabPage
            // 
            settingsTabPage.Controls.Add(shouldBeFinishedCheckBox);
            settingsTabPage.Controls.Add(backupGameFilesCheckBox);
            settingsTabPage.Controls.Add(overrideOverlayWindowLocationCheckBox);
            settingsTabPage.Controls.Add(overlayWindowLocationLabel);
            settingsTabPage.Controls.Add(overlayWindowLocationComboBox);
            settingsTabPage.Location = new System.Drawing.Point(4, 25);
            settingsTabPage.Name = "settingsTabPage";
            settingsTabPage.Padding = new System.Windows.Forms.Padding(3);
            settingsTabPage.Size = new System.Drawing.Size(592, 361);
            settingsTabPage.TabIndex = 1;
            settingsTabPage.Text = "Settings";
            settingsTabPage.UseVisualStyleBackColor = true;
            // 
            // shouldBeFinishedCheckBox
            // 
            shouldBeFinishedCheckBox.AutoSize = true;
            shouldBeFinishedCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
            shouldBeFinishedCheckBox.Location = new System.Drawing.Point(9, 15);
            shouldBeFinishedCheckBox.Name = "shouldBeFinishedCheckBox";
            shouldBeFinishedCheckBox.Size = new System.Drawing.Size(230, 20);
            shouldBeFinishedCheckBox.TabIndex = 0;
            shouldBeFinishedCheckBox.Text = "The game can be finished";
            shouldBeFinishedCheckBox.UseVisualStyleBackColor = true;
            // 
            // backupGameFilesCheckBox
            // 
            backupGameFilesCheckBox.AutoSize = true;
            backupGameFilesCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
            backupGameFilesCheckBox.Location = new System.Drawing.Point(9, 45);
            backupGameFilesCheckBox.Name = "backupGameFilesCheckBox";
            backupGameFilesCheckBox.Size = new System.Drawing.Size(330, 20);
            backupGameFilesCheckBox.TabIndex = 1;
            backupGameFilesCheckBox.Text = "Back up saved games after each session";
            backupGameFilesCheckBox.UseVisualStyleBackColor = true;
            // 
            // overrideOverlayWindowLocationCheckBox
            // 
            overrideOverlayWindowLocationCheckBox.AutoSize = true;
            overrideOverlayWindowLocationCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
            overrideOverlayWindowLocationCheckBox.Location = new System.Drawing.Point(9, 75);
            overrideOverlayWindowLocationCheckBox.Name = "overrideOverlayWindowLocationCheckBox";
            overrideOverlayWindowLocationCheckBox.Size = new System.Drawing.Size(380, 20);
            overrideOverlayWindowLocationCheckBox.TabIndex = 2;
            overrideOverlayWindowLocationCheckBox.Text = "Own location of the overlay window for this game";
            overrideOverlayWindowLocationCheckBox.UseVisualStyleBackColor = true;
            overrideOverlayWindowLocationCheckBox.CheckedChanged += OverrideOverlayWindowLocationCheckBox_CheckedChanged;
            // 
            // overlayWindowLocationLabel
            // 
            overlayWindowLocationLabel.AutoSize = true;
            overlayWindowLocationLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            overlayWindowLocationLabel.Location = new System.Drawing.Point(26, 108);
            overlayWindowLocationLabel.Name = "overlayWindowLocationLabel";
            overlayWindowLocationLabel.Size = new System.Drawing.Size(160, 16);
            overlayWindowLocationLabel.TabIndex = 3;
            overlayWindowLocationLabel.Text = "Overlay window location";
            // 
            // overlayWindowLocationComboBox
            // 
            overlayWindowLocationComboBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            overlayWindowLocationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            overlayWindowLocationComboBox.ForeColor = System.Drawing.SystemColors.ControlText;
            overlayWindowLocationComboBox.Location = new System.Drawing.Point(202, 105);
            overlayWindowLocationComboBox.Name = "overlayWindowLocationComboBox";
            overlayWindowLocationComboBox.Size = new System.Drawing.Size(384, 24);
            overlayWindowLocationComboBox.TabIndex = 4;
            // 
            // notesTabPage
            // 
            notesTabPage.Controls.Add(commentTextBox);
            notesTabPage.Location = new System.Drawing.Point(4, 25);
            notesTabPage.Name = "notesTabPage";
            notesTabPage.Padding = new System.Windows.Forms.Padding(3);
            notesTabPage.Size = new System.Drawing.Size(592, 361);
            notesTabPage.TabIndex = 2;
            notesTabPage.Text = "Notes";
            notesTabPage.UseVisualStyleBackColor = true;
            // 
            // commentTextBox
            // 
            commentTextBox.AcceptsReturn = true;
            commentTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            commentTextBox.ForeColor = System.Drawing.SystemColors.ControlText;
            commentTextBox.Location = new System.Drawing.Point(3, 3);
            commentTextBox.Multiline = true;
            commentTextBox.Name = "commentTextBox";
            commentTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            commentTextBox.Size = new System.Drawing.Size(586, 355);
            commentTextBox.TabIndex = 0;
            // 
            // iconPictureBox
            // 
            iconPictureBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            iconPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            iconPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            iconPictureBox.Location = new System.Drawing.Point(12, 410);
            iconPictureBox.Name = "iconPictureBox";
            iconPictureBox.Size = new System.Drawing.Size(45, 45);
            iconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            iconPictureBox.TabIndex = 3;
            iconPictureBox.TabStop = false;
            // 
            // applyButton
            // 
            applyButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            applyButton.Image = Properties.Resources.ok_64;
            applyButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            applyButton.Location = new System.Drawing.Point(166, 410);
            applyButton.Name = "applyButton";
            applyButton.Size = new System.Drawing.Size(220, 45);
            applyButton.TabIndex = 1;
            applyButton.Text = "Apply changes and return";
            applyButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            applyButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            applyButton.UseVisualStyleBackColor = true;
            applyButton.Click += ApplyButton_Click;
            // 
            // exitButton
            // 
            exitButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            exitButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            exitButton.Image = Properties.Resources.remove_64;
            exitButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            exitButton.Location = new System.Drawing.Point(392, 410);
            exitButton.Name = "exitButton";
            exitButton.Size = new System.Drawing.Size(220, 45);
            exitButton.TabIndex = 2;
            exitButton.Text = "Discard changes and return";
            exitButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            exitButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            exitButton.UseVisualStyleBackColor = true;
            exitButton.Click += ExitButton_Click;
            // 
            // openIconFileDialog
            // 
            openIconFileDialog.RestoreDirectory = true;
            openIconFileDialog.Title = "Select icon file";
            // 
            // ApplicationForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            CancelButton = exitButton;
            ClientSize = new System.Drawing.Size(624, 467);
            Controls.Add(tabControl);
            Controls.Add(iconPictureBox);
            Controls.Add(applyButton);
            Controls.Add(exitButton);
            Font = new System.Drawing.Font("Verdana", 9.75F);
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(640, 506);
            Name = "ApplicationForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Game";
            Load += ApplicationForm_Load;
            tabControl.ResumeLayout(false);
            propertiesTabPage.ResumeLayout(false);
            propertiesTabPage.PerformLayout();
            settingsTabPage.ResumeLayout(false);
            settingsTabPage.PerformLayout();
            notesTabPage.ResumeLayout(false);
            notesTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)iconPictureBox).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
