// Part of the plain chart stand-in (see Chart.cs): the object model. Every element keeps the
// values that were set on it in Values, so that the serializer saves what was set and a getter
// answers its default (or, for a data point, its series' value) for what was not.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public abstract class ChartElement : IDisposable
    {
        internal static readonly Font DefaultFont = new Font("Microsoft Sans Serif", 8F);
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        internal virtual bool TryGet(string name, out object value)
        {
            return Values.TryGetValue(name, out value);
        }

        protected T Get<T>(string name, T defaultValue)
        {
            object value;
            return TryGet(name, out value) ? (T)value : defaultValue;
        }

        protected void Set(string name, object value)
        {
            Values[name] = value;
        }

        /// <summary>
        /// Dispose does nothing in this stub, while the library's chart elements release the
        /// resources they hold when disposed.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public abstract class ChartNamedElement : ChartElement
    {
        internal Chart Chart;

        public string Name
        {
            get { return Get("Name", ""); }
            set { Set("Name", value); }
        }
    }

    public class ChartNamedElementCollection<T> : Collection<T> where T : ChartNamedElement
    {
        internal Chart Chart;
        private readonly string prefix;

        internal ChartNamedElementCollection(Chart chart, string namePrefix)
        {
            Chart = chart;
            prefix = namePrefix;
        }

        public T this[string name]
        {
            get
            {
                T element = FindByName(name);
                if (element == null)
                    throw new ArgumentException("No element named " + name);
                return element;
            }
        }

        public T FindByName(string name)
        {
            foreach (T element in this)
                if (element.Name == name)
                    return element;
            return null;
        }

        /// <summary>
        /// Repaints the chart.
        /// </summary>
        public void Invalidate()
        {
            if (Chart != null)
                Chart.Invalidate();
        }

        /// <summary>
        /// A duplicate name is accepted here, since no name is checked against the others; the
        /// library throws an ArgumentException when an element whose name is already in the
        /// collection is added.
        /// </summary>
        protected override void InsertItem(int index, T item)
        {
            // An element added without a name gets the first free one, as "Series1".
            for (int i = 1; string.IsNullOrEmpty(item.Name); i++)
                if (FindByName(prefix + i) == null)
                    item.Name = prefix + i;
            item.Chart = Chart;
            base.InsertItem(index, item);
        }
    }

    public class ChartAreaCollection : ChartNamedElementCollection<ChartArea>
    {
        internal ChartAreaCollection(Chart chart) : base(chart, "ChartArea") { }
    }

    public class SeriesCollection : ChartNamedElementCollection<Series>
    {
        internal SeriesCollection(Chart chart) : base(chart, "Series") { }
    }

    public class LegendCollection : ChartNamedElementCollection<Legend>
    {
        internal LegendCollection(Chart chart) : base(chart, "Legend") { }
    }

    /// <summary>
    /// A position in percent of the chart (or of the area, for an inner plot). Setting a value
    /// turns Auto off.
    /// </summary>
    public class ElementPosition : ChartElement
    {
        public bool Auto { get { return Get("Auto", true); } set { Set("Auto", value); } }
        public float X { get { return Get("X", 0f); } set { Set("X", value); Auto = false; } }
        public float Y { get { return Get("Y", 0f); } set { Set("Y", value); Auto = false; } }
        public float Width { get { return Get("Width", 0f); } set { Set("Width", value); Auto = false; } }
        public float Height { get { return Get("Height", 0f); } set { Set("Height", value); Auto = false; } }
        public float Right { get { return X + Width; } }
        public float Bottom { get { return Y + Height; } }

        /// <summary>
        /// Keeps the place that the automatic layout found, leaving Auto on.
        /// </summary>
        internal void SetAuto(RectangleF percent)
        {
            Set("X", percent.X);
            Set("Y", percent.Y);
            Set("Width", percent.Width);
            Set("Height", percent.Height);
        }
    }

    public class ChartArea : ChartNamedElement
    {
        private readonly ElementPosition position = new ElementPosition();
        private readonly ElementPosition innerPlotPosition = new ElementPosition();
        private readonly Axis axisX;
        private readonly Axis axisY;

        public ChartArea()
        {
            axisX = new Axis(this, true);
            axisY = new Axis(this, false);
        }

        public ElementPosition Position { get { return position; } }
        public ElementPosition InnerPlotPosition { get { return innerPlotPosition; } }
        public Axis AxisX { get { return axisX; } }
        public Axis AxisY { get { return axisY; } }
        public Color BackColor { get { return Get("BackColor", Color.Empty); } set { Set("BackColor", value); } }
        public Color BorderColor { get { return Get("BorderColor", Color.Black); } set { Set("BorderColor", value); } }
        public int BorderWidth { get { return Get("BorderWidth", 1); } set { Set("BorderWidth", value); } }
        public ChartDashStyle BorderDashStyle { get { return Get("BorderDashStyle", ChartDashStyle.NotSet); } set { Set("BorderDashStyle", value); } }
        public bool Visible { get { return Get("Visible", true); } set { Set("Visible", value); } }

        /// <summary>
        /// The axes follow the data on every read, so there is nothing to recalculate.
        /// </summary>
        public void RecalculateAxesScale()
        {
        }

        /// <summary>
        /// The area in pixels of the chart.
        /// </summary>
        internal RectangleF AreaRectangle
        {
            get
            {
                if (Chart == null) return RectangleF.Empty;
                if (Position.Auto)
                    return new RectangleF(0, 0, Chart.ClientSize.Width, Chart.ClientSize.Height);
                return new RectangleF(Position.X * Chart.ClientSize.Width / 100f, Position.Y * Chart.ClientSize.Height / 100f,
                    Position.Width * Chart.ClientSize.Width / 100f, Position.Height * Chart.ClientSize.Height / 100f);
            }
        }

        /// <summary>
        /// The plot inside the area in pixels of the chart.
        /// </summary>
        internal RectangleF PlotRectangle
        {
            get
            {
                RectangleF area = AreaRectangle;
                // With InnerPlotPosition on Auto, the plot is a fixed share of the area: 10% in
                // from the left, 3% down from the top, 87% wide and 90% high, so a 500 by 300 area
                // gives a plot at 50, 9 of 435 by 270. The library instead fits the plot around
                // the axis labels and titles.
                if (InnerPlotPosition.Auto)
                    return new RectangleF(area.X + area.Width * 0.1f, area.Y + area.Height * 0.03f, area.Width * 0.87f, area.Height * 0.9f);
                return new RectangleF(area.X + InnerPlotPosition.X * area.Width / 100f, area.Y + InnerPlotPosition.Y * area.Height / 100f,
                    InnerPlotPosition.Width * area.Width / 100f, InnerPlotPosition.Height * area.Height / 100f);
            }
        }
    }

    public class Axis : ChartElement
    {
        private readonly ChartArea area;
        private readonly bool isX;
        private readonly Grid majorGrid;
        private readonly LabelStyle labelStyle = new LabelStyle();
        private readonly AxisScaleView scaleView = new AxisScaleView();
        private readonly TickMark majorTickMark = new TickMark();

        internal Axis(ChartArea chartArea, bool isAxisX)
        {
            area = chartArea;
            isX = isAxisX;
            majorGrid = new Grid(this);
        }

        /// <summary>
        /// The set minimum, or else the least value of the area's data.
        /// </summary>
        public double Minimum
        {
            get { return Get("Minimum", double.NaN) is double m && !double.IsNaN(m) ? m : DataRange()[0]; }
            set { Set("Minimum", value); }
        }
        /// <summary>
        /// The set maximum, or else the greatest value of the area's data.
        /// </summary>
        public double Maximum
        {
            get { return Get("Maximum", double.NaN) is double m && !double.IsNaN(m) ? m : DataRange()[1]; }
            set { Set("Maximum", value); }
        }
        public Grid MajorGrid { get { return majorGrid; } }
        public LabelStyle LabelStyle { get { return labelStyle; } }
        public AxisScaleView ScaleView { get { return scaleView; } }
        public TickMark MajorTickMark { get { return majorTickMark; } }
        public Color LineColor { get { return Get("LineColor", Color.Black); } set { Set("LineColor", value); } }
        public bool IsMarginVisible { get { return Get("IsMarginVisible", true); } set { Set("IsMarginVisible", value); } }
        public bool IsLabelAutoFit { get { return Get("IsLabelAutoFit", true); } set { Set("IsLabelAutoFit", value); } }
        public LabelAutoFitStyles LabelAutoFitStyle { get { return Get("LabelAutoFitStyle", LabelAutoFitStyles.DecreaseFont); } set { Set("LabelAutoFitStyle", value); } }
        public int LabelAutoFitMaxFontSize { get { return Get("LabelAutoFitMaxFontSize", 10); } set { Set("LabelAutoFitMaxFontSize", value); } }
        public int LabelAutoFitMinFontSize { get { return Get("LabelAutoFitMinFontSize", 6); } set { Set("LabelAutoFitMinFontSize", value); } }
        public bool IsMarksNextToAxis { get { return Get("IsMarksNextToAxis", true); } set { Set("IsMarksNextToAxis", value); } }
        public bool IsStartedFromZero { get { return Get("IsStartedFromZero", true); } set { Set("IsStartedFromZero", value); } }
        public IntervalAutoMode IntervalAutoMode { get { return Get("IntervalAutoMode", IntervalAutoMode.FixedCount); } set { Set("IntervalAutoMode", value); } }

        /// <summary>
        /// The axis value at a pixel of the chart.
        /// </summary>
        public double PixelPositionToValue(double position)
        {
            RectangleF plot = area.PlotRectangle;
            if (isX)
                return Minimum + (position - plot.Left) / plot.Width * (Maximum - Minimum);
            return Maximum - (position - plot.Top) / plot.Height * (Maximum - Minimum);
        }

        /// <summary>
        /// The pixel of the chart at an axis value, for the axis range and plot as they are now.
        /// </summary>
        internal Func<double, float> ValueToPixel()
        {
            RectangleF plot = area.PlotRectangle;
            double min = Minimum, max = Maximum;
            bool horizontal = isX;
            return value =>
            {
                double fraction = (value - min) / (max - min);
                double pixel = horizontal ? plot.Left + fraction * plot.Width : plot.Bottom - fraction * plot.Height;
                return (float)Math.Max(-1e5, Math.Min(1e5, pixel));
            };
        }

        /// <summary>
        /// The range is the bare least and greatest value of the points, while the library also
        /// applies IsStartedFromZero and IsMarginVisible and rounds the ends to its intervals.
        /// Infinite and NaN values are skipped. With no usable value, min stays above max, which
        /// gives 0 to 100. With a single value v, the range is v − 1 to v + 1, so points that are
        /// all at 5 give 4 to 6.
        /// </summary>
        private double[] DataRange()
        {
            double min = double.MaxValue, max = double.MinValue;
            if (area.Chart != null)
            {
                foreach (Series series in new List<Series>(area.Chart.Series))
                {
                    if (series.ChartArea != area.Name) continue;
                    foreach (DataPoint point in series.Points.ToArray())
                    {
                        double value = isX ? point.XValue : point.YValues[0];
                        if (double.IsNaN(value) || double.IsInfinity(value)) continue;
                        min = Math.Min(min, value);
                        max = Math.Max(max, value);
                    }
                }
            }
            if (min > max)
                return new double[] { 0, 100 };
            if (min == max)
                return new double[] { min - 1, max + 1 };
            return new double[] { min, max };
        }
    }

    public class Grid : ChartElement
    {
        private readonly Axis axis;

        internal Grid(Axis owner)
        {
            axis = owner;
        }

        public bool Enabled { get { return Get("Enabled", true); } set { Set("Enabled", value); } }
        public int LineWidth { get { return Get("LineWidth", 1); } set { Set("LineWidth", value); } }
        public Color LineColor { get { return Get("LineColor", Color.Black); } set { Set("LineColor", value); } }
        /// <summary>
        /// The set interval, or else a tenth of the axis range.
        /// </summary>
        public double Interval
        {
            get { return Get("Interval", 0.0) is double i && i > 0 ? i : (axis.Maximum - axis.Minimum) / 10; }
            set { Set("Interval", value); }
        }
    }

    public class LabelStyle : ChartElement
    {
        public Color ForeColor { get { return Get("ForeColor", Color.Black); } set { Set("ForeColor", value); } }
        public string Format { get { return Get("Format", ""); } set { Set("Format", value); } }
        public Font Font { get { return Get("Font", DefaultFont); } set { Set("Font", value); } }
    }

    public class AxisScaleView : ChartElement
    {
        public bool Zoomable { get { return Get("Zoomable", true); } set { Set("Zoomable", value); } }
    }

    public class TickMark : ChartElement
    {
        public float Size { get { return Get("Size", 1f); } set { Set("Size", value); } }
    }

    public class SmartLabelStyle : ChartElement
    {
        public bool Enabled { get { return Get("Enabled", true); } set { Set("Enabled", value); } }
    }

    public class BorderSkin : ChartElement
    {
        public Color BackColor { get { return Get("BackColor", Color.Gray); } set { Set("BackColor", value); } }
    }

    /// <summary>
    /// The look of a series or of one of its points; a point answers its series' value for what
    /// was not set on it.
    /// </summary>
    public abstract class DataPointCustomProperties : ChartNamedElement
    {
        public Color Color { get { return Get("Color", Color.Empty); } set { Set("Color", value); } }
        public int BorderWidth { get { return Get("BorderWidth", 1); } set { Set("BorderWidth", value); } }
        public string Label { get { return Get("Label", ""); } set { Set("Label", value); } }
        public string LegendText { get { return Get("LegendText", ""); } set { Set("LegendText", value); } }
        public Color LabelForeColor { get { return Get("LabelForeColor", Color.Black); } set { Set("LabelForeColor", value); } }
        public Color LabelBorderColor { get { return Get("LabelBorderColor", Color.Empty); } set { Set("LabelBorderColor", value); } }
        public int LabelBorderWidth { get { return Get("LabelBorderWidth", 1); } set { Set("LabelBorderWidth", value); } }
        public MarkerStyle MarkerStyle { get { return Get("MarkerStyle", MarkerStyle.None); } set { Set("MarkerStyle", value); } }
        public int MarkerSize { get { return Get("MarkerSize", 5); } set { Set("MarkerSize", value); } }
        public Color MarkerColor { get { return Get("MarkerColor", Color.Empty); } set { Set("MarkerColor", value); } }
        public Color MarkerBorderColor { get { return Get("MarkerBorderColor", Color.Empty); } set { Set("MarkerBorderColor", value); } }
        public int MarkerBorderWidth { get { return Get("MarkerBorderWidth", 1); } set { Set("MarkerBorderWidth", value); } }
        public bool IsValueShownAsLabel { get { return Get("IsValueShownAsLabel", false); } set { Set("IsValueShownAsLabel", value); } }
    }

    public class Series : DataPointCustomProperties
    {
        private readonly DataPointCollection points;
        private readonly SmartLabelStyle smartLabelStyle = new SmartLabelStyle();

        public Series()
        {
            points = new DataPointCollection(this);
        }

        public DataPointCollection Points { get { return points; } }
        public SmartLabelStyle SmartLabelStyle { get { return smartLabelStyle; } }
        /// <summary>
        /// An unset ChartType reads as Line in this stub, whereas the library's series default to
        /// Column.
        /// </summary>
        public SeriesChartType ChartType { get { return Get("ChartType", SeriesChartType.Line); } set { Set("ChartType", value); } }
        public string ChartArea { get { return Get("ChartArea", ""); } set { Set("ChartArea", value); } }
        public string Legend { get { return Get("Legend", "Default"); } set { Set("Legend", value); } }
        public bool IsVisibleInLegend { get { return Get("IsVisibleInLegend", true); } set { Set("IsVisibleInLegend", value); } }
    }

    public class DataPoint : DataPointCustomProperties
    {
        internal Series Series;
        private double xValue;
        private double[] yValues = new double[] { 0 };

        public DataPoint()
        {
        }

        public DataPoint(double x, double y)
        {
            xValue = x;
            yValues = new double[] { y };
        }

        public double XValue
        {
            get { return xValue; }
            set { xValue = value; }
        }

        /// <summary>
        /// The array itself is kept, so points given the same array share their values.
        /// </summary>
        public double[] YValues
        {
            get { return yValues; }
            set { yValues = value; }
        }

        /// <summary>
        /// Writes the Y values into the point's array.
        /// </summary>
        public void SetValueY(params object[] yValue)
        {
            if (yValues.Length < yValue.Length)
                Array.Resize(ref yValues, yValue.Length);
            for (int i = 0; i < yValue.Length; i++)
                yValues[i] = Convert.ToDouble(yValue[i]);
        }

        internal override bool TryGet(string name, out object value)
        {
            if (Values.TryGetValue(name, out value))
                return true;
            return Series != null && Series.Values.TryGetValue(name, out value);
        }
    }

    /// <summary>
    /// The points of a series. The sweep writes values while the user interface paints, so
    /// changes are locked and painting reads a copy.
    /// </summary>
    public class DataPointCollection : Collection<DataPoint>
    {
        private readonly Series series;

        internal DataPointCollection(Series owner)
        {
            series = owner;
        }

        public int AddXY(double xValue, double yValue)
        {
            Add(new DataPoint(xValue, yValue));
            return Count - 1;
        }

        public DataPoint[] ToArray()
        {
            lock (Items)
            {
                DataPoint[] points = new DataPoint[Count];
                CopyTo(points, 0);
                return points;
            }
        }

        public DataPoint FindByValue(double value, string valueName = "Y")
        {
            foreach (DataPoint point in ToArray())
                if (ValueOf(point, valueName) == value)
                    return point;
            return null;
        }

        /// <summary>
        /// The first point with the greatest value; null for no points.
        /// </summary>
        public DataPoint FindMaxByValue(string valueName = "Y")
        {
            DataPoint found = null;
            foreach (DataPoint point in ToArray())
                if (found == null || ValueOf(point, valueName) > ValueOf(found, valueName))
                    found = point;
            return found;
        }

        /// <summary>
        /// The first point with the least value; null for no points.
        /// </summary>
        public DataPoint FindMinByValue(string valueName = "Y")
        {
            DataPoint found = null;
            foreach (DataPoint point in ToArray())
                if (found == null || ValueOf(point, valueName) < ValueOf(found, valueName))
                    found = point;
            return found;
        }

        /// <summary>
        /// "X", or "Y" (the same as "Y1") to "Yn" for the n-th Y value.
        /// </summary>
        private static double ValueOf(DataPoint point, string valueName)
        {
            if (valueName == "X")
                return point.XValue;
            int index = valueName.Length > 1 ? Convert.ToInt32(valueName.Substring(1)) - 1 : 0;
            return point.YValues[index];
        }

        protected override void InsertItem(int index, DataPoint item)
        {
            lock (Items)
            {
                item.Series = series;
                base.InsertItem(index, item);
            }
        }

        protected override void RemoveItem(int index)
        {
            lock (Items)
                base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            lock (Items)
                base.ClearItems();
        }

        protected override void SetItem(int index, DataPoint item)
        {
            lock (Items)
            {
                item.Series = series;
                base.SetItem(index, item);
            }
        }
    }

    public class Legend : ChartNamedElement
    {
        private readonly ElementPosition position = new ElementPosition();
        private readonly LegendCellColumnCollection cellColumns = new LegendCellColumnCollection();
        private readonly LegendItemsCollection customItems;

        public Legend()
        {
            customItems = new LegendItemsCollection(this);
        }

        public ElementPosition Position { get { return position; } }
        public LegendCellColumnCollection CellColumns { get { return cellColumns; } }
        public LegendItemsCollection CustomItems { get { return customItems; } }
        public bool Enabled { get { return Get("Enabled", true); } set { Set("Enabled", value); } }
        public LegendStyle LegendStyle { get { return Get("LegendStyle", LegendStyle.Table); } set { Set("LegendStyle", value); } }
        public LegendItemOrder LegendItemOrder { get { return Get("LegendItemOrder", LegendItemOrder.Auto); } set { Set("LegendItemOrder", value); } }
        public bool IsTextAutoFit { get { return Get("IsTextAutoFit", true); } set { Set("IsTextAutoFit", value); } }
        public Color BackColor { get { return Get("BackColor", Color.Empty); } set { Set("BackColor", value); } }
        public Color ForeColor { get { return Get("ForeColor", Color.Black); } set { Set("ForeColor", value); } }
        public Color BorderColor { get { return Get("BorderColor", Color.Empty); } set { Set("BorderColor", value); } }
        public int BorderWidth { get { return Get("BorderWidth", 1); } set { Set("BorderWidth", value); } }
        public bool IsDockedInsideChartArea { get { return Get("IsDockedInsideChartArea", true); } set { Set("IsDockedInsideChartArea", value); } }
        public string DockedToChartArea { get { return Get("DockedToChartArea", "NotSet"); } set { Set("DockedToChartArea", value); } }
        public Docking Docking { get { return Get("Docking", Docking.Right); } set { Set("Docking", value); } }
        public StringAlignment Alignment { get { return Get("Alignment", StringAlignment.Near); } set { Set("Alignment", value); } }
        public int AutoFitMinFontSize { get { return Get("AutoFitMinFontSize", 7); } set { Set("AutoFitMinFontSize", value); } }
        public Font Font { get { return Get("Font", DefaultFont); } set { Set("Font", value); } }
    }

    public class LegendCellColumn : ChartElement
    {
        public LegendCellColumnType ColumnType { get { return Get("ColumnType", LegendCellColumnType.Text); } set { Set("ColumnType", value); } }
        /// <summary>
        /// The text, where "#SERIESNAME" and "#LEGENDTEXT" stand for the series' name and legend
        /// text.
        /// </summary>
        public string Text { get { return Get("Text", ""); } set { Set("Text", value); } }
        public Color BackColor { get { return Get("BackColor", Color.Empty); } set { Set("BackColor", value); } }
        public Color ForeColor { get { return Get("ForeColor", Color.Empty); } set { Set("ForeColor", value); } }
    }

    public class LegendCellColumnCollection : Collection<LegendCellColumn>
    {
    }

    public class LegendItem : ChartElement
    {
        internal Legend Owner;
        private readonly LegendCellCollection cells = new LegendCellCollection();

        public Legend Legend { get { return Owner; } }
        public LegendCellCollection Cells { get { return cells; } }
        public string Name { get { return Get("Name", ""); } set { Set("Name", value); } }
        public bool Enabled { get { return Get("Enabled", true); } set { Set("Enabled", value); } }
        public LegendImageStyle ImageStyle { get { return Get("ImageStyle", LegendImageStyle.Rectangle); } set { Set("ImageStyle", value); } }
        public MarkerStyle MarkerStyle { get { return Get("MarkerStyle", MarkerStyle.None); } set { Set("MarkerStyle", value); } }
    }

    public class LegendItemsCollection : Collection<LegendItem>
    {
        private readonly Legend legend;

        internal LegendItemsCollection(Legend owner)
        {
            legend = owner;
        }

        protected override void InsertItem(int index, LegendItem item)
        {
            item.Owner = legend;
            base.InsertItem(index, item);
        }
    }

    public class LegendCell : ChartElement
    {
        public LegendCellType CellType { get { return Get("CellType", LegendCellType.Text); } set { Set("CellType", value); } }
        public string Text { get { return Get("Text", ""); } set { Set("Text", value); } }
        public int CellSpan { get { return Get("CellSpan", 1); } set { Set("CellSpan", value); } }
        public Color ForeColor { get { return Get("ForeColor", Color.Empty); } set { Set("ForeColor", value); } }
        public ContentAlignment Alignment { get { return Get("Alignment", ContentAlignment.MiddleCenter); } set { Set("Alignment", value); } }
    }

    public class LegendCellCollection : Collection<LegendCell>
    {
        public int Add(LegendCellType cellType, string text, ContentAlignment alignment)
        {
            Add(new LegendCell() { CellType = cellType, Text = text, Alignment = alignment });
            return Count - 1;
        }
    }
}
