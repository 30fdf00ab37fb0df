using Drawing = System.Drawing;
using Drawing2D = System.Drawing.Drawing2D;

namespace GamePlayTimeTracker
{

public class StatisticsUserControl : System.Windows.Forms.UserControl
{
	#region Private declarations

	Drawing.Bitmap graphImage = null;
	System.DateTime currentMonth = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, 1);
	System.DateTime minValueX = System.DateTime.MaxValue;
	System.DateTime maxValueX = System.DateTime.MinValue;
	double minValueY = double.MaxValue;
	double maxValueY = double.MinValue;
	System.Collections.Generic.List<System.DateTime> valuesX = null;
	System.Collections.Generic.List<double> valuesY = null;

	#endregion

	#region Public constructor/cleanup

	public StatisticsUserControl()
	{
		InitializeComponent();
	}

	public void Cleanup()
	{
		if (graphImage != null) { graphImage.Dispose(); graphImage = null; }

		if (valuesX != null) { valuesX.Clear(); valuesX = null; }
		if (valuesY != null) { valuesY.Clear(); valuesY = null; }
	}

	#endregion

	#region Drawing the statistics graph
	static int GetGraphInterval(double scale, int interval)
	{
		int[] multipliers = new int[] { 1, 5, 10, 25 };
		int currentStep = 0;
		int powCounter = 1;
		while (true)
		{
			for (int i = 0; i < 4; i++)
			{
				currentStep = powCounter * multipliers[i];
				if (currentStep * scale > interval)
				{
					return currentStep;
				}
			}
			powCounter *= 10;
		}
	}
	static void DrawGraph(Drawing.Graphics graphics,
		int width, int height,
		ref System.Collections.Generic.List<System.DateTime> valuesX, System.DateTime minValueX, System.DateTime maxValueX,
		ref System.Collections.Generic.List<double> valuesY, double minValueY, double maxValueY)
	{
		// Clear image
		graphics.Clear(Drawing.Color.White);

		if (valuesX.Count == 0 || valuesY.Count == 0) { return; }

		// Specify high quality rendering
		graphics.SmoothingMode = Drawing2D.SmoothingMode.HighQuality;

		// Create pens and brushes
		Drawing.Pen axisPen = new Drawing.Pen(Drawing.Color.Silver);
		Drawing.Pen linePen = new Drawing.Pen(Drawing.Color.RoyalBlue, 2f);
		Drawing.Brush writingBrush = new Drawing.SolidBrush(Drawing.Color.DarkBlue);
		Drawing.Font writingFont = new Drawing.Font("Tahoma", 7f);
		Drawing.Brush writingFontBrush = new Drawing.SolidBrush(Drawing.Color.DimGray);
		Drawing.Brush weekdayStartBrush = new Drawing.SolidBrush(Drawing.Color.FromArgb(232, 232, 232));
		Drawing.Brush weekdayEndBrush = new Drawing.SolidBrush(Drawing.Color.FromArgb(232, 255, 255));

		int x1, y1 = 0, x2, y2;
		double scale = 0;

		// Calulate horisontal interval in pixels
		double intervalX = width * 1.0 / valuesX.Count;
		x1 = 0;
		x2 = System.Convert.ToInt32(intervalX);
		// Draw horisontal axis
		for (int i = 0; i < valuesX.Count; i++)
		{
			x1 = System.Convert.ToInt32(intervalX * i);
			graphics.DrawLine(axisPen, x1, 0, x1, height);

			// Draw horisontal writings
			if (intervalX > 10)
			{
				graphics.DrawString(valuesX[i].Day.ToString(), writingFont, writingFontBrush, x1 + 2, height - 15);
			}
		}

		// Draw vertical axis
		if ((maxValueY - minValueY) > 0)
		{
			scale = height * 1.0 / (maxValueY - minValueY);
			int graphInterval = GetGraphInterval(scale, 50);
			int start = 0;
			if ((minValueY % graphInterval) > 0)
			{
				start = System.Convert.ToInt32(graphInterval - (minValueY % graphInterval));
			}
			int graphMin = System.Convert.ToInt32(System.Math.Ceiling(minValueY / graphInterval)) * graphInterval;

			for (int i = 0; i < height / scale / graphInterval; i++)
			{
				y1 = height - System.Convert.ToInt32((start + (graphInterval * i)) * scale);
				graphics.DrawLine(axisPen, 0, y1, width, y1);
				graphics.DrawString((graphMin + (graphInterval * i)).ToString("n0"), writingFont, writingFontBrush, 2, y1 - 15);
			}
		}

		Drawing.Point[] points = new Drawing.Point[valuesX.Count + 2];

		// Draw non-empty polygons
		if ((maxValueY - minValueY) > 0)
		{
			// The polygon goes from the bottom line...
			x1 = System.Convert.ToInt32(intervalX / 2);
			y1 = height - System.Convert.ToInt32((valuesY[0] - minValueY) * scale);
			points[0] = new Drawing.Point(x1, height);
			// ... through the first dot ...
			points[1] = new Drawing.Point(x1, y1);
			// ... and then through all the other values...
			for (int i = 1; i < valuesX.Count; i++)
			{
				x2 = System.Convert.ToInt32(intervalX / 2 + intervalX * i);
				y2 = height - System.Convert.ToInt32((valuesY[i] - minValueY) * scale);
				points[i + 1] = new Drawing.Point(x2, y2);
			}
			// ... to the bottom right corner
			points[points.Length - 1] = new Drawing.Point(x2, height);

			// Draw opaque area under the graph line

			// Create a 25% opaque version of the line color
			Drawing.Color semiTransparentRoyalBlue = Drawing.Color.FromArgb(64,
				Drawing.Color.RoyalBlue.R, Drawing.Color.RoyalBlue.G, Drawing.Color.RoyalBlue.B);
			// And semi-transparent brush
			Drawing.SolidBrush semiTransparentBrush = new Drawing.SolidBrush(semiTransparentRoyalBlue);
			// Draw a closed filled frame of the lines
			graphics.FillPolygon(semiTransparentBrush, points);

			// Draw the graph line itself
			graphics.DrawLines(linePen, points);
		}
	}
	void DrawStatisticsGraph(int Parameter)
	{
		if (graphPictureBox.ClientSize.Width <= 0) { return; }
		if (graphPictureBox.ClientSize.Height <= 0) { return; }

		// Create the image
		Drawing.Bitmap image = new Drawing.Bitmap(
			graphPictureBox.ClientSize.Width, graphPictureBox.ClientSize.Height,
			Drawing.Imaging.PixelFormat.Format24bppRgb);
		Drawing.Graphics g = Drawing.Graphics.FromImage(image);

		minValueX = System.DateTime.MaxValue;
		maxValueX = System.DateTime.MinValue;
		minValueY = double.MaxValue;
		maxValueY = double.MinValue;

		valuesX = new System.Collections.Generic.List<System.DateTime>();
		valuesY = new System.Collections.Generic.List<double>();

		double value;
		if (HiddenForm.Instance.MonthlyStatistics.Entries.Count > 0)
		{
			System.DateTime date1 = HiddenForm.Instance.MonthlyStatistics.Entries[0].Date;
			if (date1 < currentMonth)
			{
				currentMonth = new System.DateTime(date1.Year, date1.Month, 1);
			}

			System.DateTime date2 = HiddenForm.Instance.MonthlyStatistics.Entries[HiddenForm.Instance.MonthlyStatistics.Entries.Count - 1].Date;
			if (date2 > currentMonth.AddMonths(1))
			{
				this.currentMonth = new System.DateTime(date2.Year, date2.Month, 1);
			}

			int days = currentMonth.AddMonths(1).AddDays(-1).Day;
			for (int i = 1; i <= days; i++)
			{
				valuesX.Add(new System.DateTime(currentMonth.Year, currentMonth.Month, i));
				valuesY.Add(0);
			}

			foreach (MyDailyStatistics ds in HiddenForm.Instance.MonthlyStatistics.Entries)
			{
				if (ds.Date >= currentMonth && ds.Date < currentMonth.AddMonths(1))
				{
					switch (Parameter)
					{
						case (int)EStatisticsParameters.RuntimeInteractive:
							value = ds.InteractiveRuntime.TotalMinutes;
							break;
						case (int)EStatisticsParameters.Runs:
							value = ds.RunCount;
							break;
						case (int)EStatisticsParameters.MouseMovementDistance:
							value = ds.MouseMovementDistance;
							break;
						case (int)EStatisticsParameters.MouseWheelRotation:
							value = ds.MouseWheelRotation;
							break;
						case (int)EStatisticsParameters.MouseButtonClickCount:
							value = ds.MouseButtonClickCount;
							break;
						case (int)EStatisticsParameters.KeyboardKeyPressCount:
							value = ds.KeyboardKeyPressCount;
							break;
						case (int)EStatisticsParameters.GameControllerButtonPressCount:
							value = ds.GameControllerButtonPressCount;
							break;
						default:
							value = ds.Runtime.TotalMinutes;
							break;
					}
					if (ds.Date < minValueX) { minValueX = ds.Date; }
					if (ds.Date > maxValueX) { maxValueX = ds.Date; }
					if (value < minValueY) { minValueY = value; }
					if (value > maxValueY) { maxValueY = value; }

					valuesX[ds.Date.Day - 1] = ds.Date;
					valuesY[ds.Date.Day - 1] = value;
				}
			}
		}
		else
		{
			this.currentMonth = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, 1);
		}

