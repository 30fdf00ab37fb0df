namespace GameplayTimeTracker
{
    partial class ApplicationGroupsListUserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// ContextMenuStrip for group of games.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip groupContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem addGroupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editGroupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteGroupToolStripMenuItem;
        private System.Windows.Forms.GroupBox applicationGroupsListGroupBox;
        private Controls.CustomListView applicationGroupsListView;
        private System.Windows.Forms.Button helpButton;

        #region Component Designer generated code

        /// <summary>
        /// Initializes the GUI components.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("WinForms Designer", "VS")]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("Groups", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup2 = new System.Windows.Forms.ListViewGroup("Categories", System.Windows.Forms.HorizontalAlignment.Left);
            groupContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(components);
            addGroupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            editGroupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            deleteGroupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            applicationGroupsListGroupBox = new System.Windows.Forms.GroupBox();
            helpButton = new System.Windows.Forms.Button();
            applicationGroupsListView = new Controls.CustomListView();
            groupContextMenuStrip.SuspendLayout();
            applicationGroupsListGroupBox.SuspendLayout();
            SuspendLayout();
            // 
            // groupContextMenuStrip
            // 
            groupContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { addGroupToolStripMenuItem, editGroupToolStripMenuItem, deleteGroupToolStripMenuItem });
            groupContextMenuStrip.Name = "groupContextMenuStrip";
            groupContextMenuStrip.Size = new System.Drawing.Size(215, 118);
            groupContextMenuStrip.Opening += GroupContextMenuStrip_Opening;
            // 
            // addGroupToolStripMenuItem
            // 
            addGroupToolStripMenuItem.Image = Properties.Resources.add_32;
            addGroupToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            addGroupToolStripMenuItem.Name = "addGroupToolStripMenuItem";
            addGroupToolStripMenuItem.Size = new System.Drawing.Size(214, 38);
            addGroupToolStripMenuItem.Text = "Add new group";
            addGroupToolStripMenuItem.Click += AddGroupToolStripMenuItem_Click;
            // 
            // editGroupToolStripMenuItem
            // 
            editGroupToolStripMenuItem.Image = Properties.Resources.edit_32;
            editGroupToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            editGroupToolStripMenuItem.Name = "editGroupToolStripMenuItem";
            editGroupToolStripMenuItem.Size = new System.Drawing.Size(214, 38);
            editGroupToolStripMenuItem.Text = "Edit selected group";
            editGroupToolStripMenuItem.Click += EditGroupToolStripMenuItem_Click;
            // 
            // deleteGroupToolStripMenuItem
            // 
            deleteGroupToolStripMenuItem.Image = Properties.Resources.delete_32;
            deleteGroupToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            deleteGroupToolStripMenuItem.Name = "deleteGroupToolStripMenuItem";
            deleteGroupToolStripMenuItem.Size = new System.Drawing.Size(214, 38);
            deleteGroupToolStripMenuItem.Text = "Remove selected group";
            deleteGroupToolStripMenuItem.Click += DeleteGroupToolStripMenuItem_Click;
            // 
            // applicationGroupsListGroupBox
            // 
            applicationGroupsListGroupBox.Controls.Add(helpButton);
            applicationGroupsListGroupBox.Controls.Add(applicationGroupsListView);
            applicationGroupsListGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            applicationGroupsListGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
            applicationGroupsListGroupBox.Location = new System.Drawing.Point(5, 5);
            applicationGroupsListGroupBox.Name = "applicationGroupsListGroupBox";
            applicationGroupsListGroupBox.Size = new System.Drawing.Size(790, 590);
            applicationGroupsListGroupBox.TabIndex = 10;
            applicationGroupsListGroupBox.TabStop = false;
            applicationGroupsListGroupBox.Text = "My groups of games";
            // 
            // helpButton
            // 
            helpButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            helpButton.Image = Properties.Resources.help_64;
            helpButton.Location = new System.Drawing.Point(740, 540);
            helpButton.Name = "helpButton";
            helpButton.Size = new System.Drawing.Size(40, 40);
            helpButton.TabIndex = 12;
            helpButton.TabStop = false;
            helpButton.UseVisualStyleBackColor = true;
            helpButton.Click += HelpButton_Click;
            // 
            // applicationGroupsListView
            // 
            applicationGroupsListView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            applicationGroupsListView.ContextMenuStrip = groupContextMenuStrip;
            listViewGroup1.Header = "Groups";
            listViewGroup1.Name = "listViewGroup1";
            listViewGroup2.Header = "Categories";
            listViewGroup2.Name = "listViewGroup2";
            applicationGroupsListView.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] { listViewGroup1, listViewGroup2 });
            applicationGroupsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            applicationGroupsListView.HideSelection = false;
            applicationGroupsListView.Location = new System.Drawing.Point(8, 22);
            applicationGroupsListView.MultiSelect = false;
            applicationGroupsListView.Name = "applicationGroupsListView";
            applicationGroupsListView.ShowItemToolTips = true;
            applicationGroupsListView.Size = new System.Drawing.Size(776, 562);
            applicationGroupsListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            applicationGroupsListView.TabIndex = 8;
            applicationGroupsListView.UseCompatibleStateImageBehavior = false;
            applicationGroupsListView.ItemActivate += ApplicationGroupsListView_ItemActivate;
            // 
            // ApplicationGroupsListUserControl
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            Controls.Add(applicationGroupsListGroupBox);
            Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            Name = "ApplicationGroupsListUserControl";
            Padding = new System.Windows.Forms.Padding(5);
            Size = new System.Drawing.Size(800, 600);
            Load += ApplicationsUserControl_Load;
            groupContextMenuStrip.ResumeLayout(false);
            applicationGroupsListGroupBox.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
