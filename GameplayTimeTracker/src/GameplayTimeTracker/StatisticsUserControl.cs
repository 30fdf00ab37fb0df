using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using Support;

namespace GameplayTimeTracker
{
    internal class StatisticsUserControl : UserControl
    {
        private DateTime currentMonth = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
        private DateTime currentYear = new DateTime(DateTime.Now.Year, 1, 1);
        private Bitmap graphBitmap = null;
        private Graphics graphGraphics = null;
        private List<DateTime> valuesX = null;
        private List<decimal> valuesY = null;
        private DateTime minValueX = DateTime.MaxValue;
        private DateTime maxValueX = DateTime.MinValue;
        private decimal minValueY = decimal.MaxValue;
        private decimal maxValueY = decimal.MinValue;
        private StatisticsRange range = StatisticsRange.Month;
        private IContainer components;
        private Label label23;
        private TabControl dailyStatisticsTabControl;
        private TabPage graphTabPage;
        private Panel panel9;
        private Label currentIntervalLabel;
        private Button nextMonthButton;
        private Button previousMonthButton;
        private PictureBox graphPictureBox;
        private TabPage histogramTabPage;
        private DataGridView statisticsDataGridView;
        private DataGridViewTextBoxColumn date;
        private DataGridViewTextBoxColumn parameter;
        private DataGridViewTextBoxColumn dummy;
        private ComboBox parameterComboBox;
        private ToolTip graphToolTip;
        private ComboBox rangeComboBox;
        private Label rangeLabel;
        private Button helpButton;

        public StatisticsUserControl()
        {
            this.InitializeComponent();
            if (ApplicationCore.Instance.Entities?.ConfigurationSettings.HideHelpButtons ?? false)
            {
                this.helpButton.Hide();
            }
            this.statisticsDataGridView.Columns[0].MinimumWidth = Drawing.ScaleToDesktopDpi(this.statisticsDataGridView.Columns[0].MinimumWidth, ApplicationCore.Instance.DesktopDpi);
            this.statisticsDataGridView.Columns[0].Width = this.statisticsDataGridView.Columns[0].MinimumWidth;
            this.statisticsDataGridView.RowTemplate.Height = Drawing.ScaleToDesktopDpi(this.statisticsDataGridView.RowTemplate.Height, ApplicationCore.Instance.DesktopDpi);
        }

        public void Cleanup()
        {
            if (this.graphGraphics != null)
            {
                this.graphGraphics.Dispose();
                this.graphGraphics = null;
            }
            if (this.graphBitmap != null)
            {
                this.graphBitmap.Dispose();
                this.graphBitmap = null;
            }
            if (this.valuesX != null)
            {
                this.valuesX.Clear();
                this.valuesX = null;
            }
            if (this.valuesY != null)
            {
                this.valuesY.Clear();
                this.valuesY = null;
            }
        }

        private static int GetGraphInterval(decimal singleUnitInPixels, int intervalInPixels, StatisticsDataType unit)
        {
            int[] modifierValues;
            if (unit == StatisticsDataType.Timespan)
            {
                modifierValues = new int[] { 1, 15, 30, 60 };
            }
            else
            {
                modifierValues = new int[] { 1, 5, 10, 25, 50, 100 };
            }
            int interval = 0;
            int multiplier = 1;
            while (true)
            {
                for (int valueIndex = 0; valueIndex < modifierValues.Length; valueIndex++)
                {
                    interval = multiplier * modifierValues[valueIndex];
                    if (interval * singleUnitInPixels > intervalInPixels)
                    {
                        {
                            return interval;
                        }
                    }
                }
                multiplier *= 10;
            }
        }

