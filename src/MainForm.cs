/*
 * Joins a soft-key menu to up to four channel views and passes each key press or typed value to
 * whichever channel is active. The constructor keeps the shared Config, creates the controls,
 * subscribes to ChannelControl's static events and the input bar's static Submit event, records
 * which items take typed input, wires every key and lays out the channels. Each key goes through
 * On, which skips the press when no channel is active, shows any exception through ShowError and
 * then refreshes the menu's value boxes from the active channel. Typed values go from
 * InputItem_Click to the input bar, then back through InputToolStrip_Submit into the item's stored
 * setter. While the Edit Ripple Limit page is open, editingChannel names the channel whose bands
 * the grid shows, and IsFillingBands keeps the grid's own writes from being copied back into those
 * bands.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Serialization;
using Base;
using Base.Types;
using ANVNA_IVI_CSHARP_LIB;
using BaseMenu;
using VectorStarExpand.Display;
using VNARemote;

namespace VectorStarExpand
{
    /// <summary>
    /// The front panel: the soft-key menu on the right, the channels CH1..CH4 (as many shown as
    /// Config.ChannelLayoutType says) and the input bar under them. It joins the menu's items to
    /// the active channel.
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// How a menu item that takes typed input reads and writes its setting.
        /// </summary>
        private class InputSetting
        {
            /// <summary>
            /// Get reads the active channel's current value when the input bar opens. Set receives
            /// the submitted number, which is already in Hz for frequency items.
            /// </summary>
            public Func<double> Get;
            public Action<double> Set;
        }

        /// <summary>
        /// Shared with Program.SaveConfig at exit. It holds the active channel, the channel layout
        /// and the last folders and file names used for cal kits and ripple bands.
        /// </summary>
        private Config iConfig;
        /// <summary>
        /// Slot i holds channel "CH" + (i + 1). A slot stays null until a layout first needs that
        /// channel, and a channel is only hidden, never removed, when the layout shrinks.
        /// </summary>
        private ChannelControl[] iChannels = new ChannelControl[4];
        /// <summary>
        /// Null when no channel is maximized. It is toggled by a double-click, and ShowChannels
        /// clears it when the maximized channel falls outside the layout.
        /// </summary>
        private ChannelControl maximizedChannel = null;
        /// <summary>
        /// The channels of the layout, and of those the ones on the screen (one when maximized).
        /// </summary>
        private List<ChannelControl> layoutChannels = new List<ChannelControl>();
        private List<ChannelControl> shownChannels = new List<ChannelControl>();
        /// <summary>
        /// Filled once by AddInputSettings. The constructor gives every key of this dictionary an
        /// InputItem_Click handler.
        /// </summary>
        private Dictionary<m_ToolStripButtonTextBox, InputSetting> InputSettings = new Dictionary<m_ToolStripButtonTextBox, InputSetting>();
        /// <summary>
        /// The item the input bar was last opened on. It stays set after a submit, so a later
        /// submit writes to the same setting again.
        /// </summary>
        private m_ToolStripButtonTextBox activeInputItem = null;
        /// <summary>
        /// Marker 1 to Marker 9.
        /// </summary>
        private m_ToolStripButtonTextBox[] MarkerItems;

        /// <summary>
        /// Non-null only while the ripple band grid is shown. It can differ from ActiveChannel only
        /// until ActiveEvent moves the editing over to the new channel.
        /// </summary>
        private ChannelControl editingChannel = null;
        /// <summary>
        /// True while FillBands writes cells, so that CellValueChanged ignores those writes instead
        /// of parsing them back into the bands.
        /// </summary>
        private bool IsFillingBands = false;

        /// <summary>
        /// Shows an error that the analyzer reports: a message box.
        /// </summary>
        public Action<string> ShowError;
        /// <summary>
        /// Shows a file dialog to the user.
        /// </summary>
        public Func<FileDialog, DialogResult> ShowFileDialog;

        /// <summary>
        /// The defaults for ShowError and ShowFileDialog are set first, and because they are public
        /// fields they can be replaced after construction. InitializeComponent has to run before
        /// MarkerItems is built, because it is what creates mainMenu1.
        /// </summary>
        public MainForm(Config Config)
        {
            iConfig = Config;
            ShowError = tText => MessageBox.Show(this, tText, "VNA", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            ShowFileDialog = tDialog => tDialog.ShowDialog(this);
            InitializeComponent();
            MainMenu m = mainMenu1;
            MarkerItems = new m_ToolStripButtonTextBox[] { m.Marker_Marker1, m.Marker_Marker2, m.Marker_Marker3, m.Marker_Marker4, m.Marker_Marker5, m.Marker_Marker6, m.Marker_Marker7, m.Marker_Marker8, m.Marker_Marker9 };
            // These events are static, so every ChannelControl raises them into these handlers.
            // The static events keep a reference to this form until Dispose removes the handlers.
            ChannelControl.ActiveEvent += new ChannelControl.Active_EventHandler(ChannelControl_ActiveEvent);
            ChannelControl.DoubleClickEvent += new ChannelControl.DoubleClick_EventHandler(ChannelControl_DoubleClickEvent);
            ChannelControl.NeedUpdateRippleViewer += new ChannelControl.NeedUpdateRippleViewer_EventHandler(ChannelControl_NeedUpdateRippleViewer);
            ChannelControl.TraceActived += new ChannelControl.TraceActived_EventHandler(ChannelControl_TraceActived);
            InputToolStrip.Submit += new InputToolStrip.Confirm_EventHandler(InputToolStrip_Submit);
            // Has to come before the loop below, which attaches click handlers to exactly the
            // items registered here.
            AddInputSettings();
            foreach (m_ToolStripButtonTextBox tItem in InputSettings.Keys)
                tItem.Click += new EventHandler(InputItem_Click);
            WireMenu();
            // Runs last, because it creates the first channels and they need the panel and the
            // handlers above to exist.
            ShowChannels();
        }

        /// <summary>
        /// The handlers are removed with new delegate instances. This works because delegates
        /// compare equal when they have the same target and method.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ChannelControl.ActiveEvent -= new ChannelControl.Active_EventHandler(ChannelControl_ActiveEvent);
                ChannelControl.DoubleClickEvent -= new ChannelControl.DoubleClick_EventHandler(ChannelControl_DoubleClickEvent);
                ChannelControl.NeedUpdateRippleViewer -= new ChannelControl.NeedUpdateRippleViewer_EventHandler(ChannelControl_NeedUpdateRippleViewer);
                ChannelControl.TraceActived -= new ChannelControl.TraceActived_EventHandler(ChannelControl_TraceActived);
                InputToolStrip.Submit -= new InputToolStrip.Confirm_EventHandler(InputToolStrip_Submit);
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The channel the menu acts on.
        /// </summary>
        private ChannelControl ActiveChannel
        {
            // Can be null. On and InputItem_Click both check for that before they run any job that
            // uses the active channel.
            get { return iConfig.ActiveChannel; }
        }

        #region Channels
        /// <summary>
        /// Shows as many channels as the layout says, creating each the first time it shows; a
        /// maximized channel is shown alone.
        /// </summary>
        private void ShowChannels()
        {
            // Relies on the channel LayoutType values being consecutive from _1channel. For
            // example, _1channel + 2 gives a count of 3. Any value outside 1..4, such as a trace
            // layout, falls back to a single channel.
            int tCount = (int)iConfig.ChannelLayoutType - (int)LayoutType._1channel + 1;
            if (tCount < 1 || tCount > 4) tCount = 1;
            // If the maximized channel's index is not below the new count, it is no longer in the
            // layout. For example, with CH4 maximized and a switch to two channels, the maximize
            // is dropped so that CH1 and CH2 show.
            if (maximizedChannel != null && Array.IndexOf(iChannels, maximizedChannel) >= tCount)
                maximizedChannel = null;
            layoutChannels.Clear();
            shownChannels.Clear();
            // For each slot: the channel is created and added to the panel the first time the
            // layout covers it, listed in layoutChannels if inside the layout, listed in
            // shownChannels if also not hidden by another channel's maximize, and made visible
            // only if shown.
            for (int i = 0; i < iChannels.Length; i++)
            {
                if (i < tCount && iChannels[i] == null)
                {
                    iChannels[i] = new ChannelControl();
                    iChannels[i].ChannelName = "CH" + (i + 1);
                    panel_Channels.Controls.Add(iChannels[i]);
                }
                if (i < tCount)
                    layoutChannels.Add(iChannels[i]);
                if (i < tCount && (maximizedChannel == null || maximizedChannel == iChannels[i]))
                    shownChannels.Add(iChannels[i]);
                if (iChannels[i] != null)
                    iChannels[i].Visible = shownChannels.Contains(iChannels[i]);
            }
            // Raises the panel's Layout event, which places the shown channels through
            // panel_Channels_Layout.
            panel_Channels.PerformLayout();
        }

        /// <summary>
        /// One channel fills the area, two or three are stacked, four stand in two rows of two.
        /// </summary>
        private void panel_Channels_Layout(object sender, LayoutEventArgs e)
        {
            // Uses two columns only for four channels, otherwise one. With three channels in a 780
            // px tall panel this gives rows of 260 px, each the full width. Max keeps the row
            // count at 1 or more, and integer division leaves any leftover pixels unused.
            int tColumns = shownChannels.Count == 4 ? 2 : 1;
            int tRows = Math.Max(1, (shownChannels.Count + tColumns - 1) / tColumns);
            int tWidth = panel_Channels.ClientSize.Width / tColumns;
            int tHeight = panel_Channels.ClientSize.Height / tRows;
            for (int i = 0; i < shownChannels.Count; i++)
                shownChannels[i].SetBounds((i % tColumns) * tWidth, (i / tColumns) * tHeight, tWidth, tHeight);
        }

        private void ChannelControl_ActiveEvent(object sender, EventArgs e)
        {
            ChannelControl tChannel = (ChannelControl)sender;
            // The event is static, so a sender that is not one of this form's channels is ignored.
            if (Array.IndexOf(iChannels, tChannel) < 0) return;
            // Has to be set before the band editing restarts below, because StartEditingBands
            // picks up the channel through ActiveChannel.
            iConfig.ActiveChannel = tChannel;
            foreach (ChannelControl tOther in iChannels)
            {
                if (tOther != null && tOther != tChannel)
                    tOther.DeActive();
            }
            // If bands are being edited on another channel, stopping the edit saves that channel's
            // bands, and starting again shows the bands of the newly active channel.
            if (editingChannel != null && editingChannel != tChannel)
            {
                StopEditingBands();
                StartEditingBands();
            }
            UpdateMenuValues();
        }

        /// <summary>
        /// A double-click maximizes the channel; the next one brings all shown channels back.
        /// </summary>
        private void ChannelControl_DoubleClickEvent(object sender, EventArgs e)
        {
            ChannelControl tChannel = (ChannelControl)sender;
            if (Array.IndexOf(iChannels, tChannel) < 0) return;
            // While a channel is maximized, a double-click on any channel clears the maximize.
            // Otherwise the clicked channel becomes the maximized one.
            maximizedChannel = maximizedChannel == null ? tChannel : null;
            ShowChannels();
        }

        /// <summary>
        /// At exit every channel of the layout saves its chart, settings and ripple bands, and
        /// the settings are written back.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves only the channels of the current layout. A channel created earlier and hidden
            // by a smaller layout is not saved here.
            foreach (ChannelControl tChannel in layoutChannels)
            {
                tChannel.SerializeChannel();
                tChannel.SaveTraceRippleBands();
            }
            // Runs after the channels are saved, and writes the layout, the active channel and the
            // remembered file paths.
            Program.SaveConfig(iConfig);
        }
        #endregion

        #region Keys
        /// <summary>
        /// Joins the menu's keys to the active channel and its active trace.
        /// </summary>
        private void WireMenu()
        {
            // Every key gets its job through On. Lambdas read ActiveChannel when pressed, not when
            // wired, so they always act on the channel that is active at that moment.
            MainMenu m = mainMenu1;
            // Measurement and Format: the active trace's S-parameter and format
            On(m.Response_S11, () => SetTraceTitle("S11", null));
            On(m.Response_S12, () => SetTraceTitle("S12", null));
            On(m.Response_S21, () => SetTraceTitle("S21", null));
            On(m.Response_S22, () => SetTraceTitle("S22", null));
            On(m.Format_LogMag, () => SetTraceTitle(null, "LogM"));
            On(m.Format_Phase, () => SetTraceTitle(null, "Phase"));
            On(m.Format_GroupDelay, () => SetTraceTitle(null, "GroupDelay"));
            On(m.Format_SWR, () => SetTraceTitle(null, "SWR"));
            // Scale
            On(m.Scale_Auto, () => ActiveChannel.IsAutoScale = true);
            On(m.Scale_AutoAll, () => ActiveChannel.IsAutoScaleAll = true);
            // Display
            m_ToolStripButtonTextBox[] tChannelBlocks = { m.Display_AllocateChannels_1Block, m.Display_AllocateChannels_2Block, m.Display_AllocateChannels_3Block, m.Display_AllocateChannels_4Block };
            m_ToolStripButtonTextBox[] tTraceBlocks = { m.Display_AllocateTraces_1Block, m.Display_AllocateTraces_2Block, m.Display_AllocateTraces_3Block, m.Display_AllocateTraces_4Block };
            // Each iteration copies its values into tChannels and tTraces. A lambda that captured
            // the for variable i would read its final value of 4 at click time.
            for (int i = 0; i < 4; i++)
            {
                LayoutType tChannels = LayoutType._1channel + i;
                LayoutType tTraces = LayoutType.Display1 + i;
                On(tChannelBlocks[i], () => AllocateChannels(tChannels));
                On(tTraceBlocks[i], () => AllocateTraces(tTraces));
            }
            // Each sub-item's text is parsed once, here, into the trace count that its key sets. A
            // non-numeric text would throw while the form is being constructed.
            foreach (ToolStripControlHost tHost in m.Display_NumberOfTraces.MenuItems)
            {
                int tCount = Convert.ToInt32(tHost.Control.Text);
                On((m_ToolStripButtonTextBox)tHost.Control, () => ActiveChannel.iCHConfig.TraceCount = tCount);
            }
            On(m.Display_MultiTrace, () => ActiveChannel.iCHConfig.IsShowMultiTrace = !ActiveChannel.iCHConfig.IsShowMultiTrace);
            // Average
            On(m.Average_Averaging, () => ActiveChannel.iCHConfig.AverageState = !ActiveChannel.iCHConfig.AverageState);
            // Trigger
            On(m.Trigger_Hold, () => ActiveChannel.iCHConfig.SweepMode = SweepMode.Hold);
            On(m.Trigger_Single, () => ActiveChannel.iCHConfig.SweepMode = SweepMode.Single);
            On(m.Trigger_Continuous, () => ActiveChannel.iCHConfig.SweepMode = SweepMode.Continuous);
            // Both keys go through SetShownSweepMode, which sets every channel of the layout,
            // including channels hidden by a maximize.
            On(m.Trigger_HoldAllChannels, () => SetShownSweepMode(SweepMode.Hold));
            On(m.Trigger_ContinuousDispChannels, () => SetShownSweepMode(SweepMode.Continuous));
            // Marker
            On(m.Marker_AllMarkersOFF, () =>
            {
                // Markers are numbered from 1 to _MarkerCount. All of them are turned off on the
                // active trace before the chart is redrawn once.
                for (int i = 1; i <= ActiveChannel._MarkerCount; i++)
                    ActiveChannel.SetMarkerState(ActiveChannel.activeTrace.traceSeries, i, false);
                ActiveChannel.UpdateChart("");
            });
            // Marker Search
            On(m.MarkerSearch_Max, () => SearchMarker(MarkerSearchType.Max));
            On(m.MarkerSearch_Min, () => SearchMarker(MarkerSearchType.Min));
            On(m.MarkerSearch_Peak, () => SearchMarker(MarkerSearchType.Peak));
            // The three target searches use the target value stored in the channel's config, which
            // is set through the input bar's MarkerSearch_Target_Value item.
            On(m.MarkerSearch_Target_Left, () => ActiveChannel.MarkerSearchLeft(ActiveChannel.iCHConfig.TargetSearchValue));
            On(m.MarkerSearch_Target_Right, () => ActiveChannel.MarkerSearchRight(ActiveChannel.iCHConfig.TargetSearchValue));
            On(m.MarkerSearch_Target_Both, () => ActiveChannel.MarkerSearchBoth(ActiveChannel.iCHConfig.TargetSearchValue));
            On(m.MarkerSearch_Target_Clear, () =>
            {
                // Removes the marker labels and returns the search type to Normal, which
                // UpdateMenuValues then shows on the Marker Search item.
                ActiveChannel.ClearMarkerLabel(ActiveChannel.activeTrace.traceSeries);
                ActiveChannel.iCHConfig.MarkerSearchType = MarkerSearchType.Normal;
            });
            On(m.MarkerSearch_Tracking, () =>
            {
                // The flag is toggled first and then passed to the channel, so the channel
                // receives the new state.
                ActiveChannel.iCHConfig.IsMarkerTracking = !ActiveChannel.iCHConfig.IsMarkerTracking;
                ActiveChannel.EnableMarkerTracking(ActiveChannel.iCHConfig.IsMarkerTracking);
            });
            // Marker Function: the frequency keys need an active marker
            On(m.MarkerFunction_Start, () => { if (ActiveChannel.ActiveMarker != null) ActiveChannel.iCHConfig.StartFreq = ActiveChannel.ActiveMarker.DataPoint.XValue; });
            On(m.MarkerFunction_Stop, () => { if (ActiveChannel.ActiveMarker != null) ActiveChannel.iCHConfig.StopFreq = ActiveChannel.ActiveMarker.DataPoint.XValue; });
            On(m.MarkerFunction_Center, () => { if (ActiveChannel.ActiveMarker != null) ActiveChannel.iCHConfig.CenterFreq = ActiveChannel.ActiveMarker.DataPoint.XValue; });
            On(m.MarkerFunction_Couple, () => ActiveChannel.iCHConfig.IsMarkerCouple = !ActiveChannel.iCHConfig.IsMarkerCouple);
            On(m.MarkerFunction_Align, () => ActiveChannel.iCHConfig.IsMarkerTableAlign = !ActiveChannel.iCHConfig.IsMarkerTableAlign);
            On(m.MarkerFunction_ShowFreq, () =>
            {
                ActiveChannel.iCHConfig.IsMarkerShowFreq = !ActiveChannel.iCHConfig.IsMarkerShowFreq;
                ActiveChannel.UpdateChart("");
            });
            // Calibration
            On(m.Calibration_Correction, () => ActiveChannel.iCHConfig.IsCorrectionON = !ActiveChannel.iCHConfig.IsCorrectionON);
            On(m.Calibration_LoadCalKit, () => LoadCalKit());
            // A 1-port calibration passes a type of 0 and a 2-port calibration passes the
            // library's full two-port constant. Each passes its own setup page so that the page's
            // Done marks are cleared.
            On(m.Calibration_Calibrate_1PortCal, () => SetupCalibration(0, m.Calibration_Calibrate_1PortCal_Setup));
            On(m.Calibration_Calibrate_2PortCal, () => SetupCalibration(ANVNA.VAL_ANRITSU_VNA_CALIBRATION_TYPE_FULLTWOPORT, m.Calibration_Calibrate_2PortCal_Setup));
            foreach (m_ToolStripButtonTextBox tPort in new m_ToolStripButtonTextBox[] { m.Calibration_Calibrate_1PortCal_SelectPort_Port1, m.Calibration_Calibrate_1PortCal_SelectPort_Port2 })
            {
                // The foreach variable is fresh in each iteration, so each lambda stores its own
                // port's text, such as "1*" or "2", as the selected port and then steps back.
                On(tPort, () =>
                {
                    ActiveChannel.iCHConfig.Cal_1Port_SelectPort = tPort.Text;
                    mainMenu1.MenuBack_TB();
                });
            }
            // A null port list makes OnStandard use the Select Port choice at the time the key is
            // pressed.
            OnStandard(m.Calibration_Calibrate_1PortCal_Open, "OPEN", null);
            OnStandard(m.Calibration_Calibrate_1PortCal_Short, "SHOR", null);
            OnStandard(m.Calibration_Calibrate_1PortCal_Load, "LOAD", null);
            OnStandard(m.Calibration_Calibrate_2PortCal_Reflection_Port1_Open, "OPEN", "1");
            OnStandard(m.Calibration_Calibrate_2PortCal_Reflection_Port1_Short, "SHOR", "1");
            OnStandard(m.Calibration_Calibrate_2PortCal_Reflection_Port1_Load, "LOAD", "1");
            OnStandard(m.Calibration_Calibrate_2PortCal_Reflection_Port2_Open, "OPEN", "2");
            OnStandard(m.Calibration_Calibrate_2PortCal_Reflection_Port2_Short, "SHOR", "2");
            OnStandard(m.Calibration_Calibrate_2PortCal_Reflection_Port2_Load, "LOAD", "2");
            // The thru and isolation standards are measured between both ports, passed as "1,2".
            OnStandard(m.Calibration_Calibrate_2PortCal_Transmission_Port12, "THRU", "1,2");
            OnStandard(m.Calibration_Calibrate_2PortCal_Isolation, "ISOL", "1,2");
            On(m.Calibration_Calibrate_1PortCal_Done, () => ApplyCalibration());
            On(m.Calibration_Calibrate_2PortCal_Done, () => ApplyCalibration());
            // Ripple Limit
            On(m.Analysis_RippleTest_State, () =>
            {
                // Toggles the ripple test and keeps the analysis legend's second custom item
                // enabled in step with it.
                RippleTest tRipple = ActiveChannel.activeTrace.RippleTest;
                tRipple.Enable = !tRipple.Enable;
                ActiveChannel.activeTrace.analysisLegend.CustomItems[1].Enabled = tRipple.Enable;
            });
            On(m.Analysis_RippleTest_Limit, () => ActiveChannel.activeTrace.RippleTest.RippleLimit = !ActiveChannel.activeTrace.RippleTest.RippleLimit);
            On(m.Analysis_RippleTest_FailSign, () =>
            {
                RippleTest tRipple = ActiveChannel.activeTrace.RippleTest;
                tRipple.FailSign = !tRipple.FailSign;
                // Turning the fail sign on shows the channel's tips, and turning it off hides
                // them.
                if (tRipple.FailSign)
                    ActiveChannel.ShowTips();
                else
                    ActiveChannel.HideTips();
            });
            // Each value item's text is copied once, here. Pressing the item stores that text as
            // the ripple value and steps back.
            foreach (ToolStripControlHost tHost in m.Analysis_RippleTest_Value.MenuItems)
            {
                string tValue = tHost.Control.Text;
                On((m_ToolStripButtonTextBox)tHost.Control, () =>
                {
                    ActiveChannel.activeTrace.RippleTest.RippleValue = tValue;
                    mainMenu1.MenuBack_TB();
                });
            }
            // Each band item's text is parsed once, here, into the band number that its key sets.
            foreach (ToolStripControlHost tHost in m.Analysis_RippleTest_Band.MenuItems)
            {
                int tBand = Convert.ToInt32(tHost.Control.Text);
                On((m_ToolStripButtonTextBox)tHost.Control, () =>
                {
                    ActiveChannel.activeTrace.RippleTest.RippleBand = tBand;
                    mainMenu1.MenuBack_TB();
                });
            }
            // Add, Delete and Clear go through EditBands, which rebuilds the grid when it is
            // shown. Delete removes the band at the grid's current row, since FillBands makes one
            // row per band in order. With no current row, nothing is removed.
            On(m.Analysis_RippleTest_EditLimit_Add, () => EditBands(() => ActiveChannel.activeTrace.RippleTest.Bands.Add(new Band())));
            On(m.Analysis_RippleTest_EditLimit_Delete, () => EditBands(() =>
            {
                if (dataGridView_RippleBands.CurrentRow != null)
                    ActiveChannel.activeTrace.RippleTest.Bands.RemoveAt(dataGridView_RippleBands.CurrentRow.Index);
            }));
            On(m.Analysis_RippleTest_EditLimit_Clear, () => EditBands(() => ActiveChannel.activeTrace.RippleTest.Bands.Clear()));
            // Export and Import run through On as well, so a failing file or dialog is reported
            // through ShowError.
            On(m.Analysis_RippleTest_EditLimit_Export, () => ExportBands());
            On(m.Analysis_RippleTest_EditLimit_Import, () => ImportBands());
            // The Cancel items only step back one page. Any calibration already set up is left as
            // it is.
            foreach (m_ToolStripButtonTextBox tCancel in new m_ToolStripButtonTextBox[] { m.Calibration_Calibrate_1PortCal_Cancel, m.Calibration_Calibrate_1PortCal_SelectPort_Cancel, m.Calibration_Calibrate_2PortCal_Cancel, m.Calibration_Calibrate_2PortCal_Reflection_Cancel, m.Calibration_Calibrate_2PortCal_Transmission_Cancel })
                On(tCancel, () => mainMenu1.MenuBack_TB());
        }

        /// <summary>
        /// A press on the item runs its job on the active channel, then the menu shows the
        /// channel's values; an error the analyzer reports is shown.
        /// </summary>
        private void On(m_ToolStripButtonTextBox iItem, Action iAction)
        {
            // Every call adds one more handler to the item. An item wired twice would run both
            // jobs. The menu is refreshed even after an error, but not when no channel is active.
            iItem.Click += (sender, e) =>
            {
                if (ActiveChannel == null) return;
                try
                {
                    iAction();
                }
                catch (Exception tE)
                {
                    ShowError(tE.Message);
                }
                UpdateMenuValues();
            };
        }

        /// <summary>
        /// Gives the active trace a new S-parameter or format, keeping the other, and steps back.
        /// </summary>
        private void SetTraceTitle(string iSParameter, string iFormat)
        {
            // Expects the legend text to be "<S-parameter> <format>". For example, "S21 LogM"
            // followed by a press on Phase gives S21 Phase. The ?? reads tTitle[1] only for
            // S-parameter keys, so a legend without a space makes those keys throw, and On shows
            // the error.
            Series tSeries = ActiveChannel.activeTrace.traceSeries;
            string[] tTitle = tSeries.LegendText.Split(' ');
            ActiveChannel.SetTraceTitle(tSeries, iSParameter ?? tTitle[0], iFormat ?? tTitle[1]);
            mainMenu1.MenuBack_TB();
        }

        private void AllocateChannels(LayoutType iLayoutType)
        {
            // Stored in the config so that ShowChannels can read it and the exit save can keep it.
            iConfig.ChannelLayoutType = iLayoutType;
            ShowChannels();
        }

        /// <summary>
        /// Lays the active channel's traces out anew, as a change of the trace count does.
        /// </summary>
        private void AllocateTraces(LayoutType iLayoutType)
        {
            // The sweep flag is set before the traces are rebuilt. Then the frequency list is
            // updated and the traces redrawn, in that order.
            ActiveChannel.iCHConfig.IsSuspendSweep = true;
            ActiveChannel.AllocateTraces(iLayoutType, true);
            ActiveChannel.UpdateFreqList();
            ActiveChannel.UpdateTrace();
        }

        /// <summary>
        /// Turns marker n of the active trace on and puts it on the trace point nearest the
        /// frequency.
        /// </summary>
        private void SetMarker(int n, double iFreq)
        {
            // n counts from 1. The marker is turned on before it is moved to the frequency, and
            // the chart is redrawn last.
            ActiveChannel.SetMarkerState(ActiveChannel.activeTrace.traceSeries, n, true);
            ActiveChannel.MarkerToTarget(iFreq);
            ActiveChannel.UpdateChart("");
        }

        /// <summary>
        /// Searches the whole active trace with the active marker.
        /// </summary>
        private void SearchMarker(MarkerSearchType iMarkerSearchType)
        {
            // The search type is stored first because MarkerSearchBoth runs the search under the
            // channel's current type. For typed target values the caller passes Target.
            ActiveChannel.iCHConfig.MarkerSearchType = iMarkerSearchType;
            ActiveChannel.MarkerSearchBoth(ActiveChannel.iCHConfig.TargetSearchValue);
            ActiveChannel.UpdateChart("");
        }

        /// <summary>
        /// Sets up a calibration of the type on the active channel as its page opens; the
        /// page's standards are not measured yet.
        /// </summary>
        private void SetupCalibration(int iCalType, ToolStripItem[] iPage)
        {
            // CalType is set before CalSetup so that the setup uses the chosen type on this
            // channel's index.
            ActiveChannel.iCHConfig.CalType = iCalType;
            ActiveChannel.iCHConfig.CalSetup(ActiveChannel.iCHConfig.ChannelIndex);
            foreach (ToolStripControlHost tHost in iPage)
            {
                m_ToolStripButtonTextBox tItem = (m_ToolStripButtonTextBox)tHost.Control;
                // An item without sub-items counts as a standard itself, so its own value box is
                // cleared. Each item is cast to m_ToolStripButtonTextBox, and a failed cast is
                // caught and shown by On.
                foreach (ToolStripControlHost tStandard in tItem.MenuItems ?? new ToolStripItem[] { tHost })
                    ((m_ToolStripButtonTextBox)tStandard.Control).ItemValue.Text = "";
            }
        }

        /// <summary>
        /// A press on the item has the analyzer measure the standard on the ports ("1", "1,2"),
        /// or for a 1-port calibration on the Select Port choice ("1*" or "2"), and marks it done.
        /// </summary>
        private void OnStandard(m_ToolStripButtonTextBox iItem, string iStandard, string iPorts)
        {
            On(iItem, () =>
            {
                // TrimEnd removes trailing asterisks, so a selected port of "1*" is sent as "1".
                // "Done" is written only after the measurement returns. If it throws, On shows the
                // error and the item keeps its earlier text.
                Remote.MeasureCalStandard(iStandard, iPorts ?? ActiveChannel.iCHConfig.Cal_1Port_SelectPort.TrimEnd('*'), ActiveChannel.iCHConfig.ChannelIndex);
                iItem.ItemValue.Text = "Done";
            });
        }

        /// <summary>
        /// Has the analyzer apply the calibration and turns correction on.
        /// </summary>
        private void ApplyCalibration()
        {
            // Correction is turned on only if the analyzer call returns without an exception.
            Remote.ApplyCalibration(ActiveChannel.iCHConfig.ChannelIndex);
            ActiveChannel.iCHConfig.IsCorrectionON = true;
        }

        /// <summary>
        /// Sends a cal kit file picked in a dialog to the analyzer and keeps its folder and name.
        /// </summary>
        private void LoadCalKit()
        {
            using (OpenFileDialog tDialog = new OpenFileDialog())
            {
                tDialog.InitialDirectory = iConfig.CalKitFilePath;
                tDialog.Filter = "All files (*.*)|*.*";
                // A cancelled dialog returns before anything is sent. The folder and name are kept
                // only after Remote.LoadCalKit succeeds, so a failed load leaves the config
                // unchanged.
                if (ShowFileDialog(tDialog) != DialogResult.OK) return;
                Remote.LoadCalKit(tDialog.FileName);
                iConfig.CalKitFilePath = Path.GetDirectoryName(tDialog.FileName);
                iConfig.LaestLoadedCalKitFile = Path.GetFileName(tDialog.FileName);
            }
        }

        /// <summary>
        /// Sets every channel of the layout, shown or hidden by a maximize. Channels outside the
        /// layout are left as they are.
        /// </summary>
        private void SetShownSweepMode(SweepMode iSweepMode)
        {
            foreach (ChannelControl tChannel in layoutChannels)
                tChannel.iCHConfig.SweepMode = iSweepMode;
        }
        #endregion

        #region Input bar
        /// <summary>
        /// Each getter and setter reads ActiveChannel when called, so it follows whichever channel
        /// is active. The (int) casts drop any fraction toward zero, so 3.7 divisions become 3.
        /// </summary>
        private void AddInputSettings()
        {
            MainMenu m = mainMenu1;
            AddInput(m.Stimulus_Start, () => ActiveChannel.iCHConfig.StartFreq, v => ActiveChannel.iCHConfig.StartFreq = v);
            AddInput(m.Stimulus_Stop, () => ActiveChannel.iCHConfig.StopFreq, v => ActiveChannel.iCHConfig.StopFreq = v);
            AddInput(m.Stimulus_Center, () => ActiveChannel.iCHConfig.CenterFreq, v => ActiveChannel.iCHConfig.CenterFreq = v);
            AddInput(m.Stimulus_Span, () => ActiveChannel.iCHConfig.FreqSpan, v => ActiveChannel.iCHConfig.FreqSpan = v);
            AddInput(m.Scale_Divisions, () => ActiveChannel.Divisions, v => ActiveChannel.Divisions = (int)v);
            AddInput(m.Scale_Scale_Div, () => ActiveChannel.ScalePerDiv, v => ActiveChannel.ScalePerDiv = v);
            AddInput(m.Average_Factor, () => ActiveChannel.iCHConfig.AverageFactor, v => ActiveChannel.iCHConfig.AverageFactor = (int)v);
            AddInput(m.Average_IFBandWidth, () => ActiveChannel.iCHConfig.IFBW, v => ActiveChannel.iCHConfig.IFBW = v);
            AddInput(m.SweepSetup_Points, () => ActiveChannel.iCHConfig.SweepPoints, v => ActiveChannel.iCHConfig.SweepPoints = (int)v);
            // n is copied per iteration. The getter reads point n - 1 of the marker series, and
            // the setter turns marker n on and moves it through SetMarker.
            for (int i = 0; i < MarkerItems.Length; i++)
            {
                int n = i + 1;
                AddInput(MarkerItems[i], () => ActiveChannel.activeTrace.markerSeries.Points[n - 1].XValue, v => SetMarker(n, v));
            }
            // A typed target value is stored first and then searched for right away, with the
            // search type set to Target.
            AddInput(m.MarkerSearch_Target_Value, () => ActiveChannel.iCHConfig.TargetSearchValue, v =>
            {
                ActiveChannel.iCHConfig.TargetSearchValue = v;
                SearchMarker(MarkerSearchType.Target);
            });
            AddInput(m.MarkerFunction_FontSize, () => ActiveChannel.iCHConfig.MarkerFontSize, v => ActiveChannel.iCHConfig.MarkerFontSize = v);
        }

        private void AddInput(m_ToolStripButtonTextBox iItem, Func<double> iGet, Action<double> iSet)
        {
            // The indexer replaces an entry for an item that is registered again, where Add would
            // throw.
            InputSettings[iItem] = new InputSetting() { Get = iGet, Set = iSet };
        }

        /// <summary>
        /// Opens the input bar on the pressed item's setting, with its title, its kind of value
        /// and the active channel's current value.
        /// </summary>
        private void InputItem_Click(object sender, EventArgs e)
        {
            m_ToolStripButtonTextBox tItem = (m_ToolStripButtonTextBox)sender;
            // An item with input turned off, or a press while no channel is active, leaves the bar
            // and activeInputItem as they were.
            if (!tItem.IsEnableInput || ActiveChannel == null) return;
            activeInputItem = tItem;
            inputToolStrip1.Title = tItem.InputBarTitle;
            // A unit type not listed here keeps the bar's kind and unit from the previous item.
            // The Decimal case also keeps the previous unit text.
            switch (tItem.UnitType)
            {
                case UnitType.UnitType_Frequency:
                    inputToolStrip1.SetUnitType = UnitType.Freq;
                    inputToolStrip1.Unit = "Hz";
                    break;
                case UnitType.UnitType_None:
                    inputToolStrip1.SetUnitType = UnitType.Decimal;
                    break;
                case UnitType.UnitType_Normal:
                    // A plain number, signed and with decimals, as the bar takes dBm.
                    inputToolStrip1.SetUnitType = UnitType.dbM;
                    inputToolStrip1.Unit = "";
                    break;
            }
            inputToolStrip1.Visible = true;
            // The current value is read when the bar opens, so the bar starts from what the active
            // channel holds.
            inputToolStrip1.Value = InputSettings[tItem].Get();
        }

        /// <summary>
        /// Applies the input bar's value to the setting of the item it was opened on; a
        /// frequency is turned into Hz by the bar's unit.
        /// </summary>
        private void InputToolStrip_Submit(object sender, EventArgs e)
        {
            // The Submit event is static, so only this form's bar is handled, and only after an
            // item has opened it.
            if (sender != inputToolStrip1 || activeInputItem == null || ActiveChannel == null) return;
            double tValue = inputToolStrip1.Value;
            if (activeInputItem.UnitType == UnitType.UnitType_Frequency)
                tValue = Methods.ToHz(tValue, inputToolStrip1.Unit);
            try
            {
                // A setter that throws is reported, and the menu is still refreshed so it shows
                // the value the channel actually kept.
                InputSettings[activeInputItem].Set(tValue);
            }
            catch (Exception tE)
            {
                ShowError(tE.Message);
            }
            UpdateMenuValues();
        }
        #endregion

        #region Ripple bands
        /// <summary>
        /// The table of the active trace's ripple bands shows while the Edit Ripple Limit page is
        /// open; leaving the page saves the bands.
        /// </summary>
        private void mainMenu1_PageChanged(object sender, EventArgs e)
        {
            // The page counts as open when the menu's active item is the Edit Limit item. Editing
            // starts or stops only on a change, so further PageChanged events on the same page do
            // nothing.
            bool isEditPage = mainMenu1.active_ToolStripButtonTextBox == mainMenu1.Analysis_RippleTest_EditLimit;
            if (isEditPage && editingChannel == null)
                StartEditingBands();
            else if (!isEditPage && editingChannel != null)
                StopEditingBands();
        }

        private void StartEditingBands()
        {
            // With no active channel the grid stays hidden and editingChannel stays null, so the
            // next PageChanged on this page tries again.
            if (ActiveChannel == null) return;
            editingChannel = ActiveChannel;
            editingChannel.IsEditingRippleLimit = true;
            dataGridView_RippleBands.Visible = true;
            FillBands(true);
        }

        private void StopEditingBands()
        {
            // Expects editingChannel to be set. Every caller checks it first. The bands are saved
            // before the field is cleared.
            dataGridView_RippleBands.Visible = false;
            editingChannel.IsEditingRippleLimit = false;
            editingChannel.SaveTraceRippleBands();
            editingChannel = null;
        }

        private void ChannelControl_NeedUpdateRippleViewer(object sender, EventArgs e)
        {
            // Only the channel whose bands are shown refreshes the grid. A value update keeps the
            // rows, while a change of trace rebuilds them, since another trace's bands are then
            // shown.
            if (sender == editingChannel)
                FillBands(false);
        }

        private void ChannelControl_TraceActived(object sender, EventArgs e)
        {
            if (sender == editingChannel)
                FillBands(true);
        }

        /// <summary>
        /// Shows the active trace's bands; rows are made anew when asked or when their count
        /// changed, else only the cells that are not being edited are refreshed.
        /// </summary>
        private void FillBands(bool isNew)
        {
            // Reads the bands of editingChannel's active trace, which is what the grid rows map
            // to.
            Bands tBands = editingChannel.activeTrace.RippleTest.Bands;
            IsFillingBands = true;
            // The rows are rebuilt when the count differs. For example, with three rows and four
            // bands after an Add, all four rows are made anew.
            if (isNew || dataGridView_RippleBands.Rows.Count != tBands.Count)
            {
                dataGridView_RippleBands.Rows.Clear();
                for (int i = 0; i < tBands.Count; i++)
                    dataGridView_RippleBands.Rows.Add();
            }
            for (int i = 0; i < tBands.Count; i++)
            {
                Band tBand = tBands[i];
                // The values are in the grid's column order: Type, Start, Stop, Max Ripple,
                // Ripple, Pass. A NaN ripple value leaves both Ripple and Pass empty. Otherwise
                // Pass shows "Pass" or "Fail".
                object[] tValues = { tBand.Type, Methods.FreqConvert(tBand.StartStimulus), Methods.FreqConvert(tBand.EndStimulus), Number(tBand.MaxRipple),
                    Number(tBand.RippleValue), double.IsNaN(tBand.RippleValue) ? "" : (tBand.IsPass ? "Pass" : "Fail") };
                for (int j = 0; j < tValues.Length; j++)
                {
                    DataGridViewCell tCell = dataGridView_RippleBands.Rows[i].Cells[j];
                    // A cell the user is typing in is left alone, and a cell that already holds
                    // the value is not written again.
                    if (!tCell.IsInEditMode && !Equals(tCell.Value, tValues[j]))
                        tCell.Value = tValues[j];
                }
            }
            IsFillingBands = false;
        }

        private static string Number(double iValue)
        {
            // NaN shows as empty. Any other value has three decimals in the current culture, so
            // 0.5 shows as "0.500".
            return double.IsNaN(iValue) ? "" : iValue.ToString("0.000");
        }

        /// <summary>
        /// An edited cell is written to its band: a frequency as "&lt;number&gt; &lt;unit&gt;"
        /// or in Hz, an empty Max Ripple as no limit.
        /// </summary>
        private void dataGridView_RippleBands_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Returns on writes made by FillBands, when no editing is going on, and for the header
            // row, whose index is -1.
            if (IsFillingBands || editingChannel == null || e.RowIndex < 0) return;
            Band tBand = editingChannel.activeTrace.RippleTest.Bands[e.RowIndex];
            // Convert.ToString turns a null cell value into an empty string, so a cleared cell
            // reads as "".
            string tText = Convert.ToString(dataGridView_RippleBands.Rows[e.RowIndex].Cells[e.ColumnIndex].Value).Trim();
            try
            {
                // Columns 4 and 5 are read-only and are not handled here. The Type column takes
                // only "ON" or "OFF", and any other text is ignored.
                switch (e.ColumnIndex)
                {
                    case 0:
                        if (tText == "ON" || tText == "OFF")
                            tBand.Type = tText;
                        break;
                    case 1:
                        tBand.StartStimulus = ParseFreq(tText);
                        break;
                    case 2:
                        tBand.EndStimulus = ParseFreq(tText);
                        break;
                    case 3:
                        // An empty Max Ripple becomes NaN, meaning no limit, and shows again as an
                        // empty cell. Other text is parsed as a number in the current culture.
                        tBand.MaxRipple = tText.Length == 0 ? double.NaN : Convert.ToDouble(tText);
                        break;
                }
            }
            catch (FormatException tE)
            {
                // Only a FormatException, such as from "abc" typed into Start, is shown here, and
                // the band keeps its earlier value.
                ShowError(tE.Message);
            }
            // Redisplays the row from the band. A good entry comes back in FreqConvert's form, and
            // a rejected entry goes back to the band's old value.
            FillBands(false);
        }

        private static double ParseFreq(string iText)
        {
            // Splits on single spaces. "1.5 GHz" gives 1.5 with the unit "GHz", and "1500000"
            // alone is taken as Hz.
            string[] tParts = iText.Split(' ');
            return Methods.ToHz(Convert.ToDouble(tParts[0]), tParts.Length > 1 ? tParts[1] : "Hz");
        }

        private void EditBands(Action iEdit)
        {
            // The edit runs first, and the grid is rebuilt only while bands are being edited.
            iEdit();
            if (editingChannel != null)
                FillBands(true);
        }

        /// <summary>
        /// Writes the active trace's bands as XML, as SaveTraceRippleBands does, to a file picked
        /// in a dialog.
        /// </summary>
        private void ExportBands()
        {
            using (SaveFileDialog tDialog = new SaveFileDialog())
            {
                if (!PickBandsFile(tDialog)) return;
                using (FileStream fs = File.Create(tDialog.FileName))
                {
                    // Serializes the whole Bands collection of the active trace into a file that
                    // is newly created or overwritten.
                    new XmlSerializer(typeof(Bands)).Serialize(fs, ActiveChannel.activeTrace.RippleTest.Bands);
                }
            }
        }

        /// <summary>
        /// Reads bands from a file picked in a dialog into the active trace.
        /// </summary>
        private void ImportBands()
        {
            using (OpenFileDialog tDialog = new OpenFileDialog())
            {
                if (!PickBandsFile(tDialog)) return;
                using (FileStream fs = File.OpenRead(tDialog.FileName))
                {
                    // The file is read in full before anything is assigned, so a failing read
                    // leaves the trace's bands as they were. A successful read replaces the bands
                    // rather than adding to them.
                    Bands tBands = (Bands)new XmlSerializer(typeof(Bands)).Deserialize(fs);
                    EditBands(() => ActiveChannel.activeTrace.RippleTest.Bands = tBands);
                }
            }
        }

        /// <summary>
        /// Asks for a bands file in the folder used last, and keeps its folder and name.
        /// </summary>
        private bool PickBandsFile(FileDialog iDialog)
        {
            // The dialog starts from the last folder and file name used. Both are updated only
            // when the user confirms.
            iDialog.InitialDirectory = iConfig.RippleBandsFilePath;
            iDialog.FileName = iConfig.LaestLoadedRippleBandsFile;
            iDialog.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
            if (ShowFileDialog(iDialog) != DialogResult.OK) return false;
            iConfig.RippleBandsFilePath = Path.GetDirectoryName(iDialog.FileName);
            iConfig.LaestLoadedRippleBandsFile = Path.GetFileName(iDialog.FileName);
            return true;
        }
        #endregion

        #region Menu values
        /// <summary>
        /// Shows in the menu's value boxes what the active channel holds.
        /// </summary>
        private void UpdateMenuValues()
        {
            // Does nothing without an active channel. Without an active trace, the trace-dependent
            // boxes keep their earlier text.
            ChannelControl tChannel = ActiveChannel;
            if (tChannel == null) return;
            CHConfig tConfig = tChannel.iCHConfig;
            MainMenu m = mainMenu1;
            if (tChannel.activeTrace != null)
            {
                // The legend is split as in SetTraceTitle. A legend without a space leaves the
                // Format box empty.
                string[] tTitle = tChannel.activeTrace.traceSeries.LegendText.Split(' ');
                m.m_Measurement.ItemValue.Text = tTitle[0];
                m.m_Format.ItemValue.Text = tTitle.Length > 1 ? tTitle[1] : "";
                for (int i = 0; i < MarkerItems.Length; i++)
                {
                    // Point i is marker i + 1. A marker with MarkerSize 0 counts as off and shows
                    // an empty box. Otherwise its frequency is shown.
                    DataPoint tMarker = tChannel.activeTrace.markerSeries.Points[i];
                    MarkerItems[i].ItemValue.Text = tMarker.MarkerSize != 0 ? Methods.FreqConvert(tMarker.XValue) : "";
                }
                RippleTest tRipple = tChannel.activeTrace.RippleTest;
                m.Analysis_RippleTest_State.ItemValue.Text = OnOff(tRipple.Enable);
                m.Analysis_RippleTest_Limit.ItemValue.Text = OnOff(tRipple.RippleLimit);
                m.Analysis_RippleTest_Value.ItemValue.Text = tRipple.RippleValue;
                m.Analysis_RippleTest_Band.ItemValue.Text = tRipple.RippleBand.ToString();
                m.Analysis_RippleTest_FailSign.ItemValue.Text = OnOff(tRipple.FailSign);
            }
            m.Scale_Divisions.ItemValue.Text = tChannel.Divisions.ToString();
            m.Scale_Scale_Div.ItemValue.Text = tChannel.ScalePerDiv.ToString();
            m.Display_NumberOfTraces.ItemValue.Text = tConfig.TraceCount.ToString();
            m.Display_MultiTrace.ItemValue.Text = OnOff(tConfig.IsShowMultiTrace);
            m.Average_Factor.ItemValue.Text = tConfig.AverageFactor.ToString();
            m.Average_Averaging.ItemValue.Text = OnOff(tConfig.AverageState);
            m.Average_IFBandWidth.ItemValue.Text = Methods.FreqConvert(tConfig.IFBW);
            m.SweepSetup_Points.ItemValue.Text = tConfig.SweepPoints.ToString();
            m.m_MarkerSearch.ItemValue.Text = tConfig.MarkerSearchType.ToString();
            m.MarkerSearch_Target_Value.ItemValue.Text = tConfig.TargetSearchValue.ToString();
            m.MarkerSearch_Tracking.ItemValue.Text = OnOff(tConfig.IsMarkerTracking);
            m.MarkerFunction_Couple.ItemValue.Text = OnOff(tConfig.IsMarkerCouple);
            m.MarkerFunction_Align.ItemValue.Text = OnOff(tConfig.IsMarkerTableAlign);
            m.MarkerFunction_ShowFreq.ItemValue.Text = OnOff(tConfig.IsMarkerShowFreq);
            m.MarkerFunction_FontSize.ItemValue.Text = tConfig.MarkerFontSize.ToString();
            m.Calibration_Correction.ItemValue.Text = OnOff(tConfig.IsCorrectionON);
            m.Calibration_Calibrate_1PortCal_SelectPort.ItemValue.Text = tConfig.Cal_1Port_SelectPort;
            // The cal kit name comes from the application config, not the channel, so it is the
            // same for every channel.
            m.Calibration_LoadCalKit.ItemValue.Text = iConfig.LaestLoadedCalKitFile;
            m.Stimulus_Start.ItemValue.Text = Methods.FreqConvert(tConfig.StartFreq);
            m.Stimulus_Stop.ItemValue.Text = Methods.FreqConvert(tConfig.StopFreq);
            m.Stimulus_Center.ItemValue.Text = Methods.FreqConvert(tConfig.CenterFreq);
            m.Stimulus_Span.ItemValue.Text = Methods.FreqConvert(tConfig.FreqSpan);
        }

        private static string OnOff(bool iState)
        {
            return iState ? "ON" : "OFF";
        }
        #endregion
    }
}
