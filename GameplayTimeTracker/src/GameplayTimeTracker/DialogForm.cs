using System.Drawing;
using System.Windows.Forms;
using Support;

namespace GameplayTimeTracker
{
    /// <summary>
    /// Message box of the program (SupportMessages): a large picture, the message text and up to two
    /// buttons. The callers set the texts, images and dialog results of the buttons and hide the
    /// second one when only one is needed; the buttons are laid out from the right, so the first
    /// button then takes the place of the second.
    /// </summary>
    internal class DialogForm : Form
    {
        private PictureBox dialogPictureBox;
        private Label dialogTextLabel;
        private FlowLayoutPanel buttonsPanel;
        internal Button actionButton1;
        internal Button actionButton2;

        public DialogForm()
        {
            InitializeComponent();

            this.Text = System.Windows.Forms.Application.ProductName;
        }

        /// <summary>
        /// Picture beside the text, given at double size like the other images of the program.
        /// </summary>
        public Image DialogImage
        {
            get { return dialogPictureBox.Image; }
            set { dialogPictureBox.Image = value; }
        }

        /// <summary>
        /// Message text; the window grows in height to show all of it.
        /// </summary>
        public string DialogText
        {
            get { return dialogTextLabel.Text; }
            set
            {
                dialogTextLabel.Text = value;

                var textSize = TextRenderer.MeasureText(value ?? string.Empty, dialogTextLabel.Font,
                    new Size(dialogTextLabel.Width, int.MaxValue), TextFormatFlags.WordBreak);
                var contentHeight = System.Math.Max(dialogPictureBox.Bottom, dialogTextLabel.Top + textSize.Height) + dialogTextLabel.Top;
                dialogTextLabel.Height = contentHeight - 2 * dialogTextLabel.Top;
                ClientSize = new Size(ClientSize.Width, contentHeight + buttonsPanel.Height);
            }
        }

        /// <summary>
        /// The images are set by the callers after construction, so they are scaled to the desktop
        /// DPI only when the window is about to appear.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            SupportControls.ScaleImagesInControl(this, Drawing.GetDesktopDpi() / 2.0f);

            base.OnLoad(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (dialogPictureBox.Image != null)
                {
                    dialogPictureBox.Image.Dispose();
                    dialogPictureBox.Image = null;
                }
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>Required method for Designer support - do not modify
        /// the contents of this method with the code editor.</summary>
        [System.CodeDom.Compiler.GeneratedCode("WinForms Designer", "VS")]
        private void InitializeComponent()
        {
            dialogPictureBox = new PictureBox();
            dialogTextLabel = new Label();
            buttonsPanel = new FlowLayoutPanel();
            actionButton1 = new Button();
            actionButton2 = new Button();
            ((System.ComponentModel.ISupportInitialize)(dialogPictureBox)).BeginInit();
            buttonsPanel.SuspendLayout();
            SuspendLayout();

            // 
            // dialogPictureBox
            // 
            dialogPictureBox.Location = new Point(12, 12);
            dialogPictureBox.Name = "dialogPictureBox";
            dialogPictureBox.Size = new Size(64, 64);
            dialogPictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
            dialogPictureBox.TabIndex = 0;
            dialogPictureBox.TabStop = false;

            // 
            // dialogTextLabel
            // 
            dialogTextLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            dialogTextLabel.Location = new Point(88, 12);
            dialogTextLabel.Name = "dialogTextLabel";
            dialogTextLabel.Size = new Size(420, 64);
            dialogTextLabel.TabIndex = 1;
            dialogTextLabel.TextAlign = ContentAlignment.MiddleLeft;

            // 
            // buttonsPanel
            // 
            buttonsPanel.BackColor = SystemColors.ControlLight;
            buttonsPanel.Controls.Add(actionButton2);
            buttonsPanel.Controls.Add(actionButton1);
            buttonsPanel.Dock = DockStyle.Bottom;
            buttonsPanel.FlowDirection = FlowDirection.RightToLeft;
            buttonsPanel.Location = new Point(0, 88);
            buttonsPanel.Name = "buttonsPanel";
            buttonsPanel.Padding = new Padding(6);
            buttonsPanel.Size = new Size(520, 60);
            buttonsPanel.TabIndex = 2;

            // 
            // actionButton2
            // 
            actionButton2.ImageAlign = ContentAlignment.MiddleLeft;
            actionButton2.Name = "actionButton2";
            actionButton2.Size = new Size(150, 44);
            actionButton2.TabIndex = 1;
            actionButton2.TextImageRelation = TextImageRelation.ImageBeforeText;
            actionButton2.UseVisualStyleBackColor = true;

            // 
            // actionButton1
            // 
            actionButton1.ImageAlign = ContentAlignment.MiddleLeft;
            actionButton1.Name = "actionButton1";
            actionButton1.Size = new Size(150, 44);
            actionButton1.TabIndex = 0;
            actionButton1.TextImageRelation = TextImageRelation.ImageBeforeText;
            actionButton1.UseVisualStyleBackColor = true;

            // 
            // DialogForm
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(520, 148);
            Controls.Add(dialogPictureBox);
            Controls.Add(dialogTextLabel);
            Controls.Add(buttonsPanel);
            Font = new Font("Verdana", 9.75F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DialogForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(dialogPictureBox)).EndInit();
            buttonsPanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
