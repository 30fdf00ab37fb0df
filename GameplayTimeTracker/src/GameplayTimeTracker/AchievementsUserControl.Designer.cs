namespace GameplayTimeTracker
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    internal partial class AchievementsUserControl
    {
        private IContainer components = null;
        private Button gamesChartButton;
        private Panel achievementsPanel;
        private TableLayoutPanel achievementsTableLayoutPanel;
        private Button groupsChartButton;
        private Button helpButton;

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">True to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AchievementsUserControl));
            this.gamesChartButton = new System.Windows.Forms.Button();
            this.achievementsPanel = new System.Windows.Forms.Panel();
            this.achievementsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.groupsChartButton = new System.Windows.Forms.Button();
            this.helpButton = new System.Windows.Forms.Button();
            this.achievementsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // gamesChartButton
            // 
            this.gamesChartButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.gamesChartButton.Image = ((System.Drawing.Image)(resources.GetObject("gamesChartButton.Image")));
            this.gamesChartButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.gamesChartButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.gamesChartButton.Location = new System.Drawing.Point(346, 547);
            this.gamesChartButton.Name = "gamesChartButton";
            this.gamesChartButton.Size = new System.Drawing.Size(220, 45);
            this.gamesChartButton.TabIndex = 1;
            this.gamesChartButton.Text = "Display games chart";
            this.gamesChartButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.gamesChartButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.gamesChartButton.Click += this.GamesChartButton_Click;
            // 
            // achievementsPanel
            // 
            this.achievementsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.achievementsPanel.AutoScroll = true;
            this.achievementsPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.achievementsPanel.Controls.Add(this.achievementsTableLayoutPanel);
            this.achievementsPanel.Location = new System.Drawing.Point(8, 8);
            this.achievementsPanel.Name = "achievementsPanel";
            this.achievementsPanel.Size = new System.Drawing.Size(784, 533);
            this.achievementsPanel.TabIndex = 0;
            // 
            // achievementsTableLayoutPanel
            // 
            this.achievementsTableLayoutPanel.AutoSize = true;
            this.achievementsTableLayoutPanel.BackColor = System.Drawing.SystemColors.Window;
            this.achievementsTableLayoutPanel.ColumnCount = 1;
            this.achievementsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.achievementsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.achievementsTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.achievementsTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.achievementsTableLayoutPanel.Name = "achievementsTableLayoutPanel";
            this.achievementsTableLayoutPanel.RowCount = 1;
            this.achievementsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.achievementsTableLayoutPanel.Size = new System.Drawing.Size(782, 0);
            this.achievementsTableLayoutPanel.TabIndex = 0;
            // 
            // groupsChartButton
            // 
            this.groupsChartButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.groupsChartButton.Image = ((System.Drawing.Image)(resources.GetObject("groupsChartButton.Image")));
            this.groupsChartButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.groupsChartButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.groupsChartButton.Location = new System.Drawing.Point(572, 547);
            this.groupsChartButton.Name = "groupsChartButton";
            this.groupsChartButton.Size = new System.Drawing.Size(220, 45);
            this.groupsChartButton.TabIndex = 2;
            this.groupsChartButton.Text = "Display groups chart";
            this.groupsChartButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.groupsChartButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.groupsChartButton.Click += this.GroupsChartButton_Click;
            // 
            // helpButton
            // 
            this.helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.helpButton.Image = global::GameplayTimeTracker.Properties.Resources.help_64;
            this.helpButton.Location = new System.Drawing.Point(748, 497);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(40, 40);
            this.helpButton.TabIndex = 19;
            this.helpButton.TabStop = false;
            this.helpButton.UseVisualStyleBackColor = true;
            this.helpButton.Click += this.HelpButton_Click;
            // 
            // AchievementsUserControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.helpButton);
            this.Controls.Add(this.groupsChartButton);
            this.Controls.Add(this.achievementsPanel);
            this.Controls.Add(this.gamesChartButton);
            this.Font = new System.Drawing.Font("Verdana", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Name = "AchievementsUserControl";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(800, 600);
            this.Load += this.AchievementsUserControl_Load;
            this.achievementsPanel.ResumeLayout(false);
            this.achievementsPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