        private static void DrawGraph(Graphics graphics, int width, int height, StatisticsRange range, StatisticsDataType unit, List<DateTime> valuesX, DateTime minValueX, DateTime maxValueX, List<decimal> valuesY, decimal minValueY, decimal maxValueY)
        {
            graphics.Clear(Color.White);
            if (valuesX.Count == 0 || valuesY.Count == 0)
            {
                return;
            }
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            graphics.CompositingQuality = CompositingQuality.HighQuality;
            graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            int valueX = 0;
            int valueY = 0;
            decimal k = 0;
            double step = width * 1.0 / valuesX.Count;
            valueX = 0;
            int previousBarX = Convert.ToInt32(step);
            using (Pen gridPen = new Pen(Color.Silver))
            {
                using (Pen graphPen = new Pen(Color.RoyalBlue, 2))
                {
                    using (Font captionsFont = new Font("Tahoma", 7f))
                    {
                        using (Brush captionBrush = new SolidBrush(Color.DimGray))
                        {
                            for (int valueIndex = 0; valueIndex < valuesX.Count; valueIndex++)
                            {
                                valueX = Convert.ToInt32(step * valueIndex);
                                if (range == StatisticsRange.Year && valuesX[valueIndex].Day != 1)
                                {
                                    continue;
                                }
                                graphics.DrawLine(gridPen, valueX, 0, valueX, height);
                                switch (range)
                                {
                                    case StatisticsRange.Month:
                                        {
                                            graphics.DrawString(valuesX[valueIndex].Day.ToString(), captionsFont, captionBrush, valueX + Drawing.ScaleToDesktopDpi(2, ApplicationCore.Instance.DesktopDpi), height - Drawing.ScaleToDesktopDpi(15, ApplicationCore.Instance.DesktopDpi));
                                            break;
                                        }
                                    case StatisticsRange.Year:
                                        {
                                            graphics.DrawString(valuesX[valueIndex].ToString("MMM"), captionsFont, captionBrush, valueX + Drawing.ScaleToDesktopDpi(2, ApplicationCore.Instance.DesktopDpi), height - Drawing.ScaleToDesktopDpi(15, ApplicationCore.Instance.DesktopDpi));
                                            break;
                                        }
                                    case StatisticsRange.Full:
                                        {
                                            graphics.DrawString(valuesX[valueIndex].Year.ToString(), captionsFont, captionBrush, valueX + Drawing.ScaleToDesktopDpi(2, ApplicationCore.Instance.DesktopDpi), height - Drawing.ScaleToDesktopDpi(15, ApplicationCore.Instance.DesktopDpi));
                                            break;
                                        }
                                }
                            }
                            if (maxValueY - minValueY > 0)
                            {
                                {
                                    k = height * 1m / (maxValueY - minValueY);
                                    int graphInterval = GetGraphInterval(k, 50, unit);
                                    int offset = 0;
                                    if (minValueY % graphInterval > 0)
                                    {
                                        offset = Convert.ToInt32(graphInterval - minValueY % graphInterval);
                                    }
                                    int correctedMinValueY = Convert.ToInt32(System.Math.Ceiling(minValueY / graphInterval)) * graphInterval;
                                    for (int intervalIndex = 1; intervalIndex < height / k / graphInterval; intervalIndex++)
                                    {
                                        valueY = height - Convert.ToInt32((offset + graphInterval * intervalIndex) * k);
                                        graphics.DrawLine(gridPen, 0, valueY, width, valueY);
                                        int computedValueY = correctedMinValueY + graphInterval * intervalIndex;
                                        string valueCaption;
                                        if (unit == StatisticsDataType.Timespan)
                                        {
                                            valueCaption = (computedValueY / 60) + ":" + (computedValueY % 60).ToString("00");
                                        }
                                        else
                                        {
                                            valueCaption = computedValueY.ToString("n0");
                                        }
                                        graphics.DrawString(valueCaption, captionsFont, captionBrush, Drawing.ScaleToDesktopDpi(2, ApplicationCore.Instance.DesktopDpi), valueY - Drawing.ScaleToDesktopDpi(15, ApplicationCore.Instance.DesktopDpi));
                                    }
                                }
                            }
                            Point[] points = new Point[2 * valuesX.Count + 2];
                            if (maxValueY - minValueY > 0)
                            {
                                {
                                    previousBarX = 0;
                                    points[0] = new Point(previousBarX, height);
                                    for (int valueIndex = 0; valueIndex < valuesX.Count; valueIndex++)
                                    {
                                        valueY = height - Convert.ToInt32((valuesY[valueIndex] - minValueY) * k);
                                        points[2 * valueIndex + 1] = new Point(previousBarX, valueY);
                                        previousBarX = Convert.ToInt32(step * (valueIndex + 1));
                                        points[2 * valueIndex + 2] = new Point(previousBarX, valueY);
                                    }
                                    points[points.Length - 1] = new Point(previousBarX, height);
                                    using (SolidBrush fillBrush = new SolidBrush(Color.FromArgb(64, Color.RoyalBlue.R, Color.RoyalBlue.G, Color.RoyalBlue.B)))
                                    {
                                        graphics.FillPolygon(fillBrush, points);
                                    }
                                    graphics.DrawLines(graphPen, points);
                                }
                            }
                        }
                    }
                }
            }
        }

