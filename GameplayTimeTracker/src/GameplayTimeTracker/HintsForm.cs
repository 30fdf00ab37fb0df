using System.Drawing;
using System.Windows.Forms;
using Support;

namespace GameplayTimeTracker
{
    /// <summary>
    /// Help window opened by the help buttons of the pages (ApplicationCore.DisplayHelpForm); it
    /// shows the hint text given in HintsText.
    /// </summary>
    internal class HintsForm : Form
    {
        private PictureBox hintsPictureBox;
        private Label hintsTextLabel;
        private Button closeButton;

        public HintsForm()
        {
            InitializeComponent();

            ApplicationCore.Instance.Localization.LocalizeForm(this);
            SupportControls.ScaleImagesInControl(this, ApplicationCore.Instance.DesktopDpi / 2.0f);
        }

        public string HintsText
        {
            get { return hintsTextLabel.Text; }
            set { hintsTextLabel.Text = value; }
        }

        #region Component Designer generated code

        /// <summary>Required method for Designer support - do not modify
        /// the contents of this method with the code editor.</summary>
        [System.CodeDom.Compiler.GeneratedCode("WinForms Designer", "VS")]
        private void InitializeComponent()
        {
            hintsPictureBox = new PictureBox();
            hintsTextLabel = new Label();
            closeButton = new Button();
            ((System.ComponentModel.ISupportInitialize)(hintsPictureBox)).BeginInit();
            SuspendLayout();

            // 
            // hintsPictureBox
            // 
            hintsPictureBox.Image = Properties.Resources.help_64;
            hintsPictureBox.Location = new Point(12, 12);
            hintsPictureBox.Name = "hintsPictureBox";
            hintsPictureBox.Size = new Size(64, 64);
            hintsPictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
            hintsPictureBox.TabIndex = 0;
            hintsPictureBox.TabStop = false;

            // 
            // hintsTextLabel
            // 
            hintsTextLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            hintsTextLabel.Location = new Point(88, 12);
            hintsTextLabel.Name = "hintsTextLabel";
            hintsTextLabel.Size = new Size(484, 250);
            hintsTextLabel.TabIndex = 1;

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
            closeButton.TabIndex = 2;
            closeButton.Text = "OK";
            closeButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            closeButton.UseVisualStyleBackColor = true;

            // 
            // HintsForm
            // 
            AcceptButton = closeButton;
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            CancelButton = closeButton;
            ClientSize = new Size(584, 328);
            Controls.Add(hintsPictureBox);
            Controls.Add(hintsTextLabel);
            Controls.Add(closeButton);
            Font = new Font("Verdana", 9.75F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "HintsForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Help";
            ((System.ComponentModel.ISupportInitialize)(hintsPictureBox)).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
