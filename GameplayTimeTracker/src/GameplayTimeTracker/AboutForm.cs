using System;
using System.Drawing;
using System.Windows.Forms;
using Support;

namespace GameplayTimeTracker
{
    /// <summary>
    /// About window (tray menu and the system menu of the program windows): product name, version,
    /// and home page; name and version are taken from the assembly attributes.
    /// </summary>
    internal class AboutForm : Form
    {
        private PictureBox productPictureBox;
        private Label productNameLabel;
        private Label versionLabel;
        private LinkLabel homePageLinkLabel;
        private Button closeButton;

        public AboutForm()
        {
            InitializeComponent();

            ApplicationCore.Instance.Localization.LocalizeForm(this);
            SupportControls.ScaleImagesInControl(this, ApplicationCore.Instance.DesktopDpi / 2.0f);

            this.Icon = Properties.Resources.main;
            this.Text = ApplicationCore.Instance.Localization.LocalizeString("{MenuItem_About}").TrimEnd('.');

            // Product name and version come from the AssemblyProduct and AssemblyVersion
            // attributes.
            productNameLabel.Text = System.Windows.Forms.Application.ProductName;
            versionLabel.Text = ApplicationCore.Instance.Localization.LocalizeString("version") + " " + System.Windows.Forms.Application.ProductVersion;
        }

        private void HomePageLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Helper.OpenApplicationHomePage();
        }

        #region Component Designer generated code

        /// <summary>Required method for Designer support - do not modify
        /// the contents of this method with the code editor.</summary>
        [System.CodeDom.Compiler.GeneratedCode("WinForms Designer", "VS")]
        private void InitializeComponent()
        {
            productPictureBox = new PictureBox();
            productNameLabel = new Label();
            versionLabel = new Label();
            homePageLinkLabel = new LinkLabel();
            closeButton = new Button();
            ((System.ComponentModel.ISupportInitialize)(productPictureBox)).BeginInit();
            SuspendLayout();

            // 
            // productPictureBox
            // 
            productPictureBox.Image = Properties.Resources.Gamepad;
            productPictureBox.Location = new Point(12, 12);
            productPictureBox.Name = "productPictureBox";
            productPictureBox.Size = new Size(64, 64);
            productPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            productPictureBox.TabIndex = 0;
            productPictureBox.TabStop = false;

            // 
            // productNameLabel
            // 
            productNameLabel.AutoSize = true;
            productNameLabel.Font = new Font("Segoe UI", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            productNameLabel.ForeColor = Color.SteelBlue;
            productNameLabel.Location = new Point(88, 12);
            productNameLabel.Name = "productNameLabel";
            productNameLabel.Size = new Size(200, 30);
            productNameLabel.TabIndex = 1;

            // 
            // versionLabel
            // 
            versionLabel.AutoSize = true;
            versionLabel.Location = new Point(90, 48);
            versionLabel.Name = "versionLabel";
            versionLabel.Size = new Size(100, 16);
            versionLabel.TabIndex = 2;

            // 
            // homePageLinkLabel
            // 
            homePageLinkLabel.AutoSize = true;
            homePageLinkLabel.LinkColor = Color.FromArgb(0, 96, 240);
            homePageLinkLabel.Location = new Point(90, 76);
            homePageLinkLabel.Name = "homePageLinkLabel";
            homePageLinkLabel.Size = new Size(108, 16);
            homePageLinkLabel.TabIndex = 3;
            homePageLinkLabel.TabStop = true;
            homePageLinkLabel.Text = "Visit homepage";
            homePageLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(HomePageLinkLabel_LinkClicked);

            // 
            // closeButton
            // 
            closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            closeButton.DialogResult = DialogResult.OK;
            closeButton.Location = new Point(322, 124);
            closeButton.Name = "closeButton";
            closeButton.Size = new Size(100, 30);
            closeButton.TabIndex = 4;
            closeButton.Text = "OK";
            closeButton.UseVisualStyleBackColor = true;

            // 
            // AboutForm
            // 
            AcceptButton = closeButton;
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            CancelButton = closeButton;
            ClientSize = new Size(434, 166);
            Controls.Add(productPictureBox);
            Controls.Add(productNameLabel);
            Controls.Add(versionLabel);
            Controls.Add(homePageLinkLabel);
            Controls.Add(closeButton);
            Font = new Font("Verdana", 9.75F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AboutForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "About";
            ((System.ComponentModel.ISupportInitialize)(productPictureBox)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