        private void SetMonthGraphValues(int parameter)
        {
            DateTime firstValueDate = ApplicationCore.Instance.Entities.Statistics.Items[0].Date;
            if (firstValueDate < this.currentMonth)
            {
                this.currentMonth = new DateTime(firstValueDate.Year, firstValueDate.Month, 1);
            }
            DateTime lastValueDate = ApplicationCore.Instance.Entities.Statistics.Items[ApplicationCore.Instance.Entities.Statistics.Items.Count - 1].Date;
            if (lastValueDate >= this.currentMonth.AddMonths(1))
            {
                this.currentMonth = new DateTime(lastValueDate.Year, lastValueDate.Month, 1);
            }
            decimal maxValuePerDay;
            {
                var withBlock = this.currentMonth;
                int daysCount = withBlock.AddMonths(1).AddDays(-1).Day;
                for (int day = 1; day <= daysCount; day++)
                {
                    this.valuesX.Add(new DateTime(this.currentMonth.Year, this.currentMonth.Month, day));
                    this.valuesY.Add(0);
                }
            }
            foreach (StatisticsForDay statisticsForDay in ApplicationCore.Instance.Entities.Statistics.Items)
            {
                if (!(statisticsForDay.Date < this.currentMonth) && !(statisticsForDay.Date >= this.currentMonth.AddMonths(1)))
                {
                    maxValuePerDay = statisticsForDay.GetParameterValueByIndex(parameter);
                    if (statisticsForDay.Date < minValueX)
                    {
                        minValueX = statisticsForDay.Date;
                    }
                    if (statisticsForDay.Date > maxValueX)
                    {
                        maxValueX = statisticsForDay.Date;
                    }
                    if (maxValuePerDay > maxValueY)
                    {
                        maxValueY = maxValuePerDay;
                    }
                    this.valuesY[this.valuesX.IndexOf(statisticsForDay.Date)] = maxValuePerDay;
                }
            }
            this.currentIntervalLabel.Text = this.currentMonth.ToLongDateString() + " — " + this.currentMonth.AddMonths(1).AddDays(-1).ToLongDateString();
        }

        private void SetYearGraphValues(int parameter)
        {
            DateTime firstValueDate = ApplicationCore.Instance.Entities.Statistics.Items[0].Date;
            if (firstValueDate < this.currentYear)
            {
                this.currentYear = new DateTime(firstValueDate.Year, 1, 1);
            }
            DateTime lastValueDate = ApplicationCore.Instance.Entities.Statistics.Items[ApplicationCore.Instance.Entities.Statistics.Items.Count - 1].Date;
            if (lastValueDate >= this.currentYear.AddYears(1))
            {
                this.currentYear = new DateTime(lastValueDate.Year, 1, 1);
            }
            decimal valuePerMonth;
            for (int month = 1; month <= 12; month++)
            {
                this.valuesX.Add(new DateTime(this.currentYear.Year, month, 1));
                this.valuesY.Add(0);
            }
            for (int month = 1; month <= 12; month++)
            {
                valuePerMonth = ApplicationCore.Instance.Entities.Statistics.Items.Where(e => e.Date.Year == this.currentYear.Year && e.Date.Month == month).Sum(e => e.GetParameterValueByIndex(parameter));
                if (valuePerMonth > maxValueY)
                {
                    maxValueY = valuePerMonth;
                }
                this.valuesY[this.valuesX.IndexOf(new DateTime(this.currentYear.Year, month, 1))] = valuePerMonth;
            }
            this.currentIntervalLabel.Text = this.currentYear.ToLongDateString() + " — " + this.currentYear.AddYears(1).AddDays(-1).ToLongDateString();
        }

        private void SetFullGraphValues(int parameter)
        {
            DateTime firstValueDate = ApplicationCore.Instance.Entities.Statistics.Items[0].Date;
            DateTime lastValueDate = ApplicationCore.Instance.Entities.Statistics.Items[ApplicationCore.Instance.Entities.Statistics.Items.Count - 1].Date;
            foreach (var year in ApplicationCore.Instance.Entities.Statistics.Items.Select(e => e.Date.Year).Distinct().OrderBy(e => e))
            {
                this.valuesX.Add(new DateTime(year, 1, 1));
                this.valuesY.Add(0);
            }
            decimal maxValuePerYear;
            foreach (DateTime date in this.valuesX)
            {
                maxValuePerYear = ApplicationCore.Instance.Entities.Statistics.Items.Where(e => e.Date.Year == date.Year).Sum(e => e.GetParameterValueByIndex(parameter));
                if (maxValuePerYear > maxValueY)
                {
                    maxValueY = maxValuePerYear;
                }
                this.valuesY[this.valuesX.IndexOf(date)] = maxValuePerYear;
            }
            int firstValueYear = ApplicationCore.Instance.Entities.Statistics.Items.Select(e => e.Date.Year).Min();
            int lastValueYear = ApplicationCore.Instance.Entities.Statistics.Items.Select(e => e.Date.Year).Max();
            this.currentIntervalLabel.Text = new DateTime(firstValueYear, 1, 1).ToLongDateString() + " — " + new DateTime(lastValueYear, 1, 1).AddYears(1).AddDays(-1).ToLongDateString();
        }

