/*
 * Displays one instrument channel as a Windows Forms chart with a status strip, kept in step with
 * the channel's CHConfig. On load the control either reads trace and sweep settings from the
 * instrument through Remote, or restores a chart and config saved as XML beside the application.
 * It then lays out one to four chart areas and starts a sweep. UpdateTrace runs a background
 * worker that fetches each measurement's data and writes it into the Tr series on the
 * user-interface thread, while timers refresh the marker tables and run the ripple test. Series
 * and legends are tied to traces by name and color, and iMutex serialises layout and
 * frequency-point rebuilds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Threading;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing;
using Base;
using Base.Types;
using BaseMenu;
using System.Linq.Expressions;
using System.IO.Ports;
using ANVNA_IVI_CSHARP_LIB;
using VNARemote;
namespace VectorStarExpand.Display
{
    /// <summary>
    /// Each trace owns five chart objects, where N is its one-based trace number: a line series
    /// TrN, a point series MrN holding its marker points, a title legend TrN outside the areas, a
    /// docked marker table MLN and a docked results legend AnalysisN. Most lookups below turn these
    /// names back into indexes into iTraceList.
    /// </summary>
    public class ChannelControl : UserControl
    {
        /// <summary>
        /// The four events below are static, so a handler receives them from every channel instance
        /// and must use sender to tell which channel raised them.
        /// </summary>
        public delegate void Active_EventHandler(object sender, EventArgs e);
        public delegate void DoubleClick_EventHandler(object sender, EventArgs e);
        public delegate void NeedUpdateRippleViewer_EventHandler(object sender, EventArgs e);
        public delegate void TraceActived_EventHandler(object sender, EventArgs e);
        private delegate void iDelegate(string message);

        public static event Active_EventHandler ActiveEvent;
        public static event DoubleClick_EventHandler DoubleClickEvent;
        public static event NeedUpdateRippleViewer_EventHandler NeedUpdateRippleViewer;
        public static event TraceActived_EventHandler TraceActived;

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.StatusStrip statusStrip_ChannelStatus;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_ChName;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_StartFreq;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_IFBW;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_StopFreq;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_CalStatus;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_Warning;
        private System.Windows.Forms.Timer timer_Analysis;
        private System.Windows.Forms.Timer timer_UpdateGUI;
        private System.Windows.Forms.Timer timer_TrackMarker;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// These hold the predicates from the last marker target search and the last ripple band
        /// filter.
        /// </summary>
        private Predicate<DataPoint> targetFinder;
        private Predicate<DataPoint> analysisFinder;
        private string _ChannelName = "CHX";
        private ChartArea activeChartArea = null;
        private System.Drawing.Color activeColor = System.Drawing.Color.Transparent;
        private Trace _activeTrace = null;
        /// <summary>
        /// Holds the channel's sweep, trace and marker settings. LoadConfigFromXML replaces the
        /// whole object, so a reference taken before loading keeps the earlier instance.
        /// </summary>
        public CHConfig iCHConfig = new CHConfig();
        private bool _IsActive = false;
        private bool _IsMax = false;
        private bool _IsAutoScale = false;
        private bool _IsAutoScaleAll = false;
        /// <summary>
        /// Written by the sweep worker thread and read by the next worker while it holds sweepGate.
        /// It is public, so outside code can see whether a fetch loop is running.
        /// </summary>
        public bool IsOnSweeping = false;
        /// <summary>
        /// Receives the active area's position just before a double-click enlarges that area.
        /// </summary>
        private ElementPosition OriginalPosition = new ElementPosition();
        /// <summary>
        /// The marker being dragged. MouseDown sets it when the press lands near an enabled marker
        /// point, MouseMove moves it along the trace, and MouseUp clears it.
        /// </summary>
        private Marker _targetMarker = null;
        private Marker _activeMarker = null;
        /// <summary>
        /// The marker-table legend being dragged with the mouse. It is non-null only between a
        /// MouseDown on a table and the next MouseUp.
        /// </summary>
        private Legend activeLegend = null;
        public bool IsNeedReset = false;
        public bool IsEditingRippleLimit = false;
        private TipsWindow iTips = new TipsWindow();
        /// <summary>
        /// Divisions times ScalePerDiv gives the Y span around zero. The defaults 10 and 10 give
        /// -50 to 50, the same range ChartAreaSetup starts with.
        /// </summary>
        private int _Divisions = 10;
        private double _ScalePerDiv = 10;
        /// <summary>
        /// Number of marker slots per trace. Slots 1 to 11 are numbered markers; the last slot is
        /// the reference marker, labelled "Ref" on the chart and "△" in the table.
        /// </summary>
        public int _MarkerCount = 12;
        private System.Drawing.Color _borderColor = System.Drawing.Color.Gray;
        private int _borderWidth = 5;
        /// <summary>
        /// iMutex guards rebuilding of series points and layout. A Mutex is owned per thread, so
        /// the thread holding it can take it again, as SetTraceTitle can when called during
        /// AllocateTraces.
        /// </summary>
        private Mutex iMutex = new Mutex();
        /// <summary>
        /// sweepGate makes the wait on IsOnSweeping and its setting one step for competing sweep
        /// workers.
        /// </summary>
        private object sweepGate = new object();
        /// <summary>
        /// Gap, in chart percent, between neighbouring chart areas and at the edges of the layout.
        /// </summary>
        private int gap = 2;
        /// <summary>
        /// Trace N takes color N-1 from these 16 entries. The color ties a trace series to its
        /// legends and marker labels, because Get_targetMarker and the show/hide code find a
        /// trace's series or legend by comparing colors.
        /// </summary>
        private List<System.Drawing.Color> list_Color = new List<System.Drawing.Color>() { System.Drawing.Color.Red, System.Drawing.Color.Yellow, System.Drawing.Color.Blue, System.Drawing.Color.Green, System.Drawing.Color.WhiteSmoke, System.Drawing.Color.LightGray, System.Drawing.Color.Orange, System.Drawing.Color.LightGoldenrodYellow, System.Drawing.Color.LightSkyBlue, System.Drawing.Color.Pink, System.Drawing.Color.LightSeaGreen, System.Drawing.Color.DeepSkyBlue, System.Drawing.Color.Tomato, System.Drawing.Color.YellowGreen, System.Drawing.Color.LightPink, System.Drawing.Color.MediumSeaGreen };
        /// <summary>
        /// Chart areas are kept here across re-layouts, so a renewal reuses the existing area
        /// objects and only adds new ones when the layout needs more.
        /// </summary>
        private List<ChartArea> ChartArea_List = new List<ChartArea>();
        /// <summary>
        /// Unit text per trace, indexed by trace number minus one. It is appended to marker values
        /// written into the tables.
        /// </summary>
        private List<string> Unit_List = new List<string>();
        /// <summary>
        /// Data fetched in one sweep pass: one list per measurement, in MeasurementList order. The
        /// worker clears and refills it on every pass.
        /// </summary>
        private List<List<float>> TraceDatas = new List<List<float>>();
        /// <summary>
        /// Index i holds trace Tr(i+1). Many methods turn a series or legend name into an index
        /// into this list.
        /// </summary>
        private TraceList iTraceList = new TraceList();
        /// <summary>
        /// Scratch series that the left and right marker searches fill with part of a trace.
        /// </summary>
        private Series tSeries = new Series();
        private DataPoint tDataPoint = null;
        private DataPoint tDataPoint_Max = null;
        private DataPoint tDataPoint_Min = null;
        private List<double> tValueList = new List<double>();
        private List<int> MatchedValueList = new List<int>();
        /// <summary>
        /// Points of the current ripple band, and a scratch series used to find their extremes.
        /// </summary>
        private List<DataPoint> tAnalysisDataPointList = null;
        private Series tAnalysisSeries = new Series();
        private Random random = new Random();

        /// <summary>
        /// Assigning a trace raises TraceActived only while IsEditingRippleLimit is set; reading
        /// has no side effect.
        /// </summary>
        public Trace activeTrace
        {
            get { return _activeTrace; }
            set
            {
                _activeTrace = value;
                if (IsEditingRippleLimit)
                {
                    if (TraceActived != null)
                    {
                        TraceActived(this, null);
                    }
                }
            }
        }
        public string ChannelName
        {
            get { return _ChannelName; }
            set
            {
                _ChannelName = value;
                // The text after "CH" becomes ChannelIndex, so "CH3" gives 3. Convert.ToInt16
                // throws FormatException when the rest is not a number. Remote calls use this
                // index, and the saved files use the name as a prefix, so both must be set before
                // Load runs.
                iCHConfig.ChannelIndex = Convert.ToInt16(_ChannelName.Replace("CH", ""));
                toolStripStatusLabel_ChName.Text = iCHConfig.ChannelIndex.ToString();
            }
        }
        /// <summary>
        /// Width in pixels of the frame OnPaint draws. Changing it repaints the control and runs
        /// its layout again.
        /// </summary>
        [XmlIgnore]
        public int BorderWidth
        {
            get { return _borderWidth; }
            set
            {
                _borderWidth = value;
                this.Invalidate();
                this.PerformLayout();
            }
        }
        [XmlIgnore]
        public System.Drawing.Color BorderColor
        {
            get { return _borderColor; }
            set
            {
                _borderColor = value;
                this.Invalidate();
            }
        }
        public bool IsActive
        {
            get { return _IsActive; }
            set { _IsActive = value; }
        }
        [XmlIgnore]
        public bool IsMax
        {
            get { return _IsMax; }
            set { _IsMax = value; }
        }
        /// <summary>
        /// Turning this on rescales the active area at once. After that, chart1_AxisViewChanged
        /// rescales again whenever the axis view changes. Turning it off leaves the current range
        /// as it is.
        /// </summary>
        [XmlIgnore]
        public bool IsAutoScale
        {
            get { return _IsAutoScale; }
            set
            {
                _IsAutoScale = value;
                if (_IsAutoScale) SetAutoScale(activeChartArea);
            }
        }
        /// <summary>
        /// Does the same as IsAutoScale, but for every area, and takes precedence over IsAutoScale
        /// in chart1_AxisViewChanged.
        /// </summary>
        [XmlIgnore]
        public bool IsAutoScaleAll
        {
            get { return _IsAutoScaleAll; }
            set
            {
                _IsAutoScaleAll = value;
                if (_IsAutoScaleAll) SetAutoScaleAll();
            }
        }
        /// <summary>
        /// The new count applies to the active area only, and keeps that area's current grid
        /// interval.
        /// </summary>
        [XmlIgnore]
        public int Divisions
        {
            get { return _Divisions; }
            set
            {
                _Divisions = value;
                SetDivisions(activeChartArea);
            }
        }
        /// <summary>
        /// The step applies to the active area only. It also sets the Y tolerance
        /// FindNearestMarkerPoint uses when hit-testing markers, which is half a division.
        /// </summary>
        public double ScalePerDiv
        {
            get { return _ScalePerDiv; }
            set
            {
                _ScalePerDiv = value;
                SetScalePerDiv(activeChartArea);
            }
        }
        /// <summary>
        /// Setting a marker moves the "&gt;" selector in its marker table and the label border on
        /// its marker point. Null leaves both as they were.
        /// </summary>
        [XmlIgnore]
        public Marker ActiveMarker
        {
            get { return _activeMarker; }
            set
            {
                _activeMarker = value;
                SetActiveMarker(_activeMarker);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The CHConfig events are static: a disposed channel must stop answering them.
                CHConfig.UpdateChannelInfor -= new CHConfig.UpdateChannelInforEvent_EventHandler(CHConfig_UpdateChannelInfor);
                CHConfig.NeedRelayoutEvent -= new CHConfig.NeedRelayout_EventHandler(CHConfig_NeedRelayoutEvent);
                CHConfig.TriggerSweepEvent -= new CHConfig.TriggerSweep_EventHandler(CHConfig_TriggerSweepEvent);
                CHConfig.AlignMarkersEvent -= new CHConfig.AlignMarkerTable_EventHandler(CHConfig_AlignMarkersEvent);
                CHConfig.HideShowTracesEvent -= new CHConfig.HideShowTrace_EventHandler(CHConfig_HideShowTracesEvent);
                CHConfig.MarkerSearchTypeChanged -= new CHConfig.MarkerSearchTypeChanged_EventHandler(CHConfig_MarkerSearchTypeChanged);
                CHConfig.UpdateCalibrationInforEvent -= new CHConfig.UpdateCalibrationInforEvent_EventHandler(CHConfig_UpdateCalibrationInforEvent);
                CHConfig.MarkerFontChanged -= new CHConfig.MarkerFontChanged_EventHandler(CHConfig_MarkerFontChanged);
                // The sweep worker checks IsSuspendSweep before each fetch and each series, so
                // setting it stops the worker from writing to the disposed chart.
                iCHConfig.IsSuspendSweep = true;
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the chart fills panel1 above a 22-pixel status strip. No interval is
        /// set, so the three timers keep the Windows Forms default of 100 ms. UpdateTrace and
        /// EnableMarkerTracking turn them on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.statusStrip_ChannelStatus = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel_ChName = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_StartFreq = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_IFBW = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_StopFreq = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_CalStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_Warning = new System.Windows.Forms.ToolStripStatusLabel();
            this.timer_Analysis = new System.Windows.Forms.Timer(this.components);
            this.timer_UpdateGUI = new System.Windows.Forms.Timer(this.components);
            this.timer_TrackMarker = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            this.statusStrip_ChannelStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.DimGray;
            this.panel1.Controls.Add(this.chart1);
            this.panel1.Controls.Add(this.statusStrip_ChannelStatus);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(2, 2);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(404, 410);
            this.panel1.TabIndex = 0;
            // 
            // chart1
            // 
            this.chart1.BackColor = System.Drawing.Color.Black;
            this.chart1.BorderlineColor = System.Drawing.Color.Black;
            this.chart1.BorderlineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            this.chart1.BorderlineWidth = 0;
            this.chart1.BorderSkin.BackColor = System.Drawing.Color.Black;
            this.chart1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chart1.IsSoftShadows = false;
            this.chart1.Location = new System.Drawing.Point(0, 0);
            this.chart1.Margin = new System.Windows.Forms.Padding(0);
            this.chart1.Name = "chart1";
            this.chart1.Padding = new System.Windows.Forms.Padding(1);
            this.chart1.Palette = System.Windows.Forms.DataVisualization.Charting.ChartColorPalette.None;
            this.chart1.Size = new System.Drawing.Size(404, 388);
            this.chart1.TabIndex = 4;
            this.chart1.AxisViewChanged += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.ViewEventArgs>(this.chart1_AxisViewChanged);
            this.chart1.DoubleClick += new System.EventHandler(this.chart1_DoubleClick);
            this.chart1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chart1_MouseClick);
            this.chart1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.chart1_MouseDown);
            this.chart1.MouseHover += new System.EventHandler(this.chart1_MouseHover);
            this.chart1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.chart1_MouseMove);
            this.chart1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.chart1_MouseUp);
            // 
            // statusStrip_ChannelStatus
            // 
            this.statusStrip_ChannelStatus.AutoSize = false;
            this.statusStrip_ChannelStatus.BackColor = System.Drawing.Color.DimGray;
            this.statusStrip_ChannelStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel_ChName,
            this.toolStripStatusLabel_StartFreq,
            this.toolStripStatusLabel_IFBW,
            this.toolStripStatusLabel_StopFreq,
            this.toolStripStatusLabel_CalStatus,
            this.toolStripStatusLabel_Warning});
            this.statusStrip_ChannelStatus.Location = new System.Drawing.Point(0, 388);
            this.statusStrip_ChannelStatus.Name = "statusStrip_ChannelStatus";
            this.statusStrip_ChannelStatus.Size = new System.Drawing.Size(404, 22);
            this.statusStrip_ChannelStatus.TabIndex = 0;
            this.statusStrip_ChannelStatus.Text = "statusStrip1";
            this.statusStrip_ChannelStatus.Click += new System.EventHandler(this.statusStrip_ChannelStatus_Click);
            this.statusStrip_ChannelStatus.DoubleClick += new System.EventHandler(this.statusStrip_ChannelStatus_DoubleClick);
            // 
            // toolStripStatusLabel_ChName
            // 
            this.toolStripStatusLabel_ChName.BackColor = System.Drawing.Color.Transparent;
            this.toolStripStatusLabel_ChName.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabel_ChName.BorderStyle = System.Windows.Forms.Border3DStyle.Sunken;
            this.toolStripStatusLabel_ChName.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabel_ChName.Name = "toolStripStatusLabel_ChName";
            this.toolStripStatusLabel_ChName.Size = new System.Drawing.Size(19, 17);
            this.toolStripStatusLabel_ChName.Text = "1";
            // 
            // toolStripStatusLabel_StartFreq
            // 
            this.toolStripStatusLabel_StartFreq.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabel_StartFreq.Name = "toolStripStatusLabel_StartFreq";
            this.toolStripStatusLabel_StartFreq.Size = new System.Drawing.Size(65, 17);
            this.toolStripStatusLabel_StartFreq.Text = "Start Freq";
            // 
            // toolStripStatusLabel_IFBW
            // 
            this.toolStripStatusLabel_IFBW.BackColor = System.Drawing.Color.Transparent;
            this.toolStripStatusLabel_IFBW.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabel_IFBW.Name = "toolStripStatusLabel_IFBW";
            this.toolStripStatusLabel_IFBW.Size = new System.Drawing.Size(186, 17);
            this.toolStripStatusLabel_IFBW.Spring = true;
            this.toolStripStatusLabel_IFBW.Text = "IFBW";
            // 
            // toolStripStatusLabel_StopFreq
            // 
            this.toolStripStatusLabel_StopFreq.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabel_StopFreq.Name = "toolStripStatusLabel_StopFreq";
            this.toolStripStatusLabel_StopFreq.Size = new System.Drawing.Size(65, 17);
            this.toolStripStatusLabel_StopFreq.Text = "Stop Freq";
            // 
            // toolStripStatusLabel_CalStatus
            // 
            this.toolStripStatusLabel_CalStatus.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabel_CalStatus.BorderStyle = System.Windows.Forms.Border3DStyle.Sunken;
            this.toolStripStatusLabel_CalStatus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabel_CalStatus.Name = "toolStripStatusLabel_CalStatus";
            this.toolStripStatusLabel_CalStatus.Size = new System.Drawing.Size(38, 17);
            this.toolStripStatusLabel_CalStatus.Text = "Corr";
            // 
            // toolStripStatusLabel_Warning
            // 
            this.toolStripStatusLabel_Warning.AutoToolTip = true;
            this.toolStripStatusLabel_Warning.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabel_Warning.BorderStyle = System.Windows.Forms.Border3DStyle.Sunken;
            this.toolStripStatusLabel_Warning.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabel_Warning.Name = "toolStripStatusLabel_Warning";
            this.toolStripStatusLabel_Warning.Size = new System.Drawing.Size(16, 17);
            this.toolStripStatusLabel_Warning.Text = "!";
            // 
            // timer_Analysis
            // 
            this.timer_Analysis.Tick += new System.EventHandler(this.timer_Analysis_Tick);
            // 
            // timer_UpdateGUI
            // 
            this.timer_UpdateGUI.Tick += new System.EventHandler(this.timer_UpdateGUI_Tick);
            // 
            // timer_TrackMarker
            // 
            this.timer_TrackMarker.Tick += new System.EventHandler(this.timer_TrackMarker_Tick);
            // 
            // ChannelControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gray;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.panel1);
            this.Margin = new System.Windows.Forms.Padding(1);
            this.Name = "ChannelControl";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.Size = new System.Drawing.Size(408, 414);
            this.Load += new System.EventHandler(this.ChannelControl_Load);
            this.ClientSizeChanged += new System.EventHandler(this.ChannelControl_ClientSizeChanged);
            this.Click += new System.EventHandler(this.ChannelControl_Click);
            this.DoubleClick += new System.EventHandler(this.ChannelControl_DoubleClick);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            this.statusStrip_ChannelStatus.ResumeLayout(false);
            this.statusStrip_ChannelStatus.PerformLayout();
            this.ResumeLayout(false);
        }

        public ChannelControl()
        {
            InitializeComponent();
            // Every channel subscribes to the same static CHConfig events, so each handler below
            // runs once per live channel and acts on that channel's own iCHConfig. Dispose removes
            // these subscriptions again.
            CHConfig.UpdateChannelInfor += new CHConfig.UpdateChannelInforEvent_EventHandler(CHConfig_UpdateChannelInfor);
            CHConfig.NeedRelayoutEvent += new CHConfig.NeedRelayout_EventHandler(CHConfig_NeedRelayoutEvent);
            CHConfig.TriggerSweepEvent += new CHConfig.TriggerSweep_EventHandler(CHConfig_TriggerSweepEvent);
            CHConfig.AlignMarkersEvent += new CHConfig.AlignMarkerTable_EventHandler(CHConfig_AlignMarkersEvent);
            CHConfig.HideShowTracesEvent += new CHConfig.HideShowTrace_EventHandler(CHConfig_HideShowTracesEvent);
            CHConfig.MarkerSearchTypeChanged += new CHConfig.MarkerSearchTypeChanged_EventHandler(CHConfig_MarkerSearchTypeChanged);
            CHConfig.UpdateCalibrationInforEvent += new CHConfig.UpdateCalibrationInforEvent_EventHandler(CHConfig_UpdateCalibrationInforEvent);
            CHConfig.MarkerFontChanged += new CHConfig.MarkerFontChanged_EventHandler(CHConfig_MarkerFontChanged);
        }

        void CHConfig_MarkerFontChanged(object sender, EventArgs e)
        {
            // Applies the configured marker font size to the marker table of every trace.
            SetMarkerFontSize();
        }

        void CHConfig_UpdateCalibrationInforEvent(object sender, EventArgs e)
        {

            // UpdateCalStatus sets the correction cell from IsCorrectionON, not from the string
            // passed to it.
            UpdateCalStatus("");
        }

        void CHConfig_MarkerSearchTypeChanged(object sender, EventArgs e)
        {
            // The marker point's LegendText also serves as a tracking tag.
            // UpdateMarkerValueWhenTrackingOn keeps a marker on the trace's max, min or peak when
            // the tag is "Max", "Min" or "Peak".
            if (ActiveMarker != null)
                ActiveMarker.DataPoint.LegendText = iCHConfig.MarkerSearchType.ToString();
        }
        void CHConfig_HideShowTracesEvent(object sender, EventArgs e)
        {
            // A hidden trace is one whose series color is Transparent. In multi-trace mode every
            // hidden series is shown again. Otherwise, every series in the active area whose color
            // differs from the active trace's is hidden and its target crosses are cleared, and
            // the active trace is shown if it was hidden.
            if (iCHConfig.IsShowMultiTrace)
            {
                foreach (Series tSeries in chart1.Series)
                {
                    if (tSeries.Color == System.Drawing.Color.Transparent)
                    {

                        ShowTrace(tSeries);
                    }
                }
            }
            else
            {
                if (activeTrace.traceSeries != null)
                {
                    foreach (Series tSeries in chart1.Series)
                    {
                        if (tSeries.ChartArea == activeChartArea.Name)
                        {
                            if (tSeries.Color != activeTrace.traceSeries.Color)
                            {
                                HideTrace(tSeries);
                                ClearMarkerLabel(tSeries);

                            }
                        }
                    }
                    if (activeTrace.traceSeries.Color == System.Drawing.Color.Transparent)
                    {
                        ShowTrace(activeTrace.traceSeries);
                    }
                }
            }
        }
        private void ShowTrace(Series iSeries)
        {
            // Trim removes T, M and r from both ends of the name, so "Tr3" and "Mr3" both give 3,
            // the one-based trace number.
            int index = Convert.ToInt16(iSeries.Name.Trim(new char[] { 'T', 'M', 'r' }));
            // The title legend keeps the trace's color, so it is the source for restoring a hidden
            // series. Marker labels are recolored only for enabled markers, which are the points
            // with a nonzero MarkerSize.
            iSeries.Color = iTraceList[index - 1].titleLegend.ForeColor;
            foreach (DataPoint dataPoint in iTraceList[index - 1].markerSeries.Points)
            {
                if (dataPoint.MarkerSize != 0)
                {
                    dataPoint.LabelForeColor = iSeries.Color;
                    dataPoint.LabelBorderColor = iSeries.Color;
                }
            }
            iTraceList[index - 1].markerLegend.ForeColor = iSeries.Color;
            iTraceList[index - 1].markerLegend.Enabled = true;
            iTraceList[index - 1].markerSeries.MarkerBorderColor = iSeries.Color;
            iTraceList[index - 1].analysisLegend.Enabled = true;
        }
        private void HideTrace(Series iSeries)
        {
            // Hiding works by color, not by Enabled. The series, the labels of enabled markers and
            // the marker outline all turn Transparent, and the marker and analysis legends are
            // disabled.
            int index = Convert.ToInt16(iSeries.Name.Trim(new char[] { 'T', 'M', 'r' }));
            iSeries.Color = System.Drawing.Color.Transparent;
            foreach (DataPoint dataPoint in iTraceList[index - 1].markerSeries.Points)
            {
                if (dataPoint.MarkerSize != 0)
                {
                    dataPoint.LabelForeColor = System.Drawing.Color.Transparent;
                    dataPoint.LabelBorderColor = System.Drawing.Color.Transparent;
                }
            }
            iTraceList[index - 1].markerLegend.Enabled = false;
            iTraceList[index - 1].markerSeries.MarkerBorderColor = System.Drawing.Color.Transparent;
            iTraceList[index - 1].analysisLegend.Enabled = false;
        }
        void CHConfig_AlignMarkersEvent(object sender, EventArgs e)
        {
            // Marker and analysis legends are the ones docked inside an area. Letting the chart
            // position them again undoes any dragging done in chart1_MouseMove.
            foreach (Legend legend in chart1.Legends)
            {
                if (legend.IsDockedInsideChartArea)
                    legend.Position.Auto = true;
            }
        }
        void CHConfig_TriggerSweepEvent(object sender, EventArgs e)
        {
            // In Hold mode the event leaves the trace as it was last fetched.
            if (iCHConfig.SweepMode != SweepMode.Hold)
            {
                UpdateTrace();
            }
        }
        //all start from here
        private void ChannelControl_Load(object sender, EventArgs e)
        {
            // When IsNeedReset is true, everything is read from the instrument. Otherwise the
            // saved chart and config are restored, and that path falls back to the instrument when
            // the saved chart has no areas.
            if (IsNeedReset)
            {
                LoadInstrDefault();
            }
            else
            {
                LoadFromConfig();
            }
        }
        private void LoadInstrDefault()
        {
            // IsReady is cleared first, so that SetTraceTitle, called during layout and in the
            // loop below, only sets legend text. It leaves MeasurementList and the measurements
            // alone until the list has been rebuilt here.
            ChartArea_List.Clear();
            TraceDatas.Clear();
            iCHConfig.IsReady = false;
            iTraceList.Clear();
            // TraceCount comes from the instrument and decides how many Trace objects
            // AllocateTraces creates.
            iCHConfig.TraceCount = Remote.GetMeasurementCount(iCHConfig.ChannelIndex);
            // Layout runs with the LayoutType the channel holds, and that stays the stored layout,
            // so that a restart draws the areas as they are drawn here.
            AllocateTraces(iCHConfig.LayoutType, true);
            string measurement = "";
            string format = "";
            // MeasurementList gets one entry per distinct pair of measurement and format, in trace
            // order, such as "S11 LogM". The sweep worker fetches one data set per entry, numbered
            // from 1 in list order.
            iCHConfig.MeasurementList.Clear();
            for (int i = 1; i <= iCHConfig.TraceCount; i++)
            {
                measurement = Remote.GetMeasurementSPara(i, iCHConfig.ChannelIndex);
                format = Remote.GetTraceFormat(i, iCHConfig.ChannelIndex);
                SetTraceTitle(chart1.Series["Tr" + i.ToString()], measurement, format);
                if (!iCHConfig.MeasurementList.Contains(measurement + " " + format))
                    iCHConfig.MeasurementList.Add(measurement + " " + format);
            }

            //Actually for new instrument, update the following parameters from instrument
            iCHConfig.StartFreq = Remote.GetStartFreq(iCHConfig.ChannelIndex);
            // The sweep settings are read back so that the status strip, the frequency points and
            // the saved config match the instrument.
            iCHConfig.StopFreq = Remote.GetStopFreq(iCHConfig.ChannelIndex);
            iCHConfig.CenterFreq = Remote.GetCenterFreq(iCHConfig.ChannelIndex);
            iCHConfig.FreqSpan = Remote.GetFreqSpan(iCHConfig.ChannelIndex);
            iCHConfig.SweepPoints = Remote.GetSweepPoints(iCHConfig.ChannelIndex);
            iCHConfig.IFBW = Remote.GetChannelIFBW(iCHConfig.ChannelIndex);
            iCHConfig.AverageState = Remote.GetAverageState(iCHConfig.ChannelIndex);
            iCHConfig.AverageFactor = Remote.GetAveragingFactor(iCHConfig.ChannelIndex);
            // The sweep mode is set to Continuous rather than read, so the worker started by
            // UpdateTrace keeps looping.
            iCHConfig.SweepMode = SweepMode.Continuous;
            // UpdateFreqList needs StartFreq, StopFreq and SweepPoints, which are set above. It
            // builds the X values that every trace shares.
            UpdateFreqList();
            UpdateChannelInfor();
            activeChartArea = chart1.ChartAreas[0];
            activeTrace = iTraceList[0];
            ActiveMarker = Get_targetMarker(activeTrace.markerSeries.Points[0]);
            // A filled name cell marks the active trace: column 1 of its title legend takes the
            // trace color as its background. LoadFromConfig, DoAllocateTraces and chart1_MouseDown
            // find or reset the active trace by testing this cell.
            activeTrace.titleLegend.CellColumns[1].BackColor = activeTrace.titleLegend.ForeColor;
            activeTrace.titleLegend.CellColumns[1].ForeColor = System.Drawing.SystemColors.ControlText;
            // IsReady is set only after the list and layout are complete. From here on,
            // SetTraceTitle keeps MeasurementList in step with title changes.
            iCHConfig.IsReady = true;
            Active();
            if (ActiveEvent != null)
            {
                ActiveEvent(this, null);
            }
            UpdateTrace();
        }
        private void LoadFromConfig()
        {
            // DeserializeChannel restores the saved series, legends and areas. A missing file
            // leaves the chart with no areas, so the load falls back to the instrument defaults.
            DeserializeChannel();
            if (chart1.ChartAreas.Count == 0)
            {
                LoadInstrDefault();
            }
            else
            {
                ChartArea_List.AddRange(chart1.ChartAreas);
                Trace tTrace;
                // Trace objects are rebuilt from the saved series in chart order. DoAllocateTraces
                // wrote that order as Tr1, Mr1, Tr2, Mr2 and so on, so each Mr series is attached
                // to the trace created just before it.
                foreach (Series tSeries in chart1.Series)
                {
                    if (tSeries.Name.Contains("Tr"))
                    {
                        tTrace = new Trace();
                        tTrace.traceSeries = tSeries;
                        iTraceList.Add(tTrace);
                        tTrace.Index = iTraceList.Count;
                        LoadTraceRippleBands(tTrace);
                    }
                    else if (tSeries.Name.Contains("Mr"))
                        iTraceList[iTraceList.Count - 1].markerSeries = tSeries;
                }
                int index = 0;
                // Title legends sit outside the areas and carry the trace number. The docked ML
                // and Analysis legends that follow one are attached to that trace through index,
                // which keeps its value between iterations.
                foreach (Legend tLegend in chart1.Legends)
                {
                    if (!tLegend.IsDockedInsideChartArea)
                    {
                        index = Convert.ToInt16(tLegend.Name.Replace("Tr", ""));
                        iTraceList[index - 1].titleLegend = tLegend;
                        // A name cell that is not transparent marks the legend of the trace that
                        // was active when the chart was saved. Its area and trace become active
                        // again.
                        if (tLegend.CellColumns[1].BackColor != System.Drawing.Color.Transparent)
                        {
                            foreach (ChartArea tChartArea in chart1.ChartAreas)
                            {
                                if (tChartArea.Name == tLegend.DockedToChartArea)
                                {
                                    activeChartArea = tChartArea;
                                    break;
                                }
                            }
                            foreach (Trace tActiveTrace in iTraceList)
                            {
                                if (tLegend.Name == tActiveTrace.traceSeries.Name)
                                {
                                    activeTrace = tActiveTrace;
                                    break;
                                }
                            }
                            // The active marker's legend row is marked by ">" in its first cell.
                            // The "△" reference row maps to the reference slot, _MarkerCount.
                            foreach (LegendItem lgItem in chart1.Legends[tLegend.Name.Replace("Tr", "ML")].CustomItems)
                            {
                                if (!lgItem.Enabled) continue;
                                else if (lgItem.Cells[0].Text == ">")
                                {
                                    int markerNum = -1;
                                    if (lgItem.Cells[1].Text == "△")
                                        markerNum = _MarkerCount;
                                    else
                                        markerNum = Convert.ToInt16(lgItem.Cells[1].Text.Replace("M", ""));
                                    // Marker numbers are one-based, so the marker point index is
                                    // one less.
                                    ActiveMarker = Get_targetMarker(activeTrace.markerSeries.Points[markerNum - 1]);

                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (tLegend.Name.Contains("ML"))
                        {
                            iTraceList[index - 1].markerLegend = tLegend;
                        }
                        if (tLegend.Name.Contains("Analysis"))
                        {
                            iTraceList[index - 1].analysisLegend = tLegend;
                            if (tLegend.CustomItems.Count != 0)
                            {
                                // Custom item 1 is the ripple test row. Its saved Enabled state
                                // decides whether the ripple test runs again.
                                if (tLegend.CustomItems[1].Enabled)
                                    iTraceList[index - 1].RippleTest.Enable = true;
                                else
                                    iTraceList[index - 1].RippleTest.Enable = false;
                            }
                        }
                    }
                }
                // These are fallbacks for a saved chart with no highlighted title legend: the
                // first area, the first trace and its first marker point become active.
                if (activeChartArea == null)
                {
                    activeChartArea = chart1.ChartAreas[0];
                }
                if (activeTrace == null || activeTrace.traceSeries == null)
                {
                    activeTrace = iTraceList[0];
                    ActiveMarker = Get_targetMarker(activeTrace.markerSeries.Points[0]);
                    activeTrace.titleLegend.CellColumns[1].BackColor = activeTrace.titleLegend.ForeColor;
                    activeTrace.titleLegend.CellColumns[1].ForeColor = System.Drawing.SystemColors.ControlText;
                }
                // The settings file is read after the chart. When the file exists, its values
                // replace the SweepPoints and TraceCount that DeserializeChannel took from the
                // chart.
                LoadConfigFromXML();
                // Without readable settings the list is empty; the saved traces still name their
                // measurements, once each, as a renewing layout lists them.
                if (iCHConfig.MeasurementList.Count == 0)
                    foreach (Trace tListed in iTraceList)
                        if (!iCHConfig.MeasurementList.Contains(tListed.traceSeries.LegendText))
                            iCHConfig.MeasurementList.Add(tListed.traceSeries.LegendText);
                UpdateChannelInfor();
                iCHConfig.IsReady = true;
                // InitializeInstrument pushes the restored settings to the instrument and lays out
                // the existing areas again without creating traces. ReAssignMarkers then fits the
                // markers to the restored points.
                InitializeInstrument();
                ReAssignMarkers();
                Active();
                if (ActiveEvent != null)
                {
                    ActiveEvent(this, null);
                }
                UpdateTrace();
            }
        }
        void CHConfig_NeedRelayoutEvent(object sender, EventArgs e)
        {
            // A layout change rebuilds areas, traces and legends, then the frequency points, then
            // starts a sweep. The order matters because UpdateFreqList fills the series that
            // AllocateTraces has just created.
            AllocateTraces(iCHConfig.LayoutType, true);
            UpdateFreqList();
            UpdateTrace();

        }
        void CHConfig_UpdateChannelInfor(object sender, EventArgs e)
        {
            UpdateChannelInfor();
            // The sender carries the name of the changed setting. An IFBW change does not move the
            // frequency points, so they are not rebuilt.
            string text = sender as string;
            if (text != null && text == "IFBW")
                return;
            UpdateFreqList();
        }
        private void InitializeInstrument()
        {
            // Writes the restored settings to the instrument for this channel. The layout pass
            // with IsRenewal false only recomputes positions, because the traces already exist.
            Remote.SetStartFreq(iCHConfig.StartFreq, iCHConfig.ChannelIndex);
            Remote.SetStopFreq(iCHConfig.StopFreq, iCHConfig.ChannelIndex);
            Remote.SetSweepPoints(iCHConfig.SweepPoints, iCHConfig.ChannelIndex);
            Remote.SetChannelIFBW(iCHConfig.IFBW, iCHConfig.ChannelIndex);
            Remote.SetAverageState(iCHConfig.AverageState, iCHConfig.ChannelIndex);
            Remote.SetAveragingFactor(iCHConfig.AverageFactor, iCHConfig.ChannelIndex);
            AllocateTraces(iCHConfig.LayoutType, false);
        }
        //Initialise
        public void CreateTraceLines(int TraceCount)
        {
            // Adds Trace objects until TraceCount is reached and keeps the existing ones, so a
            // smaller count leaves extra traces in the list. Each new trace gets its color,
            // _MarkerCount hidden marker points, a three-column title legend, a marker table and
            // an analysis legend, all named after its one-based number. Exceptions end the loop
            // and are swallowed.
            try
            {
                LegendCellColumn cellNearBorder = null;
                LegendCellColumn cellTraceName = null;
                LegendCellColumn cellMeasurements = null;
                LegendCellColumn ripple_Text = null;
                LegendCellColumn ripple_Result = null;
                while (iTraceList.Count < TraceCount)
                {
                    Trace tTrace = new Trace();
                    iTraceList.Add(tTrace);
                    tTrace.Index = iTraceList.Count;
                    LoadTraceRippleBands(tTrace);
                    tTrace.traceSeries.ChartType = SeriesChartType.Line;
                    // With two traces already in the list, the new one is number 3 and takes
                    // list_Color[2], which is Blue. Its line and its marker labels share that
                    // color.
                    tTrace.traceSeries.LabelForeColor = tTrace.traceSeries.Color = list_Color[iTraceList.Count - 1];
                    tTrace.markerSeries.ChartType = SeriesChartType.Point;
                    tTrace.markerSeries.LabelForeColor = list_Color[iTraceList.Count - 1];
                    tTrace.markerSeries.LabelBorderColor = list_Color[iTraceList.Count - 1];
                    tTrace.markerSeries.LabelBorderWidth = 0;
                    tTrace.markerSeries.Color = System.Drawing.Color.Transparent;
                    tTrace.markerSeries.MarkerStyle = MarkerStyle.Triangle;
                    tTrace.markerSeries.MarkerBorderWidth = 1;
                    tTrace.markerSeries.MarkerColor = System.Drawing.Color.Transparent;
                    tTrace.markerSeries.MarkerBorderColor = tTrace.markerSeries.LabelForeColor;
                    // Marker points start hidden, with an empty label and MarkerSize 0. Other
                    // methods treat MarkerSize 0 as an unused slot.
                    for (int i = 0; i < _MarkerCount; i++)
                    {
                        tTrace.markerSeries.Points.Add(new DataPoint());
                        tTrace.markerSeries.Points[i].Label = "";
                        tTrace.markerSeries.Points[i].MarkerSize = 0;
                    }
                    tTrace.markerSeries.SmartLabelStyle.Enabled = false;
                    #region TraceTitles

                    tTrace.titleLegend.LegendStyle = LegendStyle.Row;
                    tTrace.titleLegend.LegendItemOrder = LegendItemOrder.SameAsSeriesOrder;

                    tTrace.titleLegend.IsTextAutoFit = true;

                    cellNearBorder = new LegendCellColumn();
                    cellNearBorder.ColumnType = LegendCellColumnType.Text;
                    cellNearBorder.Text = "";
                    cellTraceName = new LegendCellColumn();
                    cellTraceName.ColumnType = LegendCellColumnType.Text;
                    // #SERIESNAME and #LEGENDTEXT are chart keywords, replaced by the series name
                    // (such as "Tr2") and its legend text (such as "S21 LogM"). Column 1, the name
                    // cell, is the one highlighted for the active trace.
                    cellTraceName.Text = "#SERIESNAME";
                    cellMeasurements = new LegendCellColumn();
                    cellMeasurements.ColumnType = LegendCellColumnType.Text;
                    cellMeasurements.Text = "#LEGENDTEXT";

                    tTrace.titleLegend.CellColumns.Add(cellNearBorder);
                    tTrace.titleLegend.CellColumns.Add(cellTraceName);
                    tTrace.titleLegend.CellColumns.Add(cellMeasurements);
                    // The title legend uses the same name as its series, "Tr" plus the trace
                    // number. chart1_MouseDown and LoadFromConfig parse that name back into an
                    // index.
                    tTrace.titleLegend.Name = "Tr" + iTraceList.Count.ToString();
                    tTrace.traceSeries.Legend = tTrace.titleLegend.Name;

                    // A unit slot is added before SetTraceTitle runs, so that the call has a slot
                    // for this trace's unit.
                    Unit_List.Add("");
                    SetTraceTitle(tTrace.traceSeries, "S11", "LogM");
                    tTrace.titleLegend.BackColor = System.Drawing.Color.Transparent;
                    tTrace.titleLegend.ForeColor = tTrace.traceSeries.Color;
                    tTrace.titleLegend.IsDockedInsideChartArea = false;

                    #endregion
                    #region MarkerLegend
                    tTrace.markerLegend.Name = "ML" + iTraceList.Count.ToString();
                    tTrace.markerLegend.BackColor = System.Drawing.Color.Transparent;
                    tTrace.markerLegend.ForeColor = tTrace.traceSeries.Color;
                    tTrace.markerLegend.IsDockedInsideChartArea = true;
                    tTrace.markerLegend.Alignment = System.Drawing.StringAlignment.Near;
                    tTrace.markerLegend.Docking = Docking.Left;
                    tTrace.markerLegend.AutoFitMinFontSize = 10;
                    tTrace.markerLegend.Font = new Font(tTrace.markerLegend.Font.FontFamily, 10, FontStyle.Regular);
                    LegendItem tCustomItem = null;
                    // Marker table rows: cell 0 holds the ">" selector, cell 1 the marker name,
                    // cell 2 the frequency, and cells 3 and 4 the values, one cell per Y value of
                    // the marker point. The last row is the reference marker.
                    for (int i = 1; i <= _MarkerCount; i++)
                    {
                        tCustomItem = new LegendItem();
                        tCustomItem.Name = "M" + i.ToString();
                        tCustomItem.ImageStyle = LegendImageStyle.Marker;
                        tCustomItem.MarkerStyle = MarkerStyle.Diamond;
                        tCustomItem.Enabled = false;
                        tCustomItem.Cells.Add(LegendCellType.Text, "", System.Drawing.ContentAlignment.TopLeft);
                        tCustomItem.Cells[0].CellSpan = 1;
                        if (i != _MarkerCount)
                        {
                            tCustomItem.Cells.Add(LegendCellType.Text, "M" + i.ToString(), System.Drawing.ContentAlignment.TopLeft);
                        }
                        else
                            tCustomItem.Cells.Add(LegendCellType.Text, "△", System.Drawing.ContentAlignment.TopLeft);
                        tCustomItem.Cells[1].CellSpan = 1;

                        tCustomItem.Cells.Add(LegendCellType.Text, "Freq =", System.Drawing.ContentAlignment.TopLeft);
                        tCustomItem.Cells[2].CellSpan = 1;

                        tCustomItem.Cells.Add(LegendCellType.Text, "", System.Drawing.ContentAlignment.TopLeft);
                        tCustomItem.Cells[3].CellSpan = 4;
                        tCustomItem.Cells.Add(LegendCellType.Text, "", System.Drawing.ContentAlignment.TopLeft);
                        tCustomItem.Cells[4].CellSpan = 3;
                        tTrace.markerLegend.CustomItems.Add(tCustomItem);
                    }

                    #endregion

                    #region Analysis

                    // Analysis legend rows: item 0 is the limit test and item 1 the ripple test,
                    // whose text timer_Analysis_Tick rewrites.
                    tTrace.analysisLegend.Name = "Analysis" + iTraceList.Count.ToString();
                    tTrace.analysisLegend.BackColor = System.Drawing.Color.Transparent;
                    tTrace.analysisLegend.ForeColor = tTrace.traceSeries.Color;
                    tTrace.analysisLegend.IsDockedInsideChartArea = true;
                    tTrace.analysisLegend.Alignment = System.Drawing.StringAlignment.Near;
                    tTrace.analysisLegend.Docking = Docking.Right;

                    //Limit Test
                    tCustomItem = new LegendItem();
                    tCustomItem.Name = "LimitTest";
                    tCustomItem.ImageStyle = LegendImageStyle.Marker;
                    tCustomItem.MarkerStyle = MarkerStyle.Diamond;
                    tCustomItem.Enabled = false;
                    tCustomItem.Cells.Add(LegendCellType.Text, "Limit Test Result", System.Drawing.ContentAlignment.TopLeft);
                    tCustomItem.Cells[0].CellSpan = 1;
                    tTrace.analysisLegend.CustomItems.Add(tCustomItem);

                    //Ripple Test
                    tCustomItem = new LegendItem();
                    tCustomItem.Name = "RippleTest";
                    tCustomItem.ImageStyle = LegendImageStyle.Marker;
                    tCustomItem.MarkerStyle = MarkerStyle.Diamond;
                    tCustomItem.Enabled = false;
                    tCustomItem.Cells.Add(LegendCellType.Text, "Ripple Test Result", System.Drawing.ContentAlignment.TopLeft);
                    tCustomItem.Cells[0].CellSpan = 1;
                    tTrace.analysisLegend.CustomItems.Add(tCustomItem);

                    #endregion
                }
            }
            catch (Exception e)
            {
                e.ToString();
            }
        }

        //called by frequency change and trace change
        public void UpdateFreqList()
        {

            bool isLockTaken = false;
            try
            {
                // If the wait times out, the rebuild runs anyway. Only a mutex that was actually
                // taken is released in the finally block.
                isLockTaken = iMutex.WaitOne(3000);
                // X values are evenly spaced. From 1 GHz to 3 GHz with 201 points the step is 10
                // MHz, giving points at 1.00, 1.01 … 3.00 GHz. Every point starts with Y = 3 until
                // the next sweep writes real data.
                double freqStep = (iCHConfig.StopFreq - iCHConfig.StartFreq) / (iCHConfig.SweepPoints - 1);
                foreach (Trace tActiveTrace in iTraceList)
                {
                    tActiveTrace.traceSeries.Points.Clear();
                    for (int j = 0; j < iCHConfig.SweepPoints; j++)
                    {
                        tActiveTrace.traceSeries.Points.AddXY(iCHConfig.StartFreq + j * freqStep, 3);
                    }
                }

                // Markers are moved onto the new points: a marker whose X still exists keeps it,
                // and the others go to the first point.
                ReAssignMarkers();
            }
            catch (Exception e)
            {
                e.ToString();
            }
            finally
            {
                if (isLockTaken) iMutex.ReleaseMutex();
            }
        }


        private void TraceTitleSetup(Legend iLegend)
        {
            // Title legends are placed by hand, 4% high and 12% wide in chart percent, so
            // DoAllocateTraces can stack them at the top of their area.
            iLegend.Position.Auto = false;
            iLegend.Position.Height = 4;
            iLegend.Position.Width = 12;
        }
        //layout
        public void DoAllocateTraces(bool IsRenewal = true)
        {
            // With IsRenewal, all series and legends are taken out of the chart and added again
            // from iTraceList; then the title legends are stacked and the areas shrunk to make
            // room. Without it, only the stacking and shrinking run, on the areas already in the
            // chart.
            int index;
            int tChartCount, ltChartCount;
            if (IsRenewal)
            {
                chart1.Series.Clear();
                chart1.Legends.Clear();
                iCHConfig.MeasurementList.Clear();
                index = 0;
                // Traces are dealt round-robin over the areas. With three areas and five traces,
                // Tr1, Tr2 and Tr3 go to areas 1 to 3, then Tr4 goes to area 1 and Tr5 to area 2.
                while (index < iCHConfig.TraceCount)
                {
                    foreach (ChartArea tChartArea in chart1.ChartAreas)
                    {
                        if (index >= iCHConfig.TraceCount)
                        {
                            break;
                        }
                        chart1.Series.Add(iTraceList[index].traceSeries);
                        iTraceList[index].traceSeries.Name = "Tr" + (index + 1).ToString();
                        iTraceList[index].traceSeries.ChartArea = tChartArea.Name;
                        // The measurement list is rebuilt in trace order without duplicates, so
                        // two traces showing "S21 LogM" share one fetched data set.
                        if (!iCHConfig.MeasurementList.Contains(iTraceList[index].traceSeries.LegendText))
                            iCHConfig.MeasurementList.Add(iTraceList[index].traceSeries.LegendText);
                        chart1.Series.Add(iTraceList[index].markerSeries);
                        iTraceList[index].markerSeries.Name = "Mr" + (index + 1).ToString();
                        iTraceList[index].markerSeries.ChartArea = tChartArea.Name;
                        iTraceList[index].markerSeries.IsVisibleInLegend = false;
                        iTraceList[index].titleLegend.DockedToChartArea = tChartArea.Name;
                        chart1.Legends.Add(iTraceList[index].titleLegend);
                        TraceTitleSetup(iTraceList[index].titleLegend);
                        iTraceList[index].markerLegend.DockedToChartArea = tChartArea.Name;
                        chart1.Legends.Add(iTraceList[index].markerLegend);
                        iTraceList[index].analysisLegend.DockedToChartArea = tChartArea.Name;
                        chart1.Legends.Add(iTraceList[index].analysisLegend);
                        index++;
                    }
                }
            }
            foreach (Series tSeries in chart1.Series)
            {
                if (tSeries.Name.Contains("Tr"))
                {
                    // The legend text has the form "measurement format", so word 1 is the format:
                    // "S21 Phase" gives "Phase" and the unit "°".
                    Unit_List.Add(GetUnit(tSeries.LegendText.Split(new char[] { ' ' })[1]));
                }
            }
            tChartCount = 0;

            // In each area, the title legends are stacked from the top in steps of 2%, and the
            // area moves down and shrinks by 2% per legend plus 2%. An area at Y 0 with height 47
            // and two legends gets legends at Y 0 and 2, and the area itself moves to Y 6 with
            // height 41.
            foreach (ChartArea tChartArea in chart1.ChartAreas)
            {
                ltChartCount = 0;
                foreach (Legend tLegend in chart1.Legends)
                {
                    if (tLegend.DockedToChartArea == tChartArea.Name && tLegend.Name.Contains("Tr"))
                    {
                        tLegend.Position.X = tChartArea.Position.X;
                        tLegend.Position.Y = tChartArea.Position.Y + ltChartCount * 2;
                        ltChartCount++;
                    }
                }
                tChartArea.Position.Auto = false;
                tChartArea.Position.Height = tChartArea.Position.Height - ltChartCount * 2 - 2;
                tChartArea.Position.Y = tChartArea.Position.Y + ltChartCount * 2 + 2;
                tChartCount++;
            }
            // A re-layout without renewal keeps the active area, trace and marker.
            if (IsRenewal)
            {
                activeChartArea = chart1.ChartAreas[0];
                activeTrace = iTraceList[0];
                ActiveMarker = Get_targetMarker(activeTrace.markerSeries.Points[0]);
                activeTrace.titleLegend.CellColumns[1].BackColor = activeTrace.titleLegend.ForeColor;
                activeTrace.titleLegend.CellColumns[1].ForeColor = System.Drawing.SystemColors.ControlText;
            }
            // Every title legend except the active trace's loses its highlight, so at most one
            // name cell stays filled.
            foreach (Legend tLegend in chart1.Legends)
            {
                if (!tLegend.IsDockedInsideChartArea)
                {
                    if (tLegend.Name != activeTrace.titleLegend.Name && tLegend.CellColumns[1].BackColor != System.Drawing.Color.Transparent)
                    {
                        tLegend.CellColumns[1].BackColor = System.Drawing.Color.Transparent;
                        tLegend.CellColumns[1].ForeColor = tLegend.ForeColor;
                    }
                }
            }
        }

        private void ChartAreaSetup(ChartArea iChartArea)
        {
            // Sets the colors and grid of a new area. The Y axis starts at -50 to 50, which
            // matches the default Divisions and ScalePerDiv.
            iChartArea.BackColor = System.Drawing.Color.Black;
            iChartArea.BorderDashStyle = ChartDashStyle.Solid;
            iChartArea.BorderColor = System.Drawing.Color.FromArgb(151, 152, 151);
            iChartArea.BorderWidth = 1;
            iChartArea.AxisX.LineColor = System.Drawing.Color.FromArgb(151, 152, 151);
            iChartArea.AxisX.IsMarginVisible = false;
            iChartArea.AxisX.MajorGrid.Enabled = true;
            iChartArea.AxisX.MajorGrid.LineWidth = 1;
            iChartArea.AxisX.MajorGrid.LineColor = System.Drawing.Color.FromArgb(32, 32, 32);

            iChartArea.AxisY.LineColor = System.Drawing.Color.FromArgb(151, 152, 151);
            iChartArea.AxisY.LabelStyle.ForeColor = System.Drawing.Color.Gray;
            iChartArea.AxisY.IsLabelAutoFit = true;
            iChartArea.AxisY.LabelAutoFitStyle = LabelAutoFitStyles.DecreaseFont;
            iChartArea.AxisY.IsMarginVisible = false;
            iChartArea.AxisY.MajorGrid.Enabled = true;
            iChartArea.AxisY.MajorGrid.LineWidth = 1;
            iChartArea.AxisY.MajorGrid.LineColor = System.Drawing.Color.FromArgb(32, 32, 32);
            iChartArea.AxisY.IsMarksNextToAxis = false;
            iChartArea.AxisY.LabelStyle.Format = "{0:0.000}";
            iChartArea.AxisY.ScaleView.Zoomable = true;
            iChartArea.AxisY.Maximum = 50;
            iChartArea.AxisY.Minimum = -50;
            //initial ChartArea Properites
            iChartArea.AxisX.MajorGrid.Interval = (iChartArea.AxisX.Maximum - iChartArea.AxisX.Maximum) / 20;
            iChartArea.AxisX.IntervalAutoMode = IntervalAutoMode.FixedCount;
            iChartArea.AxisY.IntervalAutoMode = IntervalAutoMode.VariableCount;
            iChartArea.RecalculateAxesScale();
            // The plot inside the area starts 8% from the area's left edge and 3% from its top,
            // which leaves room for the Y labels.
            iChartArea.InnerPlotPosition.Auto = false;
            iChartArea.InnerPlotPosition.X = 8;
            iChartArea.InnerPlotPosition.Y = 3;
            iChartArea.InnerPlotPosition.Width = 92;
            iChartArea.InnerPlotPosition.Height = 99;
        }

        public void AllocateTraces(LayoutType iLayoutType, bool IsRenewal = true)
        {
            bool isLockTaken = false;
            try
            {
                // The wait here is 1 second; UpdateFreqList waits 3 seconds. On timeout the layout
                // still runs, and finally skips the release.
                isLockTaken = iMutex.WaitOne(1000);
                iCHConfig.LayoutType = iLayoutType;
                int intColumn = 1;
                int intRow = 1;
                if (IsRenewal)
                    chart1.ChartAreas.Clear();
                // intRow is the number of areas across and intColumn the number down, as the
                // position formulas below show. Display2 gives two areas side by side, Display3
                // three stacked, and Display4 a 2-by-2 grid; any other value keeps a single area.
                switch (iLayoutType)
                {
                    case LayoutType.Display1:
                        intRow = 1;
                        intColumn = 1;
                        break;
                    case LayoutType.Display2:
                        intRow = 2;
                        intColumn = 1;
                        break;
                    case LayoutType.Display3:
                        intRow = 1;
                        intColumn = 3;
                        break;
                    case LayoutType.Display4:
                        intRow = 2;
                        intColumn = 2;
                        break;
                }
                if (IsRenewal)
                {
                    while (ChartArea_List.Count < intColumn * intRow)
                    {
                        ChartArea_List.Add(new ChartArea());
                    }
                }
                int TraceIndex = 0;
                for (int i = 0; i < intColumn; i++)
                {
                    for (int j = 0; j < intRow; j++)
                    {
                        if (IsRenewal)
                            chart1.ChartAreas.Add(ChartArea_List[TraceIndex]);
                        chart1.ChartAreas[TraceIndex].Position.Auto = false;
                        // The arithmetic is integer, in percent. Two areas across give a width of
                        // (100 - 3×2)/2 = 47 and X values of 0 and 49. Three down give a height of
                        // (100 - 3×2)/3 = 31 and Y values of 0, 33 and 66.
                        chart1.ChartAreas[TraceIndex].Position.Width = (100 - (intRow + 1) * gap) / intRow;
                        chart1.ChartAreas[TraceIndex].Position.X = j * (chart1.ChartAreas[TraceIndex].Position.Width + gap);
                        chart1.ChartAreas[TraceIndex].Position.Height = (100 - intColumn * gap) / intColumn;
                        chart1.ChartAreas[TraceIndex].Position.Y = i * (chart1.ChartAreas[TraceIndex].Position.Height + gap);
                        if (IsRenewal)
                            ChartAreaSetup(chart1.ChartAreas[TraceIndex]);
                        TraceIndex++;
                    }
                }
                // New trace objects are created only on renewal. A re-layout with IsRenewal false
                // just repositions the existing areas and legends.
                if (IsRenewal)
                    CreateTraceLines(iCHConfig.TraceCount);
                DoAllocateTraces(IsRenewal);
            }
            catch (Exception)
            {
                // Errors abandon the layout without a message; finally still releases the mutex.
                return;
            }
            finally
            {
                if (isLockTaken)
                    iMutex.ReleaseMutex();
            }
        }
        public void UpdateTrace()
        {
            // Clearing IsSuspendSweep lets the new worker run its loop. CreateMeasurements on the
            // config is called before the worker starts, so it completes before the first fetch.
            iCHConfig.IsSuspendSweep = false;
            iCHConfig.CreateMeasurements();
            BackgroundWorker tBackGroundWorker = new BackgroundWorker();
            tBackGroundWorker.WorkerReportsProgress = true;
            tBackGroundWorker.DoWork += new DoWorkEventHandler(DoUpdateDataWorking);
            tBackGroundWorker.RunWorkerAsync();
            // Both timers run while the worker sweeps: timer_UpdateGUI redraws the markers and
            // tables, and timer_Analysis runs the ripple test. The worker's finally block turns
            // them off.
            timer_Analysis.Enabled = true;
            timer_UpdateGUI.Enabled = true;
        }
        private void DoUpdateDataWorking(object sender, DoWorkEventArgs e)
        {
            // Waits up to 3 s for a previous worker to leave its sweep loop. If one is still
            // running, this worker returns, so only one fetch loop writes the series at a time.
            // The wait and the setting of the flag are one step under sweepGate, so two workers
            // cannot both pass. The flag is cleared in the finally block on every exit path,
            // including the early returns on IsSuspendSweep.
            lock (sweepGate)
            {
                if (!SpinWait.SpinUntil(() => ! IsOnSweeping, 3000))
                    return;
                IsOnSweeping = true;
            }

            int prg = 0;
            int j = 1;
            int markerIndex = -1;
            try
            {
                do
                {
                    // Each pass fetches every measurement first and only then writes the chart, so
                    // all series in one pass come from the same round of fetches.
                    TraceDatas.Clear();
                    j = 1;
                    try
                    {
                        try
                        {
                            foreach (string tMeasurement in iCHConfig.MeasurementList)
                            {
                                if (iCHConfig.IsSuspendSweep) return;
                                // j is the one-based measurement number on the instrument, taken
                                // in MeasurementList order, so TraceDatas[k] belongs to list entry
                                // k.
                                TraceDatas.Add(Remote.FetchTraceData(j, iCHConfig.SweepPoints, iCHConfig.ChannelIndex));
                                j++;
                            }
                        }
                        catch (Exception tE)
                        {
                            throw new Exception(tE.Message);
                        }

                        // The points are written on the user-interface thread, which also draws and
                        // reads them; an exception there reaches the catch below.
                        Invoke((MethodInvoker)delegate
                        {
                            for (int i = 0; i < iCHConfig.SweepPoints; i++)
                            {
                            
                                prg = 0;
                                try
                                {
                                    foreach (Series tSeries in chart1.Series)
                                    {
                                        // A return inside this delegate leaves only the delegate.
                                        // The loop condition then sees IsSuspendSweep and ends the
                                        // worker.
                                        if (iCHConfig.IsSuspendSweep) return;
                                        if (tSeries.Name.Contains("Tr"))
                                        {
                                            // After a change in the number of sweep points, a
                                            // series can be shorter than the fetched data; the
                                            // extra indices are skipped.
                                            if (i > tSeries.Points.Count - 1)
                                            {
                                                //scan points changed
                                                continue;
                                            }
                                            // A series takes the data set at its legend text's
                                            // position in MeasurementList, so traces that share a
                                            // measurement show the same data. Legend text missing
                                            // from the list gives -1, and the indexing that
                                            // follows throws into the outer catch.
                                            markerIndex = iCHConfig.MeasurementList.IndexOf(tSeries.LegendText);
                                            if (TraceDatas[markerIndex] == null)
                                            {
                                                //marker removed
                                                continue;
                                            }
        
                                            // SetValueY replaces the placeholder Y written by
                                            // UpdateFreqList; X keeps the frequency built there.
                                            tSeries.Points[i].SetValueY(TraceDatas[markerIndex][i]);
                                        
                                            prg++;

                                        }
                                    }
                                }
                                catch (Exception tE)
                                {
                                    throw new Exception(tE.Message);
                                }

                            }
                        });
                    }
                    catch (Exception tE)
                    {
                        tE.ToString();
                        // After a failed fetch or write, the instrument is put back into
                        // continuous sweep. In Continuous mode the next pass tries again; in any
                        // other mode the worker ends after this pass.
                        Remote.ContinuousSweep(iCHConfig.ChannelIndex);
                    }
                } while ((iCHConfig.SweepMode == SweepMode.Continuous) && (!iCHConfig.IsSuspendSweep));
            }
            catch (Exception tE)
            {
                IsOnSweeping = false;
                tE.ToString();
            }
            finally
            {
                IsOnSweeping = false;
                // The timers are user-interface objects, so they are switched off on that thread,
                // without waiting for it.
                BeginInvoke((MethodInvoker)delegate
                {
                    timer_Analysis.Enabled = false;
                    timer_UpdateGUI.Enabled = false;
                });
            }
        }
        public void UpdateMarkerValueWhenTrackingOn()
        {
            // tIndex counts the marker series in chart order. DoAllocateTraces makes that order
            // match iTraceList, so the Mr series at position k belongs to trace k.
            int tIndex = 0;
            try
            {
                foreach (Series tSeries in chart1.Series)
                {
                    if (tSeries.Name.Contains("Tr"))
                    {
                        continue;
                    }
                    foreach (DataPoint tMarkerPoint in tSeries.Points)
                    {
                        // A point follows the trace only when its tag is Max, Min or Peak and
                        // tracking is on. MarkerToTarget clears the tag, so a marker placed that
                        // way stays where it was put.
                        if (iCHConfig.IsMarkerTracking && tMarkerPoint.LegendText != "")
                        {
                            switch (tMarkerPoint.LegendText)
                            {
                                case "Max":
                                    tDataPoint = iTraceList[tIndex].traceSeries.Points.FindMaxByValue("Y1");
                                    if (tDataPoint != null)
                                    {
                                        tMarkerPoint.XValue = tDataPoint.XValue;
                                        tMarkerPoint.YValues = tDataPoint.YValues;
                                    }
                                    break;
                                case "Min":
                                    tDataPoint = iTraceList[tIndex].traceSeries.Points.FindMinByValue("Y1");
                                    if (tDataPoint != null)
                                    {
                                        tMarkerPoint.XValue = tDataPoint.XValue;
                                        tMarkerPoint.YValues = tDataPoint.YValues;
                                    }
                                    break;
                                case "Peak":
                                    // Peak takes whichever extreme has the larger magnitude. A max
                                    // of 2 dB and a min of -5 dB give the min point, and equal
                                    // magnitudes also give the min.
                                    tDataPoint_Max = iTraceList[tIndex].traceSeries.Points.FindMaxByValue("Y1");
                                    tDataPoint_Min = iTraceList[tIndex].traceSeries.Points.FindMinByValue("Y1");
                                    tDataPoint = Math.Abs(tDataPoint_Max.YValues[0]) > Math.Abs(tDataPoint_Min.YValues[0]) ? tDataPoint_Max : tDataPoint_Min;
                                    tDataPoint.IsValueShownAsLabel = false;
                                    if (tDataPoint != null)
                                    {
                                        tMarkerPoint.XValue = tDataPoint.XValue;
                                        tMarkerPoint.YValues = tDataPoint.YValues;
                                    }
                                    break;
                            }
                        }
                        // In Target mode, old crosses are cleared and every point of the active
                        // trace that rounds to TargetSearchValue is marked with a light gray
                        // cross.
                        if (iCHConfig.MarkerSearchType == MarkerSearchType.Target)
                        {
                            //to look for all the points with the value
                            if (activeTrace.traceSeries != null)
                            {
                                ClearMarkerLabel(activeTrace.traceSeries);
                                targetFinder = OnTarget(iCHConfig.TargetSearchValue);
                                List<DataPoint> theDataPointList = activeTrace.traceSeries.Points.ToList<DataPoint>().FindAll(targetFinder);
                                foreach (DataPoint tPoint in theDataPointList)
                                {
                                    tPoint.MarkerSize = 5;
                                    tPoint.MarkerStyle = MarkerStyle.Cross;
                                    tPoint.MarkerBorderWidth = 1;
                                    tPoint.MarkerColor = System.Drawing.Color.Transparent;
                                    tPoint.MarkerBorderColor = System.Drawing.Color.LightGray;
                                }
                            }
                        }

                    }
                    tIndex++;
                }
                // With coupling on, the same-numbered markers on other traces follow the tracked
                // ones.
                CoupleMarkers();
            }
            catch (Exception e)
            {
                IsOnSweeping = false;
                e.ToString();
            }
        }
        public void UpdateChart(string message)
        {
            // Marker tables are rewritten from the marker points, then the series and legends are
            // redrawn. timer_UpdateGUI calls this during a sweep.
            MarkersRefresh();
            chart1.Series.Invalidate();
            chart1.Legends.Invalidate();
        }

        //for active and formatting with left clcik
        private void chart1_MouseDown(object sender, MouseEventArgs e)
        {
            // Pixel coordinates become chart percent, the unit of every Position: a click at x 100
            // in a chart 400 pixels wide is at 25%.
            Active();
            double tX, tY;
            tX = e.X * 100.0 / chart1.Width;
            tY = e.Y * 100.0 / chart1.Height;
            Legend tLegend = null;
            // Only title legends are hit-tested here. A hit selects that legend's trace; a miss
            // makes the visible area under the pointer active.
            foreach (Legend tl in chart1.Legends)
            {
                if (!tl.Name.Contains("Tr")) continue;
                if (tX > tl.Position.X && tX < tl.Position.Right && tY > tl.Position.Y && tY < tl.Position.Bottom)
                {
                    tLegend = tl;
                    break;
                }
            }
            if (tLegend == null)//click inside chartarea
            {
                //detemine which chart area is clicked
                foreach (ChartArea tChartArea in chart1.ChartAreas)
                {
                    if (!tChartArea.Visible) continue;
                    if (tX > tChartArea.Position.X && tX < tChartArea.Position.Right && tY > tChartArea.Position.Y && tY < tChartArea.Position.Bottom)
                    {
                        activeChartArea = tChartArea;
                        break;
                    }
                }
            }
            else//click inside legend
            {
                // DockedToChartArea holds the area name, so it indexes the chart's area collection
                // directly.
                activeChartArea = chart1.ChartAreas[tLegend.DockedToChartArea];
                int activeTraceNum = 0;
                if (tLegend.CellColumns[1].BackColor != tLegend.ForeColor)
                {
                    tLegend.CellColumns[1].BackColor = tLegend.ForeColor;
                    tLegend.CellColumns[1].ForeColor = System.Drawing.SystemColors.ControlText;
                }
                // The trace number is found by counting title legends in chart order, which
                // DoAllocateTraces adds in trace order. The matching legend's trace becomes
                // active, and the other highlighted name cells go back to transparent with their
                // list color.
                foreach (Legend tl in chart1.Legends)
                {
                    if (!tl.Name.Contains("Tr")) continue;
                    if (tl.Name == tLegend.Name)
                    {
                        activeColor = tl.ForeColor;
                        activeTrace = iTraceList[activeTraceNum];
                        ActiveMarker = null;
                        try
                        {
                            // The active marker is read back from the marker table: it is the row
                            // whose cell 0 holds ">", where "△" stands for the reference slot.
                            foreach (LegendItem lgItem in chart1.Legends[tl.Name.Replace("Tr", "ML")].CustomItems)
                            {
                                if (!lgItem.Enabled) continue;
                                if (lgItem.Cells[0].Text == ">")
                                {
                                    int markerNum = -1;
                                    if (lgItem.Cells[1].Text == "△")
                                        markerNum = _MarkerCount;
                                    else
                                        markerNum = Convert.ToInt16(lgItem.Cells[1].Text.Replace("M", ""));
                                    ActiveMarker = Get_targetMarker(activeTrace.markerSeries.Points[markerNum - 1]);

                                    break;
                                }
                            }
                        }
                        catch (Exception tE)
                        {
                            tE.ToString();
                        }
                        // Passing nulls reruns the show/hide rule for the newly active trace.
                        CHConfig_HideShowTracesEvent(null, null);
                    }
                    else
                    {
                        if (tl.CellColumns[1].BackColor != System.Drawing.Color.Transparent)
                        {
                            tl.CellColumns[1].BackColor = System.Drawing.Color.Transparent;
                            tl.CellColumns[1].ForeColor = list_Color[activeTraceNum];
                        }
                    }
                    activeTraceNum++;
                }
            }
            if (activeChartArea != null)
            {
                // An area picked by a click on its plot may hold no highlighted trace. Then the
                // trace of its first title legend becomes active and the other legends are reset,
                // the same way a legend click does it.
                bool hasActive = false;
                foreach (Legend tL in chart1.Legends)
                {
                    tLegend = tL;
                    if (!tLegend.Name.Contains("Tr")) continue;
                    if (tLegend.DockedToChartArea != activeChartArea.Name) continue;
                    if (tLegend.CellColumns[1].BackColor == tLegend.ForeColor)
                    {
                        hasActive = true;
                        break;
                    }
                }
                if (!hasActive)
                {
                    int activeTraceNum = 0;
                    foreach (Legend tL in chart1.Legends)
                    {
                        tLegend = tL;
                        if (!tLegend.Name.Contains("Tr")) continue;
                        if (tLegend.DockedToChartArea == activeChartArea.Name && !hasActive)
                        {

                            activeTrace = iTraceList[activeTraceNum];
                            tLegend.CellColumns[1].BackColor = tLegend.ForeColor;
                            tLegend.CellColumns[1].ForeColor = System.Drawing.SystemColors.ControlText;
                            activeColor = tLegend.ForeColor;
                            hasActive = true;
                            ActiveMarker = null;
                            foreach (LegendItem lgItem in chart1.Legends[tLegend.Name.Replace("Tr", "ML")].CustomItems)
                            {
                                if (!lgItem.Enabled) continue;
                                if (lgItem.Cells[0].Text == ">")
                                {
                                    int markerNum = -1;
                                    if (lgItem.Cells[1].Text == "△")
                                        markerNum = _MarkerCount;
                                    else
                                        markerNum = Convert.ToInt16(lgItem.Cells[1].Text.Replace("M", ""));
                                    ActiveMarker = Get_targetMarker(activeTrace.markerSeries.Points[markerNum - 1]);
                                    break;
                                }
                            }
                            CHConfig_HideShowTracesEvent(null, null);
                        }
                        else
                        {
                            if (tLegend.CellColumns[1].BackColor != System.Drawing.Color.Transparent)
                            {
                                tLegend.CellColumns[1].BackColor = System.Drawing.Color.Transparent;
                                tLegend.CellColumns[1].ForeColor = list_Color[activeTraceNum];
                            }

                        }
                        activeTraceNum++;
                    }
                }

                // A press near an enabled marker starts a drag that MouseMove handles. Otherwise,
                // when the marker tables are not auto-aligned, a press on a marker table starts
                // moving that table.
                _targetMarker = Get_targetMarker(FindNearestMarkerPoint(activeChartArea, sender, e));
                if (_targetMarker != null) return;
                //might try to move markertable
                if (!iCHConfig.IsMarkerTableAlign)
                {
                    tLegend = null;
                    foreach (Legend tl in chart1.Legends)
                    {
                        if (!tl.Name.Contains("ML")) continue;
                        if (tX > tl.Position.X && tX < tl.Position.Right && tY > tl.Position.Y && tY < tl.Position.Bottom)
                        {
                            tLegend = tl;
                            break;
                        }
                    }
                    if (tLegend != null)
                    {
                        Cursor.Current = Cursors.SizeAll;
                        chart1.Legends[1].Position.Auto = false;
                        activeLegend = tLegend;
                    }
                }
            }
        }
        private void chart1_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // While a table is dragged, its top left corner follows the pointer, clamped so
                // the whole table stays inside the chart. A table 30% wide with the pointer at x
                // 80% goes to X 70%.
                if (activeLegend != null)
                {
                    float tMargin = 0;
                    Cursor.Current = Cursors.SizeAll;
                    float tPosX = 0;
                    float tPosY = 0;
                    tPosX = e.X * 100.0f / chart1.Width;
                    tPosY = e.Y * 100.0f / chart1.Height;
                    if (tPosX + activeLegend.Position.Width + tMargin > 100.0f)
                        tPosX = 100.0f - activeLegend.Position.Width - tMargin;
                    if (tPosY + activeLegend.Position.Height + tMargin > 100.0f)
                        tPosY = 100.0f - activeLegend.Position.Height - tMargin;
                    if (!(tPosX < 0 || tPosX > 100.0f))
                        activeLegend.Position.X = tPosX;
                    if (!(tPosY < 0 || tPosY > 100.0f))
                        activeLegend.Position.Y = tPosY;
                    return;
                }

                //do tracking
                double tX, tY;
                tX = e.X * 100.0 / chart1.Width;
                tY = e.Y * 100.0 / chart1.Height;
                foreach (Legend tl in chart1.Legends)
                {
                    if (!tl.Name.Contains("Tr")) continue;
                    if (tX > tl.Position.X && tX < tl.Position.Right && tY > tl.Position.Y && tY < tl.Position.Bottom)
                    {
                        // Hover feedback: with the pointer in the lower half of a title legend, a
                        // border in the trace color is drawn; everywhere else borders are removed.
                        if (tY <= tl.Position.Bottom && tY >= tl.Position.Y + (tl.Position.Bottom - tl.Position.Y) * 0.5)
                        {
                            tl.BorderWidth = 1;
                            tl.BorderColor = tl.ForeColor;
                        }
                        else
                        {
                            tl.BorderWidth = 0;
                            tl.BorderColor = System.Drawing.Color.Transparent;
                        }
                    }
                    else
                    {
                        tl.BorderWidth = 0;
                        tl.BorderColor = System.Drawing.Color.Transparent;
                    }
                }

                ChartArea tChartArea;
                if (_targetMarker == null)
                {
                    // When no drag is running, the nearest-marker test only sets the resize cursor
                    // over a marker.
                    tChartArea = mouseinChartArea(chart1, new Point(e.X, e.Y));

                    if (FindNearestMarkerPoint(tChartArea, sender, e) == null) return;
                }
                if (_targetMarker != null)
                {
                    try
                    {
                        Cursor.Current = Cursors.SizeWE;
                        // The dragged marker takes the X and Y of the trace point nearest the
                        // pointer. Indexes outside the active marker's series are ignored.
                        _targetMarker.DataPointIndex = GetNearestPoint(sender, e, _targetMarker);
                        if (_targetMarker.DataPointIndex < 0 || _targetMarker.DataPointIndex > _activeMarker.Series.Points.Count - 1) return;
                        _targetMarker.DataPoint.XValue = _targetMarker.Series.Points[_targetMarker.DataPointIndex].XValue;
                        _targetMarker.DataPoint.YValues = _targetMarker.Series.Points[_targetMarker.DataPointIndex].YValues;
                        //assume frequency is more important
                        CoupleMarkers();
                        // The cells of the marker row are refreshed at once instead of at the next
                        // timer tick. Cell 2 gets the frequency, then one cell per Y value:
                        // GroupDelayConvert formats group-delay traces, others get four decimals
                        // and the trace unit, such as "-3.2500 dB".
                        _targetMarker.LegendItem.Cells[2].Text = Methods.FreqConvert(_targetMarker.DataPoint.XValue);
                        int markerIndex = 0;
                        foreach (double tValue in _targetMarker.DataPoint.YValues)
                        {
                            switch (_targetMarker.Series.LegendText.Split(new char[] { ' ' })[1])
                            {
                                case "GroupDelay":
                                    _targetMarker.LegendItem.Cells[3 + markerIndex].Text = Methods.GroupDelayConvert(tValue);
                                    break;
                                default:
                                    _targetMarker.LegendItem.Cells[3 + markerIndex].Text = tValue.ToString("0.0000") + " " + Unit_List[Convert.ToInt16(_targetMarker.Series.Name.Replace("Tr", "")) - 1];
                                    break;
                            }
                            markerIndex++;
                        }
                    }
                    catch (Exception tE)
                    {
                        tE.ToString();
                    }
                }
            }
            catch (Exception)
            {
                return;
            }
        }
        private void chart1_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing the button ends any marker drag or table drag.
            if (_targetMarker != null)
            {
                _targetMarker = null;
            }
            if (activeLegend != null)
                activeLegend = null;
        }
        private void chart1_MouseClick(object sender, MouseEventArgs e)
        {
            Active();
        }
        private void chart1_MouseHover(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Moves the active marker to the max, min or peak of its whole trace, or marks target
        /// matches. With no active marker, only the Target marking runs. Exceptions are not caught
        /// here and reach the caller.
        /// </summary>
        public void MarkerSearchBoth(double targetValue = 0)
        {
            try
            {
                if (ActiveMarker != null)
                {
                    // The search type name is stored on the marker point, so with tracking on the
                    // marker keeps following the same kind of extreme. "Target" is not one of the
                    // tracked tags.
                    ActiveMarker.DataPoint.LegendText = iCHConfig.MarkerSearchType.ToString();
                    switch (iCHConfig.MarkerSearchType)
                    {
                        case MarkerSearchType.Max:
                            tDataPoint = ActiveMarker.Series.Points.FindMaxByValue("Y1");
                            if (tDataPoint != null)
                            {
                                ActiveMarker.DataPoint.XValue = tDataPoint.XValue;
                                ActiveMarker.DataPoint.YValues = tDataPoint.YValues;
                            }
                            break;
                        case MarkerSearchType.Min:
                            tDataPoint = ActiveMarker.Series.Points.FindMinByValue("Y1");
                            if (tDataPoint != null)
                            {
                                ActiveMarker.DataPoint.XValue = tDataPoint.XValue;
                                ActiveMarker.DataPoint.YValues = tDataPoint.YValues;
                            }
                            break;
                        case MarkerSearchType.Peak:
                            tDataPoint_Max = ActiveMarker.Series.Points.FindMaxByValue("Y1");
                            tDataPoint_Min = ActiveMarker.Series.Points.FindMinByValue("Y1");
                            // Peak compares magnitudes as UpdateMarkerValueWhenTrackingOn does;
                            // ties go to the min point.
                            tDataPoint = Math.Abs(tDataPoint_Max.YValues[0]) > Math.Abs(tDataPoint_Min.YValues[0]) ? tDataPoint_Max : tDataPoint_Min;
                            tDataPoint.IsValueShownAsLabel = false;
                            if (tDataPoint != null)
                            {
                                ActiveMarker.DataPoint.XValue = tDataPoint.XValue;
                                ActiveMarker.DataPoint.YValues = tDataPoint.YValues;
                            }
                            break;
                    }
                }
                // Target search does not move the marker; it marks every point of the active trace
                // that matches the target with a cross.
                if (iCHConfig.MarkerSearchType == MarkerSearchType.Target)
                {
                    //to look for all the points with the value
                    if (activeTrace.traceSeries != null)
                    {
                        ClearMarkerLabel(activeTrace.traceSeries);
                        targetFinder = OnTarget(targetValue);
                        List<DataPoint> theDataPointList = activeTrace.traceSeries.Points.ToList<DataPoint>().FindAll(targetFinder);
                        foreach (DataPoint tPoint in theDataPointList)
                        {
                            tPoint.MarkerSize = 5;
                            tPoint.MarkerStyle = MarkerStyle.Cross;
                            tPoint.MarkerBorderWidth = 1;
                            tPoint.MarkerColor = System.Drawing.Color.Transparent;
                            tPoint.MarkerBorderColor = System.Drawing.Color.LightGray;
                        }
                    }
                }

                CoupleMarkers();
            }
            finally
            {
            }
        }
        /// <summary>
        /// Matches a point whose value rounds to the target at the target's own decimals (to deal
        /// with xxx.xxx): a target of -3 takes -3.4, one of -3.25 takes -3.254.
        /// </summary>
        private static Predicate<DataPoint> OnTarget(double targetValue)
        {
            // Decimals are counted from the target's ToString, which follows the current culture.
            // Where the decimal separator is a comma, or ToString uses exponent form such as
            // 1E-05, no '.' is found and matching rounds to whole units.
            int rangeIndex = targetValue.ToString().Split(new char[] { '.' }).Length <= 1 ? 0 : targetValue.ToString().Split(new char[] { '.' })[1].Length;
            return new Predicate<DataPoint>(p => (Math.Round(p.YValues[0], rangeIndex) == Math.Round(targetValue, rangeIndex)));
        }
        /// <summary>
        /// Searches only the points left of the active marker and moves the marker to the result.
        /// With no active marker nothing happens; other exceptions reach the caller.
        /// </summary>
        public void MarkerSearchLeft(double targetValue = 0)
        {
            if (ActiveMarker != null)
            {
                try
                {
                    ActiveMarker.DataPoint.LegendText = iCHConfig.MarkerSearchType.ToString();
                    // The marker's index in its trace is found by exact X value. If no point has
                    // that X, IndexOf gives -1 and no search runs.
                    tDataPoint = ActiveMarker.Series.Points.FindByValue(ActiveMarker.DataPoint.XValue, "X");
                    int pointIndex = ActiveMarker.Series.Points.IndexOf(tDataPoint);
                    // The points left of the marker are copied into the scratch series starting at
                    // index 0, so an index found in tSeries is the same index in the trace. A
                    // marker at index 0 has nothing to its left and stays where it is.
                    tSeries.Points.Clear();
                    tValueList.Clear();
                    if (pointIndex > 0)
                    {
                        switch (iCHConfig.MarkerSearchType)
                        {
                            case MarkerSearchType.Max:
                                for (int i = 0; i < pointIndex; i++)
                                {
                                    tSeries.Points.AddXY(ActiveMarker.Series.Points[i].XValue, ActiveMarker.Series.Points[i].YValues[0]);
                                }
                                tDataPoint = tSeries.Points.FindMaxByValue("Y1");
                                if (tDataPoint != null)
                                {
                                    pointIndex = tSeries.Points.IndexOf(tDataPoint);
                                    ActiveMarker.DataPoint.XValue = ActiveMarker.Series.Points[pointIndex].XValue;
                                    ActiveMarker.DataPoint.YValues = ActiveMarker.Series.Points[pointIndex].YValues;
                                }
                                break;
                            case MarkerSearchType.Min:
                                for (int i = 0; i < pointIndex; i++)
                                {
                                    tSeries.Points.AddXY(ActiveMarker.Series.Points[i].XValue, ActiveMarker.Series.Points[i].YValues[0]);
                                }
                                tDataPoint = tSeries.Points.FindMinByValue("Y1");
                                if (tDataPoint != null)
                                {
                                    pointIndex = tSeries.Points.IndexOf(tDataPoint);
                                    ActiveMarker.DataPoint.XValue = ActiveMarker.Series.Points[pointIndex].XValue;
                                    ActiveMarker.DataPoint.YValues = ActiveMarker.Series.Points[pointIndex].YValues;
                                }
                                break;
                            case MarkerSearchType.Peak:
                                for (int i = 0; i < pointIndex; i++)
                                {
                                    tSeries.Points.AddXY(ActiveMarker.Series.Points[i].XValue, ActiveMarker.Series.Points[i].YValues[0]);
                                }
                                tDataPoint_Max = tSeries.Points.FindMaxByValue("Y1");
                                tDataPoint_Min = tSeries.Points.FindMinByValue("Y1");
                                // Peak compares magnitudes as MarkerSearchBoth does; ties go to
                                // the min point.
                                tDataPoint = Math.Abs(tDataPoint_Max.YValues[0]) > Math.Abs(tDataPoint_Min.YValues[0]) ? tDataPoint_Max : tDataPoint_Min;
                                if (tDataPoint != null)
                                {
                                    pointIndex = tSeries.Points.IndexOf(tDataPoint);
                                    ActiveMarker.DataPoint.XValue = ActiveMarker.Series.Points[pointIndex].XValue;
                                    ActiveMarker.DataPoint.YValues = ActiveMarker.Series.Points[pointIndex].YValues;
                                }
                                break;
                            case MarkerSearchType.Target:
                                ClearMarkerLabel(ActiveMarker.Series);
                                // A point matches when it rounds to the target at the target's
                                // own decimals, as MarkerSearchBoth marks them. Only points
                                // before the marker's index qualify, and FindIndex returns the
                                // first one from the left.
                                Predicate<DataPoint> tOnTarget = OnTarget(targetValue);
                                targetFinder = new Predicate<DataPoint>(p => (tOnTarget(p) && ActiveMarker.Series.Points.IndexOf(p) < pointIndex));
                                pointIndex = (ActiveMarker.Series.Points.ToList<DataPoint>()).FindIndex(targetFinder);
                                if (pointIndex >= 0)
                                {
                                    ActiveMarker.DataPoint.XValue = ActiveMarker.Series.Points[pointIndex].XValue;
                                    ActiveMarker.DataPoint.YValues = ActiveMarker.Series.Points[pointIndex].YValues;
                                }
                                break;
                        }
                    }
                    CoupleMarkers();
                }
                finally
                {
                }
            }
        }
        /// <summary>
        /// Searches only the points right of the active marker and moves the marker to the result.
        /// With no active marker nothing happens.
        /// </summary>
        public void MarkerSearchRight(double targetValue = 0)
        {
            if (ActiveMarker != null)
            {
                try
                {
                    ActiveMarker.DataPoint.LegendText = iCHConfig.MarkerSearchType.ToString();
                    tDataPoint = ActiveMarker.Series.Points.FindByValue(ActiveMarker.DataPoint.XValue, "X");
                    int pointIndex = ActiveMarker.Series.Points.IndexOf(tDataPoint);
                    tSeries.Points.Clear();
                    tValueList.Clear();
                    if (pointIndex >= 0)
                    {
                        switch (iCHConfig.MarkerSearchType)
                        {
                            case MarkerSearchType.Max:
                                // The search starts one past the marker, so the scratch index is
                                // an offset. With the marker at index 40 of 101 points, points 41
                                // to 100 are copied, and a max at scratch index 9 is trace index
                                // 50.
                                pointIndex++;

                                for (int i = pointIndex; i < ActiveMarker.Series.Points.Count; i++)
                                {
                                    tSeries.Points.AddXY(ActiveMarker.Series.Points[i].XValue, ActiveMarker.Series.Points[i].YValues[0]);
                                }
                                tDataPoint = tSeries.Points.FindMaxByValue("Y1");
                                if (tDataPoint != null)
                                {
                                    pointIndex = pointIndex + tSeries.Points.IndexOf(tDataPoint);
                                    ActiveMarker.DataPoint.XValue = ActiveMarker.Series.Points[pointIndex].XValue;
                                    ActiveMarker.DataPoint.YValues = ActiveMarker.Series.Points[pointIndex].YValues;
                                }
                                break;
                            case MarkerSearchType.Min:
                                pointIndex++;
                                for (int i = pointIndex; i < ActiveMarker.Series.Points.Count; i++)
                                {
                                    tSeries.Points.AddXY(ActiveMarker.Series.Points[i].XValue, ActiveMarker.Series.Points[i].YValues[0]);
                                }
                                tDataPoint = tSeries.Points.FindMinByValue("Y1");
                                if (tDataPoint != null)
                                {
                                    pointIndex = pointIndex + tSeries.Points.IndexOf(tDataPoint);
                                    ActiveMarker.DataPoint.XValue = ActiveMarker.Series.Points[pointIndex].XValue;
                                    ActiveMarker.DataPoint.YValues = ActiveMarker.Series.Points[pointIndex].YValues;
                                }
                                break;
                            case MarkerSearchType.Peak:
                                pointIndex++;
                                for (int i = pointIndex; i < ActiveMarker.Series.Points.Count; i++)
                                {
                                    tSeries.Points.AddXY(ActiveMarker.Series.Points[i].XValue, ActiveMarker.Series.Points[i].YValues[0]);
                                }
                                tDataPoint_Max = tSeries.Points.FindMaxByValue("Y1");
                                tDataPoint_Min = tSeries.Points.FindMinByValue("Y1");
                                tDataPoint = Math.Abs(tDataPoint_Max.YValues[0]) > Math.Abs(tDataPoint_Min.YValues[0]) ? tDataPoint_Max : tDataPoint_Min;
                                if (tDataPoint != null)
                                {
                                    pointIndex = pointIndex + tSeries.Points.IndexOf(tDataPoint);
                                    ActiveMarker.DataPoint.XValue = ActiveMarker.Series.Points[pointIndex].XValue;
                                    ActiveMarker.DataPoint.YValues = ActiveMarker.Series.Points[pointIndex].YValues;
                                }
                                break;
                            case MarkerSearchType.Target:
                                ClearMarkerLabel(ActiveMarker.Series);
                                Predicate<DataPoint> tOnTarget = OnTarget(targetValue);
                                // Target to the right: the first matching point after the marker's
                                // index. When none matches, FindIndex gives -1 and the marker
                                // stays.
                                targetFinder = new Predicate<DataPoint>(p => (tOnTarget(p) && ActiveMarker.Series.Points.IndexOf(p) > pointIndex));
                                pointIndex = (ActiveMarker.Series.Points.ToList<DataPoint>()).FindIndex(targetFinder);
                                if (pointIndex >= 0)
                                {
                                    ActiveMarker.DataPoint.XValue = ActiveMarker.Series.Points[pointIndex].XValue;
                                    ActiveMarker.DataPoint.YValues = ActiveMarker.Series.Points[pointIndex].YValues;
                                }
                                break;
                        }
                    }
                    CoupleMarkers();
                }
                finally
                {
                }
            }
        }
        /// <summary>
        /// Moves the active marker to the trace point nearest a frequency. The index is clamped to
        /// the series, and the marker takes that point's X and Y. Clearing LegendText at the end
        /// drops any Max, Min or Peak tag, so tracking no longer moves this marker.
        /// </summary>
        public void MarkerToTarget(double Freq)
        {
            if (ActiveMarker == null)
                return;
            ActiveMarker.DataPointIndex = GetNearestPointByFreq(Freq, ActiveMarker.Series, ActiveMarker.ChartArea);
            if (ActiveMarker.DataPointIndex < 0)
                ActiveMarker.DataPointIndex = 0;
            if (ActiveMarker.DataPointIndex > ActiveMarker.Series.Points.Count - 1)
                ActiveMarker.DataPointIndex = ActiveMarker.Series.Points.Count - 1;
            ActiveMarker.DataPoint.XValue = ActiveMarker.Series.Points[ActiveMarker.DataPointIndex].XValue;
            ActiveMarker.DataPoint.YValues = ActiveMarker.Series.Points[ActiveMarker.DataPointIndex].YValues;
            CoupleMarkers();
            ActiveMarker.DataPoint.LegendText = "";

        }
        /// <summary>
        /// Runs after the frequency points are rebuilt. A trace with no points is skipped, and an
        /// error stops the pass and is swallowed.
        /// </summary>
        public void ReAssignMarkers()
        {
            int tIndex = 0;
            DataPoint tDataPoint = null;
            try
            {
                foreach (Trace tActiveTrace in iTraceList)
                {
                    if (tActiveTrace.traceSeries.Points.Count == 0) continue;
                    foreach (DataPoint tMarkerPoint in tActiveTrace.markerSeries.Points)
                    {
                        // An exact X match keeps the marker's frequency and refreshes its Y; a
                        // marker whose frequency no longer exists goes to the first point. After a
                        // span change from 1–3 GHz to 2–4 GHz, a marker at 2.5 GHz stays if 2.5
                        // GHz is still a point, and one at 1.5 GHz moves to 2 GHz.
                        if ((tDataPoint = tActiveTrace.traceSeries.Points.FindByValue(tMarkerPoint.XValue, "X")) != null)
                        {

                            tMarkerPoint.YValues = tDataPoint.YValues;
                        }
                        else
                        {
                            tMarkerPoint.XValue = tActiveTrace.traceSeries.Points[0].XValue;
                            tMarkerPoint.YValues = tActiveTrace.traceSeries.Points[0].YValues;
                        }
                    }
                    tIndex++;
                }

            }
            catch (Exception e)
            {
                e.ToString();
            }
        }
        //must make sure marker point array and legend points array has same size
        public void MarkersRefresh()
        {
            // markerIndex counts ML legends in chart order and is used as the trace index.
            // mkrIndex counts rows and is used as the marker point index, so row k shows marker
            // point k of that trace. Disabled rows are skipped but still counted.
            int markerIndex = 0;
            int mkrIndex;
            double markerValue;

            foreach (Legend tLegend in chart1.Legends)
            {
                if (!tLegend.Name.Contains("ML")) continue;
                mkrIndex = 0;
                foreach (LegendItem customItem in tLegend.CustomItems)
                {
                    if (!customItem.Enabled)
                    {
                        mkrIndex++; continue;
                    }
                    //if have freq refenrence
                    if (iCHConfig.IsMarkerShowFreq)
                    {
                        // With IsMarkerShowFreq off, the frequency cell is emptied.
                        customItem.Cells[2].Text = Methods.FreqConvert(iTraceList[markerIndex].markerSeries.Points[mkrIndex].XValue);
                    }
                    else customItem.Cells[2].Text = "";

                    int markerIndex2 = 0;
                    foreach (double tValue in  iTraceList[markerIndex].markerSeries.Points[mkrIndex].YValues)
                    {
                        markerValue = tValue;
                        switch ( iTraceList[markerIndex].traceSeries.LegendText.Split(new char[] { ' ' })[1])
                        {
                            case "GroupDelay":
                                customItem.Cells[3 + markerIndex2].Text = Methods.GroupDelayConvert(markerValue);
                                break;
                            default:
                                customItem.Cells[3 + markerIndex2].Text = markerValue.ToString("0.0000") + " " + Unit_List[Convert.ToInt16(tLegend.Name.Replace("ML", "")) - 1];
                                break;
                        }
                        markerIndex2++;
                    }
                    mkrIndex++;
                }
                markerIndex++;
            }
        }
        /// <summary>
        /// Builds a Marker for a marker point and also makes it the active marker. The slot comes
        /// from the label: "5" gives 5, and "Ref" or an empty label gives the reference slot. The
        /// trace is the Tr series whose color equals the point's label color, and the table row
        /// comes from the ML legend of that color. Returns null when nothing matches or an error
        /// occurs.
        /// </summary>
        public Marker Get_targetMarker(DataPoint iDataPoint)
        {
            if (iDataPoint == null) return null;
            else
            {
                try
                {
                    Marker tMarker = new Marker();
                    if (iDataPoint.Label != "Ref" && iDataPoint.Label != "")
                        tMarker.Index = Convert.ToInt16(iDataPoint.Label);
                    else
                        tMarker.Index = _MarkerCount;
                    tMarker.DataPoint = iDataPoint;
                    foreach (Series tSeries in chart1.Series)
                    {
                        if (iDataPoint.LabelForeColor == tSeries.Color && tSeries.Name.Contains("Tr"))
                        {
                            tMarker.Series = tSeries;
                            // DataPointIndex is -1 when no trace point has the marker's exact X.
                            tMarker.DataPointIndex = tSeries.Points.IndexOf(tSeries.Points.FindByValue(tMarker.DataPoint.XValue, "X"));
                            foreach (ChartArea tChartArea in chart1.ChartAreas)
                            {
                                if (tChartArea.Name == tSeries.ChartArea)
                                {
                                    tMarker.ChartArea = tChartArea;
                                    break;
                                }
                            }
                            foreach (Legend tLegend in chart1.Legends)
                            {
                                if (!tLegend.Name.Contains("ML")) continue;
                                if (tLegend.ForeColor == tSeries.Color)
                                {
                                    tMarker.LegendItem = tLegend.CustomItems[tMarker.Index - 1];
                                    if (tMarker.LegendItem == null)
                                    {
                                        break;
                                    }
                                    break;
                                }
                            }
                            ActiveMarker = tMarker;
                            return tMarker;

                        }
                    }
                }
                catch (Exception)
                {
                    return null;
                }
                return null;
            }
        }

        /// <summary>
        /// The series name gives the trace: "Tr2" is iTraceList[1]. MarkerNum is one-based, and
        /// _MarkerCount addresses the reference slot.
        /// </summary>
        public void SetMarkerState(Series iSeries, int MarkerNum, bool IsOn)
        {
            int TraceIndex = Convert.ToInt16(iSeries.Name.Replace("Tr", ""));
            if (IsOn)
            {
                iTraceList[TraceIndex - 1].markerSeries.Points[MarkerNum - 1].LabelForeColor = iSeries.Color;
                // A marker with an empty label, which every marker has after being turned off,
                // starts at the first trace point.
                if (iTraceList[TraceIndex - 1].markerSeries.Points[MarkerNum - 1].Label == "" && iSeries.Points.Count > 0)
                {
                    iTraceList[TraceIndex - 1].markerSeries.Points[MarkerNum - 1].XValue = iSeries.Points[0].XValue;
                    iTraceList[TraceIndex - 1].markerSeries.Points[MarkerNum - 1].YValues = iSeries.Points[0].YValues;
                }

                if (MarkerNum != _MarkerCount)
                {
                    iTraceList[TraceIndex - 1].markerSeries.Points[MarkerNum - 1].Label = MarkerNum.ToString();
                }
                else iTraceList[TraceIndex - 1].markerSeries.Points[MarkerNum - 1].Label = "Ref";
                // MarkerSize 6 shows the point and marks the slot as in use for the other methods;
                // turning the marker off sets it back to 0.
                iTraceList[TraceIndex - 1].markerSeries.Points[MarkerNum - 1].MarkerSize = 6;
                iTraceList[TraceIndex - 1].markerLegend.CustomItems[MarkerNum - 1].Enabled = true;
                ActiveMarker = Get_targetMarker(iTraceList[TraceIndex - 1].markerSeries.Points[MarkerNum - 1]);
            }
            else
            {
                iTraceList[TraceIndex - 1].markerSeries.Points[MarkerNum - 1].LabelForeColor = System.Drawing.Color.Transparent;
                iTraceList[TraceIndex - 1].markerLegend.CustomItems[MarkerNum - 1].Enabled = false;
                iTraceList[TraceIndex - 1].markerSeries.Points[MarkerNum - 1].Label = "";
                iTraceList[TraceIndex - 1].markerSeries.Points[MarkerNum - 1].MarkerSize = 0;
                ActiveMarker = null;
            }
        }
        private void SetActiveMarker(Marker iMarker)
        {
            try
            {
                // Returns without changes for an incomplete marker, such as one built for a point
                // whose table row was not found.
                if (iMarker == null || iMarker.DataPoint == null || iMarker.LegendItem == null || iMarker.LegendItem.Legend == null) return;
                // Only the active marker's point keeps a label border, and the ">" selector moves
                // to its table row.
                foreach (DataPoint dt in chart1.Series["Mr" + Convert.ToInt16(iMarker.Series.Name.Replace("Tr", ""))].Points)
                {
                    dt.LabelBorderWidth = 0;
                }
                iMarker.DataPoint.LabelBorderWidth = 1;
                foreach (LegendItem lgItem in iMarker.LegendItem.Legend.CustomItems)
                {
                    if (lgItem.Cells[0].Text == ">")
                        lgItem.Cells[0].Text = "";
                }
                iMarker.LegendItem.Cells[0].Text = ">";
            }
            catch (Exception)
            {
                return;
            }
        }
        private int GetNearestPoint(object sender, MouseEventArgs e, Marker iMarker)
        {
            int tIndex = -1;
            try
            {
                // A pointer left of the chart maps to the first point, and X values outside the
                // axis clamp to the first or last point.
                if (e.X < 0)
                    return 0;
                double tX = Math.Round(iMarker.ChartArea.AxisX.PixelPositionToValue(e.X));
                if (tX < iMarker.ChartArea.AxisX.Minimum)
                    return 0;
                if (tX > iMarker.ChartArea.AxisX.Maximum)
                    return (iMarker.Series.Points.Count - 1);
                // The X value is mapped linearly to a point index, with midpoint rounding away
                // from zero: the axis spans Count − 1 steps. For example, with an axis of 0..100,
                // 101 points and tX = 50: 50 × 100 / 100 = 50. The caller rejects indexes outside
                // the series.
                tIndex = (int)Math.Round((tX - iMarker.ChartArea.AxisX.Minimum) * (iMarker.Series.Points.Count - 1) / (iMarker.ChartArea.AxisX.Maximum - iMarker.ChartArea.AxisX.Minimum), MidpointRounding.AwayFromZero);



            }
            catch (Exception exception)
            {
                exception.ToString();
            }
            return tIndex;
        }
        private int GetNearestPointByFreq(double Freq, Series iSeries, ChartArea iChartArea)
        {
            int tIndex = -1;
            try
            {
                // A negative frequency or one below the axis clamps to the first point, and one
                // above the axis to the last. -1 is returned only when the lookup throws.
                if (Freq < 0) return 0;
                if (Freq < iChartArea.AxisX.Minimum)
                    return 0;
                if (Freq > iChartArea.AxisX.Maximum)
                    return (iSeries.Points.Count - 1);
                // This uses the same linear mapping as the mouse version, starting from a
                // frequency. Axis 1..3 GHz with 201 points at 2 GHz gives 1e9 × 200 / 2e9 = 100,
                // the point at 2 GHz.
                tIndex = (int)Math.Round((Freq - iChartArea.AxisX.Minimum) * (iSeries.Points.Count - 1) / (iChartArea.AxisX.Maximum - iChartArea.AxisX.Minimum), MidpointRounding.AwayFromZero);
            }
            catch (Exception exception)
            {
                exception.ToString();
            }
            return tIndex;
        }
        private DataPoint FindNearestMarkerPoint_old(object sender, MouseEventArgs e)
        {
            // Finds an enabled marker within 1.5 sweep-point spacings of the pointer, tested on X
            // and then on the combined distance of the rounded axis values.
            ChartArea iChartArea = mouseinChartArea(chart1, new Point(e.X, e.Y));
            if (iChartArea == null) return null;
            else
            {
                double tX = Math.Round(iChartArea.AxisX.PixelPositionToValue(e.X));
                double tY = Math.Round(iChartArea.AxisY.PixelPositionToValue(e.Y));
                foreach (Series tSeries in chart1.Series)
                {
                    if (tSeries.Name.Contains("Mr") && tSeries.ChartArea == iChartArea.Name)
                    {
                        foreach (DataPoint tPoint in tSeries.Points)
                        {
                            if (tPoint.MarkerSize != 0 && Math.Abs(tPoint.XValue - tX) < (iChartArea.AxisX.Maximum - iChartArea.AxisX.Minimum) / iCHConfig.SweepPoints * 1.5)
                            {
                                if (Math.Sqrt(Math.Pow(Math.Abs(tX - tPoint.XValue), 2) + Math.Pow(Math.Abs(tY - tPoint.YValues[0]), 2)) < (iChartArea.AxisX.Maximum - iChartArea.AxisX.Minimum) / iCHConfig.SweepPoints * 1.5)
                                {
                                    Cursor.Current = Cursors.SizeWE;
                                    return tPoint;
                                }
                            }
                        }
                    }
                }
                return null;
            }
        }
        private DataPoint FindNearestMarkerPoint(ChartArea iChartArea, object sender, MouseEventArgs e)
        {
            if (iChartArea == null) return null;
            else
            {
                // The pointer position is converted to axis values and rounded to whole units.
                double tX = Math.Round(iChartArea.AxisX.PixelPositionToValue(e.X));
                double tY = Math.Round(iChartArea.AxisY.PixelPositionToValue(e.Y));
                // The X tolerance is 1.5 times LabelAutoFitMaxFontSize pixels, converted to axis
                // units across the whole chart width. For a 2 GHz axis in a chart 400 pixels wide
                // and a value of 10, that is 10 × 5 MHz = 50 MHz, so markers within 75 MHz count.
                // The Y tolerance is half a division.
                double TheFreqGap = Math.Round(Math.Abs(iChartArea.AxisX.LabelAutoFitMaxFontSize * ((iChartArea.AxisX.Maximum - iChartArea.AxisX.Minimum) / chart1.Width)));
                if (TheFreqGap == double.NaN) return null;
                foreach (Series tSeries in chart1.Series)
                {
                    if (tSeries.Name.Contains("Mr") && tSeries.ChartArea == iChartArea.Name)
                    {
                        foreach (DataPoint tPoint in tSeries.Points)
                        {
                            if (tPoint.MarkerSize != 0 && Math.Abs(tPoint.XValue - tX) < TheFreqGap * 1.5)
                            {
                                // The first enabled marker in this area's Mr series that passes
                                // both tests is returned, and the cursor becomes the horizontal
                                // resize cursor.
                                if (Math.Abs(tPoint.YValues[0] - tY) < ScalePerDiv * 0.5)
                                {
                                    Cursor.Current = Cursors.SizeWE;
                                    return tPoint;
                                }
                            }
                        }
                    }
                }
                return null;
            }
        }
        private ChartArea mouseinChartArea(Chart source, Point e)
        {
            double tX, tY;
            // Returns the first visible area whose position rectangle, in chart percent, contains
            // the point, or null over the gaps between areas.
            tX = e.X * 100.0 / source.Width;
            tY = e.Y * 100.0 / source.Height;
            foreach (ChartArea tChartArea in source.ChartAreas)
            {
                if (!tChartArea.Visible) continue;
                if (tX > tChartArea.Position.X && tX < tChartArea.Position.Right && tY > tChartArea.Position.Y && tY < tChartArea.Position.Bottom)
                    return tChartArea;
            }
            return null;
        }
        private Axis findAxisforZooming(Chart source, Point e)
        {

            // Estimates the pixel rectangle of the area's plot from its Position and
            // InnerPlotPosition percentages. The bottom is extended by the tick length and the X
            // label height, and the left side by the tick length and the Y label width. A point
            // inside the plot band gives the X axis, one in the left label band the Y axis, and
            // anything else null.
            ChartArea iChartArea = mouseinChartArea(source, new Point(e.X, e.Y));
            if (iChartArea == null) return null;
            else
            {
                double tMinFontSizeX = iChartArea.AxisX.LabelAutoFitMinFontSize + (double)source.Width / System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Width * (iChartArea.AxisX.LabelAutoFitMaxFontSize - iChartArea.AxisX.LabelAutoFitMinFontSize);
                double tMinFontSizeY = iChartArea.AxisY.LabelAutoFitMinFontSize + (double)source.Height / System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height * (iChartArea.AxisY.LabelAutoFitMaxFontSize - iChartArea.AxisY.LabelAutoFitMinFontSize);

                double LabelLengthY = tMinFontSizeY - iChartArea.AxisY.LabelStyle.Font.Size + iChartArea.AxisY.LabelStyle.Font.Height;
                Graphics tGraphics = this.CreateGraphics();
                // Fonts sized in points are converted to pixels at the screen DPI: 10 pt at 96 DPI
                // is about 13 pixels.
                if (iChartArea.AxisX.LabelStyle.Font.Unit == GraphicsUnit.Point) tMinFontSizeX = tMinFontSizeX * tGraphics.DpiX / 72;
                if (iChartArea.AxisY.LabelStyle.Font.Unit == GraphicsUnit.Point) LabelLengthY = LabelLengthY * tGraphics.DpiX / 72;
                tGraphics.Dispose();
                int tickLenY = (int)Math.Round(iChartArea.AxisY.MajorTickMark.Size / 100 * System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Width);
                int tickLenX = (int)Math.Round(iChartArea.AxisX.MajorTickMark.Size / 100 * System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height);
                int PlotX = (int)Math.Round(iChartArea.Position.X / 100 * source.Width + iChartArea.InnerPlotPosition.X / 100 * iChartArea.Position.Width / 100 * source.Width);
                int PlotR = (int)Math.Round(iChartArea.Position.X / 100 * chart1.Width + iChartArea.InnerPlotPosition.Right / 100 * iChartArea.Position.Width / 100 * source.Width);
                int PlotY = (int)Math.Round(iChartArea.Position.Y / 100 * chart1.Height + iChartArea.InnerPlotPosition.Y / 100 * iChartArea.Position.Height / 100 * source.Height);
                int PlotB = (int)Math.Round(iChartArea.Position.Y / 100 * source.Height + iChartArea.InnerPlotPosition.Bottom / 100 * iChartArea.Position.Height / 100 * source.Height);
                PlotB = PlotB + tickLenX + (int)Math.Round(tMinFontSizeX);
                if (e.X > PlotX && e.X < PlotR && e.Y > PlotY && e.Y < PlotB)
                {
                    return iChartArea.AxisX;
                }
                else if (e.X > PlotX - tickLenY - (int)Math.Round(LabelLengthY) && e.X < PlotR && e.Y > PlotY && e.Y < PlotB)
                {
                    return iChartArea.AxisY;
                }
                return null;
            }

        }

        private int GetPointIndex(object sender, MouseEventArgs e, Marker iMarker)
        {
            int tIndex = -1;
            // Maps the pointer's X proportionally across the marker area's width to a point index.
            // Left of the area gives 0, and right of it the last index.
            Point p = chart1.PointToClient(e.Location);
            p.X = p.X + this.Location.X;
            p.Y = p.Y + this.Location.Y;
            if (p.X < iMarker.ChartArea.Position.X * chart1.Width * 0.01)
                return 0;
            else
            {
                if (p.X > (iMarker.ChartArea.Position.X + iMarker.ChartArea.Position.Width) * chart1.Width * 0.01)
                    return (iMarker.Series.Points.Count - 1);
                tIndex = (int)((p.X - iMarker.ChartArea.Position.X * chart1.Width * 0.01) / (iMarker.ChartArea.Position.Width * chart1.Width * 0.01) * iMarker.Series.Points.Count);
                return tIndex;
            }
        }
        public void UpdateChannelInfor(bool IsUpdateName = true, bool IsUpdateStartFreq = true, bool IsUpdateIFBW = true, bool IsUpdateStopFreq = true)
        {
            // Each flag refreshes one label of the status strip; frequencies are formatted by
            // Base.Methods.FreqConvert.
            if (IsUpdateStartFreq)
                toolStripStatusLabel_StartFreq.Text = "Start " + Base.Methods.FreqConvert(iCHConfig.StartFreq);
            if (IsUpdateIFBW)
                toolStripStatusLabel_IFBW.Text = "IFBW " + Base.Methods.FreqConvert(iCHConfig.IFBW);
            if (IsUpdateStopFreq)
                toolStripStatusLabel_StopFreq.Text = "Stop " + Base.Methods.FreqConvert(iCHConfig.StopFreq);
         
        }
        private void UpdateCalStatus(string CalStatus)
        {
            // The cell shows ON or OFF from IsCorrectionON.
            if (iCHConfig.IsCorrectionON)
                toolStripStatusLabel_CalStatus.Text = "ON";
            else
                toolStripStatusLabel_CalStatus.Text = "OFF";
        }
        private void UpdateWarningInfor(string Infor)
        {
            toolStripStatusLabel_IFBW.Text = Infor;
        }
        //Save channel configurations
        private void SaveConfigToXML()
        {
            // Settings go to a file in the application folder named after the channel plus
            // "_Config", such as CH1_Config. Any error is swallowed.
            try
            {
                using (FileStream fs = File.Create(Application.StartupPath + @"\" + ChannelName + "_Config"))
                {
                    XmlSerializer tXmlWriter = new XmlSerializer(iCHConfig.GetType());
                    tXmlWriter.Serialize(fs, iCHConfig);
                }
            }
            catch (Exception)
            {
            }
        }
        private void LoadConfigFromXML()
        {
            try
            {
                if (!File.Exists(Application.StartupPath + @"\" + ChannelName + "_Config"))
                    return;
                XmlSerializer tXmlReader = new XmlSerializer(iCHConfig.GetType());
                // Only XML errors are caught, which the serializer reports as
                // InvalidOperationException. A missing or malformed file keeps the current config.
                iCHConfig = (CHConfig)tXmlReader.Deserialize(new StringReader(File.ReadAllText(Application.StartupPath + @"\" + ChannelName + "_Config")));
            }
            catch (InvalidOperationException)
            {
            }
        }
        public void SerializeChannel_old()
        {
            SaveConfigToXML();
            // Saves the settings, then the whole chart as XML, to a file named after the channel.
            // FileMode.CreateNew throws IOException when that file already exists.
            string filePath = Application.StartupPath + "\\" + ChannelName;
            chart1.Serializer.Format = SerializationFormat.Xml;
            FileStream fs = new FileStream(filePath, FileMode.CreateNew);
            chart1.Serializer.Content = SerializationContents.All;
            chart1.Serializer.Save(fs);
            fs.Close();

        }
        public void SerializeChannel()
        {
            // This is the save side of LoadFromConfig. It writes the settings file first, then the
            // whole chart, including series, legends, areas and points, overwriting the file named
            // after the channel, such as CH1.
            SaveConfigToXML();
            using (FileStream fs = File.Create(Application.StartupPath + "\\" + ChannelName))
            {
                chart1.Serializer.Format = SerializationFormat.Xml;
                chart1.Serializer.Content = SerializationContents.All;
                chart1.Serializer.Save(fs);
            }

        }
        private void DeserializeChannel()
        {
            try
            {
                // Only XmlException is caught here; other errors from reading or loading reach
                // ChannelControl_Load.
                if (!File.Exists(Application.StartupPath + @"\" + ChannelName))
                    return;
                chart1.Serializer.Load(new StringReader(File.ReadAllText(Application.StartupPath + @"\" + ChannelName)));
                if (chart1.Series.Count > 0)
                {
                    // The sweep point count is taken from the first series. TraceCount counts
                    // the Tr series, not their Mr series.
                    iCHConfig.SweepPoints = chart1.Series[0].Points.Count;
                    iCHConfig.TraceCount = chart1.Series.Count(tSeries => tSeries.Name.Contains("Tr"));
                }
            }
            catch (XmlException)
            {
            }
        }
        private void chart1_DoubleClick(object sender, EventArgs e)
        {
            // A double-click switches between the full layout and one enlarged area. A single-area
            // layout has nothing to switch, so it returns.
            if (iCHConfig.LayoutType == LayoutType.Display1) return;
            if (activeChartArea != null)
            {
                bool hasHidden = false;
                foreach (ChartArea tChartArea in chart1.ChartAreas)
                {
                    if (!tChartArea.Visible)
                    {
                        hasHidden = true;
                        break;
                    }
                }
                if (hasHidden)
                {
                    // If any area is hidden, all areas are shown again and the layout positions
                    // are recomputed without creating new traces.
                    foreach (ChartArea tChartArea in chart1.ChartAreas)
                    {
                        tChartArea.Visible = true;
                    }
                    AllocateTraces(iCHConfig.LayoutType, false);
                }
                else
                {
                    // Otherwise every other area is hidden and the active one fills the chart. Its
                    // title legends stack at X 0 in steps of 3%; with two legends, the area starts
                    // at Y 8, with width 96 and height 88.
                    foreach (ChartArea tChartArea in chart1.ChartAreas)
                    {
                        if (tChartArea.Name != activeChartArea.Name)
                            tChartArea.Visible = false;
                    }
                    OriginalPosition.X = activeChartArea.Position.X;
                    OriginalPosition.Y = activeChartArea.Position.Y;
                    OriginalPosition.Width = activeChartArea.Position.Width;
                    OriginalPosition.Height = activeChartArea.Position.Height;
                    int legendCount = 0;
                    foreach (Legend tLegend in chart1.Legends)
                    {
                        if (tLegend.DockedToChartArea == activeChartArea.Name && tLegend.Name.Contains("Tr"))
                        {
                            tLegend.Position.Auto = false;
                            tLegend.Position.Height = 4;
                            tLegend.Position.Width = 12;
                            tLegend.Position.X = 0;
                            tLegend.Position.Y = legendCount * 3;
                            tLegend.IsTextAutoFit = false;
                            legendCount++;
                        }
                    }
                    activeChartArea.Position.X = 0;
                    activeChartArea.Position.Y = legendCount * 3 + 2;
                    activeChartArea.Position.Width = 100 - gap - 2;
                    activeChartArea.Position.Height = 100 - activeChartArea.Position.Y - gap - 2;
                }
            }
        }
        public void Active()
        {
            // The active look uses the system control color, and DeActive restores DimGray.
            // Setting BorderColor repaints the frame.
            this.BackColor = System.Drawing.SystemColors.Control;
            statusStrip_ChannelStatus.BackColor = System.Drawing.SystemColors.Control;
            BorderColor = System.Drawing.SystemColors.Control;
            IsActive = true;
            if (ActiveEvent != null)
            {
                ActiveEvent(this, null);
            }
        }
        public void DeActive()
        {
            try
            {
                // Only a channel drawn in the active color changes, so calling this on an inactive
                // channel does nothing. Exceptions are rethrown with their message only.
                if (this.BackColor == System.Drawing.SystemColors.Control)
                {
                    this.BackColor = System.Drawing.Color.DimGray;
                    BorderColor = System.Drawing.Color.DimGray;
                    statusStrip_ChannelStatus.BackColor = System.Drawing.Color.DimGray;
                    IsActive = false;
                }
            }
            catch (Exception tE)
            {
                throw new Exception(tE.Message);
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            // The background is painted, then a frame _borderWidth pixels wide is drawn inside the
            // client area. The rectangle is inset by half the pen width, rounded: width 5 gives
            // 5/2 + 0.5 = 3 pixels per side, and width 4 gives 2.5, which Convert.ToInt32 rounds
            // to the even value 2.
            base.OnPaintBackground(e);
            if (BorderStyle != System.Windows.Forms.BorderStyle.None)
            {
                using (Pen tPen = new Pen(_borderColor, _borderWidth))
                {
                    Rectangle tRect = this.ClientRectangle;
                    tRect.Inflate(-Convert.ToInt32(_borderWidth / 2.0 + 0.5), -Convert.ToInt32(_borderWidth / 2.0 + 0.5));
                    e.Graphics.DrawRectangle(tPen, tRect);
                }
            }
        }
        private void ChannelControl_DoubleClick(object sender, EventArgs e)
        {
            // A double-click on the control or on its status strip is passed to subscribers with
            // this channel as sender.
            if (DoubleClickEvent != null)
            {
                DoubleClickEvent(this, null);
            }
        }
        private void statusStrip_ChannelStatus_DoubleClick(object sender, EventArgs e)
        {
            if (DoubleClickEvent != null)
            {
                DoubleClickEvent(this, null);
            }
        }
        private void ChannelControl_Click(object sender, EventArgs e)
        {
            // A click on the control or on its status strip makes this channel active.
            Active();
            if (ActiveEvent != null)
            {
                ActiveEvent(this, null);
            }
        }
        private void statusStrip_ChannelStatus_Click(object sender, EventArgs e)
        {
            Active();
            if (ActiveEvent != null)
            {
                ActiveEvent(this, null);
            }
        }
        //called by both marker and trace and instrument init
        public void SetTraceTitle(Series iSeries, string Measurement = "S11", string Format = "LogM")
        {
            // The unit is updated even before IsReady, using the trace number from the series
            // name: "Tr2" with format "Phase" sets unit slot 1 to "°".
            if (!string.IsNullOrEmpty(iSeries.Name))
            {
                int TraceNum = Convert.ToInt16(iSeries.Name.Replace("Tr", ""));
                if (TraceNum - 1 < Unit_List.Count)
                    Unit_List[TraceNum - 1] = GetUnit(Format);
            }
            // Before IsReady only the legend text is set, so building the layout does not change
            // MeasurementList.
            if (!iCHConfig.IsReady)
            {
                iSeries.LegendText = Measurement + " " + Format;
                return;
            }
            String tS = Measurement + " " + Format;
            // An unchanged title needs no work.
            if (tS == iSeries.LegendText) return;
            //to check if any other series use the same format                   
            int tIndex = 0;
            // tIndex counts the Tr series whose legend text equals this series' current text, this
            // series included, so a value above 1 means the old measurement is shared.
            foreach (Series tS1 in chart1.Series)
            {
                if (!tS1.Name.Contains("Tr")) continue;
                if (tS1.LegendText == iSeries.LegendText)
                    tIndex++;
            }
            // The wait has no timeout. On the thread that already holds iMutex, as during
            // AllocateTraces, it returns at once, and the ReleaseMutex below undoes this one
            // acquisition.
            iMutex.WaitOne();
            // If another trace still uses the old text, the old entry stays and only the new one
            // is added. Otherwise the old entry is replaced, or just dropped when the new one is
            // already listed. Either change renumbers the list, so the instrument's measurements
            // are created again to match it.
            if (tIndex > 1)//if others use it, need to renew the measurement strings
            {
                // If traces 1 and 2 both show "S21 LogM" and trace 2 becomes "S11 LogM", then "S21
                // LogM" stays in the list for trace 1 and "S11 LogM" is added.
                if (!iCHConfig.MeasurementList.Contains(tS))
                {
                    iCHConfig.MeasurementList.Add(tS);
                    iCHConfig.CreateMeasurements();
                }
                else { }

            }
            else//only this one trace is using this measurement
            {
                if (!iCHConfig.MeasurementList.Contains(tS))
                {
                    iCHConfig.MeasurementList.Add(tS);
                    iCHConfig.MeasurementList.Remove(iSeries.LegendText);
                    iCHConfig.CreateMeasurements();
                }
                else
                {
                    iCHConfig.MeasurementList.Remove(iSeries.LegendText);
                    iCHConfig.CreateMeasurements();
                }

            }
            iSeries.LegendText = tS;
            iMutex.ReleaseMutex();
        }
        public string GetUnit(string Format)
        {
            string tReValue = "";
            // Unknown formats get an empty unit, so their marker values show without a unit.
            switch (Format)
            {
                case "LogM":
                    tReValue = "dB";
                    break;
                case "Phase":
                    tReValue = "°";
                    break;
                case "LinM":
                    tReValue = "U";
                    break;
                case "GroupDelay":
                    tReValue = "ns";
                    break;
                default:
                    tReValue = "";
                    break;

            }
            return tReValue;
        }
        public void SetFixScale(ChartArea iChartArea)
        {
            if (iChartArea == null) return;
            try
            {
                // Sets a fixed range of -50 to 50, whatever Divisions and ScalePerDiv are.
                iChartArea.AxisY.IsStartedFromZero = true;
                iChartArea.AxisY.Maximum = 50;
                iChartArea.AxisY.Minimum = -50;
            }
            catch (Exception e)
            {
                e.ToString();
            }
        }
        public void SetDivisions(ChartArea iChartArea)
        {
            if (iChartArea == null) return;
            try
            {
                // The range is centred on zero: 10 divisions at an interval of 5 give -25 to 25.
                iChartArea.AxisY.Maximum = Divisions * iChartArea.AxisY.MajorGrid.Interval * 0.5;
                iChartArea.AxisY.Minimum = -Divisions * iChartArea.AxisY.MajorGrid.Interval * 0.5;
            }
            catch (Exception e)
            {
                e.ToString();
            }
        }
        public void SetScalePerDiv(ChartArea iChartArea)
        {
            if (iChartArea == null) return;
            try
            {
                // The interval is stored first because the range below is computed from it.
                iChartArea.AxisY.MajorGrid.Interval = ScalePerDiv;
                iChartArea.AxisY.Maximum = Divisions * iChartArea.AxisY.MajorGrid.Interval * 0.5;
                iChartArea.AxisY.Minimum = -Divisions * iChartArea.AxisY.MajorGrid.Interval * 0.5;
            }
            catch (Exception e)
            {
                e.ToString();
            }
        }
        public void SetAutoScale(ChartArea iChartArea)
        {
            if (iChartArea == null) return;
            // tS collects the max point and the min point of every visible Tr series in the area,
            // so its own max and min are the extremes over all of them. Mr series and hidden,
            // transparent series are skipped.
            Series tS = new Series();
            DataPoint tP = new DataPoint();
            double tMaxValue = 0, tMinValue = 0;
            try
            {
                double factor = 0.5;
                foreach (Series tSeries in chart1.Series)
                {
                    if (tSeries.Name.Contains("Mr")) continue;
                    if (tSeries.ChartArea != iChartArea.Name || tSeries.Color == System.Drawing.Color.Transparent) continue;
                    tP = tSeries.Points.FindMaxByValue();
                    tS.Points.AddXY(tP.XValue, tP.YValues[0]);
                    tP = tSeries.Points.FindMinByValue();
                    tS.Points.AddXY(tP.XValue, tP.YValues[0]);
                }
                tMaxValue = tS.Points.FindMaxByValue().YValues[0];
                tMinValue = tS.Points.FindMinByValue().YValues[0];
                // When both extremes are nonzero, each bound moves outward by half its magnitude.
                // Max 4 and min -6 give 6 and -9; a min of 2 gives 2 × (1 - 0.5) = 1.
                if (tMaxValue * tMinValue != 0)
                {
                    iChartArea.AxisY.IsStartedFromZero = false;
                    iChartArea.AxisY.Maximum = tMaxValue + Math.Abs(tMaxValue) * factor;
                    iChartArea.AxisY.Minimum = tMinValue * (1 + -1 * (tMinValue / Math.Abs(tMinValue)) * factor);
                    return;
                }
                // If every visible point is zero, the range is left as it is.
                if (tMinValue == 0 && tMaxValue == 0)
                {
                    return;
                }
                // When one extreme is zero, the nonzero one moves outward by half, and the zero
                // one moves out by the other's magnitude. Max 10 and min 0 give 15 and -10; max 0
                // and min -4 give 4 and -6.
                if (tMaxValue * tMinValue == 0)//one of them = 0
                {
                    iChartArea.AxisY.IsStartedFromZero = false;
                    if (tMaxValue != 0)
                        iChartArea.AxisY.Maximum = tMaxValue * (1 + factor);
                    else
                        iChartArea.AxisY.Maximum = tMaxValue + Math.Abs(tMinValue);
                    if (tMinValue != 0)
                        iChartArea.AxisY.Minimum = tMinValue * (1 + -1 * (tMinValue / Math.Abs(tMinValue)) * factor);
                    else
                        iChartArea.AxisY.Minimum = tMinValue - Math.Abs(tMaxValue);
                }
            }
            catch (Exception e)
            {
                e.ToString();
            }
            finally
            {
                tS.Dispose();
                tP.Dispose();
            }
        }
        public void SetAutoScaleAll()
        {
            try
            {
                // Each area is rescaled from its own visible traces.
                foreach (ChartArea tChartArea in chart1.ChartAreas)
                {
                    SetAutoScale(tChartArea);
                }
            }
            catch (Exception e)
            {
                e.ToString();
            }
        }
        private void chart1_AxisViewChanged(object sender, ViewEventArgs e)
        {
            // IsAutoScaleAll takes precedence over IsAutoScale. With neither set, a zoom or scroll
            // keeps the new view's range.
            if (IsAutoScaleAll)
            {
                SetAutoScaleAll();
            }
            else
                if (IsAutoScale)
                {
                    SetAutoScale(activeChartArea);
                }
        }
        public void ClearMarkerLabel(Series iSeries)
        {
            // Removes the target crosses drawn by the Target searches by resetting MarkerStyle on
            // every point that has one.
            foreach (DataPoint dt in iSeries.Points)
            {
                if (dt.MarkerStyle != MarkerStyle.None)
                {
                    dt.MarkerStyle = MarkerStyle.None;
                }
            }
        }
        //called by marker
        private void CoupleMarkers()
        {
            // With coupling on, markers with the same label on other traces move to the active
            // marker's point index. Marker "2" at index 50 on Tr1 puts marker "2" on Tr3 at Tr3's
            // point 50. Unused slots, with MarkerSize 0, are left alone.
            if (!iCHConfig.IsMarkerCouple) return;
            if (ActiveMarker == null) return;
            // The index comes from an exact X match on the active trace. All traces share the X
            // values built by UpdateFreqList, so the same index is the same frequency.
            int pointIndex = ActiveMarker.Series.Points.IndexOf(ActiveMarker.Series.Points.FindByValue(ActiveMarker.DataPoint.XValue, "X"));
            int Index = -1;
            int ActiveTraceIndex = Convert.ToInt16(ActiveMarker.Series.Name.Replace("Tr", ""));
            foreach (Series tSeries in chart1.Series)
            {
                if (tSeries.Name.Contains("Tr")) continue;
                Index = Convert.ToInt16(tSeries.Name.Replace("Mr", ""));
                if (Index == ActiveTraceIndex) continue;
                foreach (DataPoint tDataPoint in tSeries.Points)
                {
                    if (tDataPoint.Label == ActiveMarker.DataPoint.Label && tDataPoint.MarkerSize != 0)
                    {
                        tDataPoint.XValue = iTraceList[Index - 1].traceSeries.Points[pointIndex].XValue;
                        tDataPoint.YValues = iTraceList[Index - 1].traceSeries.Points[pointIndex].YValues;
                        break;
                    }
                }
            }
        }
        public void SaveTraceRippleBands()
        {
            foreach (Trace tActiveTrace in iTraceList)
            {
                // Writes one XML file of ripple bands per trace, named after the channel plus
                // "_Trace" and the trace number, such as CH1_Trace2.
                using (FileStream fs = File.Create(Application.StartupPath + @"\" + ChannelName + "_Trace" + tActiveTrace.Index.ToString()))
                {
                    XmlSerializer tXmlWriter = new XmlSerializer(tActiveTrace.RippleTest.Bands.GetType());
                    tXmlWriter.Serialize(fs, tActiveTrace.RippleTest.Bands);
                }
            }
        }
        public void LoadTraceRippleBands(Trace iTrace)
        {
            string filePath = Application.StartupPath + @"\" + ChannelName + "_Trace" + iTrace.Index.ToString();
            // Without a file the trace keeps its current bands. Nothing is caught here, so a file
            // that fails to read or parse throws to the caller.
            if (File.Exists(filePath))
            {
                XmlSerializer tXmlReader = new XmlSerializer(iTrace.RippleTest.Bands.GetType());
                iTrace.RippleTest.Bands = (Bands)tXmlReader.Deserialize(new StringReader(File.ReadAllText(filePath)));
            }
        }
        public void SetMarkerFontSize()
        {
            foreach (Trace tActiveTrace in iTraceList)
            {
                try
                {
                    // Marker tables are made 70% of the chart wide and use the configured font
                    // size, which also becomes the auto-fit minimum. With table alignment on, the
                    // chart positions them; otherwise they stay where they were dragged.
                    tActiveTrace.markerLegend.Position.Auto = false;
                    tActiveTrace.markerLegend.Position.Width = 70;
                    tActiveTrace.markerLegend.AutoFitMinFontSize = Convert.ToInt16(iCHConfig.MarkerFontSize);
                     tActiveTrace.markerLegend.Font = new Font(tActiveTrace.markerLegend.Font.FontFamily, (float)iCHConfig.MarkerFontSize, FontStyle.Regular);
                     if (iCHConfig.IsMarkerTableAlign)
                        tActiveTrace.markerLegend.Position.Auto = true;
                    else tActiveTrace.markerLegend.Position.Auto = false;
                }
                catch
                {
                }
            }
        }
        #region Ripple/limit line test
        private void timer_Analysis_Tick(object sender, EventArgs e)

        {
            // Writes each trace's ripple line into its analysis legend, such as "Ripl2: Fail B1
            // 0.82", and drives the FAIL tip window. This runs on every timer tick during a sweep,
            // and errors end the tick without a message.
            int ackItem = 0;
            string theStr = "";
            try
            {
                foreach (Trace tActiveTrace in iTraceList)
                {
                    if (ackItem > iCHConfig.TraceCount) continue;
                    theStr = "";

                    #region Ripple Test

                    if (tActiveTrace.RippleTest.Enable)
                    {
                        DoRippleTest(tActiveTrace);
                    }

                    #endregion
                    #region Combine them together

                    theStr = "Ripl" + tActiveTrace.Index.ToString() + ": " + tActiveTrace.RippleTest.Result;

                    // RippleBand is one-based, and its band must be ON. Absolute appends the
                    // measured ripple; Margin appends MaxRipple minus the ripple, so 1.0 - 0.82
                    // gives 0.18.
                    if (tActiveTrace.RippleTest.RippleBand <= tActiveTrace.RippleTest.Bands.Count && tActiveTrace.RippleTest.Bands[tActiveTrace.RippleTest.RippleBand - 1].Type == "ON")
                        switch (tActiveTrace.RippleTest.RippleValue)
                        {
                            case "Absolute":
                                theStr = theStr + " B" + tActiveTrace.RippleTest.RippleBand + " " + tActiveTrace.RippleTest.Bands[tActiveTrace.RippleTest.RippleBand - 1].RippleValue;
                                break;
                            case "Margin":
                                theStr = theStr + " B" + tActiveTrace.RippleTest.RippleBand + " " + (tActiveTrace.RippleTest.Bands[tActiveTrace.RippleTest.RippleBand - 1].MaxRipple - tActiveTrace.RippleTest.Bands[tActiveTrace.RippleTest.RippleBand - 1].RippleValue);
                                break;

                        }
                    tActiveTrace.analysisLegend.CustomItems[1].Cells[0].Text = theStr;
                    // For a failing trace with FailSign set, the tip window shows FAIL and the
                    // trace name is added to its remark list. Once the trace passes, its name is
                    // removed and the remarks are shown again.
                    if (tActiveTrace.RippleTest.Result == "Fail")
                    {
                        tActiveTrace.analysisLegend.CustomItems[1].Cells[0].ForeColor = System.Drawing.Color.Red;
                        if (tActiveTrace.RippleTest.FailSign)
                        {
                            iTips.BringToFront();
                            iTips.ShowTips("FAIL", System.Drawing.Color.Black, System.Drawing.Color.Red);
                            if (!iTips.remarkList.Contains("Tr" + tActiveTrace.Index.ToString()))
                                iTips.remarkList.Add("Tr" + tActiveTrace.Index.ToString());
                            iTips.ShowRemark(System.Drawing.Color.Black, System.Drawing.Color.Silver);
                        }
                    }
                    else
                    {
                        tActiveTrace.analysisLegend.CustomItems[1].Cells[0].ForeColor = tActiveTrace.analysisLegend.ForeColor;
                        if (tActiveTrace.RippleTest.FailSign)
                        {
                            if (iTips.remarkList.Contains("Tr" + tActiveTrace.Index.ToString()))
                                iTips.remarkList.Remove("Tr" + tActiveTrace.Index.ToString());
                            iTips.ShowRemark(System.Drawing.Color.Black, System.Drawing.Color.Silver);
                        }

                    }
                    // While IsEditingRippleLimit is set, NeedUpdateRippleViewer is raised for
                    // every trace on every tick.
                    if (IsEditingRippleLimit)
                    {
                        if (NeedUpdateRippleViewer != null)
                        {
                            NeedUpdateRippleViewer(this, e);
                        }
                    }
                    ackItem++;
                    #endregion
                }
            }
            catch (Exception tE)
            {
                tE.ToString();
            }
        }
        private void DoRippleTest(Trace iTrace)
        {
            try
            {
                // The result starts as Pass and turns to Fail if any ON band reports IsPass false
                // after its ripple is set. OFF bands are forced to pass.
                iTrace.RippleTest.Result = "Pass";
                foreach (Band eBand in iTrace.RippleTest.Bands)
                {
                    if (eBand.Type == "OFF")
                    {
                        eBand.IsPass = true;
                        continue;//skip OFF bound
                    }

                    // A band's ripple is the peak-to-peak Y span of the trace points whose X lies
                    // within the band, ends included. Values from -0.2 to -1.0 dB between 1 and 2
                    // GHz give 0.8 dB.
                    analysisFinder = p => p.XValue >= eBand.StartStimulus && p.XValue <= eBand.EndStimulus;
                    tAnalysisDataPointList = (iTrace.traceSeries.Points.ToList<DataPoint>()).FindAll(analysisFinder);
                    tAnalysisSeries.Points.Clear();
                    foreach (DataPoint tDP in tAnalysisDataPointList)
                    {
                        tAnalysisSeries.Points.AddXY(tDP.XValue, tDP.YValues[0]);
                    }
                    eBand.RippleValue = Math.Abs(tAnalysisSeries.Points.FindMaxByValue("Y").YValues[0] - tAnalysisSeries.Points.FindMinByValue("Y").YValues[0]);

                    if (!eBand.IsPass)
                        iTrace.RippleTest.Result = "Fail";
                }
            }
            catch (Exception tE)
            {
                tE.ToString();
            }
        }
        #endregion

        private void timer_UpdateGUI_Tick(object sender, EventArgs e)
        {
            // Redraws the marker tables and the chart while a sweep runs.
            UpdateChart("");
        }
        private void timer_TrackMarker_Tick(object sender, EventArgs e)
        {
            // Marker tracking has its own timer, switched by EnableMarkerTracking, and runs
            // whether or not a sweep is running.
            UpdateMarkerValueWhenTrackingOn();
        }
        public void EnableMarkerTracking(bool IsEnable)
        {
            if (IsEnable)
                timer_TrackMarker.Enabled = true;
            else timer_TrackMarker.Enabled = false;
        }
        public void ShowTips()
        {
            // The tip window is shown as a child control inside this channel rather than as a
            // top-level window. HideTips removes it again.
            iTips.TopLevel = false;
            this.Controls.Add(iTips);
            iTips.ShowUp();
        }
        public void HideTips()
        {
            this.Controls.Remove(iTips);
        }
        private void ChannelControl_ClientSizeChanged(object sender, EventArgs e)
        {
            // Keeps the tip window in place when the control is resized.
            iTips.ReLocate();
        }
    }
}
