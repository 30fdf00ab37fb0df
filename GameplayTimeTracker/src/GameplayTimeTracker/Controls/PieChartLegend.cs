using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace GameplayTimeTracker.Controls
{
	/// <summary>
	/// List of the chart's sectors showing a colour swatch with a percent value and a label, in a
	/// fixed grid of ItemCount rows.
	/// </summary>
	internal class PieChartLegend : Control
	{
		private const int Spacing = 10;

		private readonly float desktopDpi;

		private PieChart parentChart;

		/// <summary>
		/// Rows are sized for this many items whatever the actual sector count, so entries beyond
		/// it fall outside the control.
		/// </summary>
		private int itemCount = 11;
		private int valueWidth = 25;

		private int currentSectorIndex = -1;

		public PieChartLegend()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

			desktopDpi = Support.Drawing.GetDesktopDpi();
		}

		public PieChart ParentChart
		{
			get { return parentChart; }
			set { parentChart = value; }
		}

		public int ItemCount
		{
			get { return itemCount; }
			set { itemCount = value; }
		}

		public int ValueWidth
		{
			get { return valueWidth; }
			set { valueWidth = value; }
		}

		public int CurrentSectorIndex
		{
			get { return currentSectorIndex; }
			set { currentSectorIndex = value; }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			if (ParentChart == null) return;
			// Nothing is drawn without a linked chart or without data.
			if (ParentChart.SectorValues.Length == 0) return;

			e.Graphics.SmoothingMode = SmoothingMode.None;
			e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
			e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
			e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

			// Draw the legend
			float itemHeight = 1f * (Height - Support.Drawing.ScaleToDesktopDpi(20 + 0, desktopDpi)) / ItemCount;
			int itemWidth = Width - Support.Drawing.ScaleToDesktopDpi(20 + ValueWidth, desktopDpi);
			float offSetY = Support.Drawing.ScaleToDesktopDpi(Spacing, desktopDpi);

			StringFormat nearStringFormat = new StringFormat();
			nearStringFormat.Alignment = StringAlignment.Near;
			nearStringFormat.LineAlignment = StringAlignment.Center;

			StringFormat centerStringFormat = new StringFormat();
			centerStringFormat.Alignment = StringAlignment.Center;
			centerStringFormat.LineAlignment = StringAlignment.Center;

			float value;
			string text;
			Color backColor, textColor, valueColor;
			for (int index = 0; index < ParentChart.SectorValues.Length; offSetY += itemHeight, index++)
			{
				value = ParentChart.SectorValues[index];
				if (index < ParentChart.SectorNames.Length)
				{
					text = ParentChart.SectorNames[index];
				}
				else
				{
					// Placeholder for sectors that have a value but no name.
					text = "---";
				}

				backColor = ParentChart.SectorColors[index];
				if (index == CurrentSectorIndex)
				{
					backColor = Color.Silver;
					textColor = Color.Black;
					// A highlighted row uses black on silver, which stays readable against the
					// swatch.
					valueColor = Color.Black;
				}
				else
				{
					textColor = ForeColor;
					// The label takes the sector colour, which ties it to its slice.
					valueColor = backColor;
				}

				using (Brush backBrush = new SolidBrush(backColor))
				{
					using (Brush textBrush = new SolidBrush(textColor))
					{
						using (Brush valueBrush = new SolidBrush(valueColor))
						{
							e.Graphics.FillRectangle(backBrush, new RectangleF(
								Support.Drawing.ScaleToDesktopDpi(Spacing, desktopDpi),
								offSetY,
								Support.Drawing.ScaleToDesktopDpi(ValueWidth, desktopDpi),
								itemHeight
							));
							// Values are fractions. For example, 0.125 shows as "12.5%".
							e.Graphics.DrawString((value * 100).ToString("n1") + "%", Font, textBrush, new RectangleF(
								Support.Drawing.ScaleToDesktopDpi(Spacing, desktopDpi),
								offSetY,
								Support.Drawing.ScaleToDesktopDpi(ValueWidth, desktopDpi),
								itemHeight
							), centerStringFormat);
							e.Graphics.DrawString(text, Font, valueBrush, new RectangleF(
								Support.Drawing.ScaleToDesktopDpi(Spacing + ValueWidth, desktopDpi),
								offSetY,
								itemWidth,
								itemHeight
							), nearStringFormat);
						}
					}
				}
			}
		}

		protected override void OnResize(EventArgs e)
		{
			Invalidate();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (ParentChart == null) return;
			if (ParentChart.SectorValues.Length == 0) return;

			float itemHeight = 1f * (Height - Support.Drawing.ScaleToDesktopDpi(20 + 0, desktopDpi)) / ItemCount;

			int nextIndex = -1;
			// Only the swatch column is hot, so labels do not trigger the highlight.
			if (e.X > Support.Drawing.ScaleToDesktopDpi(Spacing, desktopDpi) && e.Y > Support.Drawing.ScaleToDesktopDpi(Spacing, desktopDpi) &&
				e.X < Support.Drawing.ScaleToDesktopDpi(Spacing + ValueWidth, desktopDpi) && e.Y < Height - Support.Drawing.ScaleToDesktopDpi(Spacing, desktopDpi))
			{
				// Row index from the distance below the top margin, truncated down.
				nextIndex = Convert.ToInt32(Math.Truncate(1f * (e.Y - Support.Drawing.ScaleToDesktopDpi(Spacing, desktopDpi)) / itemHeight));
				// Rows below the last sector clear the highlight.
				if (nextIndex >= ParentChart.SectorValues.Length) nextIndex = -1;
			}
			if (nextIndex != currentSectorIndex)
			{
				currentSectorIndex = nextIndex;
				Invalidate();
				if (ParentChart != null)
				{
					// Pushes the highlight to the chart and repaints it at once so both stay in
					// step.
					ParentChart.CurrentSectorIndex = CurrentSectorIndex;
					ParentChart.Refresh();
				}
			}
		}
	}
}
