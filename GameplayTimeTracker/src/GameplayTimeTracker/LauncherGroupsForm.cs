/*
 * Pops up a launcher that shows one icon per group holding at least one runnable application and,
 * when a group is clicked, a grid of that group's applications that start on click. The
 * constructor filters the groups, sorts them, appends the unknown group last if it qualifies,
 * sizes the form to one row of group icons and builds them. ShowApplicationsInGroup repeats the
 * same filter for the chosen group, grows the form to fit the rows and rebuilds the lower panel.
 * The form closes when it loses activation and saves its position on closing, which CreateParams
 * reads back when the next instance is created.
 */
namespace GameplayTimeTracker
{
    using System;
    using System.Drawing;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Properties;

    internal class LauncherGroupsForm : CustomForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel groupsPanel;
        private System.Windows.Forms.ToolTip groupToolTip;
        private System.Windows.Forms.Panel applicationsPanel;

        public LauncherGroupsForm() : base()
        {
            CloseWithEscapeKey = true;
            ExtendSystemMenu = false;
            // Controls must exist before localization and before the panels and tooltip are used
            // below.
            this.InitializeComponent();
            ApplicationCore.Instance.Localization.LocalizeForm(this);

            this.Icon = Resources.main;

            // Application icons are loaded before any group is shown, because
            // ShowApplicationsInGroup reads ScaledProductIcon48x48 for listed applications.
            ApplicationCore.Instance.Entities.Applications.LoadIcons();

            // A group is kept only if one of its applications passes four checks: it belongs to
            // the group, is not an EmulatedApplication, is a WinApiApplication and its executable
            // exists. The unknown group check and ShowApplicationsInGroup use the same four
            // checks, so a change to one should be matched in the others.
            var Groups = new List<Group>();
            bool GroupFound;
            foreach (var Group in ApplicationCore.Instance.Entities.Groups.Items)
            {
                GroupFound = false;
                foreach (var Application in ApplicationCore.Instance.Entities.Applications.Items)
                {
                    if (Application.ParentGroup != Group) { continue; }
                    if (Application is EmulatedApplication) { continue; }
                    if (!(Application is WinApiApplication)) { continue; }
                    if (!((WinApiApplication)Application).IsExecutableFileExist()) { continue; }
                    GroupFound = true;
                    break;
                }

                if (GroupFound) { Groups.Add(Group); }
            }
            var GroupComparer = new GroupComparer();
            Groups.Sort(GroupComparer);

            // The unknown group is tested separately and added after sorting, so it always sits
            // rightmost.
            GroupFound = false;
            foreach (var Application in ApplicationCore.Instance.Entities.Applications.Items)
            {
                if (Application.ParentGroup != ApplicationCore.Instance.Entities.Groups.UnknownGroup) { continue; }
                if (Application is EmulatedApplication) { continue; }
                if (!(Application is WinApiApplication)) { continue; }
                if (!((WinApiApplication)Application).IsExecutableFileExist()) { continue; }
                GroupFound = true;
                break;
            }
            if (GroupFound) { Groups.Add(ApplicationCore.Instance.Entities.Groups.UnknownGroup); }

            // Width fits the icons in one row: each icon is 50 wide with a 4 gap before each and
            // after the last. For 3 groups that is 3*50 + 4*4 = 166 before DPI scaling. Height is
            // 4 + 50 + 4 = 58. This replaces the designer's 384x250 size.
            int x = Support.Drawing.ScaleToDesktopDpi((Groups.Count * 50) + ((Groups.Count + 1) * 4), ApplicationCore.Instance.DesktopDpi);
            int y = Support.Drawing.ScaleToDesktopDpi(50 + 4 + 4, ApplicationCore.Instance.DesktopDpi);
            this.ClientSize = new Size(x, y);

            // Positions are kept in unscaled units and stepped by 54 (icon plus gap). They are
            // scaled only when bounds are set.
            int nextButtonPosition = 4;
            foreach (var Group in Groups)
            {
                var pictureBox = new PictureBox();
                // Bitmap(Image) makes a new bitmap, so each PictureBox holds its own copy of the
                // group icon.
                pictureBox.Image = new Bitmap(Group.ScaledIcon48x48);
                pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
                pictureBox.Bounds = new Rectangle(
                    Support.Drawing.ScaleToDesktopDpi(nextButtonPosition, ApplicationCore.Instance.DesktopDpi), 
                    Support.Drawing.ScaleToDesktopDpi(4, ApplicationCore.Instance.DesktopDpi), 
                    Support.Drawing.ScaleToDesktopDpi(50, ApplicationCore.Instance.DesktopDpi), 
                    Support.Drawing.ScaleToDesktopDpi(50, ApplicationCore.Instance.DesktopDpi));
                // The handlers read the Group back from Tag.
                pictureBox.Tag = Group;
                pictureBox.Click += this.ApplicationGroupIcon_Click;
                pictureBox.MouseEnter += this.ApplicationGroupIcon_MouseEnter;
                // Leaving a group icon resets the title through the same handler the application
                // icons use.
                pictureBox.MouseLeave += this.ApplicationIcon_MouseLeave;
                this.groupToolTip.SetToolTip(pictureBox, ApplicationCore.Instance.Localization.LocalizeString(Group.Name));
                this.groupsPanel.Controls.Add(pictureBox);

                nextButtonPosition = nextButtonPosition + 54;
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams Parameters = base.CreateParams;

                // A saved position of (0,0) counts as none, so the default placement is kept.
                if (ApplicationCore.Instance.Entities.ConfigurationSettings.LauncherFormPositionX == 0 &&
                    ApplicationCore.Instance.Entities.ConfigurationSettings.LauncherFormPositionY == 0)
                {
                    return Parameters;
                }
                int Value;
                Value = ApplicationCore.Instance.Entities.ConfigurationSettings.LauncherFormPositionX;
                // Each coordinate is applied only if it lies in [0, width) or [0, height) of the
                // primary screen. For example, X = 2000 on a 1920-wide screen is ignored, and the
                // other coordinate is still applied.
                if (Value >= 0) { if (Value < Screen.PrimaryScreen.Bounds.Width) { Parameters.X = Value; } }
                Value = ApplicationCore.Instance.Entities.ConfigurationSettings.LauncherFormPositionY;
                if (Value >= 0) { if (Value < Screen.PrimaryScreen.Bounds.Height) { Parameters.Y = Value; } }

                return Parameters;
            }
        }