		// Draw the graph
		DrawGraph(g, image.Width, image.Height,
			ref valuesX, minValueX, maxValueX,
			ref valuesY, minValueY, maxValueY);

		// Display the image in the picture box
		graphImage = image;
		graphPictureBox.Image = graphImage;

		// Display current statistics date range
		currentMonthLabel.Text = currentMonth.ToLongDateString() + " — " + currentMonth.AddMonths(1).AddDays(-1).ToLongDateString();
	}
	#endregion

	#region Display statistics in the histogram form
	void ShowStatistics(int Parameter)
	{
		statisticsDataGridView.Rows.Clear();

		// Set the cell style for the first column
		statisticsDataGridView.Columns[0].DefaultCellStyle.Format = "D";

		// Calculate maximum value for prpogress bars
		int maxValue = 0;
		System.TimeSpan maxTimeSpan = new System.TimeSpan(0);
		foreach (MyDailyStatistics ds in HiddenForm.Instance.MonthlyStatistics.Entries)
		{
			switch (Parameter)
			{
				case (int)EStatisticsParameters.RuntimeInteractive:
					statisticsDataGridView.Rows.Add(ds.Date, new MyTimeSpan(ds.InteractiveRuntime));
					if (ds.InteractiveRuntime > maxTimeSpan) { maxTimeSpan = ds.InteractiveRuntime; }
					break;
				case (int)EStatisticsParameters.Runs:
					statisticsDataGridView.Rows.Add(ds.Date, ds.RunCount);
					if (ds.RunCount > maxValue) { maxValue = ds.RunCount; }
					break;
				case (int)EStatisticsParameters.MouseMovementDistance:
					statisticsDataGridView.Rows.Add(ds.Date, ds.MouseMovementDistance);
					if (ds.MouseMovementDistance > maxValue) { maxValue = ds.MouseMovementDistance; }
					break;
				case (int)EStatisticsParameters.MouseWheelRotation:
					statisticsDataGridView.Rows.Add(ds.Date, ds.MouseWheelRotation);
					if (ds.MouseWheelRotation > maxValue) { maxValue = ds.MouseWheelRotation; }
					break;
				case (int)EStatisticsParameters.MouseButtonClickCount:
					statisticsDataGridView.Rows.Add(ds.Date, ds.MouseButtonClickCount);
					if (ds.MouseButtonClickCount > maxValue) { maxValue = ds.MouseButtonClickCount; }
					break;
				case (int)EStatisticsParameters.KeyboardKeyPressCount:
					statisticsDataGridView.Rows.Add(ds.Date, ds.KeyboardKeyPressCount);
					if (ds.KeyboardKeyPressCount > maxValue) { maxValue = ds.KeyboardKeyPressCount; }
					break;
				case (int)EStatisticsParameters.GameControllerButtonPressCount:
					statisticsDataGridView.Rows.Add(ds.Date, ds.GameControllerButtonPressCount);
					if (ds.GameControllerButtonPressCount > maxValue) { maxValue = ds.GameControllerButtonPressCount; }
					break;
				default:
					statisticsDataGridView.Rows.Add(ds.Date, new MyTimeSpan(ds.Runtime));
					if (ds.Runtime > maxTimeSpan) { maxTimeSpan = ds.Runtime; }
					break;
			}
		}
		statisticsDataGridView.Sort(statisticsDataGridView.Columns[0], System.ComponentModel.ListSortDirection.Descending);

		// Now save maximum values to column's property
		if (maxTimeSpan.TotalMilliseconds == 0)
		{
			statisticsDataGridView.Columns[1].Tag = maxValue;
		}
		else
		{
			statisticsDataGridView.Columns[1].Tag = maxTimeSpan;
		}
	}
	static void PaintDataGridViewCellWithProgress(System.Windows.Forms.DataGridView dataGridView, ref System.Windows.Forms.DataGridViewCellPaintingEventArgs e)
	{
		// Initialize variables
		int value = 0;
		System.TimeSpan timeSpanValue = new System.TimeSpan(0);
		if (e.Value is int)
		{
			value = (int)e.Value;
		}
		else
		{
			timeSpanValue = (e.Value as MyTimeSpan).Value;
		}
		int maxValue = 0;
		System.TimeSpan maxTimeSpanValue = new System.TimeSpan(0);
		if (dataGridView.Columns[e.ColumnIndex].Tag is int)
		{
			maxValue = (int)dataGridView.Columns[e.ColumnIndex].Tag;
		}
		else
		{
			maxTimeSpanValue = (System.TimeSpan)dataGridView.Columns[e.ColumnIndex].Tag;
		}
		// Determine cell colors
		Drawing.Color barColor = Drawing.Color.LightSteelBlue;
		if ((e.State & System.Windows.Forms.DataGridViewElementStates.Selected) == System.Windows.Forms.DataGridViewElementStates.Selected)
		{
			barColor = Support.Drawing.ScaleColor(dataGridView.DefaultCellStyle.SelectionBackColor, 0.85f);
		}
		Drawing.Color backColor = Drawing.Color.White;
		if ((e.State & System.Windows.Forms.DataGridViewElementStates.Selected) == System.Windows.Forms.DataGridViewElementStates.Selected)
		{
			backColor = dataGridView.DefaultCellStyle.SelectionBackColor;
		}
		Drawing.Color foreColor = e.CellStyle.ForeColor;
		if ((e.State & System.Windows.Forms.DataGridViewElementStates.Selected) == System.Windows.Forms.DataGridViewElementStates.Selected)
		{
			foreColor = e.CellStyle.SelectionForeColor;
		}
		// Calculate sizes
		int barWidth = 0;
		if (timeSpanValue.TotalMilliseconds > 0)
		{
			if (maxTimeSpanValue.TotalMilliseconds > 0)
			{
				barWidth = System.Convert.ToInt32(e.CellBounds.Width * timeSpanValue.TotalMilliseconds / maxTimeSpanValue.TotalMilliseconds);
			}
		}
		else
		{
			if (maxValue > 0)
			{
				barWidth = System.Convert.ToInt32(e.CellBounds.Width * (double)value / maxValue);
			}
		}
		// Draw the cell
		e.Graphics.FillRectangle(new Drawing.SolidBrush(barColor), new Drawing.Rectangle(e.CellBounds.Left,
			e.CellBounds.Top,
			barWidth,
			e.CellBounds.Height));
		e.Graphics.FillRectangle(new Drawing.SolidBrush(backColor), new Drawing.Rectangle(e.CellBounds.Left + barWidth,
			e.CellBounds.Top,
			e.CellBounds.Width - barWidth,
			e.CellBounds.Height));
		// Draw value
		Drawing.SizeF valueSize = e.Graphics.MeasureString(e.Value.ToString(), e.CellStyle.Font);
		int valueLeft = e.CellBounds.Width - 4 - System.Convert.ToInt32(valueSize.Width);
		int valueTop = (e.CellBounds.Height - System.Convert.ToInt32(valueSize.Height)) / 2;
		string valueString = e.Value is int ? ((int)e.Value).ToString("n0") : e.Value.ToString();
		e.Graphics.DrawString(valueString, e.CellStyle.Font, new Drawing.SolidBrush(foreColor),
			e.CellBounds.Left + valueLeft, e.CellBounds.Top + valueTop);
		// Draw grid lines
		e.Graphics.DrawLine(new Drawing.Pen(dataGridView.GridColor),
			e.CellBounds.Left, e.CellBounds.Bottom - 1, e.CellBounds.Right - 1, e.CellBounds.Bottom - 1);
		e.Graphics.DrawLine(new Drawing.Pen(dataGridView.GridColor),
			e.CellBounds.Right - 1, e.CellBounds.Top, e.CellBounds.Right - 1, e.CellBounds.Bottom - 1);
		// Declare that we've handled this event so that it won't be handled by default
		e.Handled = true;
	}
	#endregion

	#region User interface events

	void parameterComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		ShowStatistics(parameterComboBox.SelectedIndex);
		DrawStatisticsGraph(parameterComboBox.SelectedIndex);
	}

	void previousMonthButton_Click(object sender, System.EventArgs e)
	{
		currentMonth = currentMonth.AddMonths(-1);
		DrawStatisticsGraph(parameterComboBox.SelectedIndex);
	}

	void nextMonthButton_Click(object sender, System.EventArgs e)
	{
		currentMonth = currentMonth.AddMonths(1);
		DrawStatisticsGraph(parameterComboBox.SelectedIndex);
	}

	void graphPictureBox_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
	{
		if (valuesX == null) { return; }
		int x = (e.X * valuesX.Count) / graphImage.Width;
		if (x >= valuesX.Count) { return; }
		double value = maxValueY + (e.Y * (minValueY - maxValueY) / (graphImage.Height - 1));
		string tipString =
			HiddenForm.GetLocalizedString("{Graph_ToolTip_Date}") + ": " + MyApplications.DateToString(valuesX[x]) + "\r\n" +
			HiddenForm.GetLocalizedString("{Graph_ToolTip_Value}") + ": " + value.ToString("f2");
		if (tipString == this.graphToolTip.GetToolTip(graphPictureBox)) { return; }
		this.graphToolTip.ToolTipTitle = HiddenForm.GetLocalizedString("{Graph_ToolTip_Title}");
		this.graphToolTip.SetToolTip(this.graphPictureBox, tipString);
	}

	void statisticsDataGridView_CellPainting(object sender, System.Windows.Forms.DataGridViewCellPaintingEventArgs e)
	{
		if (e.RowIndex == -1) { return; }
		int columnIndex = e.ColumnIndex;
		switch (columnIndex)
		{
			case 1:
				PaintDataGridViewCellWithProgress(statisticsDataGridView, ref e);
				break;
		}
	}

	void statisticsDataGridView_SortCompare(object sender, System.Windows.Forms.DataGridViewSortCompareEventArgs e)
	{
		switch (e.Column.Name)
		{
			// Time span values are compared by their value
			case "Parameter":
				if (e.CellValue1 is MyTimeSpan)
				{
					e.SortResult = (e.CellValue1 as MyTimeSpan).Value.CompareTo((e.CellValue2 as MyTimeSpan).Value);
					e.Handled = true;
				}
				break;
		}
	}

	void graphTabPage_Resize(object sender, System.EventArgs e)
	{
		if (HiddenForm.Instance.MonthlyStatistics == null) { return; }
		DrawStatisticsGraph(parameterComboBox.SelectedIndex);
	}

	void StatisticsUserControl_Load(object sender, System.EventArgs e)
	{
		if (HiddenForm.Instance.MonthlyStatistics == null) { return; }
		Support.ExtensionMethods.DoubleBuffered(statisticsDataGridView, true);

		this.parameterComboBox.SelectedIndex = 0;
	}
	#endregion

	#region Private declarations

	System.Windows.Forms.Label label23;
	System.Windows.Forms.Label label24;
	System.Windows.Forms.TabControl dailyStatisticsTabControl;
	System.Windows.Forms.TabPage graphTabPage;
	System.Windows.Forms.Panel panel9;
	System.Windows.Forms.Label currentMonthLabel;
	System.Windows.Forms.Button nextMonthButton;
	System.Windows.Forms.Button previousMonthButton;
	System.Windows.Forms.PictureBox graphPictureBox;
	System.Windows.Forms.TabPage histogramTabPage;
	System.Windows.Forms.DataGridView statisticsDataGridView;
	System.Windows.Forms.DataGridViewTextBoxColumn Date;
	System.Windows.Forms.DataGridViewTextBoxColumn Parameter;
	System.Windows.Forms.DataGridViewTextBoxColumn Dummy2;
	System.Windows.Forms.ComboBox parameterComboBox;
	System.Windows.Forms.ToolTip graphToolTip;

	#endregion

	#region Clean up any resources being used.

	System.ComponentModel.IContainer components = null;

	/// <summary>Clean up any resources being used.</summary>
	protected override void Dispose( bool disposing )
	{
		if (disposing)
		{
			if (components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	#endregion

	#region Component Designer generated code
	
	void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.Windows.Forms.DataGridViewCellStyle style2 = new System.Windows.Forms.DataGridViewCellStyle();
		this.label23 = new System.Windows.Forms.Label();
		this.label24 = new System.Windows.Forms.Label();
		this.dailyStatisticsTabControl = new System.Windows.Forms.TabControl();
		this.graphTabPage = new System.Windows.Forms.TabPage();
		this.panel9 = new System.Windows.Forms.Panel();
		this.currentMonthLabel = new System.Windows.Forms.Label();
		this.nextMonthButton = new System.Windows.Forms.Button();
		this.previousMonthButton = new System.Windows.Forms.Button();
		this.graphPictureBox = new System.Windows.Forms.PictureBox();
		this.histogramTabPage = new System.Windows.Forms.TabPage();
		this.statisticsDataGridView = new System.Windows.Forms.DataGridView();
		this.Date = new System.Windows.Forms.DataGridViewTextBoxColumn();
		this.Parameter = new System.Windows.Forms.DataGridViewTextBoxColumn();
		this.Dummy2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
		this.parameterComboBox = new System.Windows.Forms.ComboBox();
		this.graphToolTip = new System.Windows.Forms.ToolTip(this.components);
		this.dailyStatisticsTabControl.SuspendLayout();
		this.graphTabPage.SuspendLayout();
		this.panel9.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.graphPictureBox)).BeginInit();
		this.histogramTabPage.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.statisticsDataGridView)).BeginInit();
		this.SuspendLayout();
		// 
		// label23
		// 
		this.label23.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.label23.AutoSize = true;
		this.label23.ForeColor = System.Drawing.Color.Black;
		this.label23.Location = new System.Drawing.Point(0, 554);
		this.label23.Name = "label23";
		this.label23.Size = new System.Drawing.Size(142, 16);
		this.label23.TabIndex = 13;
		this.label23.Text = "Displayed parameter";
		// 
		// label24
		// 
		this.label24.AutoSize = true;
		this.label24.ForeColor = System.Drawing.Color.Green;
		this.label24.ImeMode = System.Windows.Forms.ImeMode.NoControl;
		this.label24.Location = new System.Drawing.Point(3, 0);
		this.label24.Name = "label24";
		this.label24.Size = new System.Drawing.Size(443, 16);
		this.label24.TabIndex = 12;
		this.label24.Text = "Daily statistics are being collected for all your games in summary.";
		// 
		// dailyStatisticsTabControl
		// 
		this.dailyStatisticsTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this.dailyStatisticsTabControl.Controls.Add(this.graphTabPage);
		this.dailyStatisticsTabControl.Controls.Add(this.histogramTabPage);
		this.dailyStatisticsTabControl.Location = new System.Drawing.Point(3, 19);
		this.dailyStatisticsTabControl.Name = "dailyStatisticsTabControl";
		this.dailyStatisticsTabControl.SelectedIndex = 0;
		this.dailyStatisticsTabControl.Size = new System.Drawing.Size(796, 532);
		this.dailyStatisticsTabControl.TabIndex = 11;
		// 
		// graphTabPage
		// 
		this.graphTabPage.Controls.Add(this.panel9);
		this.graphTabPage.Controls.Add(this.graphPictureBox);
		this.graphTabPage.Location = new System.Drawing.Point(4, 25);
		this.graphTabPage.Name = "graphTabPage";
		this.graphTabPage.Padding = new System.Windows.Forms.Padding(3);
		this.graphTabPage.Size = new System.Drawing.Size(788, 503);
		this.graphTabPage.TabIndex = 1;
		this.graphTabPage.Text = "Graph";
		this.graphTabPage.Resize += new System.EventHandler(this.graphTabPage_Resize);
		// 
		// panel9
		// 
		this.panel9.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this.panel9.Controls.Add(this.currentMonthLabel);
		this.panel9.Controls.Add(this.nextMonthButton);
		this.panel9.Controls.Add(this.previousMonthButton);
		this.panel9.Location = new System.Drawing.Point(3, 462);
		this.panel9.Name = "panel9";
		this.panel9.Size = new System.Drawing.Size(782, 38);
		this.panel9.TabIndex = 1;
		// 
		// currentMonthLabel
		// 
		this.currentMonthLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this.currentMonthLabel.Location = new System.Drawing.Point(84, 4);
		this.currentMonthLabel.Name = "currentMonthLabel";
		this.currentMonthLabel.Size = new System.Drawing.Size(614, 30);
		this.currentMonthLabel.TabIndex = 2;
		this.currentMonthLabel.Text = "1900";
		this.currentMonthLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		// 
		// nextMonthButton
		// 
		this.nextMonthButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.nextMonthButton.Location = new System.Drawing.Point(704, 4);
		this.nextMonthButton.Name = "nextMonthButton";
		this.nextMonthButton.Size = new System.Drawing.Size(75, 30);
		this.nextMonthButton.TabIndex = 1;
		this.nextMonthButton.Text = ">>";
		this.nextMonthButton.UseVisualStyleBackColor = true;
		this.nextMonthButton.Click += new System.EventHandler(this.nextMonthButton_Click);
		// 
		// previousMonthButton
		// 
		this.previousMonthButton.Location = new System.Drawing.Point(3, 4);
		this.previousMonthButton.Name = "previousMonthButton";
		this.previousMonthButton.Size = new System.Drawing.Size(75, 30);
		this.previousMonthButton.TabIndex = 0;
		this.previousMonthButton.Text = "<<";
		this.previousMonthButton.UseVisualStyleBackColor = true;
		this.previousMonthButton.Click += new System.EventHandler(this.previousMonthButton_Click);
		// 
		// graphPictureBox
		// 
		this.graphPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this.graphPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.graphPictureBox.Cursor = System.Windows.Forms.Cursors.Cross;
		this.graphPictureBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
		this.graphPictureBox.Location = new System.Drawing.Point(3, 3);
		this.graphPictureBox.Name = "graphPictureBox";
		this.graphPictureBox.Size = new System.Drawing.Size(782, 457);
		this.graphPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
		this.graphPictureBox.TabIndex = 0;
		this.graphPictureBox.TabStop = false;
		this.graphPictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.graphPictureBox_MouseMove);
		// 
		// histogramTabPage
		// 
		this.histogramTabPage.Controls.Add(this.statisticsDataGridView);
		this.histogramTabPage.Location = new System.Drawing.Point(4, 25);
		this.histogramTabPage.Name = "histogramTabPage";
		this.histogramTabPage.Padding = new System.Windows.Forms.Padding(3);
		this.histogramTabPage.Size = new System.Drawing.Size(788, 503);
		this.histogramTabPage.TabIndex = 0;
		this.histogramTabPage.Text = "Histogram";
		// 
		// statisticsDataGridView
		// 
		this.statisticsDataGridView.AllowUserToAddRows = false;
		this.statisticsDataGridView.AllowUserToDeleteRows = false;
		this.statisticsDataGridView.AllowUserToResizeColumns = false;
		this.statisticsDataGridView.AllowUserToResizeRows = false;
		this.statisticsDataGridView.BackgroundColor = System.Drawing.SystemColors.Control;
		this.statisticsDataGridView.CausesValidation = false;
		this.statisticsDataGridView.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
		this.statisticsDataGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
		this.statisticsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		this.statisticsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Date,
            this.Parameter,
            this.Dummy2});
		this.statisticsDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
		this.statisticsDataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
		this.statisticsDataGridView.Location = new System.Drawing.Point(3, 3);
		this.statisticsDataGridView.MultiSelect = false;
		this.statisticsDataGridView.Name = "statisticsDataGridView";
		this.statisticsDataGridView.ReadOnly = true;
		this.statisticsDataGridView.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
		this.statisticsDataGridView.RowHeadersVisible = false;
		this.statisticsDataGridView.RowTemplate.Height = 30;
		this.statisticsDataGridView.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
		this.statisticsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
		this.statisticsDataGridView.ShowCellErrors = false;
		this.statisticsDataGridView.ShowEditingIcon = false;
		this.statisticsDataGridView.ShowRowErrors = false;
		this.statisticsDataGridView.Size = new System.Drawing.Size(782, 497);
		this.statisticsDataGridView.TabIndex = 0;
		this.statisticsDataGridView.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.statisticsDataGridView_CellPainting);
		this.statisticsDataGridView.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.statisticsDataGridView_SortCompare);
		// 
		// Date
		// 
		this.Date.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
		style2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
		this.Date.DefaultCellStyle = style2;
		this.Date.FillWeight = 250F;
		this.Date.HeaderText = "Date";
		this.Date.MinimumWidth = 250;
		this.Date.Name = "Date";
		this.Date.ReadOnly = true;
		this.Date.Resizable = System.Windows.Forms.DataGridViewTriState.False;
		this.Date.Width = 250;
		// 
		// Parameter
		// 
		this.Parameter.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
		this.Parameter.HeaderText = "Value";
		this.Parameter.Name = "Parameter";
		this.Parameter.ReadOnly = true;
		this.Parameter.Resizable = System.Windows.Forms.DataGridViewTriState.False;
		// 
		// Dummy2
		// 
		this.Dummy2.FillWeight = 1F;
		this.Dummy2.HeaderText = "";
		this.Dummy2.MinimumWidth = 2;
		this.Dummy2.Name = "Dummy2";
		this.Dummy2.ReadOnly = true;
		this.Dummy2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
		this.Dummy2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
		this.Dummy2.Visible = false;
		this.Dummy2.Width = 2;
		// 
		// parameterComboBox
		// 
		this.parameterComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.parameterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.parameterComboBox.FormattingEnabled = true;
		this.parameterComboBox.Items.AddRange(new object[] {
            "Full runtime, minutes",
            "Interactive runtime, minutes",
            "Run count",
            "Mouse movement distance, px",
            "Mouse wheel rotation, revs",
            "Mouse button click count",
            "Keyboard key press count",
            "Game controller button press count"});
		this.parameterComboBox.Location = new System.Drawing.Point(3, 573);
		this.parameterComboBox.Name = "parameterComboBox";
		this.parameterComboBox.Size = new System.Drawing.Size(360, 24);
		this.parameterComboBox.TabIndex = 10;
		this.parameterComboBox.SelectedIndexChanged += new System.EventHandler(this.parameterComboBox_SelectedIndexChanged);
		// 
		// graphToolTip
		// 
		this.graphToolTip.AutomaticDelay = 100;
		this.graphToolTip.UseAnimation = false;
		this.graphToolTip.UseFading = false;
		// 
		// StatisticsUserControl
		// 
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
		this.Controls.Add(this.label23);
		this.Controls.Add(this.label24);
		this.Controls.Add(this.dailyStatisticsTabControl);
		this.Controls.Add(this.parameterComboBox);
		this.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
		this.Name = "StatisticsUserControl";
		this.Size = new System.Drawing.Size(800, 600);
		this.Load += new System.EventHandler(this.StatisticsUserControl_Load);
		this.dailyStatisticsTabControl.ResumeLayout(false);
		this.graphTabPage.ResumeLayout(false);
		this.panel9.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.graphPictureBox)).EndInit();
		this.histogramTabPage.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.statisticsDataGridView)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}
	#endregion
}
}
