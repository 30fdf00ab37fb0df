using System.Drawing;
using System.Windows.Forms;
using Support;
using Support.WindowsWinApi;

namespace GameplayTimeTracker
{
    internal class GroupForm : Form
    {
        private readonly Group group;

        private System.ComponentModel.IContainer components;
        private Label groupNameLabel;
        private GroupBox groupBox1;
        private Label label5;
        private Button button1;
        private Button button3;
        private Button exitButton;
        private OpenFileDialog openIconFileDialog;
        private TextBox groupNameTextBox;
        private TextBox groupIconFileNameTextBox;
        private PictureBox iconPictureBox;

        public GroupForm(Group group)
        {
            this.group = group;

            InitializeComponent();

            ApplicationCore.Instance.Localization.LocalizeForm(this);
            SupportControls.ScaleImagesInControl(this, ApplicationCore.Instance.DesktopDpi / 2.0f);

            openIconFileDialog.Filter =
                string.Format("{0} (*.png;*.bmp;*.jpg)|*.png;*.bmp;*.jpg|{1} (*.ico)|*.ico|{2} (*.exe;*.dll)|*.exe;*.dll",
                    ApplicationCore.Instance.Localization.LocalizeString("{FileFormat_Images}"),
                    ApplicationCore.Instance.Localization.LocalizeString("{FileFormat_Icons}"),
                    ApplicationCore.Instance.Localization.LocalizeString("{FileFormat_Executables}"));
        }

