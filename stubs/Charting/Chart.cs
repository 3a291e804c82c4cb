// A plain stand-in for the framework's chart control, whose Mono build throws
// NotImplementedException for most of what the program uses and which NuGet does not serve
// here. It keeps the same namespace and only the types and members that ChannelControl,
// TraceList and Marker use: areas, series, points and legends with positions in percent of the
// chart, the look-ups on points, pixel-to-value conversion, and a serializer. It draws areas with
// their grid and axis labels, series lines, marker points with their labels, and legends as
// rows of text at their positions.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Chart : Control, ISupportInitialize
    {
        private readonly ChartAreaCollection chartAreas;
        private readonly SeriesCollection series;
        private readonly LegendCollection legends;
        private readonly ChartSerializer serializer;
        private readonly BorderSkin borderSkin = new BorderSkin();
        /// <summary>
        /// Unlike the library chart, which invalidates itself as its elements change, this stub
        /// repaints the whole control on a timer every 250 ms while it is visible, whether anything
        /// changed or not.
        /// </summary>
        private readonly Timer refreshTimer = new Timer();

        /// <summary>
        /// Views are not zoomed here, so this is never raised.
        /// </summary>
        public event EventHandler<ViewEventArgs> AxisViewChanged { add { } remove { } }

        public Chart()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            chartAreas = new ChartAreaCollection(this);
            series = new SeriesCollection(this);
            legends = new LegendCollection(this);
            serializer = new ChartSerializer(this);
            // Changes to the elements repaint within a quarter of a second.
            refreshTimer.Interval = 250;
            refreshTimer.Tick += new EventHandler(refreshTimer_Tick);
            refreshTimer.Start();
        }

        public ChartAreaCollection ChartAreas { get { return chartAreas; } }
        public SeriesCollection Series { get { return series; } }
        public LegendCollection Legends { get { return legends; } }
        public ChartSerializer Serializer { get { return serializer; } }
        public BorderSkin BorderSkin { get { return borderSkin; } }
        /// <summary>
        /// The border line, border skin, soft shadows and palette are only stored here and painting
        /// never reads them, whereas the library chart draws the border line and takes palette
        /// colors for series without a color; here a series with an empty color draws no line.
        /// </summary>
        public Color BorderlineColor { get; set; }
        public ChartDashStyle BorderlineDashStyle { get; set; }
        public int BorderlineWidth { get; set; }
        public bool IsSoftShadows { get; set; }
        public ChartColorPalette Palette { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private void refreshTimer_Tick(object sender, EventArgs e)
        {
            if (Visible)
                Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                refreshTimer.Dispose();
            base.Dispose(disposing);
        }

        #region Painting
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            // The sweep writes values while this paints; a change in between only skips a frame.
            try
            {
                List<ChartArea> areas = new List<ChartArea>(ChartAreas);
                foreach (ChartArea area in areas)
                    if (area.Visible) PaintArea(g, area);
                foreach (Series tSeries in new List<Series>(Series))
                {
                    ChartArea area = ChartAreas.FindByName(tSeries.ChartArea);
                    if (area != null && area.Visible) PaintSeries(g, tSeries, area);
                }
                Dictionary<string, float> dockedOffsets = new Dictionary<string, float>();
                foreach (Legend legend in new List<Legend>(Legends))
                    if (legend.Enabled) PaintLegend(g, legend, dockedOffsets);
            }
            catch (Exception)
            {
            }
        }

        private static void PaintArea(Graphics g, ChartArea area)
        {
            RectangleF rect = area.AreaRectangle;
            RectangleF plot = area.PlotRectangle;
            if (plot.Width <= 0 || plot.Height <= 0) return;
            if (!IsClear(area.BackColor))
                using (Brush brush = new SolidBrush(area.BackColor))
                    g.FillRectangle(brush, rect);
            Font font = area.AxisY.LabelStyle.Font;
            Func<double, float> toX = area.AxisX.ValueToPixel();
            Func<double, float> toY = area.AxisY.ValueToPixel();
            using (Brush labelBrush = new SolidBrush(area.AxisY.LabelStyle.ForeColor))
            {
                foreach (double value in GridValues(area.AxisX))
                {
                    float x = toX(value);
                    if (area.AxisX.MajorGrid.Enabled)
                        using (Pen pen = new Pen(area.AxisX.MajorGrid.LineColor, area.AxisX.MajorGrid.LineWidth))
                            g.DrawLine(pen, x, plot.Top, x, plot.Bottom);
                    // X labels always get an SI prefix and are drawn in the Y axis's label font
                    // and color, where the library chart uses the X axis's own label format, font
                    // and color.
                    string text = Engineering(value);
                    SizeF size = g.MeasureString(text, font);
                    g.DrawString(text, font, labelBrush, Math.Min(Math.Max(x - size.Width / 2, plot.Left), plot.Right - size.Width), plot.Bottom - size.Height);
                }
                // Y labels that do not fit beside the plot get a smaller font.
                float widest = 1;
                foreach (double value in GridValues(area.AxisY))
                    widest = Math.Max(widest, g.MeasureString(FormatValue(value, area.AxisY.LabelStyle.Format), font).Width);
                using (Font yFont = new Font(font.FontFamily, Math.Max(5f, font.Size * Math.Min(1f, (plot.Left - rect.Left) / widest))))
                {
                    foreach (double value in GridValues(area.AxisY))
                    {
                        float y = toY(value);
                        if (area.AxisY.MajorGrid.Enabled)
                            using (Pen pen = new Pen(area.AxisY.MajorGrid.LineColor, area.AxisY.MajorGrid.LineWidth))
                                g.DrawLine(pen, plot.Left, y, plot.Right, y);
                        string text = FormatValue(value, area.AxisY.LabelStyle.Format);
                        SizeF size = g.MeasureString(text, yFont);
                        g.DrawString(text, yFont, labelBrush, Math.Max(rect.Left, plot.Left - size.Width), Math.Min(Math.Max(y - size.Height / 2, rect.Top), rect.Bottom - size.Height));
                    }
                }
            }
            if (area.BorderDashStyle != ChartDashStyle.NotSet && area.BorderWidth > 0)
                using (Pen pen = new Pen(area.BorderColor, area.BorderWidth))
                    g.DrawRectangle(pen, plot.X, plot.Y, plot.Width, plot.Height);
        }

        private static IEnumerable<double> GridValues(Axis axis)
        {
            double min = axis.Minimum, max = axis.Maximum, interval = axis.MajorGrid.Interval;
            if (double.IsNaN(min) || double.IsNaN(max) || !(interval > 0) || max <= min) yield break;
            for (int i = 0; i <= 100 && min + i * interval <= max + interval * 1e-6; i++)
                yield return min + i * interval;
        }

        private static void PaintSeries(Graphics g, Series tSeries, ChartArea area)
        {
            DataPoint[] points = tSeries.Points.ToArray();
            if (points.Length == 0) return;
            RectangleF plot = area.PlotRectangle;
            Func<double, float> toX = area.AxisX.ValueToPixel();
            Func<double, float> toY = area.AxisY.ValueToPixel();
            g.SetClip(RectangleF.Inflate(plot, 1, 1));
            // Only Line series get a line; for every other chart type this stub draws just the
            // marker points, where the library chart draws columns, points, areas and the like.
            if (tSeries.ChartType == SeriesChartType.Line && !IsClear(tSeries.Color))
            {
                List<PointF> line = new List<PointF>(points.Length);
                foreach (DataPoint point in points)
                    if (!double.IsNaN(point.YValues[0]) && !double.IsInfinity(point.YValues[0]))
                        line.Add(new PointF(toX(point.XValue), toY(point.YValues[0])));
                if (line.Count > 1)
                    using (Pen pen = new Pen(tSeries.Color, tSeries.BorderWidth))
                        g.DrawLines(pen, line.ToArray());
            }
            foreach (DataPoint point in points)
            {
                if (point.MarkerStyle == MarkerStyle.None || point.MarkerSize <= 0) continue;
                PaintMarker(g, point, toX(point.XValue), toY(point.YValues[0]));
            }
            g.ResetClip();
        }

        /// <summary>
        /// A marker point: its symbol at the value, and its label above it, framed when the label
        /// has a border.
        /// </summary>
        private static void PaintMarker(Graphics g, DataPoint point, float x, float y)
        {
            float size = point.MarkerSize;
            Color border = IsClear(point.MarkerBorderColor) ? point.MarkerColor : point.MarkerBorderColor;
            using (Pen pen = new Pen(border, Math.Max(1, point.MarkerBorderWidth)))
            {
                switch (point.MarkerStyle)
                {
                    case MarkerStyle.Cross:
                        g.DrawLine(pen, x - size / 2, y - size / 2, x + size / 2, y + size / 2);
                        g.DrawLine(pen, x - size / 2, y + size / 2, x + size / 2, y - size / 2);
                        break;
                    case MarkerStyle.Triangle:
                        PointF[] triangle = { new PointF(x, y), new PointF(x - size, y - 1.6f * size), new PointF(x + size, y - 1.6f * size) };
                        if (!IsClear(point.MarkerColor))
                            using (Brush brush = new SolidBrush(point.MarkerColor))
                                g.FillPolygon(brush, triangle);
                        g.DrawPolygon(pen, triangle);
                        break;
                    // Any other marker style, such as Circle or Diamond, is drawn here as a square
                    // outline, unlike the library chart, which draws each style's own shape.
                    default:
                        g.DrawRectangle(pen, x - size / 2, y - size / 2, size, size);
                        break;
                }
            }
            if (string.IsNullOrEmpty(point.Label) || IsClear(point.LabelForeColor)) return;
            // Labels use the control's default font, not the point's own font as in the library
            // chart.
            Font font = DefaultFont;
            SizeF textSize = g.MeasureString(point.Label, font);
            RectangleF box = new RectangleF(x - textSize.Width / 2, y - 1.6f * size - textSize.Height - 1, textSize.Width, textSize.Height);
            using (Brush brush = new SolidBrush(point.LabelForeColor))
                g.DrawString(point.Label, font, brush, box.Location);
            if (point.LabelBorderWidth > 0 && !IsClear(point.LabelBorderColor))
                using (Pen pen = new Pen(point.LabelBorderColor, point.LabelBorderWidth))
                    g.DrawRectangle(pen, box.X, box.Y, box.Width, box.Height);
        }

        private class LegendCellText
        {
            public string Text;
            public Color Fore;
            public Color Back;
        }

        /// <summary>
        /// A legend as rows of text: one row for each series shown in it, laid out by its cell
        /// columns, then one for each enabled custom item. A legend with Position.Auto is docked
        /// inside its area, left or right, under the legends docked there before it.
        /// </summary>
        private void PaintLegend(Graphics g, Legend legend, Dictionary<string, float> dockedOffsets)
        {
            // The legends of a hidden area are hidden with it.
            ChartArea dockedArea = ChartAreas.FindByName(legend.DockedToChartArea);
            if (dockedArea != null && !dockedArea.Visible) return;
            List<List<LegendCellText>> rows = new List<List<LegendCellText>>();
            foreach (Series tSeries in new List<Series>(Series))
            {
                if (tSeries.Legend != legend.Name || !tSeries.IsVisibleInLegend) continue;
                List<LegendCellText> row = new List<LegendCellText>();
                string legendText = tSeries.LegendText == "" ? tSeries.Name : tSeries.LegendText;
                if (legend.CellColumns.Count == 0)
                    row.Add(new LegendCellText() { Text = legendText, Fore = legend.ForeColor, Back = Color.Empty });
                foreach (LegendCellColumn column in legend.CellColumns)
                    row.Add(new LegendCellText()
                    {
                        Text = column.Text.Replace("#SERIESNAME", tSeries.Name).Replace("#LEGENDTEXT", legendText),
                        Fore = IsClear(column.ForeColor) ? legend.ForeColor : column.ForeColor,
                        Back = column.BackColor
                    });
                rows.Add(row);
            }
            foreach (LegendItem item in legend.CustomItems)
            {
                if (!item.Enabled) continue;
                List<LegendCellText> row = new List<LegendCellText>();
                foreach (LegendCell cell in item.Cells)
                    row.Add(new LegendCellText() { Text = cell.Text, Fore = IsClear(cell.ForeColor) ? legend.ForeColor : cell.ForeColor, Back = Color.Empty });
                rows.Add(row);
            }
            if (rows.Count == 0) return;

            Font font = legend.Font;
            float rowHeight = font.GetHeight(g) + 2;
            List<float[]> widths = new List<float[]>();
            float width = 0;
            foreach (List<LegendCellText> row in rows)
            {
                float[] cellWidths = new float[row.Count];
                for (int i = 0; i < row.Count; i++)
                    cellWidths[i] = g.MeasureString(row[i].Text, font).Width + 4;
                widths.Add(cellWidths);
                float rowWidth = 0;
                foreach (float cellWidth in cellWidths) rowWidth += cellWidth;
                width = Math.Max(width, rowWidth);
            }
            RectangleF rect;
            if (!legend.Position.Auto)
                rect = new RectangleF(legend.Position.X * ClientSize.Width / 100f, legend.Position.Y * ClientSize.Height / 100f, width, rowHeight * rows.Count);
            else
            {
                ChartArea area = legend.IsDockedInsideChartArea ? dockedArea : null;
                RectangleF plot = area != null ? area.PlotRectangle : new RectangleF(0, 0, ClientSize.Width, ClientSize.Height);
                string key = (area != null ? area.Name : "") + (legend.Docking == Docking.Right ? "R" : "L");
                float offset;
                dockedOffsets.TryGetValue(key, out offset);
                float x = legend.Docking == Docking.Right ? plot.Right - width - 2 : plot.Left + 2;
                rect = new RectangleF(x, plot.Top + 2 + offset, width, rowHeight * rows.Count);
                dockedOffsets[key] = offset + rect.Height + 2;
                legend.Position.SetAuto(new RectangleF(rect.X * 100f / ClientSize.Width, rect.Y * 100f / ClientSize.Height, rect.Width * 100f / ClientSize.Width, rect.Height * 100f / ClientSize.Height));
            }
            if (!IsClear(legend.BackColor))
                using (Brush brush = new SolidBrush(legend.BackColor))
                    g.FillRectangle(brush, rect);
            for (int r = 0; r < rows.Count; r++)
            {
                float x = rect.X;
                for (int c = 0; c < rows[r].Count; c++)
                {
                    RectangleF cellRect = new RectangleF(x, rect.Y + r * rowHeight, widths[r][c], rowHeight);
                    if (!IsClear(rows[r][c].Back))
                        using (Brush brush = new SolidBrush(rows[r][c].Back))
                            g.FillRectangle(brush, cellRect);
                    using (Brush brush = new SolidBrush(rows[r][c].Fore))
                        g.DrawString(rows[r][c].Text, font, brush, cellRect.X + 2, cellRect.Y + 1);
                    x += widths[r][c];
                }
            }
            if (legend.BorderWidth > 0 && !IsClear(legend.BorderColor))
                using (Pen pen = new Pen(legend.BorderColor, legend.BorderWidth))
                    g.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
        }

        private static bool IsClear(Color color)
        {
            return color.IsEmpty || color.A == 0;
        }

        private static string FormatValue(double value, string format)
        {
            if (string.IsNullOrEmpty(format))
                return value.ToString("G4");
            return format.Contains("{") ? string.Format(format, value) : value.ToString(format);
        }

        /// <summary>
        /// A value with an SI prefix, as "1.5G".
        /// </summary>
        private static string Engineering(double value)
        {
            string[] prefixes = { "", "k", "M", "G", "T" };
            int i = 0;
            while (i < prefixes.Length - 1 && Math.Abs(value) >= 1000)
            {
                value /= 1000;
                i++;
            }
            return Math.Round(value, 3).ToString("0.###", CultureInfo.CurrentCulture) + prefixes[i];
        }
        #endregion
    }
}
