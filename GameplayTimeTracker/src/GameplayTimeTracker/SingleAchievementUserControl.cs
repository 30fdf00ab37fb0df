using System.Drawing;
using System.Windows.Forms;

namespace GameplayTimeTracker
{
    /// <summary>
    /// One row of the achievements page: the title, the current value and the three ranks with
    /// their thresholds. The ranks reached are drawn with a medal, the others greyed out.
    /// </summary>
    internal class SingleAchievementUserControl : UserControl
    {
        private Label titleLabel;
        private Label statusLabel;
        private PictureBox rank1PictureBox;
        private Label rank1Label;
        private Label rank1ThresholdLabel;
        private PictureBox rank2PictureBox;
        private Label rank2Label;
        private Label rank2ThresholdLabel;
        private PictureBox rank3PictureBox;
        private Label rank3Label;
        private Label rank3ThresholdLabel;
        private Panel separatorPanel;

        public SingleAchievementUserControl()
        {
            InitializeComponent();
        }

        public void SetTitle(string title)
        {
            titleLabel.Text = title;
        }

        public void SetStatus(string status)
        {
            statusLabel.Text = status;
        }

        public void SetRank1(string name, string threshold)
        {
            rank1Label.Text = name;
            rank1ThresholdLabel.Text = threshold;
        }

        public void SetRank2(string name, string threshold)
        {
            rank2Label.Text = name;
            rank2ThresholdLabel.Text = threshold;
        }

        public void SetRank3(string name, string threshold)
        {
            rank3Label.Text = name;
            rank3ThresholdLabel.Text = threshold;
        }

        /// <summary>
        /// Marks the ranks up to the given one (0 to 3) as reached; 0 means none.
        /// </summary>
        public void EnableRank(int rank)
        {
            EnableRank(rank >= 1, rank1PictureBox, rank1Label, rank1ThresholdLabel);
            EnableRank(rank >= 2, rank2PictureBox, rank2Label, rank2ThresholdLabel);
            EnableRank(rank >= 3, rank3PictureBox, rank3Label, rank3ThresholdLabel);
        }

        private static void EnableRank(bool reached, PictureBox medalPictureBox, Label nameLabel, Label thresholdLabel)
        {
            medalPictureBox.Visible = reached;
            nameLabel.Enabled = reached;
            thresholdLabel.Enabled = reached;
        }

        #region Component Designer generated code

