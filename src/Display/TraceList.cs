/*
 * Defines the per-trace data behind a display. TraceList and Bands are typed wrappers over
 * CollectionBase. Trace pairs a trace's chart Series and Legend objects with its limit and ripple
 * test settings, and RippleTest holds a Bands collection of Band frequency ranges. The chart
 * objects, Band.RippleValue and Band.IsPass are XmlIgnore, so only indexes, test settings and band
 * limits survive XML serialization. Band derives its pass flag each time a ripple value is
 * assigned.
 */
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Serialization;

namespace VectorStarExpand.Display
{
    #region TraceList
    /// <summary>
    /// Typed CollectionBase wrapper; the base class's List does all the storage and validation.
    /// </summary>
    public class TraceList : System.Collections.CollectionBase
    {
        public TraceList()
        {
        }

        public void Add(Trace newTrace)
        {
            List.Add(newTrace);
        }
        public void Remove(Trace tTrace)
        {
            // CollectionBase throws ArgumentException when the trace is not in the list.
            List.Remove(tTrace);
        }
        public void Insert(int index, Trace newTrace)
        {
            List.Insert(index, newTrace);
        }

        /// <summary>
        /// Looks a trace up by reference and returns its position, or -1 when it is absent.
        /// </summary>
        public int this[Trace tTrace]
        {
            get
            {
                return List.IndexOf(tTrace);
            }
        }
        /// <summary>
        /// An index outside 0..Count-1 throws ArgumentOutOfRangeException.
        /// </summary>
        public Trace this[int index]
        {
            get { return (Trace)List[index]; }
        }
    }
    #endregion

    #region Trace
    public class Trace
    {
        #region Private Values
        /// <summary>
        /// Stays -1 until the owner assigns a position.
        /// </summary>
        private int _Index = -1;
        /// <summary>
        /// Each Trace builds its own Series and Legend objects at construction. Being XmlIgnore,
        /// they are never restored from XML, so a loaded Trace gets fresh, empty ones.
        /// </summary>
        private Series _traceSeries = new Series();
        private Series _markerSeries = new Series();
        private Legend _titleLegend = new Legend();
        private Legend _markerLegend = new Legend();
        private Legend _analysisLegend = new Legend();
        private LimitTest _LimitTest = new LimitTest();
        private RippleTest _RippleTest = new RippleTest();
        #endregion

        #region Properties
        public int Index
        {
            get { return _Index; }
            set { _Index = value; }
        }
        [XmlIgnore]
        public Series traceSeries
        {
            get { return _traceSeries; }
            set { _traceSeries = value; }
        }
        [XmlIgnore]
        public Series markerSeries
        {
            get { return _markerSeries; }
            set { _markerSeries = value; }
        }
        [XmlIgnore]
        public Legend titleLegend
        {
            get { return _titleLegend; }
            set { _titleLegend = value; }
        }
        [XmlIgnore]
        public Legend markerLegend
        {
            get { return _markerLegend; }
            set { _markerLegend = value; }
        }
        [XmlIgnore]
        public Legend analysisLegend
        {
            get { return _analysisLegend; }
            set { _analysisLegend = value; }
        }
        public LimitTest LimitTest
        {
            get { return _LimitTest; }
            set { _LimitTest = value; }
        }
        public RippleTest RippleTest
        {
            get { return _RippleTest; }
            set { _RippleTest = value; }
        }
        #endregion
    }
    #endregion

    public class LimitTest
    {
    }

    #region Ripple Test Setups
    public class RippleTest
    {
        #region Private Values
        /// <summary>
        /// Defaults leave the test disabled, with band 1 selected and an empty result.
        /// </summary>
        private bool _Enable = false;
        private bool _RippleLimit = false;
        private string _RippleValue = "OFF";
        private int _RippleBand = 1;
        private bool _FailSign = false;
        /// <summary>
        /// A new RippleTest starts with an empty band collection.
        /// </summary>
        private Bands _Bands = new Bands();
        private string _Result = "";
        #endregion

        #region Properties
        public bool Enable
        {
            get { return _Enable; }
            set { _Enable = value; }
        }
        public bool RippleLimit
        {
            get { return _RippleLimit; }
            set { _RippleLimit = value; }
        }
        public string RippleValue
        {
            get { return _RippleValue; }
            set { _RippleValue = value; }
        }
        public int RippleBand
        {
            get { return _RippleBand; }
            set { _RippleBand = value; }
        }
        public bool FailSign
        {
            get { return _FailSign; }
            set { _FailSign = value; }
        }
        public Bands Bands
        {
            get { return _Bands; }
            set { _Bands = value; }
        }
        public string Result
        {
            get { return _Result; }
            set { _Result = value; }
        }
        #endregion
    }
    #endregion

    #region Band
    /// <summary>
    /// Same typed CollectionBase pattern as TraceList, holding Band items.
    /// </summary>
    public class Bands : System.Collections.CollectionBase
    {
        public Bands()
        {
        }

        public void Add(Band newBand)
        {
            List.Add(newBand);
        }
        public void Remove(Band tBand)
        {
            List.Remove(tBand);
        }
        public void Insert(int index, Band newBand)
        {
            List.Insert(index, newBand);
        }

        /// <summary>
        /// Returns the band's position by reference, or -1 when absent.
        /// </summary>
        public int this[Band tBand]
        {
            get
            {
                return List.IndexOf(tBand);
            }
        }
        public Band this[int index]
        {
            get { return (Band)List[index]; }
        }
    }
    #endregion

    #region Band
    public class Band
    {
        #region Private Values        
        private string _Type = "OFF";
        private double _StartStimulus = 1e9;
        private double _EndStimulus = 5e9;
        /// <summary>
        /// MaxRipple defaults to NaN, and a NaN limit makes every RippleValue pass, because
        /// comparisons with NaN are false.
        /// </summary>
        private double _MaxRipple = double.NaN;
        private double _RippleValue = double.NaN;
        private bool _IsPass = false;
        #endregion

        #region Properties
        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        public double StartStimulus
        {
            get { return _StartStimulus; }
            set { _StartStimulus = value; }
        }

        public double EndStimulus
        {
            get { return _EndStimulus; }
            set { _EndStimulus = value; }
        }

        public double MaxRipple
        {
            get { return _MaxRipple; }
            set { _MaxRipple = value; }
        }
        [XmlIgnore]
        public double RippleValue
        {
            get { return _RippleValue; }
            // Assigning a ripple value recomputes IsPass. With MaxRipple 0.5, a value of 0.7 fails
            // and a value of 0.5 passes, since only a strictly greater value fails. A NaN value
            // also passes.
            set
            {
                _RippleValue = value;
                if (_RippleValue > MaxRipple)
                    IsPass = false;
                else
                    IsPass = true;
            }
        }
        /// <summary>
        /// Can also be set directly, which overrides the result computed from RippleValue until the
        /// next ripple assignment.
        /// </summary>
        [XmlIgnore]
        public bool IsPass
        {
            get { return _IsPass; }
            set { _IsPass = value; }
        }
        #endregion
    }
    #endregion
}