        private void DrawStatisticsGraph(int parameter)
        {
            if (parameter == -1)
            {
                return;
            }
            if (this.graphPictureBox.ClientSize.Width <= 0 || this.graphPictureBox.ClientSize.Height <= 0)
            {
                return;
            }
            this.minValueX = DateTime.MaxValue;
            this.maxValueX = DateTime.MinValue;
            this.minValueY = 0;
            this.maxValueY = 0;
            this.valuesX = new List<DateTime>();
            this.valuesY = new List<decimal>();
            if (ApplicationCore.Instance.Entities.Statistics.Items.Count > 0)
            {
                switch (this.range)
                {
                    case StatisticsRange.Month:
                        {
                            this.SetMonthGraphValues(parameter);
                            break;
                        }
                    case StatisticsRange.Year:
                        {
                            this.SetYearGraphValues(parameter);
                            break;
                        }
                    case StatisticsRange.Full:
                        {
                            this.SetFullGraphValues(parameter);
                            break;
                        }
                }
            }
            else
            {
                this.currentMonth = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                this.currentYear = new DateTime(DateTime.Now.Year, 1, 1);
                this.currentIntervalLabel.Text = string.Empty;
            }
            DrawGraph(this.graphGraphics, this.graphBitmap.Width, this.graphBitmap.Height, this.range, StatisticsForDay.GetParameterDataTypeByIndex(parameter), this.valuesX, this.minValueX, this.maxValueX, this.valuesY, this.minValueY, this.maxValueY);
            this.graphPictureBox.Image = this.graphBitmap;
        }
        private void ShowStatistics(int parameter)
        {
            if (parameter == -1)
            {
                return;
            }
            this.statisticsDataGridView.Rows.Clear();
            this.statisticsDataGridView.Columns[0].DefaultCellStyle.Format = "D";
            long fieldValue = 0L;
            TimeSpan maxTimeSpanValue = new TimeSpan();
            object obj;
            foreach (StatisticsForDay statisticsForDay in ApplicationCore.Instance.Entities.Statistics.Items)
            {
                switch (parameter)
                {
                    case 1:
                        {
                            if (statisticsForDay.Runtime.Interactive.TotalMilliseconds == 0)
                            {
                                continue;
                            }
                            obj = new CustomTimeSpan(statisticsForDay.Runtime.Interactive);
                            if (statisticsForDay.Runtime.Interactive > maxTimeSpanValue)
                            {
                                maxTimeSpanValue = statisticsForDay.Runtime.Interactive;
                            }
                            break;
                        }
                    case 2:
                        {
                            if (statisticsForDay.RunCount == 0)
                            {
                                continue;
                            }
                            obj = (long)statisticsForDay.RunCount;
                            if (statisticsForDay.RunCount > fieldValue)
                            {
                                fieldValue = (long)statisticsForDay.RunCount;
                            }
                            break;
                        }
                    case 3:
                        {
                            if (statisticsForDay.MouseMovementDistance == 0L)
                            {
                                continue;
                            }
                            obj = statisticsForDay.MouseMovementDistance;
                            if (statisticsForDay.MouseMovementDistance > fieldValue)
                            {
                                fieldValue = statisticsForDay.MouseMovementDistance;
                            }
                            break;
                        }
                    case 4:
                        {
                            if (statisticsForDay.MouseWheelRotation == 0L)
                            {
                                continue;
                            }
                            obj = (long)statisticsForDay.MouseWheelRotation;
                            if (statisticsForDay.MouseWheelRotation > fieldValue)
                            {
                                fieldValue = (long)statisticsForDay.MouseWheelRotation;
                            }
                            break;
                        }
                    case 5:
                        {
                            if (statisticsForDay.MouseButtonClickCount == 0L)
                            {
                                continue;
                            }
                            obj = (long)statisticsForDay.MouseButtonClickCount;
                            if (statisticsForDay.MouseButtonClickCount > fieldValue)
                            {
                                fieldValue = (long)statisticsForDay.MouseButtonClickCount;
                            }
                            break;
                        }
                    case 6:
                        {
                            if (statisticsForDay.KeyboardKeyPressCount == 0L)
                            {
                                continue;
                            }
                            obj = (long)statisticsForDay.KeyboardKeyPressCount;
                            if (statisticsForDay.KeyboardKeyPressCount > fieldValue)
                            {
                                fieldValue = (long)statisticsForDay.KeyboardKeyPressCount;
                            }
                            break;
                        }
                    case 7:
                        {
                            if (statisticsForDay.GameControllerButtonPressCount == 0L)
                            {
                                continue;
                            }
                            obj = (long)statisticsForDay.GameControllerButtonPressCount;
                            if (statisticsForDay.GameControllerButtonPressCount > fieldValue)
                            {
                                fieldValue = (long)statisticsForDay.GameControllerButtonPressCount;
                            }
                            break;
                        }
                    default:
                        {
                            if (statisticsForDay.Runtime.Full.TotalMilliseconds == 0)
                            {
                                continue;
                            }
                            obj = new CustomTimeSpan(statisticsForDay.Runtime.Full);
                            if (statisticsForDay.Runtime.Full > maxTimeSpanValue)
                            {
                                maxTimeSpanValue = statisticsForDay.Runtime.Full;
                            }
                            break;
                        }
                }
                this.statisticsDataGridView.Rows.Add(new object[] { statisticsForDay.Date, obj });
            }
            this.statisticsDataGridView.Sort(this.statisticsDataGridView.Columns[0], ListSortDirection.Descending);
            if (maxTimeSpanValue.TotalMilliseconds == 0)
            {
                this.statisticsDataGridView.Columns[1].Tag = fieldValue;
            }
            else
            {
                this.statisticsDataGridView.Columns[1].Tag = maxTimeSpanValue;
            }
        }
        private void ParameterComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ShowStatistics(this.parameterComboBox.SelectedIndex);
            this.DrawStatisticsGraph(this.parameterComboBox.SelectedIndex);
        }
        private void PreviousMonthButton_Click(object sender, EventArgs e)
        {
            switch (this.range)
            {
                case StatisticsRange.Month:
                    {
                        this.currentMonth = this.currentMonth.AddMonths(-1);
                        break;
                    }
                case StatisticsRange.Year:
                    {
                        this.currentYear = this.currentYear.AddYears(-1);
                        break;
                    }
            }
            this.DrawStatisticsGraph(this.parameterComboBox.SelectedIndex);
        }
        private void NextMonthButton_Click(object sender, EventArgs e)
        {
            switch (this.range)
            {
                case StatisticsRange.Month:
                    {
                        this.currentMonth = this.currentMonth.AddMonths(1);
                        break;
                    }
                case StatisticsRange.Year:
                    {
                        this.currentYear = this.currentYear.AddYears(1);
                        break;
                    }
            }
            this.DrawStatisticsGraph(this.parameterComboBox.SelectedIndex);
        }
        private void GraphPictureBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.valuesX == null)
            {
                return;
            }
            int valueXIndex = e.X * this.valuesX.Count / this.graphBitmap.Width;
            if (valueXIndex >= this.valuesX.Count)
            {
                return;
            }
            decimal valueY = this.maxValueY + e.Y * (this.minValueY - this.maxValueY) / (this.graphBitmap.Height - 1);
            string toolTip = ApplicationCore.Instance.Localization.LocalizeString("{Graph_ToolTip_Date}") + ": " + Helper.DateToString(this.valuesX[valueXIndex]) + "\r\n" + ApplicationCore.Instance.Localization.LocalizeString("{Graph_ToolTip_Value}") + ": " + valueY.ToString("f2");
            if (toolTip == this.graphToolTip.GetToolTip(this.graphPictureBox))
            {
                return;
            }
            this.graphToolTip.ToolTipTitle = ApplicationCore.Instance.Localization.LocalizeString("{Graph_ToolTip_Title}");
            this.graphToolTip.SetToolTip(this.graphPictureBox, toolTip);
        }
        private void StatisticsDataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex == -1)
            {
                return;
            }
            int columnIndex = e.ColumnIndex;
            if (columnIndex == 1)
            {
                GridColumnProperties properties = new GridColumnProperties();
                properties.Flags = ListViewColumnFlag.DisplayProgress;
                if (this.statisticsDataGridView.Columns[e.ColumnIndex].Tag is TimeSpan)
                {
                    properties.MaxTimeSpanValueFactory = () => { return (TimeSpan)this.statisticsDataGridView.Columns[e.ColumnIndex].Tag; };
                }
                else
                {
                    properties.MaxIntegralValueFactory = () => { return (long)this.statisticsDataGridView.Columns[e.ColumnIndex].Tag; };
                }
                Helper.PaintDataGridViewCellWithProgress(this.statisticsDataGridView, properties, e);
            }
        }
        private void StatisticsDataGridView_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            string column = e.Column.Name;
            if (column == "parameter" && e.CellValue1 is CustomTimeSpan)
            {
                e.SortResult = (e.CellValue1 as CustomTimeSpan).Value.CompareTo((e.CellValue2 as CustomTimeSpan).Value);
                e.Handled = true;
            }
        }
        private void RangeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.range = (StatisticsRange)this.rangeComboBox.SelectedIndex;
            this.DrawStatisticsGraph(this.parameterComboBox.SelectedIndex);
        }
        private void DailyStatisticsTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.rangeLabel.Visible = this.dailyStatisticsTabControl.SelectedTab != this.histogramTabPage;
            this.rangeComboBox.Visible = this.rangeLabel.Visible;
        }
        private void HelpButton_Click(object sender, EventArgs e)
        {
            ApplicationCore.Instance.DisplayHelpForm(this.ParentForm, ApplicationCore.Instance.Localization.LocalizeString("{Hint_Statistics}"));
        }
        private void GraphTabPage_Resize(object sender, EventArgs e)
        {
            if (this.graphGraphics != null)
            {
                this.graphGraphics.Dispose();
                this.graphGraphics = null;
            }
            if (this.graphBitmap != null)
            {
                this.graphBitmap.Dispose();
                this.graphBitmap = null;
            }
            if (this.graphPictureBox.ClientSize.Width <= 0)
            {
                return;
            }
            if (this.graphPictureBox.ClientSize.Height <= 0)
            {
                return;
            }
            this.graphBitmap = new Bitmap(this.graphPictureBox.ClientSize.Width, this.graphPictureBox.ClientSize.Height, PixelFormat.Format24bppRgb);
            this.graphGraphics = Graphics.FromImage(this.graphBitmap);
            this.DrawStatisticsGraph(this.parameterComboBox.SelectedIndex);
        }
        private void StatisticsUserControl_Load(object sender, EventArgs e)
        {
            if (!ApplicationCore.Instance.Initialized)
            {
                return;
            }
            if (!ApplicationCore.Instance.Entities.Statistics.LoadForOtherDays())
            {
                return;
            }
            this.statisticsDataGridView.DoubleBuffered(true);
            this.parameterComboBox.SelectedIndex = 0;
            this.rangeComboBox.SelectedIndex = 0;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            if (disposing)
            {
                if (this.graphGraphics != null)
                {
                    this.graphGraphics.Dispose();
                    this.graphGraphics = null;
                }
                if (this.graphBitmap != null)
                {
                    this.graphBitmap.Dispose();
                    this.graphBitmap = null;
                }
            }
            base.Dispose(disposing);
        }
        [System.CodeDom.Compiler.GeneratedCode("WinForms Designer", "VS")]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle DataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle DataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle DataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.label23 = new System.Windows.Forms.Label();
            this.dailyStatisticsTabControl = new System.Windows.Forms.TabControl();
            this.graphTabPage = new System.Windows.Forms.TabPage();
            this.helpButton = new System.Windows.Forms.Button();
            this.graphPictureBox = new System.Windows.Forms.PictureBox();
            this.panel9 = new System.Windows.Forms.Panel();
            this.currentIntervalLabel = new System.Windows.Forms.Label();
            this.nextMonthButton = new System.Windows.Forms.Button();
            this.previousMonthButton = new System.Windows.Forms.Button();
            this.histogramTabPage = new System.Windows.Forms.TabPage();
            this.statisticsDataGridView = new System.Windows.Forms.DataGridView();
            this.date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.parameter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dummy = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.parameterComboBox = new System.Windows.Forms.ComboBox();
            this.graphToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.rangeComboBox = new System.Windows.Forms.ComboBox();
            this.rangeLabel = new System.Windows.Forms.Label();
            this.dailyStatisticsTabControl.SuspendLayout();
            this.graphTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.graphPictureBox)).BeginInit();
            this.panel9.SuspendLayout();
            this.histogramTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statisticsDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // label23
            // 
            this.label23.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(5, 549);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(142, 16);
            this.label23.TabIndex = 13;
            this.label23.Text = "Displayed parameter";
            // 
            // dailyStatisticsTabControl
            // 
            this.dailyStatisticsTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dailyStatisticsTabControl.Controls.Add(this.graphTabPage);
            this.dailyStatisticsTabControl.Controls.Add(this.histogramTabPage);
            this.dailyStatisticsTabControl.Location = new System.Drawing.Point(8, 8);
            this.dailyStatisticsTabControl.Name = "dailyStatisticsTabControl";
            this.dailyStatisticsTabControl.SelectedIndex = 0;
            this.dailyStatisticsTabControl.Size = new System.Drawing.Size(786, 538);
            this.dailyStatisticsTabControl.TabIndex = 11;
            this.dailyStatisticsTabControl.SelectedIndexChanged += new System.EventHandler(this.DailyStatisticsTabControl_SelectedIndexChanged);
            // 
            // graphTabPage
            // 
            this.graphTabPage.Controls.Add(this.helpButton);
            this.graphTabPage.Controls.Add(this.graphPictureBox);
            this.graphTabPage.Controls.Add(this.panel9);
            this.graphTabPage.Location = new System.Drawing.Point(4, 25);
            this.graphTabPage.Name = "graphTabPage";
            this.graphTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.graphTabPage.Size = new System.Drawing.Size(778, 509);
            this.graphTabPage.TabIndex = 1;
            this.graphTabPage.Text = "Graph";
            this.graphTabPage.Resize += new System.EventHandler(this.GraphTabPage_Resize);
            // 
            // helpButton
            // 
            this.helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.helpButton.Image = Properties.Resources.help_64;
            this.helpButton.Location = new System.Drawing.Point(730, 397);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(40, 40);
            this.helpButton.TabIndex = 13;
            this.helpButton.TabStop = false;
            this.helpButton.UseVisualStyleBackColor = true;
            this.helpButton.Click += new System.EventHandler(this.HelpButton_Click);
            // 
            // graphPictureBox
            // 
            this.graphPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.graphPictureBox.Cursor = System.Windows.Forms.Cursors.Cross;
            this.graphPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.graphPictureBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.graphPictureBox.Location = new System.Drawing.Point(3, 3);
            this.graphPictureBox.Name = "graphPictureBox";
            this.graphPictureBox.Size = new System.Drawing.Size(772, 448);
            this.graphPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.graphPictureBox.TabIndex = 0;
            this.graphPictureBox.TabStop = false;
            this.graphPictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.GraphPictureBox_MouseMove);
            // 
            // panel9
            // 
            this.panel9.Controls.Add(this.currentIntervalLabel);
            this.panel9.Controls.Add(this.nextMonthButton);
            this.panel9.Controls.Add(this.previousMonthButton);
            this.panel9.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel9.Location = new System.Drawing.Point(3, 451);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(772, 55);
            this.panel9.TabIndex = 1;
            // 
            // currentIntervalLabel
            // 
            this.currentIntervalLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.currentIntervalLabel.Location = new System.Drawing.Point(54, 14);
            this.currentIntervalLabel.Name = "currentIntervalLabel";
            this.currentIntervalLabel.Size = new System.Drawing.Size(664, 30);
            this.currentIntervalLabel.TabIndex = 2;
            this.currentIntervalLabel.Text = "1900";
            this.currentIntervalLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // nextMonthButton
            // 
            this.nextMonthButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.nextMonthButton.Image = Properties.Resources.next_64;
            this.nextMonthButton.Location = new System.Drawing.Point(724, 7);
            this.nextMonthButton.Name = "nextMonthButton";
            this.nextMonthButton.Size = new System.Drawing.Size(45, 45);
            this.nextMonthButton.TabIndex = 1;
            this.nextMonthButton.UseVisualStyleBackColor = true;
            this.nextMonthButton.Click += new System.EventHandler(this.NextMonthButton_Click);
            // 
            // previousMonthButton
            // 
            this.previousMonthButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.previousMonthButton.Image = Properties.Resources.previous_64;
            this.previousMonthButton.Location = new System.Drawing.Point(3, 7);
            this.previousMonthButton.Name = "previousMonthButton";
            this.previousMonthButton.Size = new System.Drawing.Size(45, 45);
            this.previousMonthButton.TabIndex = 0;
            this.previousMonthButton.UseVisualStyleBackColor = true;
            this.previousMonthButton.Click += new System.EventHandler(this.PreviousMonthButton_Click);
            // 
            // histogramTabPage
            // 
            this.histogramTabPage.Controls.Add(this.statisticsDataGridView);
            this.histogramTabPage.Location = new System.Drawing.Point(4, 25);
            this.histogramTabPage.Name = "histogramTabPage";
            this.histogramTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.histogramTabPage.Size = new System.Drawing.Size(778, 509);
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
            this.statisticsDataGridView.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.statisticsDataGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.statisticsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.statisticsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.date,
            this.parameter,
            this.dummy});
            DataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            DataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            DataGridViewCellStyle1.Font = new System.Drawing.Font("Verdana", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            DataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            DataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(5);
            DataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            DataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            DataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.statisticsDataGridView.DefaultCellStyle = DataGridViewCellStyle1;
            this.statisticsDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statisticsDataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.statisticsDataGridView.Location = new System.Drawing.Point(3, 3);
            this.statisticsDataGridView.MultiSelect = false;
            this.statisticsDataGridView.Name = "statisticsDataGridView";
            this.statisticsDataGridView.ReadOnly = true;
            this.statisticsDataGridView.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.statisticsDataGridView.RowHeadersVisible = false;
            DataGridViewCellStyle2.Padding = new System.Windows.Forms.Padding(5);
            this.statisticsDataGridView.RowsDefaultCellStyle = DataGridViewCellStyle2;
            this.statisticsDataGridView.RowTemplate.Height = 32;
            this.statisticsDataGridView.RowTemplate.ReadOnly = true;
            this.statisticsDataGridView.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.statisticsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.statisticsDataGridView.ShowCellErrors = false;
            this.statisticsDataGridView.ShowEditingIcon = false;
            this.statisticsDataGridView.ShowRowErrors = false;
            this.statisticsDataGridView.Size = new System.Drawing.Size(772, 503);
            this.statisticsDataGridView.TabIndex = 0;
            this.statisticsDataGridView.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.StatisticsDataGridView_CellPainting);
            this.statisticsDataGridView.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.StatisticsDataGridView_SortCompare);
            // 
            // date
            // 
            this.date.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            DataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.date.DefaultCellStyle = DataGridViewCellStyle3;
            this.date.HeaderText = "Date";
            this.date.MinimumWidth = 300;
            this.date.Name = "date";
            this.date.ReadOnly = true;
            this.date.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.date.Width = 300;
            // 
            // parameter
            // 
            this.parameter.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.parameter.HeaderText = "Value";
            this.parameter.Name = "parameter";
            this.parameter.ReadOnly = true;
            this.parameter.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // dummy
            // 
            this.dummy.FillWeight = 1F;
            this.dummy.HeaderText = "";
            this.dummy.MinimumWidth = 2;
            this.dummy.Name = "dummy";
            this.dummy.ReadOnly = true;
            this.dummy.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dummy.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dummy.Visible = false;
            this.dummy.Width = 2;
            // 
            // parameterComboBox
            // 
            this.parameterComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.parameterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.parameterComboBox.FormattingEnabled = true;
            this.parameterComboBox.Items.AddRange(new object[] {
            "Full runtime",
            "Interactive runtime",
            "Number of sessions",
            "Mouse movement distance, px",
            "Mouse wheel rotation, revs",
            "Mouse button click count",
            "Keyboard key press count",
            "Game controller button press count"});
            this.parameterComboBox.Location = new System.Drawing.Point(8, 568);
            this.parameterComboBox.Name = "parameterComboBox";
            this.parameterComboBox.Size = new System.Drawing.Size(360, 24);
            this.parameterComboBox.TabIndex = 10;
            this.parameterComboBox.SelectedIndexChanged += new System.EventHandler(this.ParameterComboBox_SelectedIndexChanged);
            // 
            // graphToolTip
            // 
            this.graphToolTip.AutomaticDelay = 100;
            this.graphToolTip.UseAnimation = false;
            this.graphToolTip.UseFading = false;
            // 
            // rangeComboBox
            // 
            this.rangeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rangeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.rangeComboBox.FormattingEnabled = true;
            this.rangeComboBox.Items.AddRange(new object[] {
            "Month",
            "Year",
            "Full"});
            this.rangeComboBox.Location = new System.Drawing.Point(374, 568);
            this.rangeComboBox.Name = "rangeComboBox";
            this.rangeComboBox.Size = new System.Drawing.Size(100, 24);
            this.rangeComboBox.TabIndex = 14;
            this.rangeComboBox.SelectedIndexChanged += new System.EventHandler(this.RangeComboBox_SelectedIndexChanged);
            // 
            // rangeLabel
            // 
            this.rangeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rangeLabel.AutoSize = true;
            this.rangeLabel.Location = new System.Drawing.Point(371, 549);
            this.rangeLabel.Name = "rangeLabel";
            this.rangeLabel.Size = new System.Drawing.Size(48, 16);
            this.rangeLabel.TabIndex = 15;
            this.rangeLabel.Text = "Range";
            // 
            // StatisticsUserControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.rangeLabel);
            this.Controls.Add(this.rangeComboBox);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.dailyStatisticsTabControl);
            this.Controls.Add(this.parameterComboBox);
            this.Font = new System.Drawing.Font("Verdana", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Name = "StatisticsUserControl";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(800, 600);
            this.Load += new System.EventHandler(this.StatisticsUserControl_Load);
            this.dailyStatisticsTabControl.ResumeLayout(false);
            this.graphTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.graphPictureBox)).EndInit();
            this.panel9.ResumeLayout(false);
            this.histogramTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.statisticsDataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