        public void ShowGroupIcon()
        {
            if (Tag == null)
            {
                return;
            }

            var group = Tag as Group;

            if (iconPictureBox.Image != null)
            {
                iconPictureBox.Image.Dispose();
                iconPictureBox.Image = null;
            }

            if (group != null)
            {
                iconPictureBox.Image = Drawing.GetScaledImage(
                    ApplicationCore.Instance.GroupIcons.Images[group.Id.ToString()],
                        Drawing.ScaleToDesktopDpi(32, ApplicationCore.Instance.DesktopDpi),
                        Drawing.ScaleToDesktopDpi(32, ApplicationCore.Instance.DesktopDpi));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                if (iconPictureBox.Image != null)
                {
                    iconPictureBox.Image.Dispose();
                    iconPictureBox.Image = null;
                }

                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private System.Drawing.Bitmap GetNewImage()
        {
            return Icons.ExtractIconFromFile(groupIconFileNameTextBox.Text, 96);
        }

        private void ApplicationForm_Load(object sender, System.EventArgs e)
        {
            groupNameTextBox.Text = group.Name;

            ShowGroupIcon();
        }

        private void Button3_Click(object sender, System.EventArgs e)
        {
            string errorMessage = null;

            if (string.IsNullOrWhiteSpace(groupNameTextBox.Text))
            {
                errorMessage = string.Format("{0}:\r\n\n\"{1}\"",
                    ApplicationCore.Instance.Localization.LocalizeString("{ErrorMessage_FormFieldIsRequired}"),
                    ApplicationCore.Instance.Localization.LocalizeString(groupNameLabel.Text));
            }

            if (errorMessage != null)
            {
                SupportMessages.ShowErrorMessage(this, errorMessage);
                return;
            }

            if (Tag == null)
            {
                return;
            }

            var group = Tag as Group;
            var needAdd = group.Id == 0;
            var needUpdateIcon = needAdd;

            if (groupNameTextBox.Text != string.Empty)
            {
                group.Name = groupNameTextBox.Text;
            }

            if (groupIconFileNameTextBox.Text != string.Empty)
            {
                var newImage = GetNewImage();

                if (newImage != null)
                {
                    group.ResetIcon();

                    if ((newImage.Width > 96) || (newImage.Height > 96))
                    {
                        group.Icon.Bitmap = Drawing.GetScaledImage(newImage, 96, 96);
                    }
                    else
                    {
                        group.Icon.Bitmap = newImage;
                    }

                    needUpdateIcon = true;
                }
            }

            if (!group.Save())
            {
                return;
            }

            if (needAdd)
            {
                ApplicationCore.Instance.Entities.Groups.AddGroup(group);
            }

            if (needUpdateIcon)
            {
                using (var iconScaledBitmap = Drawing.GetScaledImage(group.Icon.Bitmap,
                        Drawing.ScaleToDesktopDpi(48, ApplicationCore.Instance.DesktopDpi),
                        Drawing.ScaleToDesktopDpi(48, ApplicationCore.Instance.DesktopDpi)))
                {
                    ApplicationCore.Instance.GroupIcons.Images.RemoveByKey(group.Id.ToString());
                    ApplicationCore.Instance.GroupIcons.Images.Add(group.Id.ToString(), new Bitmap(iconScaledBitmap));
                }
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void Button4_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }        

        private void Button1_Click(object sender, System.EventArgs e)
        {
            try
            {
                var parent = FXClass.FormDisable(this);

                if (openIconFileDialog.ShowDialog(parent) == DialogResult.OK)
                {
                    groupIconFileNameTextBox.Text = openIconFileDialog.FileName;

                    iconPictureBox.Image = Drawing.GetScaledImage(GetNewImage(),
                        Drawing.ScaleToDesktopDpi(32, ApplicationCore.Instance.DesktopDpi),
                        Drawing.ScaleToDesktopDpi(32, ApplicationCore.Instance.DesktopDpi));
                }
            }
            finally
            {
                FXClass.FormEnable(this);
            }
        }

        #region Component Designer generated code

        /// <summary>Required method for Designer support - do not modify
        /// the contents of this method with the code editor.</summary>
        [System.CodeDom.Compiler.GeneratedCode("WinForms Designer", "VS")]
        private void InitializeComponent()
        {
            groupNameLabel = new Label();
            groupBox1 = new GroupBox();
            button1 = new Button();
            label5 = new Label();
            groupIconFileNameTextBox = new TextBox();
            groupNameTextBox = new TextBox();
            openIconFileDialog = new OpenFileDialog();
            exitButton = new Button();
            button3 = new Button();
            iconPictureBox = new PictureBox();
            groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(iconPictureBox)).BeginInit();
            SuspendLayout();

            // 
            // groupNameLabel
            //
            groupNameLabel.AutoSize = true;
            groupNameLabel.ForeColor = SystemColors.ControlText;
            groupNameLabel.ImeMode = ImeMode.NoControl;
            groupNameLabel.Location = new System.Drawing.Point(6, 25);
            groupNameLabel.Name = "groupNameLabel";
            groupNameLabel.Size = new System.Drawing.Size(86, 16);
            groupNameLabel.TabIndex = 0;
            groupNameLabel.Text = "Group name";

            // 
            // groupBox1
            //
            groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBox1.Controls.Add(button1);
            groupBox1.Controls.Add(label5);
            groupBox1.Controls.Add(groupIconFileNameTextBox);
            groupBox1.Controls.Add(groupNameTextBox);
            groupBox1.Controls.Add(groupNameLabel);
            groupBox1.ForeColor = System.Drawing.Color.SteelBlue;
            groupBox1.Location = new System.Drawing.Point(12, 12);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(600, 90);
            groupBox1.TabIndex = 1;
            groupBox1.TabStop = false;
            groupBox1.Text = "Information";

            // 
            // button1
            //
            button1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button1.ForeColor = SystemColors.ControlText;
            button1.Image = Properties.Resources.edit_2_32;
            button1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            button1.ImeMode = ImeMode.NoControl;
            button1.Location = new System.Drawing.Point(394, 51);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(200, 30);
            button1.TabIndex = 10;
            button1.Text = "Select file";
            button1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            button1.TextImageRelation = TextImageRelation.ImageBeforeText;
            button1.UseVisualStyleBackColor = true;
            button1.Click += new System.EventHandler(Button1_Click);

            // 
            // label5
            //
            label5.AutoSize = true;
            label5.ForeColor = SystemColors.ControlText;
            label5.ImeMode = ImeMode.NoControl;
            label5.Location = new System.Drawing.Point(6, 54);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(102, 16);
            label5.TabIndex = 9;
            label5.Text = "Group icon file";

            // 
            // groupIconFileNameTextBox
            //
            groupIconFileNameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupIconFileNameTextBox.ForeColor = SystemColors.ControlText;
            groupIconFileNameTextBox.Location = new System.Drawing.Point(202, 51);
            groupIconFileNameTextBox.Name = "groupIconFileNameTextBox";
            groupIconFileNameTextBox.ReadOnly = true;
            groupIconFileNameTextBox.Size = new System.Drawing.Size(186, 23);
            groupIconFileNameTextBox.TabIndex = 6;

            // 
            // groupNameTextBox
            //
            groupNameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupNameTextBox.ForeColor = SystemColors.ControlText;
            groupNameTextBox.Location = new System.Drawing.Point(202, 22);
            groupNameTextBox.Name = "groupNameTextBox";
            groupNameTextBox.Size = new System.Drawing.Size(392, 23);
            groupNameTextBox.TabIndex = 1;

            // 
            // openIconFileDialog
            //
            openIconFileDialog.RestoreDirectory = true;
            openIconFileDialog.Title = "Select icon file";

            // 
            // exitButton
            //
            exitButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            exitButton.DialogResult = DialogResult.Cancel;
            exitButton.Image = Properties.Resources.remove_64;
            exitButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            exitButton.ImeMode = ImeMode.NoControl;
            exitButton.Location = new System.Drawing.Point(392, 115);
            exitButton.Name = "exitButton";
            exitButton.Size = new System.Drawing.Size(220, 45);
            exitButton.TabIndex = 6;
            exitButton.Text = "Discard changes and return";
            exitButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            exitButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            exitButton.UseVisualStyleBackColor = true;
            exitButton.Click += new System.EventHandler(Button4_Click);

            // 
            // button3
            //
            button3.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button3.Image = Properties.Resources.ok_64;
            button3.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            button3.ImeMode = ImeMode.NoControl;
            button3.Location = new System.Drawing.Point(166, 115);
            button3.Name = "button3";
            button3.Size = new System.Drawing.Size(220, 45);
            button3.TabIndex = 5;
            button3.Text = "Apply changes and return";
            button3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            button3.TextImageRelation = TextImageRelation.ImageBeforeText;
            button3.UseVisualStyleBackColor = true;
            button3.Click += new System.EventHandler(Button3_Click);

            // 
            // iconPictureBox
            //
            iconPictureBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            iconPictureBox.BackgroundImageLayout = ImageLayout.Center;
            iconPictureBox.BorderStyle = BorderStyle.FixedSingle;
            iconPictureBox.ImeMode = ImeMode.NoControl;
            iconPictureBox.Location = new System.Drawing.Point(12, 115);
            iconPictureBox.Name = "iconPictureBox";
            iconPictureBox.Size = new System.Drawing.Size(45, 45);
            iconPictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
            iconPictureBox.TabIndex = 12;
            iconPictureBox.TabStop = false;

            // 
            // GroupForm
            //
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;

            CancelButton = exitButton;
            ClientSize = new System.Drawing.Size(624, 172);
            Controls.Add(groupBox1);
            Controls.Add(exitButton);
            Controls.Add(button3);
            Controls.Add(iconPictureBox);
            Font = new System.Drawing.Font("Verdana", 9.75F);
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(640, 180 + 30);
            Name = "GroupForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Group of games";

            // 
            // ApplicationForm_Load
            // 
            Load += new System.EventHandler(ApplicationForm_Load);

            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(iconPictureBox)).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
