/*
 * Builds the window that shows a pie chart of gameplay time with its legend, two hint lines and
 * caption/value pairs for the group name and the total runtime. The chart and legend are linked to
 * each other in InitializeComponent through ParentChart and ChildChartLegend. The sector arrays
 * start empty, so callers fill the chart through PieChartControl and set the two text properties.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GameplayTimeTracker
{
    internal class PieChartForm : Form
    {
        /// <summary>
        /// Starts with empty SectorNames and SectorValues and eleven SectorColors; the legend is
        /// set to eleven items to match.
        /// </summary>
        internal Controls.PieChart myPieChart1;
        internal Controls.PieChartLegend myPieChartLegend1;
        private Label label12;
        private Label label1;
        private Label label3;
        private Label label2;
        internal Label totalRuntimeLabel;
        internal Label groupNameLabel;

        /// <summary>
        /// Name of the charted group; null (the chart of all groups) hides the group name line.
        /// </summary>
        public string GroupName
        {
            get { return groupNameLabel.Text; }
            set
            {
                groupNameLabel.Text = value;
                // Only null hides the line; an empty string keeps the caption and an empty value
                // visible.
                groupNameLabel.Visible = value != null;
                // label3 is the "Group name" caption, so it is hidden together with its value.
                label3.Visible = value != null;
            }
        }

        public string TotalRuntimeText
        {
            get { return totalRuntimeLabel.Text; }
            set { totalRuntimeLabel.Text = value; }
        }

        /// <summary>
        /// Callers set sector data on this control, since InitializeComponent leaves it with no
        /// sectors.
        /// </summary>
        public Controls.PieChart PieChartControl
        {
            get { return myPieChart1; }
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public PieChartForm()
        {
            InitializeComponent();
            // Runs after InitializeComponent, since before that the control fields are still null.
            ApplicationCore.Instance.Localization.LocalizeForm(this);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label12 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.totalRuntimeLabel = new System.Windows.Forms.Label();
            this.groupNameLabel = new System.Windows.Forms.Label();
            this.myPieChartLegend1 = new Controls.PieChartLegend();
            this.myPieChart1 = new Controls.PieChart();
            this.SuspendLayout();
            // 
            // label12
            // 
            this.label12.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom;
            this.label12.AutoSize = true;
            this.label12.ForeColor = System.Drawing.Color.Green;
            this.label12.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label12.Location = new System.Drawing.Point(10, 533);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(423, 16);
            this.label12.TabIndex = 15;
            this.label12.Text = "You can rotate the pie chart after pressing left mouse button.";
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom;
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.Green;
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(10, 517);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(497, 16);
            this.label1.TabIndex = 16;
            this.label1.Text = "You can highlight pie chart sectors by hovering mouse pointer over them.";
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom;
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(10, 453);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(86, 16);
            this.label3.TabIndex = 17;
            this.label3.Text = "Group name";
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom;
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(10, 485);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(96, 16);
            this.label2.TabIndex = 18;
            this.label2.Text = "Total runtime";
            // 
            // totalRuntimeLabel
            // 
            this.totalRuntimeLabel.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom;
            this.totalRuntimeLabel.AutoSize = true;
            this.totalRuntimeLabel.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.totalRuntimeLabel.ForeColor = System.Drawing.Color.SteelBlue;
            this.totalRuntimeLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.totalRuntimeLabel.Location = new System.Drawing.Point(10, 501);
            this.totalRuntimeLabel.Name = "totalRuntimeLabel";
            this.totalRuntimeLabel.Size = new System.Drawing.Size(29, 16);
            this.totalRuntimeLabel.TabIndex = 19;
            this.totalRuntimeLabel.Text = "---";
            // 
            // groupNameLabel
            // 
            this.groupNameLabel.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom;
            this.groupNameLabel.AutoSize = true;
            this.groupNameLabel.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupNameLabel.ForeColor = System.Drawing.Color.SteelBlue;
            this.groupNameLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.groupNameLabel.Location = new System.Drawing.Point(10, 469);
            this.groupNameLabel.Name = "groupNameLabel";
            this.groupNameLabel.Size = new System.Drawing.Size(29, 16);
            this.groupNameLabel.TabIndex = 20;
            this.groupNameLabel.Text = "---";
            // 
            // myPieChartLegend1
            // 
            this.myPieChartLegend1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right) | System.Windows.Forms.AnchorStyles.Bottom)));
            this.myPieChartLegend1.BackColor = System.Drawing.Color.White;
            this.myPieChartLegend1.CurrentSectorIndex = -1;
            this.myPieChartLegend1.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold);
            this.myPieChartLegend1.ForeColor = System.Drawing.Color.White;
            this.myPieChartLegend1.ItemCount = 11;
            this.myPieChartLegend1.Location = new System.Drawing.Point(523, 13);
            this.myPieChartLegend1.Margin = new System.Windows.Forms.Padding(4);
            this.myPieChartLegend1.Name = "myPieChartLegend1";
            this.myPieChartLegend1.ParentChart = this.myPieChart1;
            this.myPieChartLegend1.Size = new System.Drawing.Size(248, 536);
            this.myPieChartLegend1.TabIndex = 1;
            this.myPieChartLegend1.Text = "myPieChartLegend1";
            this.myPieChartLegend1.ValueWidth = 65;
            // 
            // myPieChart1
            // 
            this.myPieChart1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right) | System.Windows.Forms.AnchorStyles.Bottom)));
            this.myPieChart1.BackColor = System.Drawing.Color.White;
            this.myPieChart1.ChildChartLegend = this.myPieChartLegend1;
            this.myPieChart1.CurrentSectorIndex = -1;
            this.myPieChart1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.myPieChart1.Location = new System.Drawing.Point(13, 13);
            this.myPieChart1.Margin = new System.Windows.Forms.Padding(4);
            this.myPieChart1.Name = "myPieChart1";
            this.myPieChart1.PenColor = System.Drawing.Color.Black;
            this.myPieChart1.PenWidth = 0;
            this.myPieChart1.SectorColors = new System.Drawing.Color[] {
        System.Drawing.Color.IndianRed,
        System.Drawing.Color.Coral,
        System.Drawing.Color.Orange,
        System.Drawing.Color.Gold,
        System.Drawing.Color.YellowGreen,
        System.Drawing.Color.MediumAquamarine,
        System.Drawing.Color.LightBlue,
        System.Drawing.Color.SteelBlue,
        System.Drawing.Color.Plum,
        System.Drawing.Color.LightPink,
        System.Drawing.Color.Gray};
            this.myPieChart1.SectorNames = new string[0];
            this.myPieChart1.SectorValues = new float[0];
            this.myPieChart1.Size = new System.Drawing.Size(502, 436);
            this.myPieChart1.TabIndex = 0;
            this.myPieChart1.Text = "myPieChart1";
            this.myPieChart1.Thickness = 12;
            // 
            // PieChartForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.CausesValidation = false;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.totalRuntimeLabel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.groupNameLabel);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.myPieChartLegend1);
            this.Controls.Add(this.myPieChart1);
            this.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "PieChartForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Pie chart of gameplay time";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