        private void ApplicationGroupIcon_MouseEnter(object sender, EventArgs e)
        {
            this.Text = ApplicationCore.Instance.Localization.LocalizeString(((sender as PictureBox).Tag as Group).Name);
        }

        private void ApplicationGroupIcon_Click(object sender, EventArgs e)
        {
            // All group borders are cleared first, so only the clicked icon shows as selected.
            foreach (Control ControlToUnSelect in this.groupsPanel.Controls)
            {
                if (ControlToUnSelect is PictureBox) { (ControlToUnSelect as PictureBox).BorderStyle = BorderStyle.None; }
            }
            (sender as PictureBox).BorderStyle = BorderStyle.FixedSingle;

            this.ShowApplicationsInGroup((sender as PictureBox).Tag as Group);
        }

        private void ShowApplicationsInGroup(Group selectedGroup)
        {
            List<Application> Apps = new List<Application>();
            ApplicationComparer ApplicationComparer = new ApplicationComparer();

            Apps.Clear();
            foreach (var Application in ApplicationCore.Instance.Entities.Applications.Items)
            {
                if (Application.ParentGroup != selectedGroup) { continue; }
                if (Application is EmulatedApplication) { continue; }
                if (!(Application is WinApiApplication)) { continue; }
                if (!((WinApiApplication)Application).IsExecutableFileExist()) { continue; }
                Apps.Add(Application);
            }

            Apps.Sort(ApplicationComparer);

            // Prefering rows

            int iPerRow = (this.ClientSize.Width + Support.Drawing.ScaleToDesktopDpi(4, ApplicationCore.Instance.DesktopDpi)) / Support.Drawing.ScaleToDesktopDpi(54, ApplicationCore.Instance.DesktopDpi);
            // Icons per row come from the client width. With unscaled values and a width of 166,
            // (166 + 4) / 54 = 3 per row. The row count then sets the height as the groups panel
            // height plus rows * 54 + 4.
            int iPagesCount = Support.Math.GetPagesCount(Apps.Count, iPerRow);

            // Example: 2 rows add 2*54 + 4 = 112 units, scaled, below the groups panel.
            int newHeight = this.groupsPanel.Height + Support.Drawing.ScaleToDesktopDpi((iPagesCount * 54) + 4, ApplicationCore.Instance.DesktopDpi);
            this.ClientSize = new Size(this.ClientSize.Width, newHeight);

            // Placing of elements
            int nextButtonPosition = 4;
            int nextLineButtonPosition = 4;
            // Icons of the previously shown group are removed before this group's icons are added.
            this.applicationsPanel.Controls.Clear();
            foreach (var Application in Apps)
            {
                var pictureBox = new PictureBox();
                // The grey background marks the slot even when there is no product icon, because
                // the image is set only when ProductIcon48x48 has a value.
                pictureBox.BackColor = Color.FromArgb(224, 224, 224);
                if (Application.ProductIcon48x48.HasValue)
                {
                    pictureBox.Image = new Bitmap(Application.ScaledProductIcon48x48);
                }
                pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
                pictureBox.Bounds = new Rectangle(
                    Support.Drawing.ScaleToDesktopDpi(nextButtonPosition, ApplicationCore.Instance.DesktopDpi), 
                    Support.Drawing.ScaleToDesktopDpi(nextLineButtonPosition, ApplicationCore.Instance.DesktopDpi), 
                    Support.Drawing.ScaleToDesktopDpi(50, ApplicationCore.Instance.DesktopDpi), 
                    Support.Drawing.ScaleToDesktopDpi(50, ApplicationCore.Instance.DesktopDpi));
                pictureBox.Tag = Application;
                pictureBox.Click += this.ApplicationIcon_Click;
                pictureBox.MouseEnter += this.ApplicationIcon_MouseEnter;
                pictureBox.MouseLeave += this.ApplicationIcon_MouseLeave;
                this.groupToolTip.SetToolTip(pictureBox, Application.Properties.ProductName);
                this.applicationsPanel.Controls.Add(pictureBox);

                nextButtonPosition = nextButtonPosition + 54;
                // After each step the row wraps once the next scaled x passes the width minus 46.
                // With an unscaled width of 166, positions go 4, 58, 112, and then 166 > 120
                // wraps. That gives 3 per row, matching iPerRow.
                if (Support.Drawing.ScaleToDesktopDpi(nextButtonPosition, ApplicationCore.Instance.DesktopDpi) > this.ClientSize.Width - Support.Drawing.ScaleToDesktopDpi(46, ApplicationCore.Instance.DesktopDpi))
                {
                    nextButtonPosition = 4;
                    nextLineButtonPosition = nextLineButtonPosition + 54;
                }
            }
        }

