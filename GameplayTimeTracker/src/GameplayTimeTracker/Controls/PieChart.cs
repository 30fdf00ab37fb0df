using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace GameplayTimeTracker.Controls
{
	/// <summary>
	/// Draws the values as a tilted disk: an elliptic top face plus a visible side band whose depth
	/// is DiskHeight. Sector values are fractions of the whole, so they are expected to sum to
	/// about 1.
	/// </summary>
	internal class PieChart : Control
	{
		/// <summary>
		/// Number of bands in the side gradient. More bands give a smoother shading around the
		/// curve.
		/// </summary>
		private const int CylinderSegmentCount = 16;
		private const int Spacing = 10;

		private readonly float desktopDpi;
		private float rotationAngle;
		private float rotationStartAngle;
		private bool isRotated;

		private PieChartLegend childChartLegend;

		private string[] sectorNames;
		private float[] sectorValues;
		private Color[] sectorColors;

		private int penWidth;
		private Color penColor = Color.Black;

		private int thickness = 12;

		/// <summary>
		/// -1 means no sector is highlighted. The chart and its legend share this index.
		/// </summary>
		private int currentSectorIndex = -1;

		public PieChart()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

			desktopDpi = Support.Drawing.GetDesktopDpi();

			sectorNames = new string[0];
			sectorValues = new float[0];
			sectorColors = new Color[] {
				Color.IndianRed,
				Color.Coral,
				Color.Orange,
				Color.Gold,
				Color.YellowGreen,
				Color.MediumAquamarine,
				Color.LightBlue,
				Color.SteelBlue,
				Color.Plum,
				Color.LightPink,
				Color.Gray
			};
		}

		public PieChartLegend ChildChartLegend
		{
			get { return childChartLegend; }
			set { childChartLegend = value; }
		}

		public int Thickness
		{
			get { return thickness; }
			set { thickness = value; }
		}

		public string[] SectorNames
		{
			get { return sectorNames; }
			set { sectorNames = value; }
		}

		public float[] SectorValues
		{
			get { return sectorValues; }
			set { sectorValues = value; }
		}

		public Color[] SectorColors
		{
			get { return sectorColors; }
			set { sectorColors = value; }
		}

		public Color PenColor
		{
			get { return penColor; }
			set { penColor = value; }
		}

        public int PenWidth
		{
			get { return penWidth; }
			set { penWidth = value; }
		}

		public int CurrentSectorIndex
		{
			get { return currentSectorIndex; }
			set { currentSectorIndex = value; }
		}

		/// <summary>
		/// Side depth as a percentage of the chart height. For example, a Thickness of 12 and a
		/// ChartBounds height of 200 give 24 pixels.
		/// </summary>
		public int DiskHeight
		{
			get { return Thickness * ChartBounds.Height / 100; }
		}

		/// <summary>
		/// Inset by the DPI-scaled Spacing on every side, so the width and height lose twice that
		/// margin.
		/// </summary>
		public Rectangle ChartBounds
		{
			get {
				return new Rectangle(
					Support.Drawing.ScaleToDesktopDpi(Spacing, desktopDpi),
					Support.Drawing.ScaleToDesktopDpi(Spacing, desktopDpi),
					Width - Support.Drawing.ScaleToDesktopDpi(20, desktopDpi),
					Height - Support.Drawing.ScaleToDesktopDpi(20, desktopDpi)
				);
			}
		}
		

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			DrawPieChart(e.Graphics);
		}

		protected override void OnResize(EventArgs e)
		{
			Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Dragging starts only on the front half of the disk, and only with at least two
			// sectors. Spinning a single full circle would change nothing.
			if (SectorValues.Length > 1 && HitTestPieChart(ChartBounds, DiskHeight, e.X, e.Y))
			{
				isRotated = true;
				// Stores the grab offset so the disk keeps its angle under the cursor instead of
				// jumping to it.
				rotationStartAngle = GetAngle(ChartBounds, DiskHeight, e.X, e.Y) - rotationAngle;
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			// Hover is tracked even while dragging, so the highlight follows the cursor during a
			// spin.
			int nextIndex = HitTestPieChartSector(e.Location);
			if (nextIndex != currentSectorIndex)
			{
				currentSectorIndex = nextIndex;
				Invalidate();
				if (ChildChartLegend != null)
				{
					// Mirrors the highlight into the legend. Refresh paints the legend now, rather
					// than waiting for the next idle paint.
					ChildChartLegend.CurrentSectorIndex = CurrentSectorIndex;
					ChildChartLegend.Refresh();
				}
			}

			if (isRotated)
			{
				float angle = GetAngle(ChartBounds, DiskHeight, e.X, e.Y);
				rotationAngle = angle - rotationStartAngle;
				Invalidate();
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (isRotated)
			{
				isRotated = false;
			}
		}

		/// <summary>
		/// Ratio 0 returns color1 and ratio 1 returns color2. Alpha is dropped, so callers reapply
		/// it.
		/// </summary>
		private static Color GetInterpolatedColor(Color color1, Color color2, double ratio)
		{
			return Color.FromArgb(
				Convert.ToByte(color1.R + (color2.R - color1.R) * ratio),
				Convert.ToByte(color1.G + (color2.G - color1.G) * ratio),
				Convert.ToByte(color1.B + (color2.B - color1.B) * ratio)
			);
		}

		/// <summary>
		/// Channels are clamped only from above, so scale must not be negative. Alpha is dropped.
		/// </summary>
		private static Color ScaleColor(Color color, float scale)
		{
			int red = Convert.ToInt32(color.R * scale);
			int green = Convert.ToInt32(color.G * scale);
			int blue = Convert.ToInt32(color.B * scale);

			return Color.FromArgb(
				red > 255 ? 255 : red,
				green > 255 ? 255 : green,
				blue > 255 ? 255 : blue
			);
		}

		/// <summary>
		/// Draws the part of the side band that faces the viewer. Only angles 0 to 180 (the lower
		/// half of the ellipse) are visible. Any part of the sector past 360 wraps around and is
		/// drawn as a second figure starting at 0.
		/// </summary>
		private static void DrawDisk(Graphics graphics, Rectangle bounds, int thickness,
			int penWidth, Color penColor, LinearGradientMode mode, Color color1, Color color2, int alpha,
			float startAngle, float sweepAngle)
		{
			// Normalises both angles to the range 0 to 360. The C# % operator keeps the sign, so
			// negative results are shifted up.
			startAngle = startAngle % 360f;
			if (startAngle < 0f)
			{
				startAngle += 360f;
			}

			sweepAngle = sweepAngle % 360f;
			if (sweepAngle < 0f)
			{
				sweepAngle += 360f;
			}

			float aStart = startAngle;
			if (startAngle < 0f) aStart = 0f;
			float aSweep = sweepAngle;
			// Clips the first arc at 180 degrees. For example, start 150 and sweep 60 give an arc
			// from 150 to 180, a sweep of 30.
			if (startAngle + sweepAngle > 180) aSweep = 180f - startAngle;

			using (GraphicsPath path = new GraphicsPath(FillMode.Winding))
			{
				// A zero sweep here means a full 360 degree sector, after the modulo. The whole
				// front is drawn as the lower ellipse plus a rectangle that fills the band between
				// the two ellipses.
				if (sweepAngle == 0)
				{
					path.AddEllipse(new Rectangle(bounds.Left, bounds.Top + thickness, bounds.Width, bounds.Height - thickness));
					path.AddRectangle(new Rectangle(bounds.Left, bounds.Top + (bounds.Height - thickness) / 2, bounds.Width, thickness));
				}
				else
				{
					if (startAngle >= 0f && startAngle < 180f)
					{
						path.StartFigure();
						path.AddArc(new Rectangle(bounds.Left, bounds.Top + thickness, bounds.Width, bounds.Height - thickness), aStart, aSweep);
						// The bottom arc is followed by the top arc run backwards, which closes
						// the figure into a curved strip of depth thickness.
						path.AddArc(new Rectangle(bounds.Left, bounds.Top, bounds.Width, bounds.Height - thickness), aStart + aSweep, -aSweep);
						path.CloseFigure();
					}

					if (startAngle + sweepAngle > 360)
					{
						// Wrapped part past 360. For example, start 300 and sweep 100 give a strip
						// from 0 to 40.
						aSweep = startAngle + sweepAngle - 360;
						if (aSweep > 180) aSweep = 180;

						path.StartFigure();
						path.AddArc(new Rectangle(bounds.Left, bounds.Top + thickness, bounds.Width, bounds.Height - thickness), 0, aSweep);
						path.AddArc(new Rectangle(bounds.Left, bounds.Top, bounds.Width, bounds.Height - thickness), aSweep, -aSweep);
						path.CloseFigure();
					}
				}

				using (LinearGradientBrush brush = new LinearGradientBrush(bounds,
					Color.FromArgb(alpha, color1), Color.FromArgb(alpha, color2), mode))
				{
					brush.WrapMode = WrapMode.TileFlipXY;

					Color[] colors = new Color[CylinderSegmentCount + 1];
					float[] positions = new float[colors.Length];
					for (int index = 0; index < positions.Length; index++)
					{
						// The positions follow a cosine, packing the stops toward both edges. The
						// colours follow a sine, so the middle of the band reaches color2.
						// Together they imitate light on a cylinder.
						double ratio = index * Math.PI / CylinderSegmentCount;
						positions[index] = Convert.ToSingle((1 - Math.Cos(ratio)) / 2);
						colors[index] = Color.FromArgb(alpha, GetInterpolatedColor(color1, color2, Math.Abs(Math.Sin(ratio))));
					}

					ColorBlend colorBlend = new ColorBlend();
					colorBlend.Colors = colors;
					colorBlend.Positions = positions;
					brush.InterpolationColors = colorBlend;

					graphics.FillPath(brush, path);
					using (Pen pen = new Pen(brush))
					{
						graphics.DrawPath(pen, path);
					}
				}

				if (penWidth > 0)
				{
					using (Pen pen = new Pen(penColor, penWidth))
					{
						pen.StartCap = LineCap.Round;
						pen.EndCap = LineCap.Round;
						pen.LineJoin = LineJoin.Round;
						graphics.DrawPath(pen, path);
					}
				}
			}
		}

		/// <summary>
		/// Draws the top face of one sector. A zero sweep after normalisation means the whole
		/// ellipse.
		/// </summary>
		private static void DrawSector(Graphics graphics, Rectangle bounds,
			int penWidth, Color penColor, LinearGradientMode mode, Color color1, Color color2, int alpha, float startAngle, float sweepAngle)
		{
			startAngle = startAngle % 360f;
			if (startAngle < 0f)
			{
				startAngle += 360f;
			}

			sweepAngle = sweepAngle % 360f;
			if (sweepAngle < 0f)
			{
				sweepAngle += 360f;
			}

			using (LinearGradientBrush brush = new LinearGradientBrush(bounds,
									Color.FromArgb(alpha, color1), Color.FromArgb(alpha, color2), mode))
			{
				using (Pen pen = new Pen(brush))
				{
					brush.WrapMode = WrapMode.TileFlipXY;

					if (sweepAngle == 0)
					{
						graphics.FillEllipse(brush, bounds);
					}
					else
					{
						graphics.FillPie(brush, bounds, startAngle, sweepAngle);
						graphics.DrawPie(pen, bounds, startAngle, sweepAngle);

						if (penWidth > 0)
						{
							using (Pen pen1 = new Pen(penColor, penWidth))
							{
								pen1.StartCap = LineCap.Round;
								pen1.EndCap = LineCap.Round;
								pen1.LineJoin = LineJoin.Round;
								graphics.DrawPie(pen1, bounds, startAngle, sweepAngle);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Hit test that builds the same visible side-band path as DrawDisk.
		/// </summary>
		private static bool HitTestDisk(Rectangle bounds, int thickness, float startAngle, float sweepAngle, Point cursorPos)
		{
			startAngle = startAngle % 360f;
			if (startAngle < 0f)
			{
				startAngle += 360f;
			}

			sweepAngle = sweepAngle % 360f;
			if (sweepAngle < 0f)
			{
				sweepAngle += 360f;
			}

			// A zero sweep is taken as a full circle, the same as in drawing.
			if (sweepAngle == 0) sweepAngle = 360;

			float aStart = startAngle;
			if (startAngle < 0f) aStart = 0f;
			float aSweep = sweepAngle;
			if (startAngle + sweepAngle > 180) aSweep = 180f - startAngle;

			using (GraphicsPath path = new GraphicsPath(FillMode.Winding))
			{
				if (startAngle >= 0f && startAngle < 180f)
				{
					path.StartFigure();
					path.AddArc(new Rectangle(bounds.Left, bounds.Top + thickness, bounds.Width, bounds.Height - thickness), aStart, aSweep);
					path.AddArc(new Rectangle(bounds.Left, bounds.Top, bounds.Width, bounds.Height - thickness), aStart + aSweep, -aSweep);
					path.CloseFigure();
				}

				if (startAngle + sweepAngle > 360)
				{
					aSweep = startAngle + sweepAngle - 360;
					if (aSweep > 180) aSweep = 180;

					path.StartFigure();
					path.AddArc(new Rectangle(bounds.Left, bounds.Top + thickness, bounds.Width, bounds.Height - thickness), 0, aSweep);
					path.AddArc(new Rectangle(bounds.Left, bounds.Top, bounds.Width, bounds.Height - thickness), aSweep, -aSweep);
					path.CloseFigure();
				}


				return path.IsVisible(cursorPos);
			}
		}

		private static bool HitTestSector(Rectangle bounds, float startAngle, float sweepAngle, Point cursorPos)
		{
			startAngle = startAngle % 360f;
			if (startAngle < 0f)
			{
				startAngle += 360f;
			}

			sweepAngle = sweepAngle % 360f;
			if (sweepAngle < 0f)
			{
				sweepAngle += 360f;
			}

			if (sweepAngle == 0) sweepAngle = 360;

			using (GraphicsPath path = new GraphicsPath(FillMode.Winding))
			{
				path.StartFigure();
				path.AddPie(bounds, startAngle, sweepAngle);
				path.CloseFigure();

				return path.IsVisible(cursorPos);
			}
		}

		/// <summary>
		/// Outline of the whole disk: the upper half of the top ellipse joined to the lower half of
		/// the bottom ellipse.
		/// </summary>
		private static bool HitTestPieChart(Rectangle bounds, int thickness, int x, int y)
		{
			using (GraphicsPath path = new GraphicsPath(FillMode.Winding))
			{
				path.StartFigure();
				path.AddArc(new Rectangle(bounds.Left, bounds.Top, bounds.Width, bounds.Height - thickness), 180, 180);
				path.AddArc(new Rectangle(bounds.Left, bounds.Top + thickness, bounds.Width, bounds.Height - thickness), 0, 180);
				path.CloseFigure();
				return path.IsVisible(x, y);
			}
		}

		/// <summary>
		/// Turns a point into an angle around the centre of the top ellipse. The atan2 of the
		/// ellipse stretch makes a drag map onto an even rotation of a round disk. The +180 flips
		/// the direction so that it matches the way the rest of the chart is drawn.
		/// </summary>
		private static float GetAngle(Rectangle bounds, int thickness, int x, int y)
		{
			x = x - (bounds.Left + bounds.Right) / 2;
			y = y - (bounds.Top + bounds.Bottom - thickness) / 2;
			// The exact centre has no direction, so 0 is returned.
			if (x == 0f && y == 0f)
			{
				return 0f;
			}
			else
			{
				double angle = Math.Atan2(y, x) / Math.PI * 180 + 180;
				float width = bounds.Width;
				float height = bounds.Height - thickness;
				return Convert.ToSingle(180 / Math.PI * Math.Atan2((Math.Sin(angle * Math.PI / 180) * width) / height, Math.Cos(angle * Math.PI / 180)));
			}
		}

		private void DrawPieChart(Graphics graphics)
		{
			graphics.SmoothingMode = SmoothingMode.AntiAlias;
			graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
			graphics.CompositingQuality = CompositingQuality.GammaCorrected;

			Color sectorColor;
			
			float width = ChartBounds.Width;
			float height = ChartBounds.Height - DiskHeight;

			// The first sector starts at 90 degrees, which is the front bottom of the ellipse,
			// offset by the current spin.
			float startAngle = rotationAngle + 90;
			for (int index = 0; index < SectorValues.Length; index++)
			{
				sectorColor = SectorColors[index];

				float sweepAngle = SectorValues[index] * 360;
				// Maps the angles of a round disk onto ellipse parametric angles by squashing sin
				// by height/width. This keeps equal values as equal visual shares on the tilted
				// face.
				float sineAngle1 = Convert.ToSingle(180 / Math.PI * Math.Atan2(Math.Sin(startAngle * Math.PI / 180) * height / width, Math.Cos(startAngle * Math.PI / 180)));
				float endAngle = startAngle + sweepAngle;
				float sineAngle2 = Convert.ToSingle(180 / Math.PI * Math.Atan2(Math.Sin(endAngle * Math.PI / 180) * height / width, Math.Cos(endAngle * Math.PI / 180)));
				float sweepAngle1 = sineAngle2 - sineAngle1;

				if (index == CurrentSectorIndex)
				{
					sectorColor = Color.Silver;
				}

				Color color1 = sectorColor;
				Color color2 = ScaleColor(sectorColor, 0.5f);
				// The side is drawn before the top face, so the top face covers the join between
				// them.
				DrawDisk(graphics, ChartBounds, DiskHeight, PenWidth, PenColor, LinearGradientMode.Horizontal,
					color2, color1, 255, sineAngle1, sweepAngle1);

				color1 = ScaleColor(sectorColor, 0.85f);
				color2 = ScaleColor(sectorColor, 0.5f);
				Rectangle bounds = new Rectangle(
					ChartBounds.Left,
					ChartBounds.Top,
					ChartBounds.Width,
					ChartBounds.Height - DiskHeight
				);
				DrawSector(graphics, bounds, PenWidth, PenColor, LinearGradientMode.BackwardDiagonal,
					color2, color1, 255, sineAngle1, sweepAngle1);

				startAngle = startAngle + sweepAngle;
			}
		}

		/// <summary>
		/// Must repeat the angle maths of DrawPieChart exactly, or hover will not line up with the
		/// drawing. The side band is tested before the top face.
		/// </summary>
		private int HitTestPieChartSector(Point cursorPos)
		{
			float totalValue = 0;
			
			float width = ChartBounds.Width;
			float height = ChartBounds.Height - DiskHeight;

			float startAngle = rotationAngle + 90;
			for (int index = 0; index < SectorValues.Length; index++)
			{
				if (index == SectorValues.Length - 1)
				{
					// Overwrites the last value with 1 minus the sum of the others, changing the
					// caller's array. If the earlier values sum above 1, this value goes negative.
					SectorValues[index] = 1 - totalValue;
				}
				else
				{
					totalValue += SectorValues[index];
				}

				float sweepAngle = SectorValues[index] * 360;
				float sineAngle1 = Convert.ToSingle(180 / Math.PI * Math.Atan2(Math.Sin(startAngle * Math.PI / 180) * height / width, Math.Cos(startAngle * Math.PI / 180)));
				float endAngle = startAngle + sweepAngle;
				float sineAngle2 = Convert.ToSingle(180 / Math.PI * Math.Atan2(Math.Sin(endAngle * Math.PI / 180) * height / width, Math.Cos(endAngle * Math.PI / 180)));
				float sweepAngle1 = sineAngle2 - sineAngle1;
				
				if (HitTestDisk(ChartBounds, DiskHeight, sineAngle1, sweepAngle1, cursorPos))
				{
					return index;
				}
				
				if (HitTestSector(new Rectangle(
						ChartBounds.Left,
						ChartBounds.Top,
						ChartBounds.Width,
						ChartBounds.Height - DiskHeight
					),
					sineAngle1, sweepAngle1, cursorPos))
				{
					return index;
				}

				startAngle = startAngle + sweepAngle;
			}

			return -1;
		}
    }
}
