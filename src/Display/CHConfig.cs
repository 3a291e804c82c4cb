/*
 * Holds one analyzer channel's settings and keeps them in step with the instrument through
 * VNARemote.Remote. IsReady is not serialized, so it is false after construction or XML
 * deserialization. While it is false, setters only store values. Once the caller sets it to true,
 * the frequency, sweep-point, averaging and IFBW setters send the new value and then read the
 * instrument's value back into the cached field instead of keeping the input. Display-facing
 * settings store their value and, when ready, raise a static event so UI code can relayout,
 * refresh info panels, realign markers or restart sweeps. CreateMeasurements and CalSetup push the
 * measurement list and the calibration choice as batches.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using VectorStarExpand.Display;

using ANVNA_IVI_CSHARP_LIB;
using Base;
using LayoutType = Base.Types.LayoutType;
using SweepMode = Base.Types.SweepMode;
using MarkerSearchType = Base.Types.MarkerSearchType;

namespace VectorStarExpand.Display
{
    #region CHConfig
    /// <summary>
    /// The events below are static, so every subscriber hears every CHConfig instance. Handlers
    /// must use the sender to tell which channel changed, and subscriptions outlive any single
    /// channel object.
    /// </summary>
    public class CHConfig
    {
        //define multiple event classes here 
        public delegate void NeedRelayout_EventHandler(object sender, EventArgs e);
        public delegate void UpdateChannelInforEvent_EventHandler(object sender, EventArgs e);
        public delegate void UpdateCalibrationInforEvent_EventHandler(object sender, EventArgs e);
        public delegate void TriggerSweep_EventHandler(object sender, EventArgs e);
        public delegate void AlignMarkerTable_EventHandler(object sender, EventArgs e);
        public delegate void HideShowTrace_EventHandler(object sender, EventArgs e);
        public delegate void MarkerSearchTypeChanged_EventHandler(object sender, EventArgs e);
        public delegate void MarkerFontChanged_EventHandler(object sender, EventArgs e);

        //declare events here
        public static event NeedRelayout_EventHandler NeedRelayoutEvent;
        public static event UpdateChannelInforEvent_EventHandler UpdateChannelInfor;
        public static event UpdateCalibrationInforEvent_EventHandler UpdateCalibrationInforEvent;
        public static event TriggerSweep_EventHandler TriggerSweepEvent;
        public static event AlignMarkerTable_EventHandler AlignMarkersEvent;
        public static event HideShowTrace_EventHandler HideShowTracesEvent;
        public static event MarkerSearchTypeChanged_EventHandler MarkerSearchTypeChanged;
        public static event MarkerFontChanged_EventHandler MarkerFontChanged;

        /// <summary>
        /// Gates loading against live mode. XmlIgnore keeps it false after deserialization, so
        /// restored values land in the fields without instrument traffic. Set it to true only once
        /// VNARemote.Remote can be called and ChannelIndex is correct, because the live setters use
        /// both.
        /// </summary>
        [XmlIgnore]
        public bool IsReady = false;

        /// <summary>
        /// The frequency defaults agree with each other: center (1e9 + 6e9) / 2 = 3.5e9 and span
        /// 6e9 - 1e9 = 5e9.
        /// </summary>
        private double _StartFreq = 1e9;
        private double _StopFreq = 6e9;
        private double _CenterFreq = 3.5e9;
        private double _FreqSpan = 5e9;
        private bool _AverageState = false;
        private int _AverageFactor = 2;
        private bool _SmoothingState = false;
        private double _SmoothingAperture = 1.5;
        private double _IFBW = 100e3;
        private int _TraceCount = 0;
        private bool _IsShowMultiTrace = true;
        /// <summary>
        /// Channel number passed to every VNARemote call in this class.
        /// </summary>
        private int _ChannelIndex = 1;
        private LayoutType _LayoutType = LayoutType.Quad;

        private double _MarkerFontSize = 9.0;

        private int _SweepPoints = 401;
        private SweepMode _SweepMode = SweepMode.Continuous;
        private bool _IsSuspendSweep = false;
        private SweepMode _SweepStatus = SweepMode.Hold;

        /// <summary>
        /// Each entry is two space-separated tokens. CreateMeasurements uses the first as the
        /// measurement name and the second as the trace format.
        /// </summary>
        private List<string> _MeasurementList = new List<string>();

        private bool _IsMarkerTableAlign = true;
        private bool _IsMarkerCouple = false;
        private bool _IsMarkerShowFreq = true;
        private double _TargetSearchValue = 0;

        private bool _IsMarkerTracking = false;
        private MarkerSearchType _MarkerSearchType = MarkerSearchType.Normal;
        private bool _IsCorrectionON = false;
        /// <summary>
        /// Calibration defaults come from the ANVNA constants. CalSetup switches on CalType to
        /// choose the SetupCalibration flags.
        /// </summary>
        private int _CalType = ANVNA.VAL_ANRITSU_VNA_CALIBRATION_TYPE_FULLTWOPORT;
        private int _CalMethod = ANVNA.VAL_ANRITSU_VNA_CALIBRATION_METHOD_SOLT;
        private int _CalLineType = ANVNA.VAL_ANRITSU_VNA_CALIBRATION_LINETYPE_COAXIAL;
        private string _Cal_1Port_SelectPort = "1*";

        /// <summary>
        /// Records whether the last CalSetup call finished without an exception. It is not
        /// serialized, so a loaded channel always starts with it false.
        /// </summary>
        [XmlIgnore]
        public bool IsCalSetuped = false;

        public CHConfig()
        {
        }

        #region Properties
        /// <summary>
        /// Changing ChannelIndex reloads no cached value; it only redirects later remote calls.
        /// </summary>
        public int ChannelIndex
        {
            get { return _ChannelIndex; }
            set { _ChannelIndex = value; }

        }
        public LayoutType LayoutType
        {
            get { return _LayoutType; }
            set { _LayoutType = value; }

        }

        public double MarkerFontSize
        {
            get { return _MarkerFontSize; }
            // The value is stored in every state, but the font event fires only once IsReady is
            // true, so loading a configuration redraws nothing.
            set
            {
                _MarkerFontSize = value;
                if (IsReady == true)
                {
                    if (MarkerFontChanged != null)
                    {
                        MarkerFontChanged(this, null);
                    }
                }

            }
        }

        public double StartFreq
        {
            get { return _StartFreq; }
            // Live-mode pattern: a different value is sent, and then all four frequency fields are
            // re-read from the instrument rather than assigned. An equal value sends nothing and
            // raises no event.
            set
            {
                if (IsReady == false)
                {
                    _StartFreq = value;
                    return;
                }
                // For example, with stop at 6e9, setting start to 2e9 sends SetStartFreq.
                // GetFreqProperty then refreshes center and span to whatever the instrument now
                // reports, and UpdateChannelInfor tells listeners to redraw.
                if (value != _StartFreq && IsReady == true)
                {
                    CHPropertyChanged("Start Freq", value.ToString());
                    GetFreqProperty();

                    if (UpdateChannelInfor != null)
                    {
                        UpdateChannelInfor(this, null);
                    }                   
                }
            }
        }
        public double StopFreq
        {
            get { return _StopFreq; }
            // Same send-then-re-read sequence as StartFreq.
            set
            {
                if (IsReady == false)
                {
                    _StopFreq = value;
                    return;
                }
                if (value != _StopFreq)
                {
                    CHPropertyChanged("Stop Freq", value.ToString());
                    GetFreqProperty();

                    if (UpdateChannelInfor != null)
                    {
                        UpdateChannelInfor(this, null);
                    }
                }
            }
        }
        public double CenterFreq
        {
            get { return _CenterFreq; }
            // Same send-then-re-read sequence as StartFreq; start, stop and span are refreshed as
            // well.
            set
            {
                if (IsReady == false)
                {
                    _CenterFreq = value;
                    return;
                }
                if (value != _CenterFreq)
                {
                    CHPropertyChanged("Center Freq", value.ToString());
                    GetFreqProperty();

                    if (UpdateChannelInfor != null)
                    {
                        UpdateChannelInfor(this, null);
                    }
                }

            }
        }
        public double FreqSpan
        {
            get { return _FreqSpan; }
            // Same send-then-re-read sequence as StartFreq.
            set
            {
                if (IsReady == false)
                {
                    _FreqSpan = value;
                    return;
                }
                if (value != _FreqSpan)
                {
                    CHPropertyChanged("Freq Span", value.ToString());
                    GetFreqProperty();

                    if (UpdateChannelInfor != null)
                    {
                        UpdateChannelInfor(this, null);
                    }
                }

            }
        }
        public int TraceCount
        {
            get { return _TraceCount; }
            // No instrument command is sent here. A new trace count stores the value, flags the
            // sweep as suspended, and asks listeners to rebuild the layout.
            set
            {
                if (IsReady == false)
                {
                    _TraceCount = value;
                    return;
                }
                if (value != _TraceCount)
                {
                    _TraceCount = value;
                    IsSuspendSweep = true;
                    if (NeedRelayoutEvent != null)
                    {
                        NeedRelayoutEvent(this, null);
                    }
                }

            }
        }
        public int SweepPoints
        {
            get { return _SweepPoints; }
            // Sends the count through CHPropertyChanged, which converts it with Convert.ToInt16. A
            // value above 32767 therefore throws OverflowException before reaching the instrument.
            set
            {
                if (IsReady == false)
                {
                    _SweepPoints = value;
                    return;
                }
                if (value != _SweepPoints)
                {
                    CHPropertyChanged("Sweep Points", value.ToString());
                    GetFreqProperty();
                    // The cache keeps the count the instrument reports, not the requested one.
                    _SweepPoints = VNARemote.Remote.GetSweepPoints(ChannelIndex);
                    if (UpdateChannelInfor != null)
                    {
                        UpdateChannelInfor(this, null);
                    }
                }

            }
        }

        /// <summary>
        /// Not serialized, so every loaded configuration starts with multi-trace display on. The
        /// hide/show event fires only in live mode.
        /// </summary>
        [XmlIgnore]
        public bool IsShowMultiTrace
        {
            get { return _IsShowMultiTrace; }
            set
            {
                _IsShowMultiTrace = value;
                if (IsReady == true)
                {
                    if (HideShowTracesEvent != null)
                    {
                        HideShowTracesEvent(this, null);
                    }
                }
            }
        }

        public bool AverageState
        {
            get { return _AverageState; }
            set
            {
                if (IsReady == false)
                {
                    _AverageState = value;
                    return;
                }
                // The cached state comes from GetAverageState after the set, so it reflects what
                // the instrument accepted.
                if (value != _AverageState && IsReady == true)
                {
                    CHPropertyChanged("Average State", value.ToString());
                    _AverageState = VNARemote.Remote.GetAverageState(ChannelIndex);
                }
            }
        }
        public int AverageFactor
        {
            get { return _AverageFactor; }
            set
            {
                if (IsReady == false)
                {
                    _AverageFactor = value;
                    return;
                }
                if (value != _AverageFactor && IsReady == true)
                {
                    CHPropertyChanged("Average Factor", value.ToString());
                    // The factor also passes through Convert.ToInt16 in CHPropertyChanged, then is
                    // read back with GetAveragingFactor.
                    _AverageFactor = VNARemote.Remote.GetAveragingFactor(ChannelIndex);
                }
            }
        }
        public bool SmoothingState
        {
            get { return _SmoothingState; }
            set
            {
                if (IsReady == false)
                {
                    _SmoothingState = value;
                    return;
                }
                if (value != _SmoothingState && IsReady == true)
                {
                    CHPropertyChanged("Smoothing State", value.ToString());
                }

            }
        }
        public double SmoothingAperture
        {
            get { return _SmoothingAperture; }
            set
            {
                if (IsReady == false)
                {
                    _SmoothingAperture = value;
                    return;
                }
                if (value != _SmoothingAperture && IsReady == true)
                {
                    CHPropertyChanged("Smoothing Aperture", value.ToString());
                }
            }
        }

        public double IFBW
        {
            get { return _IFBW; }
            set
            {
                if (IsReady == false)
                {
                    _IFBW = value;
                    return;
                }
                if (value != _IFBW && IsReady == true)
                {
                    CHPropertyChanged("IFBW", value.ToString());
                    // The instrument's IFBW is read back after the set, so the getter returns the
                    // accepted bandwidth.
                    _IFBW = VNARemote.Remote.GetChannelIFBW(ChannelIndex);
                    if (UpdateChannelInfor != null)
                    {
                        UpdateChannelInfor("IFBW", null);
                    }
                }

            }
        }

        public SweepMode SweepMode
        {
            get { return _SweepMode; }
            // The mode is stored in every state, so a loaded mode is kept. In live mode the sweep
            // is flagged as suspended and the matching Hold, Single or Continuous command is sent.
            set
            {
                _SweepMode = value;

                if (IsReady == true)
                {
                    IsSuspendSweep = true;

                    switch (_SweepMode)
                    {
                        case SweepMode.Hold:
                            {
                                VNARemote.Remote.HoldSweep(ChannelIndex);
                                break;
                            }
                        case SweepMode.Single:
                            {
                                VNARemote.Remote.SingleSweep(ChannelIndex);
                                break;
                            }
                        case SweepMode.Continuous:
                            {
                                VNARemote.Remote.ContinuousSweep(ChannelIndex);
                                break;
                            }
                    }

                    // Any mode other than Hold asks listeners to start a sweep; Hold only stops
                    // the instrument.
                    if (_SweepMode != SweepMode.Hold)
                    {
                        if (TriggerSweepEvent != null)
                        {
                            TriggerSweepEvent(this, null);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Set to true by TraceCount and SweepMode. Nothing in this class sets it back to false.
        /// </summary>
        [XmlIgnore]
        public bool IsSuspendSweep
        {
            get { return _IsSuspendSweep; }
            set { _IsSuspendSweep = value; }
        }
        /// <summary>
        /// Plain storage, separate from SweepMode. No instrument command or event is tied to it.
        /// </summary>
        public SweepMode SweepStatus
        {
            get { return _SweepStatus; }
            set { _SweepStatus = value; }
        }
        /// <summary>
        /// The setter replaces the list reference, which lets XmlSerializer supply a loaded list.
        /// CreateMeasurements reads whatever list is current.
        /// </summary>
        public List<string> MeasurementList
        {
            get { return _MeasurementList; }
            set { _MeasurementList = value; }
        }
        public bool IsMarkerCouple
        {
            get { return _IsMarkerCouple; }
            set { _IsMarkerCouple = value; }
        }
        /// <summary>
        /// The realign event fires only in live mode; the stored value always changes.
        /// </summary>
        public bool IsMarkerTableAlign
        {
            get { return _IsMarkerTableAlign; }
            set
            {
                _IsMarkerTableAlign = value;
                if (IsReady == true)
                {
                    if (AlignMarkersEvent != null)
                    {
                        AlignMarkersEvent(this, null);
                    }
                }

            }
        }
        public bool IsMarkerShowFreq
        {
            get { return _IsMarkerShowFreq; }
            set { _IsMarkerShowFreq = value; }
        }
        [XmlIgnore]
        public bool IsMarkerTracking
        {
            get { return _IsMarkerTracking; }
            set { _IsMarkerTracking = value; }
        }

        public double TargetSearchValue
        {
            get { return _TargetSearchValue; }
            set { _TargetSearchValue = value;}            }

        public MarkerSearchType MarkerSearchType
        {
            get { return _MarkerSearchType; }
            set
            {
                _MarkerSearchType = value;
                if (IsReady == true)
                {
                    if (MarkerSearchTypeChanged != null)
                    {
                        MarkerSearchTypeChanged(this, null);
                    }
                }
            }
        }
        [XmlIgnore]
        public bool IsCorrectionON
        {
            get { return _IsCorrectionON; }
            // Before IsReady the assignment is discarded entirely, so the field stays false. This
            // matches its XmlIgnore, which stops a load from switching correction on.
            set
            {
                if (IsReady == false)
                    return;
                
                try
                {
                    _IsCorrectionON = value;
                    if (_IsCorrectionON == false)
                        VNARemote.Remote.SetCorrectionState(false, ChannelIndex);
                    else if (_IsCorrectionON == true)
                        VNARemote.Remote.SetCorrectionState(true, ChannelIndex);

                    // The instrument's reported state overrides the requested value. For example,
                    // asking for true on a channel that reports no correction leaves the field
                    // false.
                    if (VNARemote.Remote.GetCorrectionState(ChannelIndex) == true)
                        _IsCorrectionON = true;
                    else
                        _IsCorrectionON = false;

                    
                }
                catch (Exception)
                {                    
                    // Any remote failure, in either the set or the read-back, leaves correction
                    // marked off.
                    _IsCorrectionON = false;
                }
                finally
                {
                    // Raised in finally, so calibration displays refresh after both success and
                    // failure.
                    if (UpdateCalibrationInforEvent != null)
                    {
                        UpdateCalibrationInforEvent(this, null);
                    }
                   
                }
            }
        }
        public string Cal_1Port_SelectPort
        {
            get { return _Cal_1Port_SelectPort; }
            set { _Cal_1Port_SelectPort = value; }
        }
        public int CalType
        {
            get { return _CalType; }
            set { _CalType = value; }
        }
        public int CalMethod
        {
            get { return _CalMethod; }
            set { _CalMethod = value; }
        }
        public int CalLineType
        {
            get { return _CalLineType; }
            set { _CalLineType = value; }
        }

        #endregion

        // CH Functions

        private void CHPropertyChanged(string ItemName, string ItemValue)
        {
            // Values arrive as strings from the setters' ToString and are parsed back with Convert
            // under the same current culture. Names without a case, and "Trace Count", send
            // nothing.
            switch (ItemName)
            {
                case "Start Freq":
                    {
                        // Frequency
                        VNARemote.Remote.SetStartFreq(Convert.ToDouble(ItemValue), ChannelIndex);
                        break;
                    }
                case "Stop Freq":
                    {
                        // Frequency
                        VNARemote.Remote.SetStopFreq(Convert.ToDouble(ItemValue), ChannelIndex);
                        break;
                    }
                case "Center Freq":
                    {
                        // Frequency
                        VNARemote.Remote.SetCenterFreq(Convert.ToDouble(ItemValue), ChannelIndex);
                        break;
                    }
                case "Freq Span":
                    {
                        // Frequency
                        VNARemote.Remote.SetFreqSpan(Convert.ToDouble(ItemValue), ChannelIndex);
                        break;
                    }
                case "Sweep Points":
                    {
                        // Convert.ToInt16 limits the point count to the short range.
                        VNARemote.Remote.SetSweepPoints(Convert.ToInt16(ItemValue), ChannelIndex);
                        break;
                    }
                case "Trace Count":
                    {
                        break;
                    }
                case "IFBW":
                    {
                        VNARemote.Remote.SetChannelIFBW(Convert.ToDouble(ItemValue), ChannelIndex);
                        break;
                    }
                case "Average State":
                    {
                        VNARemote.Remote.SetAverageState(Convert.ToBoolean(ItemValue), ChannelIndex);

                        break;
                    }
                case "Average Factor":
                    {
                        VNARemote.Remote.SetAveragingFactor(Convert.ToInt16(ItemValue), ChannelIndex);
                        break;
                    }
            }
        }

        public void GetFreqProperty()
        {
            // Writes the backing fields directly, so no setter runs. This avoids recursive
            // instrument calls and extra events during the refresh.
            _StartFreq = VNARemote.Remote.GetStartFreq(ChannelIndex);
            _StopFreq = VNARemote.Remote.GetStopFreq(ChannelIndex);
            _CenterFreq = VNARemote.Remote.GetCenterFreq(ChannelIndex);
            _FreqSpan = VNARemote.Remote.GetFreqSpan(ChannelIndex);           
        }

        public void CreateMeasurements()
        {
            // The measurement count is set before any measurement is created, and measurements are
            // then numbered from 1 in list order.
            VNARemote.Remote.SetMeasurementCount(MeasurementList.Count, ChannelIndex);
            int i = 1;
            foreach (string tmp in MeasurementList)
            {
                // An entry "A B" creates measurement 1 as A and sets its format to B. An entry
                // with no space throws IndexOutOfRangeException at the [1] lookup, stopping the
                // loop partway.
                VNARemote.Remote.CreateChannelMeasurement(i, tmp.Split(' ')[0], ChannelIndex);
                VNARemote.Remote.SetTraceFormat(i, tmp.Split(' ')[1], ChannelIndex);
                i++;
            }
        }

        /// <summary>
        /// The ChannelIndex parameter shadows the property. A call without an argument therefore
        /// targets channel 1, whatever this instance's ChannelIndex is.
        /// </summary>
        public void CalSetup(int ChannelIndex = 1)
        {
            try
            {
                // Each listed CalType passes its own combination of boolean flags to
                // SetupCalibration, along with the stored method and line type.
                switch (CalType)
                {
                    case ANVNA.VAL_ANRITSU_VNA_CALIBRATION_TYPE_FULLTWOPORT:
                        {
                            VNARemote.Remote.SetupCalibration(true, true, ChannelIndex, true, true, CalType, CalMethod, CalLineType);
                            break;
                        }
                    case 0:
                        {
                            VNARemote.Remote.SetupCalibration(true, false, ChannelIndex, false, false, CalType, CalMethod, CalLineType);
                            break;
                        }
                    case 10:
                        {
                            VNARemote.Remote.SetupCalibration(true, true, ChannelIndex, true, false, CalType, CalMethod, CalLineType);
                            break;
                        }
                    case 4:
                        {
                            VNARemote.Remote.SetupCalibration(true, true, ChannelIndex, false, false, CalType, CalMethod, CalLineType);
                            break;
                        }                    
                }

                // Reached after the switch even when CalType matches no case, in which case no
                // setup call was made.
                IsCalSetuped = true;
            }
            catch (Exception)
            {
                // Any exception from SetupCalibration marks the setup as not done.
                IsCalSetuped = false;
            }
        }

    }
    #endregion
}
