using System;
using System.Drawing;
using System.Windows.Forms;
using Support;

namespace GameplayTimeTracker
{
    /// <summary>
    /// "Last played game" page: the game played last with its icon, and the figures of its last
    /// session beside its totals. The main window calls ShowRecentApplication after a game exits
    /// or the games list changes; the page shows the most recent game itself when it first loads.
    /// </summary>
    internal class RecentGameUserControl : UserControl
    {
        private PictureBox applicationIconPictureBox;
        private Label applicationNameLabel;
        private Label lastRunLabel;
        private DataGridView sessionDataGridView;
        private DataGridViewTextBoxColumn parameterColumn;
        private DataGridViewTextBoxColumn lastSessionColumn;
        private DataGridViewTextBoxColumn totalColumn;

        public RecentGameUserControl()
        {
            InitializeComponent();

            sessionDataGridView.RowTemplate.Height = Drawing.ScaleToDesktopDpi(sessionDataGridView.RowTemplate.Height, ApplicationCore.Instance.DesktopDpi);
        }

        /// <summary>
        /// Shows the given game; null (no game has been played yet) empties the page.
        /// </summary>
        public void ShowRecentApplication(Application application)
        {
            sessionDataGridView.Rows.Clear();

            if (application == null)
            {
                applicationIconPictureBox.Image = null;
                applicationNameLabel.Text = ApplicationCore.Instance.Localization.LocalizeString("No game has been played yet");
                lastRunLabel.Text = string.Empty;
                return;
            }

            // The icon is cached by the application, so it is not disposed here.
            applicationIconPictureBox.Image = application.ScaledProductIcon48x48;
            applicationNameLabel.Text = application.Properties.ProductName;
            lastRunLabel.Text = ApplicationCore.Instance.Localization.LocalizeString("Last run") + ": " +
                Helper.DateTimeToString(application.Statistics.LastRunDateTime.LocalDateTime);

            var statistics = application.Statistics;
            AddRow("Full runtime", new CustomTimeSpan(statistics.Runtime.Last.Full).ToString(), new CustomTimeSpan(statistics.Runtime.Total.Full).ToString());
            AddRow("Interactive runtime", new CustomTimeSpan(statistics.Runtime.Last.Interactive).ToString(), new CustomTimeSpan(statistics.Runtime.Total.Interactive).ToString());
            AddRow("Number of sessions", string.Empty, statistics.RunCount.ToString("n0"));
            AddRow("Mouse movement distance, px", statistics.Mouse.LastPointerMovementDistance.ToString("n0"), statistics.Mouse.TotalPointerMovementDistance.ToString("n0"));
            AddRow("Mouse wheel rotation, revs", statistics.Mouse.LastWheelRotation.ToString("n0"), statistics.Mouse.TotalWheelRotation.ToString("n0"));
            AddRow("Mouse button click count", statistics.Mouse.LastButtonClickCount.ToString("n0"), statistics.Mouse.TotalButtonClickCount.ToString("n0"));
            AddRow("Keyboard key press count", statistics.Keyboard.LastKeyPressCount.ToString("n0"), statistics.Keyboard.TotalKeyPressCount.ToString("n0"));
            AddRow("Game controller button press count", statistics.GameController.LastButtonPressCount.ToString("n0"), statistics.GameController.TotalButtonPressCount.ToString("n0"));
        }

        private void AddRow(string parameter, string lastSessionValue, string totalValue)
        {
            sessionDataGridView.Rows.Add(ApplicationCore.Instance.Localization.LocalizeString(parameter), lastSessionValue, totalValue);
        }

        private void RecentGameUserControl_Load(object sender, EventArgs e)
        {
            // The entities exist only after the core reports initialization.
            if (!ApplicationCore.Instance.Initialized)
            {
                return;
            }

            ShowRecentApplication(ApplicationCore.Instance.Entities.Applications.GetRecentApplication());
        }

        #region Component Designer generated code

        /// <summary>Required method for Designer support - do not modify
        /// the contents of this method with the code editor.</summary>
        [System.CodeDom.Compiler.GeneratedCode("WinForms Designer", "VS")]
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            applicationIconPictureBox = new PictureBox();
            applicationNameLabel = new Label();
            lastRunLabel = new Label();
            sessionDataGridView = new DataGridView();
            parameterColumn = new DataGridViewTextBoxColumn();
            lastSessionColumn = new DataGridViewTextBoxColumn();
            totalColumn = new DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(applicationIconPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sessionDataGridView)).BeginInit();
            SuspendLayout();