        /// <summary>Required method for Designer support - do not modify
        /// the contents of this method with the code editor.</summary>
        [System.CodeDom.Compiler.GeneratedCode("WinForms Designer", "VS")]
        private void InitializeComponent()
        {
            titleLabel = new Label();
            statusLabel = new Label();
            rank1PictureBox = new PictureBox();
            rank1Label = new Label();
            rank1ThresholdLabel = new Label();
            rank2PictureBox = new PictureBox();
            rank2Label = new Label();
            rank2ThresholdLabel = new Label();
            rank3PictureBox = new PictureBox();
            rank3Label = new Label();
            rank3ThresholdLabel = new Label();
            separatorPanel = new Panel();
            ((System.ComponentModel.ISupportInitialize)(rank1PictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(rank2PictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(rank3PictureBox)).BeginInit();
            SuspendLayout();

            // 
            // titleLabel
            // 
            titleLabel.AutoSize = true;
            titleLabel.Font = new Font("Verdana", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            titleLabel.ForeColor = Color.SteelBlue;
            titleLabel.Location = new Point(6, 6);
            titleLabel.Name = "titleLabel";
            titleLabel.Size = new Size(40, 18);
            titleLabel.TabIndex = 0;

            // 
            // statusLabel
            // 
            statusLabel.AutoSize = true;
            statusLabel.Location = new Point(6, 30);
            statusLabel.Name = "statusLabel";
            statusLabel.Size = new Size(40, 16);
            statusLabel.TabIndex = 1;

            // 
            // rank1PictureBox
            // 
            rank1PictureBox.Image = Properties.Resources.Medal24;
            rank1PictureBox.Location = new Point(6, 56);
            rank1PictureBox.Name = "rank1PictureBox";
            rank1PictureBox.Size = new Size(24, 24);
            rank1PictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            rank1PictureBox.TabStop = false;

            // 
            // rank1Label
            // 
            rank1Label.AutoSize = true;
            rank1Label.Font = new Font("Verdana", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            rank1Label.Location = new Point(34, 52);
            rank1Label.Name = "rank1Label";
            rank1Label.Size = new Size(40, 16);
            rank1Label.TabIndex = 2;

            // 
            // rank1ThresholdLabel
            // 
            rank1ThresholdLabel.AutoSize = true;
            rank1ThresholdLabel.Font = new Font("Verdana", 8.25F);
            rank1ThresholdLabel.Location = new Point(34, 70);
            rank1ThresholdLabel.Name = "rank1ThresholdLabel";
            rank1ThresholdLabel.Size = new Size(40, 14);
            rank1ThresholdLabel.TabIndex = 3;

            // 
            // rank2PictureBox
            // 
            rank2PictureBox.Image = Properties.Resources.Medal24;
            rank2PictureBox.Location = new Point(256, 56);
            rank2PictureBox.Name = "rank2PictureBox";
            rank2PictureBox.Size = new Size(24, 24);
            rank2PictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            rank2PictureBox.TabStop = false;

            // 
            // rank2Label
            // 
            rank2Label.AutoSize = true;
            rank2Label.Font = new Font("Verdana", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            rank2Label.Location = new Point(284, 52);
            rank2Label.Name = "rank2Label";
            rank2Label.Size = new Size(40, 16);
            rank2Label.TabIndex = 4;

            // 
            // rank2ThresholdLabel
            // 
            rank2ThresholdLabel.AutoSize = true;
            rank2ThresholdLabel.Font = new Font("Verdana", 8.25F);
            rank2ThresholdLabel.Location = new Point(284, 70);
            rank2ThresholdLabel.Name = "rank2ThresholdLabel";
            rank2ThresholdLabel.Size = new Size(40, 14);
            rank2ThresholdLabel.TabIndex = 5;

            // 
            // rank3PictureBox
            // 
            rank3PictureBox.Image = Properties.Resources.Medal24;
            rank3PictureBox.Location = new Point(506, 56);
            rank3PictureBox.Name = "rank3PictureBox";
            rank3PictureBox.Size = new Size(24, 24);
            rank3PictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            rank3PictureBox.TabStop = false;

            // 
            // rank3Label
            // 
            rank3Label.AutoSize = true;
            rank3Label.Font = new Font("Verdana", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            rank3Label.Location = new Point(534, 52);
            rank3Label.Name = "rank3Label";
            rank3Label.Size = new Size(40, 16);
            rank3Label.TabIndex = 6;

            // 
            // rank3ThresholdLabel
            // 
            rank3ThresholdLabel.AutoSize = true;
            rank3ThresholdLabel.Font = new Font("Verdana", 8.25F);
            rank3ThresholdLabel.Location = new Point(534, 70);
            rank3ThresholdLabel.Name = "rank3ThresholdLabel";
            rank3ThresholdLabel.Size = new Size(40, 14);
            rank3ThresholdLabel.TabIndex = 7;

            // 
            // separatorPanel
            // 
            separatorPanel.BackColor = Color.Silver;
            separatorPanel.Dock = DockStyle.Bottom;
            separatorPanel.Location = new Point(0, 91);
            separatorPanel.Name = "separatorPanel";
            separatorPanel.Size = new Size(760, 1);
            separatorPanel.TabIndex = 8;

            // 
            // SingleAchievementUserControl
            // 
            AutoScaleMode = AutoScaleMode.Inherit;
            BackColor = SystemColors.Window;
            Controls.Add(titleLabel);
            Controls.Add(statusLabel);
            Controls.Add(rank1PictureBox);
            Controls.Add(rank1Label);
            Controls.Add(rank1ThresholdLabel);
            Controls.Add(rank2PictureBox);
            Controls.Add(rank2Label);
            Controls.Add(rank2ThresholdLabel);
            Controls.Add(rank3PictureBox);
            Controls.Add(rank3Label);
            Controls.Add(rank3ThresholdLabel);
            Controls.Add(separatorPanel);
            Font = new Font("Verdana", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            Margin = new Padding(0);
            Name = "SingleAchievementUserControl";
            Size = new Size(760, 92);
            ((System.ComponentModel.ISupportInitialize)(rank1PictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(rank2PictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(rank3PictureBox)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
