using System.Windows.Forms.DataVisualization.Charting;

namespace Base
{
    /// <summary>
    /// A marker on a trace: its number, the point on the marker series that draws it, the index
    /// of the trace point it sits on, the trace series, the chart area and its row in the marker
    /// table.
    /// </summary>
    public class Marker
    {
        private int _Index = -1;
        private DataPoint _DataPoint = null;
        private int _DataPointIndex = -1;
        private Series _Series = null;
        private ChartArea _ChartArea = null;
        private LegendItem _LegendItem = null;

        public int Index
        {
            get { return _Index; }
            set { _Index = value; }
        }
        public DataPoint DataPoint
        {
            get { return _DataPoint; }
            set { _DataPoint = value; }
        }
        public int DataPointIndex
        {
            get { return _DataPointIndex; }
            set { _DataPointIndex = value; }
        }
        public Series Series
        {
            get { return _Series; }
            set { _Series = value; }
        }
        public ChartArea ChartArea
        {
            get { return _ChartArea; }
            set { _ChartArea = value; }
        }
        public LegendItem LegendItem
        {
            get { return _LegendItem; }
            set { _LegendItem = value; }
        }
    }
}