            // 
            // applicationIconPictureBox
            // 
            applicationIconPictureBox.Location = new Point(8, 8);
            applicationIconPictureBox.Name = "applicationIconPictureBox";
            applicationIconPictureBox.Size = new Size(48, 48);
            applicationIconPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            applicationIconPictureBox.TabIndex = 0;
            applicationIconPictureBox.TabStop = false;

            // 
            // applicationNameLabel
            // 
            applicationNameLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            applicationNameLabel.AutoEllipsis = true;
            applicationNameLabel.Font = new Font("Segoe UI", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            applicationNameLabel.ForeColor = Color.SteelBlue;
            applicationNameLabel.Location = new Point(64, 6);
            applicationNameLabel.Name = "applicationNameLabel";
            applicationNameLabel.Size = new Size(728, 28);
            applicationNameLabel.TabIndex = 1;

            // 
            // lastRunLabel
            // 
            lastRunLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lastRunLabel.Location = new Point(66, 36);
            lastRunLabel.Name = "lastRunLabel";
            lastRunLabel.Size = new Size(726, 20);
            lastRunLabel.TabIndex = 2;

            // 
            // sessionDataGridView
            // 
            sessionDataGridView.AllowUserToAddRows = false;
            sessionDataGridView.AllowUserToDeleteRows = false;
            sessionDataGridView.AllowUserToResizeColumns = false;
            sessionDataGridView.AllowUserToResizeRows = false;
            sessionDataGridView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            sessionDataGridView.BackgroundColor = SystemColors.Control;
            sessionDataGridView.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            sessionDataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            sessionDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            sessionDataGridView.Columns.AddRange(new DataGridViewColumn[] {
            parameterColumn,
            lastSessionColumn,
            totalColumn});
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Window;
            dataGridViewCellStyle1.Font = new Font("Verdana", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle1.Padding = new Padding(5);
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
            sessionDataGridView.DefaultCellStyle = dataGridViewCellStyle1;
            sessionDataGridView.EditMode = DataGridViewEditMode.EditProgrammatically;
            sessionDataGridView.Location = new Point(8, 66);
            sessionDataGridView.MultiSelect = false;
            sessionDataGridView.Name = "sessionDataGridView";
            sessionDataGridView.ReadOnly = true;
            sessionDataGridView.RowHeadersVisible = false;
            sessionDataGridView.RowTemplate.Height = 32;
            sessionDataGridView.ScrollBars = ScrollBars.Vertical;
            sessionDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            sessionDataGridView.Size = new Size(784, 526);
            sessionDataGridView.TabIndex = 3;

            // 
            // parameterColumn
            // 
            parameterColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            parameterColumn.HeaderText = "Parameter";
            parameterColumn.Name = "parameterColumn";
            parameterColumn.ReadOnly = true;
            parameterColumn.SortMode = DataGridViewColumnSortMode.NotSortable;

            // 
            // lastSessionColumn
            // 
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleRight;
            lastSessionColumn.DefaultCellStyle = dataGridViewCellStyle2;
            lastSessionColumn.HeaderText = "Last session";
            lastSessionColumn.Name = "lastSessionColumn";
            lastSessionColumn.ReadOnly = true;
            lastSessionColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            lastSessionColumn.Width = 200;

            // 
            // totalColumn
            // 
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleRight;
            totalColumn.DefaultCellStyle = dataGridViewCellStyle3;
            totalColumn.HeaderText = "Total";
            totalColumn.Name = "totalColumn";
            totalColumn.ReadOnly = true;
            totalColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            totalColumn.Width = 200;

            // 
            // RecentGameUserControl
            // 
            AutoScaleMode = AutoScaleMode.Inherit;
            Controls.Add(applicationIconPictureBox);
            Controls.Add(applicationNameLabel);
            Controls.Add(lastRunLabel);
            Controls.Add(sessionDataGridView);
            Font = new Font("Verdana", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            Name = "RecentGameUserControl";
            Padding = new Padding(5);
            Size = new Size(800, 600);
            Load += new EventHandler(RecentGameUserControl_Load);
            ((System.ComponentModel.ISupportInitialize)(applicationIconPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sessionDataGridView)).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
