using System;
using System.Drawing;
using System.Windows.Forms;
using Support;

namespace GameplayTimeTracker
{
    /// <summary>
    /// Start-up tips, shown by the main window while DisplayStartupTips is set. The tips are the
    /// help texts of the pages; the arrow buttons step through them in a circle, and clearing the
    /// check box turns the tips off (the same setting as on the settings page).
    /// </summary>
    internal class StartupTipsForm : Form
    {
        /// <summary>
        /// Localization keys of the tips, in the order of the main window pages.
        /// </summary>
        private static readonly string[] TipKeys = new string[]
        {
            "{Hint_ListOfGroups}",
            "{Hint_ListOfApplications}",
            "{Hint_Achievements}",
            "{Hint_Statistics}",
            "{Hint_GameDetection}",
        };

        private int tipIndex;

        private PictureBox tipPictureBox;
        private Label tipTitleLabel;
        private Label tipTextLabel;
        private Button previousTipButton;
        private Button nextTipButton;
        private Button closeButton;
        private CheckBox displayStartupTipsCheckBox;

        public StartupTipsForm()
        {
            InitializeComponent();

            ApplicationCore.Instance.Localization.LocalizeForm(this);
            SupportControls.ScaleImagesInControl(this, ApplicationCore.Instance.DesktopDpi / 2.0f);

            displayStartupTipsCheckBox.Checked = ApplicationCore.Instance.Entities.ConfigurationSettings.DisplayStartupTips;
            ShowTip(0);
        }

        /// <summary>
        /// Shows the tip at the given index; indexes outside the list wrap around, so -1 is the
        /// last tip.
        /// </summary>
        private void ShowTip(int index)
        {
            tipIndex = ((index % TipKeys.Length) + TipKeys.Length) % TipKeys.Length;
            tipTextLabel.Text = ApplicationCore.Instance.Localization.LocalizeString(TipKeys[tipIndex]);
        }

        private void PreviousTipButton_Click(object sender, EventArgs e)
        {
            ShowTip(tipIndex - 1);
        }

        private void NextTipButton_Click(object sender, EventArgs e)
        {
            ShowTip(tipIndex + 1);
        }

        private void StartupTipsForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            ApplicationCore.Instance.Entities.ConfigurationSettings.DisplayStartupTips = displayStartupTipsCheckBox.Checked;
        }

        #region Component Designer generated code

        /// <summary>Required method for Designer support - do not modify
        /// the contents of this method with the code editor.</summary>
        [System.CodeDom.Compiler.GeneratedCode("WinForms Designer", "VS")]
        private void InitializeComponent()
        {
            tipPictureBox = new PictureBox();
            tipTitleLabel = new Label();
            tipTextLabel = new Label();
            previousTipButton = new Button();
            nextTipButton = new Button();
            closeButton = new Button();
            displayStartupTipsCheckBox = new CheckBox();
            ((System.ComponentModel.ISupportInitialize)(tipPictureBox)).BeginInit();
            SuspendLayout();

            // 
            // tipPictureBox
            // 
            tipPictureBox.Image = Properties.Resources.dialog_info_128;
            tipPictureBox.Location = new Point(12, 12);
            tipPictureBox.Name = "tipPictureBox";
            tipPictureBox.Size = new Size(64, 64);
            tipPictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
            tipPictureBox.TabIndex = 0;
            tipPictureBox.TabStop = false;

            // 
            // tipTitleLabel
            // 
            tipTitleLabel.AutoSize = true;
            tipTitleLabel.Font = new Font("Segoe UI", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            tipTitleLabel.ForeColor = Color.SteelBlue;
            tipTitleLabel.Location = new Point(86, 12);
            tipTitleLabel.Name = "tipTitleLabel";
            tipTitleLabel.Size = new Size(120, 25);
            tipTitleLabel.TabIndex = 1;
            tipTitleLabel.Text = "Did you know...";

            // 
            // tipTextLabel
            // 
            tipTextLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tipTextLabel.Location = new Point(88, 46);
            tipTextLabel.Name = "tipTextLabel";
            tipTextLabel.Size = new Size(484, 216);
            tipTextLabel.TabIndex = 2;

            // 
            // previousTipButton
            // 
            previousTipButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            previousTipButton.Image = Properties.Resources.previous_64;
            previousTipButton.Location = new Point(12, 272);
            previousTipButton.Name = "previousTipButton";
            previousTipButton.Size = new Size(45, 45);
            previousTipButton.TabIndex = 3;
            previousTipButton.UseVisualStyleBackColor = true;
            previousTipButton.Click += new EventHandler(PreviousTipButton_Click);

            // 
            // nextTipButton
            // 
            nextTipButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            nextTipButton.Image = Properties.Resources.next_64;
            nextTipButton.Location = new Point(63, 272);
            nextTipButton.Name = "nextTipButton";
            nextTipButton.Size = new Size(45, 45);
            nextTipButton.TabIndex = 4;
            nextTipButton.UseVisualStyleBackColor = true;
            nextTipButton.Click += new EventHandler(NextTipButton_Click);

            // 
            // displayStartupTipsCheckBox
            // 
            displayStartupTipsCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            displayStartupTipsCheckBox.AutoSize = true;
            displayStartupTipsCheckBox.Location = new Point(120, 285);
            displayStartupTipsCheckBox.Name = "displayStartupTipsCheckBox";
            displayStartupTipsCheckBox.Size = new Size(174, 20);
            displayStartupTipsCheckBox.TabIndex = 5;
            displayStartupTipsCheckBox.Text = "Display tips at startup";
            displayStartupTipsCheckBox.UseVisualStyleBackColor = true;

            // 
            // closeButton
            // 
            closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            closeButton.DialogResult = DialogResult.OK;
            closeButton.Image = Properties.Resources.ok_64;
            closeButton.ImageAlign = ContentAlignment.MiddleLeft;
            closeButton.Location = new Point(422, 272);
            closeButton.Name = "closeButton";
            closeButton.Size = new Size(150, 44);
            closeButton.TabIndex = 6;
            closeButton.Text = "OK";
            closeButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            closeButton.UseVisualStyleBackColor = true;

            // 
            // StartupTipsForm
            // 
            AcceptButton = closeButton;
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            CancelButton = closeButton;
            ClientSize = new Size(584, 328);
            Controls.Add(tipPictureBox);
            Controls.Add(tipTitleLabel);
            Controls.Add(tipTextLabel);
            Controls.Add(previousTipButton);
            Controls.Add(nextTipButton);
            Controls.Add(displayStartupTipsCheckBox);
            Controls.Add(closeButton);
            Font = new Font("Verdana", 9.75F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "StartupTipsForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Tips";
            FormClosed += new FormClosedEventHandler(StartupTipsForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(tipPictureBox)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