        private void ApplicationIcon_MouseLeave(object sender, EventArgs e)
        {
            // The title falls back to the plain localized caption when the pointer leaves any
            // icon.
            this.Text = ApplicationCore.Instance.Localization.LocalizeString("Start the game");
        }

        private void ApplicationIcon_MouseEnter(object sender, EventArgs e)
        {
            // An icon without an Application in its Tag leaves the title unchanged.
            if ((sender as PictureBox).Tag == null) { return; }
            var currentApplication = (sender as PictureBox).Tag as Application;
            if (currentApplication == null) { return; }
            this.Text = ApplicationCore.Instance.Localization.LocalizeString("Start the game") + ": " + currentApplication.Properties.ProductName;
        }

        private void ApplicationIcon_Click(object sender, EventArgs e)
        {
            // The click starts the application stored in the icon's Tag.
            if ((sender as PictureBox).Tag == null) { return; }
            ((sender as PictureBox).Tag as Application).Run();
        }

        /// <summary>
        /// Clicking elsewhere deactivates and closes the launcher, so it acts as a popup.
        /// </summary>
        private void LauncherGroupsForm_Deactivate(object sender, EventArgs e)
        {
            this.Close();
        }

        private void LauncherGroupsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // These values feed CreateParams on the next creation. A form placed exactly at (0,0)
            // will not be restored there.
            ApplicationCore.Instance.Entities.ConfigurationSettings.LauncherFormPositionX = this.Left;
            ApplicationCore.Instance.Entities.ConfigurationSettings.LauncherFormPositionY = this.Top;
        }

        protected override void Dispose(bool disposing)
        {
            // components holds the tooltip, so disposing it releases the tooltip with the form.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// groupsPanel is docked top at 58 high, matching one 4 + 50 + 4 icon row, and
        /// applicationsPanel fills the rest. The form is top-most and hidden from the taskbar, and
        /// its Deactivate and FormClosing handlers are wired here.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("WinForms Designer", "VS")]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupsPanel = new System.Windows.Forms.Panel();
            this.groupToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.applicationsPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // groupsPanel
            // 
            this.groupsPanel.BackColor = System.Drawing.Color.White;
            this.groupsPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupsPanel.Location = new System.Drawing.Point(0, 0);
            this.groupsPanel.Name = "groupsPanel";
            this.groupsPanel.Size = new System.Drawing.Size(384, 58);
            this.groupsPanel.TabIndex = 0;
            // 
            // groupToolTip
            // 
            this.groupToolTip.UseAnimation = false;
            this.groupToolTip.UseFading = false;
            // 
            // applicationsPanel
            // 
            this.applicationsPanel.BackColor = System.Drawing.Color.White;
            this.applicationsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.applicationsPanel.Location = new System.Drawing.Point(0, 58);
            this.applicationsPanel.Name = "applicationsPanel";
            this.applicationsPanel.Size = new System.Drawing.Size(384, 192);
            this.applicationsPanel.TabIndex = 1;
            // 
            // LauncherGroupsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.ClientSize = new System.Drawing.Size(384, 250);
            this.Controls.Add(this.applicationsPanel);
            this.Controls.Add(this.groupsPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(333, 40);
            this.Name = "LauncherGroupsForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Start the game";
            this.TopMost = true;
            this.Deactivate += new System.EventHandler(this.LauncherGroupsForm_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LauncherGroupsForm_FormClosing);
            this.ResumeLayout(false);

        }
    }
}
