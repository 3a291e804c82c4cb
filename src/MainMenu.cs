/*
 * Builds a multi-level soft-key menu on top of BaseMenu.BaseMenu, where every button is an
 * m_ToolStripButtonTextBox field and every page is a ToolStripItem array of ToolStripControlHost
 * wrappers around those buttons. The constructor runs in three phases: it sets captions, display
 * flags and value-entry settings on each button; it builds the page arrays and puts only the home
 * array on toolStrip_Items; then it links each page-opening button to its page through MenuItems,
 * HomeMenuItems and MotherItem_TB and hooks its Click handler. At run time each Click handler
 * stores a button in the inherited active_ToolStripButtonTextBox field and then calls MenuNext_TB
 * to open that button's page, or MenuBack_TB after a choice on a leaf page. The phases must stay
 * in this order, because a page array has to exist before its reference is handed to a button.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BaseMenu;
using ANVNA_IVI_CSHARP_LIB;

namespace VectorStarExpand
{
    public partial class MainMenu : BaseMenu.BaseMenu
    {
        /// <summary>
        /// Home page: the thirteen top-level buttons, from Measurement through Analysis, in display
        /// order. It is the only array that the constructor adds to toolStrip_Items directly. Every
        /// button that opens a page is given this same array reference as its HomeMenuItems, so
        /// replacing an element of this array would affect every page's view of home.
        /// </summary>
        ToolStripItem[] m_HomeMenuItems;
        /// <summary>
        /// Each array from here on holds the hosted buttons of one sub-page and is assigned as
        /// MenuItems of a single parent button, for example MeasurementSetup to m_Measurement and
        /// Analysis_RippleTest_BandSetup to Analysis_RippleTest_Band. Array fields are null until
        /// the constructor builds them. A MenuItems assignment placed above the line that builds
        /// its array would therefore store null in that button, not the page.
        /// </summary>
        ToolStripItem[] MeasurementSetup;
        ToolStripItem[] FormatSetup;
        ToolStripItem[] ScaleSetup;
        ToolStripItem[] DisplaySetup;
        /// <summary>
        /// The Display page has three nested pages. Each one belongs to a Display button whose
        /// MotherItem_TB is m_Display: Allocate Channels, Number of Traces and Allocate Traces.
        /// </summary>
        ToolStripItem[] Display_AllocateChannelsSetup;
        ToolStripItem[] Display_NumberOfTracesSetup;
        ToolStripItem[] Display_AllocateTracesSetup;
        ToolStripItem[] AverageSetup;
        /// <summary>
        /// The calibration arrays form the deepest branch. From the home page it goes to
        /// Calibration, then Calibrate, then 1-Port or 2-Port Cal, then Select Port, Reflection or
        /// Transmission. The Reflection page is four page changes away from the home page.
        /// </summary>
        ToolStripItem[] CalibrationSetup;
        ToolStripItem[] Calibration_Calibrate_Setup;
        /// <summary>
        /// This array is public, unlike most of the page arrays, so code outside the class can read
        /// it. Calibration_Calibrate_1PortCal received its reference during construction. Assigning
        /// a new array to this field afterwards does not reassign that button's MenuItems property.
        /// </summary>
        public ToolStripItem[] Calibration_Calibrate_1PortCal_Setup;
        ToolStripItem[] Calibration_Calibrate_1PortCal_SelectPort_Setup;
        /// <summary>
        /// This array is public for the same reason as the 1-Port one above. It is the MenuItems of
        /// Calibration_Calibrate_2PortCal, and it holds Reflection, Transmission, Isolation, Done
        /// and Cancel in that order.
        /// </summary>
        public ToolStripItem[] Calibration_Calibrate_2PortCal_Setup;
        ToolStripItem[] Calibration_Calibrate_2PortCal_Reflection_Setup;
        ToolStripItem[] Calibration_Calibrate_2PortCal_Transmission_Setup;
        ToolStripItem[] StimulusSetup;
        ToolStripItem[] SweepSetupSetup;
        ToolStripItem[] TriggerSetup;
        /// <summary>
        /// This array is public and holds the ten hosted buttons of the Marker page: Marker 1 to
        /// Marker 9 followed by All OFF. It becomes m_Marker.MenuItems. Code that reads this field
        /// gets the same array object that the Marker button holds, unless the field is later
        /// reassigned.
        /// </summary>
        public ToolStripItem[] MarkerSetup;
        ToolStripItem[] MarkerSearchSetup;
        ToolStripItem[] MarkerFunctionSetup;
        ToolStripItem[] AnalysisSetup;
        /// <summary>
        /// The Analysis branch has two levels. Analysis leads to Ripple Limit, and Ripple Limit
        /// leads to three pages of its own: Band, Value and Edit Limit. Each of these three has
        /// Analysis_RippleTest as its MotherItem_TB.
        /// </summary>
        ToolStripItem[] Analysis_LimitTestSetup;
        ToolStripItem[] Analysis_RippleTestSetup;
        ToolStripItem[] Analysis_RippleTest_BandSetup;
        ToolStripItem[] Analysis_RippleTest_ValueSetup;
        ToolStripItem[] Analysis_RippleTest_EditLimitSetup;

        // Home Menu
        public m_ToolStripButtonTextBox m_Measurement = new m_ToolStripButtonTextBox();
        /// <summary>
        /// Every button below is created by its field initializer. C# runs field initializers
        /// before the constructor body, so none of these fields is null when the constructor sets
        /// captions on them, wraps them in hosts or links them to each other.
        /// </summary>
        public m_ToolStripButtonTextBox m_Format = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox m_Scale = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox m_Display = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox m_Average = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox m_Calibration = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox m_Stimulus = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox m_SweepSetup = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox m_Trigger = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox m_Marker = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox m_MarkerSearch = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox m_MarkerFunction = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox m_Analysis = new m_ToolStripButtonTextBox();
        // Measurement
        public m_ToolStripButtonTextBox Response_S11 = new m_ToolStripButtonTextBox();
        /// <summary>
        /// The S-parameter buttons end up on the Measurement page in the order S11, S12, S21, S22.
        /// Each one has its text box hidden and the ellipse marker shown.
        /// </summary>
        public m_ToolStripButtonTextBox Response_S12 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Response_S21 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Response_S22 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Response_UserDefined = new m_ToolStripButtonTextBox();
        // Format
        public m_ToolStripButtonTextBox Format_LogMag = new m_ToolStripButtonTextBox();
        /// <summary>
        /// Each Format button gets a caption and display flags in the constructor. Only the buttons
        /// that are listed in FormatSetup are hosted on the Format page.
        /// </summary>
        public m_ToolStripButtonTextBox Format_Phase = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Format_GroupDelay = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Format_Smith = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Format_Polar = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Format_LinMag = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Format_SWR = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Format_Real = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Format_Imaginary = new m_ToolStripButtonTextBox();
        // Scale
        public m_ToolStripButtonTextBox Scale_Auto = new m_ToolStripButtonTextBox();
        /// <summary>
        /// Scale_Divisions and Scale_Scale_Div are value-entry buttons: IsEnableInput is on, each
        /// has an entry title, and both use UnitType_Normal. Scale_Auto and Scale_AutoAll get only
        /// a caption.
        /// </summary>
        public m_ToolStripButtonTextBox Scale_AutoAll = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Scale_Divisions = new m_ToolStripButtonTextBox();
        /// <summary>
        /// The caption of this button is "Scale/Div". Scale_Scale_Div_Enter is the method that
        /// makes it the active item.
        /// </summary>
        public m_ToolStripButtonTextBox Scale_Scale_Div = new m_ToolStripButtonTextBox();
        // Display
        public m_ToolStripButtonTextBox Display_AllocateChannels = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Display_NumberOfTraces = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Display_AllocateTraces = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Display_Display = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Display_Data_MEM = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Display_Data_Math = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Display_MultiTrace = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Display_InvertColor = new m_ToolStripButtonTextBox();
        /// <summary>
        /// These four choices are captioned x1 to x4. Each one points back to
        /// Display_AllocateChannels through MotherItem_TB, and each one's Click handler makes that
        /// parent the active item before calling MenuBack_TB.
        /// </summary>
        public m_ToolStripButtonTextBox Display_AllocateChannels_1Block = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Display_AllocateChannels_2Block = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Display_AllocateChannels_3Block = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Display_AllocateChannels_4Block = new m_ToolStripButtonTextBox();
        /// <summary>
        /// There are sixteen trace-count choices, captioned 1 to 16. Each one has
        /// Display_NumberOfTraces as its MotherItem_TB, and each one's handler writes its own
        /// number into the parent's ItemValue text before going back.
        /// </summary>
        public m_ToolStripButtonTextBox Display_NumberOfTraces_1 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Display_NumberOfTraces_2 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Display_NumberOfTraces_3 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Display_NumberOfTraces_4 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Display_NumberOfTraces_5 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Display_NumberOfTraces_6 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Display_NumberOfTraces_7 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Display_NumberOfTraces_8 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Display_NumberOfTraces_9 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Display_NumberOfTraces_10 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Display_NumberOfTraces_11 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Display_NumberOfTraces_12 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Display_NumberOfTraces_13 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Display_NumberOfTraces_14 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Display_NumberOfTraces_15 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Display_NumberOfTraces_16 = new m_ToolStripButtonTextBox();
        /// <summary>
        /// These are the Allocate Traces choices, x1 to x4. They follow the same pattern as the
        /// Allocate Channels choices, but their parent is Display_AllocateTraces.
        /// </summary>
        public m_ToolStripButtonTextBox Display_AllocateTraces_1Block = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Display_AllocateTraces_2Block = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Display_AllocateTraces_3Block = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Display_AllocateTraces_4Block = new m_ToolStripButtonTextBox();
        // Average
        public m_ToolStripButtonTextBox Average_Restart = new m_ToolStripButtonTextBox();
        /// <summary>
        /// Three Average buttons take typed values, and each uses a different unit type. Avg Factor
        /// uses UnitType_None, Smo Aperture uses UnitType_Normal and IF BandWidth uses
        /// UnitType_Frequency.
        /// </summary>
        public m_ToolStripButtonTextBox Average_Factor = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Average_Averaging = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Average_SmoothAperture = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Average_Smoothing = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Average_IFBandWidth = new m_ToolStripButtonTextBox();
        // Calibration
        public m_ToolStripButtonTextBox Calibration_Correction = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Calibration_Calibrate = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Calibration_ECal = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Calibration_CalKit = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Calibration_LoadCalKit = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Calibration_Calibrate_1PortCal = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Calibration_Calibrate_2PortCal = new m_ToolStripButtonTextBox();
        /// <summary>
        /// Select Port opens a page of port choices. Open, Short and Load each show a text box.
        /// Done and Cancel get only a caption.
        /// </summary>
        public m_ToolStripButtonTextBox Calibration_Calibrate_1PortCal_SelectPort = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Calibration_Calibrate_1PortCal_Open = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Calibration_Calibrate_1PortCal_Short = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Calibration_Calibrate_1PortCal_Load = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Calibration_Calibrate_1PortCal_Done = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Calibration_Calibrate_1PortCal_Cancel = new m_ToolStripButtonTextBox();
        /// <summary>
        /// The port captions are assigned exactly as written in the constructor, including the
        /// asterisks. Port1, Port2 and the cancel item are placed on the Select Port page.
        /// </summary>
        public m_ToolStripButtonTextBox Calibration_Calibrate_1PortCal_SelectPort_Port1 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Calibration_Calibrate_1PortCal_SelectPort_Port2 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Calibration_Calibrate_1PortCal_SelectPort_Port3 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Calibration_Calibrate_1PortCal_SelectPort_Port4 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Calibration_Calibrate_1PortCal_SelectPort_Cancel = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Calibration_Calibrate_2PortCal_Reflection = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Calibration_Calibrate_2PortCal_Transmission = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Calibration_Calibrate_2PortCal_Isolation = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Calibration_Calibrate_2PortCal_Done = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Calibration_Calibrate_2PortCal_Cancel = new m_ToolStripButtonTextBox();
        /// <summary>
        /// Reflection standards, three for each port. Each shows a text box, and all of them plus a
        /// cancel item make up the seven-item Reflection page.
        /// </summary>
        public m_ToolStripButtonTextBox Calibration_Calibrate_2PortCal_Reflection_Port1_Open = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Calibration_Calibrate_2PortCal_Reflection_Port1_Short = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Calibration_Calibrate_2PortCal_Reflection_Port1_Load = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Calibration_Calibrate_2PortCal_Reflection_Port2_Open = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Calibration_Calibrate_2PortCal_Reflection_Port2_Short = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Calibration_Calibrate_2PortCal_Reflection_Port2_Load = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Calibration_Calibrate_2PortCal_Reflection_Cancel = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Calibration_Calibrate_2PortCal_Transmission_Port12 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Calibration_Calibrate_2PortCal_Transmission_Cancel = new m_ToolStripButtonTextBox();
        // Stimulus
        public m_ToolStripButtonTextBox Stimulus_Start = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Stimulus_Stop = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Stimulus_Center = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Stimulus_Span = new m_ToolStripButtonTextBox();
        // Sweep Setup
        public m_ToolStripButtonTextBox SweepSetup_Points = new m_ToolStripButtonTextBox();
        // Trigger
        public m_ToolStripButtonTextBox Trigger_Hold = new m_ToolStripButtonTextBox();
        /// <summary>
        /// The Trigger buttons all set IsShowEllipse and show no text box. Two captions contain a
        /// newline, so they are split across two lines.
        /// </summary>
        public m_ToolStripButtonTextBox Trigger_Single = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Trigger_Continuous = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Trigger_HoldAllChannels = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Trigger_ContinuousDispChannels = new m_ToolStripButtonTextBox();
        // Marker
        public m_ToolStripButtonTextBox Marker_Marker1 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Marker_Marker2 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Marker_Marker3 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Marker_Marker4 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Marker_Marker5 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Marker_Marker6 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Marker_Marker7 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Marker_Marker8 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Marker_Marker9 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Marker_MoreMarkers = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Marker_AllMarkersOFF = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Marker_RefMarker = new m_ToolStripButtonTextBox();
        // Marker Search
        public m_ToolStripButtonTextBox MarkerSearch_Max = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox MarkerSearch_Min = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox MarkerSearch_Peak = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox MarkerSearch_Target_Left = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox MarkerSearch_Target_Right = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox MarkerSearch_Target_Both = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox MarkerSearch_Target_Clear = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox MarkerSearch_Target_Value = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox MarkerSearch_Tracking = new m_ToolStripButtonTextBox();
        // Marker Function
        public m_ToolStripButtonTextBox MarkerFunction_Start = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox MarkerFunction_Stop = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox MarkerFunction_Center = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox MarkerFunction_Couple = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox MarkerFunction_Align = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox MarkerFunction_ShowFreq = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox MarkerFunction_Annotation = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox MarkerFunction_FontSize = new m_ToolStripButtonTextBox();
        // Analysis
        public m_ToolStripButtonTextBox Analysis_LimitTest = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Analysis_RippleTest = new m_ToolStripButtonTextBox();
        /// <summary>
        /// These are the Ripple Limit page buttons. Band, Value and Edit Limit each open a page of
        /// their own. State, Limit, Band, Value and Fail Sign show text boxes.
        /// </summary>
        public m_ToolStripButtonTextBox Analysis_RippleTest_State = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Analysis_RippleTest_Limit = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Analysis_RippleTest_Value = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Analysis_RippleTest_Band = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Analysis_RippleTest_EditLimit = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Analysis_RippleTest_FailSign = new m_ToolStripButtonTextBox();
        /// <summary>
        /// Twelve band choices captioned 1 to 12. In the constructor they get only a caption and
        /// are hosted on the Ripple Band page. No Click handler is attached to them there.
        /// </summary>
        public m_ToolStripButtonTextBox Analysis_RippleTest_Band_1 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Analysis_RippleTest_Band_2 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Analysis_RippleTest_Band_3 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Analysis_RippleTest_Band_4 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Analysis_RippleTest_Band_5 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Analysis_RippleTest_Band_6 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Analysis_RippleTest_Band_7 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Analysis_RippleTest_Band_8 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Analysis_RippleTest_Band_9 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Analysis_RippleTest_Band_10 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Analysis_RippleTest_Band_11 = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Analysis_RippleTest_Band_12 = new m_ToolStripButtonTextBox();
        /// <summary>
        /// The three Ripple Value options are OFF, Absolute and Margin. They become the Ripple
        /// Value page and get only a caption.
        /// </summary>
        public m_ToolStripButtonTextBox Analysis_RippleTest_Value_OFF = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Analysis_RippleTest_Value_Absolute = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Analysis_RippleTest_Value_Margin = new m_ToolStripButtonTextBox();
        /// <summary>
        /// The Edit Ripple Limit page holds five actions in this order: Delete, Add, Clear, Export
        /// and Import. Three of the captions contain a newline.
        /// </summary>
        public m_ToolStripButtonTextBox Analysis_RippleTest_EditLimit_Delete = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Analysis_RippleTest_EditLimit_Add = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Analysis_RippleTest_EditLimit_Clear = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Analysis_RippleTest_EditLimit_Export = new m_ToolStripButtonTextBox();
        public m_ToolStripButtonTextBox Analysis_RippleTest_EditLimit_Import = new m_ToolStripButtonTextBox();


        /// <summary>
        /// Builds the whole menu tree in one pass. It configures the buttons, builds the page
        /// arrays, shows the home page and then links and wires the page-opening buttons. No page
        /// array is rebuilt after construction, so a change to the menu layout belongs in this
        /// method.
        /// </summary>
        public MainMenu()
        {
            // Runs first so that the designer's sizes and the control's base font are in place.
            // The constructor sets the title label's own font and text after the designer has run,
            // so those later values are the ones that remain.
            InitializeComponent();

            // Subscribed before the home items are added further down, so the handler is called
            // for each of the thirteen home items that AddRange places on the strip. The handler
            // body is empty.
            toolStrip_Items.ItemAdded += new ToolStripItemEventHandler(toolStrip_Items_ItemAdded);

            //-- Home Menu --//
            // Response
            m_Measurement.Text = "Measurement";
            // Among the thirteen home buttons, only Measurement, Format and Marker Search
            // explicitly turn the text box on. The others set it to false, or leave it at the
            // control's default, as Marker Function and Analysis do.
            m_Measurement.IsShowTextBox = true;
            m_Measurement.IsShowTriangle = true;
            // Format
            m_Format.Text = "Format";
            m_Format.IsShowTextBox = true;
            m_Format.IsShowTriangle = true;
            // Scele
            m_Scale.Text = "Scale";
            m_Scale.IsShowTextBox = false;
            m_Scale.IsShowTriangle = true;
            // Display
            m_Display.Text = "Display";
            m_Display.IsShowTextBox = false;
            m_Display.IsShowTriangle = true;
            // Average
            m_Average.Text = "Average";
            m_Average.IsShowTextBox = false;
            m_Average.IsShowTriangle = true;
            // Calibration
            m_Calibration.Text = "Calibration";
            m_Calibration.IsShowTextBox = false;
            m_Calibration.IsShowTriangle = true;

            // Stimulus
            m_Stimulus.Text = "Stimulus";
            m_Stimulus.IsShowTextBox = false;
            m_Stimulus.IsShowTriangle = true;
            // Sweep Setup
            m_SweepSetup.Text = "Sweep Setup";
            m_SweepSetup.IsShowTextBox = false;
            m_SweepSetup.IsShowTriangle = true;
            // Trigger
            m_Trigger.Text = "Trigger";
            m_Trigger.IsShowTextBox = false;
            m_Trigger.IsShowTriangle = true;
            // Marker
            m_Marker.Text = "Marker";
            m_Marker.IsShowTextBox = false;
            m_Marker.IsShowTriangle = true;
            // Marker Search
            m_MarkerSearch.Text = "Marker Search";
            // Marker Search sets a text box but no triangle, and Marker Function and Analysis set
            // only some flags. So the home buttons do not share one set of display flags.
            m_MarkerSearch.IsShowTextBox = true;
            // Marker Function
            m_MarkerFunction.Text = "Marker Function";
            // Analysis
            m_Analysis.Text = "Analysis";
            m_Analysis.IsShowTriangle = true;

            // Home Menu
            m_HomeMenuItems = new ToolStripItem[]{
                new ToolStripControlHost(m_Measurement),
                new ToolStripControlHost(m_Format),
                new ToolStripControlHost(m_Scale),
                new ToolStripControlHost(m_Display),
                new ToolStripControlHost(m_Average),
                new ToolStripControlHost(m_Calibration),

                new ToolStripControlHost(m_Stimulus),
                new ToolStripControlHost(m_SweepSetup),
                new ToolStripControlHost(m_Trigger),
                new ToolStripControlHost(m_Marker),
                new ToolStripControlHost(m_MarkerSearch),
                new ToolStripControlHost(m_MarkerFunction),
                new ToolStripControlHost(m_Analysis)
            };

            //-- Response Menu --// 
            // Format
            Format_LogMag.Text = "Log Mag";
            // Most Format choices hide the text box and show the ellipse marker. Format_Smith
            // differs: it shows a text box and the triangle.
            Format_LogMag.IsShowTextBox = false;
            Format_LogMag.IsShowEllipse = true;
            Format_Phase.Text = "Phase";
            Format_Phase.IsShowTextBox = false;
            Format_Phase.IsShowEllipse = true;
            Format_GroupDelay.Text = "Group Delay";
            Format_GroupDelay.IsShowTextBox = false;
            Format_GroupDelay.IsShowEllipse = true;
            Format_Smith.Text = "Simith";
            Format_Smith.IsShowTextBox = true;
            Format_Smith.IsShowTriangle = true;
            Format_Polar.Text = "Polar";
            Format_Polar.IsShowTextBox = false;
            Format_Polar.IsShowEllipse = true;
            Format_LinMag.Text = "Lin Mag";
            Format_LinMag.IsShowTextBox = false;
            Format_LinMag.IsShowEllipse = true;
            Format_SWR.Text = "SWR";
            Format_SWR.IsShowTextBox = false;
            Format_SWR.IsShowEllipse = true;
            Format_Real.Text = "Real";
            Format_Real.IsShowTextBox = false;
            Format_Real.IsShowEllipse = true;
            Format_Imaginary.Text = "Imaginary";
            Format_Imaginary.IsShowTextBox = false;
            // The Format page then receives four choices built from these buttons, in this order:
            // Log Mag, Phase, Group Delay and SWR.
            Format_Imaginary.IsShowEllipse = true;

            // Format
            FormatSetup = new ToolStripItem[]{
                new ToolStripControlHost(Format_LogMag),
                new ToolStripControlHost(Format_Phase),
                new ToolStripControlHost(Format_GroupDelay),
                new ToolStripControlHost(Format_SWR)
                };
            // Scale
            Scale_Auto.Text = "Auto Scale";
            // Scale_Auto and Scale_AutoAll only get captions. The two value buttons below also set
            // IsEnableInput, InputBarTitle and UnitType.
            Scale_AutoAll.Text = "Auto Scale All";
            Scale_Divisions.Text = "Divisions";
            Scale_Divisions.IsShowTextBox = true;
            // The value-entry pattern used throughout the constructor: IsEnableInput turns entry
            // on, InputBarTitle holds the title text for that entry, and UnitType chooses the unit
            // set. UnitType_Frequency is used for stimulus, marker and IF bandwidth values,
            // UnitType_None for Avg Factor and Points, and UnitType_Normal for the rest.
            Scale_Divisions.IsEnableInput = true;
            Scale_Divisions.InputBarTitle  = "Number of Divisions" ;
            Scale_Divisions.UnitType = Base.Types.UnitType.UnitType_Normal;
            Scale_Scale_Div.Text = "Scale/Div";
            Scale_Scale_Div.IsShowTextBox = true;
            Scale_Scale_Div.IsEnableInput = true;
            Scale_Scale_Div.InputBarTitle = "Scale";
            Scale_Scale_Div.UnitType = Base.Types.UnitType.UnitType_Normal;

            // Scale
            ScaleSetup = new ToolStripItem[]{
                new ToolStripControlHost(Scale_Auto),
                new ToolStripControlHost(Scale_AutoAll),
                new ToolStripControlHost(Scale_Divisions),
                new ToolStripControlHost(Scale_Scale_Div)};
            //Display
            Display_AllocateChannels.Text = "Allocate\nChannels";
            // The caption contains a newline, so it spans two lines. The same text is used again
            // as this button's MenuTitle when it is wired further down.
            Display_AllocateChannels.IsShowTriangle = true;
            // Number of Traces shows a text box. Its ItemValue text is overwritten with the chosen
            // count by the sixteen child handlers.
            Display_NumberOfTraces.Text = "Number of Traces";
            Display_NumberOfTraces.IsShowTextBox = true;
            Display_AllocateTraces.Text = "Allocate\nTraces";
            Display_AllocateTraces.IsShowTriangle = true;
            Display_Display.Text = "Display";
            Display_Display.IsShowTextBox = true;
            Display_Data_MEM.Text = "Data -> Mem";
            Display_Data_MEM.IsShowTextBox = true;
            Display_Data_Math.Text = "Data Math";
            Display_Data_Math.IsShowTextBox = true;
            Display_MultiTrace.Text = "Multi Traces";
            Display_MultiTrace.IsShowTextBox = true;
            Display_InvertColor.Text = "Invert Color";
            Display_InvertColor.IsShowTextBox = true;
            // Display
            DisplaySetup = new ToolStripItem[]{
                new ToolStripControlHost(Display_AllocateChannels),
                new ToolStripControlHost(Display_NumberOfTraces),
                new ToolStripControlHost(Display_AllocateTraces),
                new ToolStripControlHost(Display_MultiTrace)};
            // Display - AllocateChannels
            Display_AllocateChannels_1Block.Text = "x1";
            // Each Allocate Channels choice sets its caption and flags, points MotherItem_TB at
            // Display_AllocateChannels and attaches its Click handler before it is wrapped in a
            // host. So each choice is complete by the time its page can be shown.
            Display_AllocateChannels_1Block.IsShowTextBox = false;
            Display_AllocateChannels_1Block.IsShowEllipse = true;
            Display_AllocateChannels_1Block.MotherItem_TB = Display_AllocateChannels;
            Display_AllocateChannels_1Block.Click += new EventHandler(Display_AllocateChannels_1Block_Click);
            Display_AllocateChannels_2Block.Text = "x2";
            Display_AllocateChannels_2Block.IsShowTextBox = false;
            Display_AllocateChannels_2Block.IsShowEllipse = true;
            Display_AllocateChannels_2Block.MotherItem_TB = Display_AllocateChannels;
            Display_AllocateChannels_2Block.Click += new EventHandler(Display_AllocateChannels_2Block_Click);
            Display_AllocateChannels_3Block.Text = "x3";
            Display_AllocateChannels_3Block.IsShowTextBox = false;
            Display_AllocateChannels_3Block.IsShowEllipse = true;
            Display_AllocateChannels_3Block.MotherItem_TB = Display_AllocateChannels;
            Display_AllocateChannels_3Block.Click += new EventHandler(Display_AllocateChannels_3Block_Click);
            Display_AllocateChannels_4Block.Text = "x4";
            Display_AllocateChannels_4Block.IsShowTextBox = false;
            Display_AllocateChannels_4Block.IsShowEllipse = true;
            Display_AllocateChannels_4Block.MotherItem_TB = Display_AllocateChannels;
            Display_AllocateChannels_4Block.Click += new EventHandler(Display_AllocateChannels_4Block_Click);
            Display_AllocateChannelsSetup = new ToolStripItem[]{
                new ToolStripControlHost(Display_AllocateChannels_1Block),
                new ToolStripControlHost(Display_AllocateChannels_2Block),
                new ToolStripControlHost(Display_AllocateChannels_3Block),
                new ToolStripControlHost(Display_AllocateChannels_4Block)};
            // Display - NumberOfTraces
            Display_NumberOfTraces_1.Text = "1";
            // The trace-count choices set only caption, parent and handler. Unlike the Allocate
            // choices, they leave IsShowTextBox and IsShowEllipse at the control's defaults.
            Display_NumberOfTraces_1.MotherItem_TB = Display_NumberOfTraces;
            Display_NumberOfTraces_1.Click += new EventHandler(Display_NumberOfTraces_1_Click);
            Display_NumberOfTraces_2.Text = "2";
            Display_NumberOfTraces_2.MotherItem_TB = Display_NumberOfTraces;
            Display_NumberOfTraces_2.Click += new EventHandler(Display_NumberOfTraces_2_Click);
            Display_NumberOfTraces_3.Text = "3";
            Display_NumberOfTraces_3.MotherItem_TB = Display_NumberOfTraces;
            Display_NumberOfTraces_3.Click += new EventHandler(Display_NumberOfTraces_3_Click);
            Display_NumberOfTraces_4.Text = "4";
            Display_NumberOfTraces_4.MotherItem_TB = Display_NumberOfTraces;
            Display_NumberOfTraces_4.Click += new EventHandler(Display_NumberOfTraces_4_Click);
            Display_NumberOfTraces_5.Text = "5";
            Display_NumberOfTraces_5.MotherItem_TB = Display_NumberOfTraces;
            Display_NumberOfTraces_5.Click += new EventHandler(Display_NumberOfTraces_5_Click);
            Display_NumberOfTraces_6.Text = "6";
            Display_NumberOfTraces_6.MotherItem_TB = Display_NumberOfTraces;
            Display_NumberOfTraces_6.Click += new EventHandler(Display_NumberOfTraces_6_Click);
            Display_NumberOfTraces_7.Text = "7";
            Display_NumberOfTraces_7.MotherItem_TB = Display_NumberOfTraces;
            Display_NumberOfTraces_7.Click += new EventHandler(Display_NumberOfTraces_7_Click);
            Display_NumberOfTraces_8.Text = "8";
            Display_NumberOfTraces_8.MotherItem_TB = Display_NumberOfTraces;
            Display_NumberOfTraces_8.Click += new EventHandler(Display_NumberOfTraces_8_Click);
            Display_NumberOfTraces_9.Text = "9";
            Display_NumberOfTraces_9.MotherItem_TB = Display_NumberOfTraces;
            Display_NumberOfTraces_9.Click += new EventHandler(Display_NumberOfTraces_9_Click);
            Display_NumberOfTraces_10.Text = "10";
            Display_NumberOfTraces_10.MotherItem_TB = Display_NumberOfTraces;
            Display_NumberOfTraces_10.Click += new EventHandler(Display_NumberOfTraces_10_Click);
            Display_NumberOfTraces_11.Text = "11";
            Display_NumberOfTraces_11.MotherItem_TB = Display_NumberOfTraces;
            Display_NumberOfTraces_11.Click += new EventHandler(Display_NumberOfTraces_11_Click);
            Display_NumberOfTraces_12.Text = "12";
            Display_NumberOfTraces_12.MotherItem_TB = Display_NumberOfTraces;
            Display_NumberOfTraces_12.Click += new EventHandler(Display_NumberOfTraces_12_Click);
            Display_NumberOfTraces_13.Text = "13";
            Display_NumberOfTraces_13.MotherItem_TB = Display_NumberOfTraces;
            Display_NumberOfTraces_13.Click += new EventHandler(Display_NumberOfTraces_13_Click);
            Display_NumberOfTraces_14.Text = "14";
            Display_NumberOfTraces_14.MotherItem_TB = Display_NumberOfTraces;
            Display_NumberOfTraces_14.Click += new EventHandler(Display_NumberOfTraces_14_Click);
            Display_NumberOfTraces_15.Text = "15";
            Display_NumberOfTraces_15.MotherItem_TB = Display_NumberOfTraces;
            Display_NumberOfTraces_15.Click += new EventHandler(Display_NumberOfTraces_15_Click);
            Display_NumberOfTraces_16.Text = "16";
            Display_NumberOfTraces_16.MotherItem_TB = Display_NumberOfTraces;
            Display_NumberOfTraces_16.Click += new EventHandler(Display_NumberOfTraces_16_Click);
            Display_NumberOfTracesSetup = new ToolStripItem[]{
                new ToolStripControlHost(Display_NumberOfTraces_1),
                new ToolStripControlHost(Display_NumberOfTraces_2),
                new ToolStripControlHost(Display_NumberOfTraces_3),
                new ToolStripControlHost(Display_NumberOfTraces_4),
                new ToolStripControlHost(Display_NumberOfTraces_5),
                new ToolStripControlHost(Display_NumberOfTraces_6),
                new ToolStripControlHost(Display_NumberOfTraces_7),
                new ToolStripControlHost(Display_NumberOfTraces_8),
                new ToolStripControlHost(Display_NumberOfTraces_9),
                new ToolStripControlHost(Display_NumberOfTraces_10),
                new ToolStripControlHost(Display_NumberOfTraces_11),
                new ToolStripControlHost(Display_NumberOfTraces_12),
                new ToolStripControlHost(Display_NumberOfTraces_13),
                new ToolStripControlHost(Display_NumberOfTraces_14),
                new ToolStripControlHost(Display_NumberOfTraces_15),
                new ToolStripControlHost(Display_NumberOfTraces_16)
            };
            // Display - AllocateTraces
            Display_AllocateTraces_1Block.Text = "x1";
            // Allocate Traces choices repeat the Allocate Channels pattern: ellipse on, text box
            // off, parent Display_AllocateTraces and one Click handler each.
            Display_AllocateTraces_1Block.IsShowTextBox = false;
            Display_AllocateTraces_1Block.IsShowEllipse = true;
            Display_AllocateTraces_1Block.MotherItem_TB = Display_AllocateTraces;
            Display_AllocateTraces_1Block.Click += new EventHandler(Display_AllocateTraces_1Block_Click);
            Display_AllocateTraces_2Block.Text = "x2";
            Display_AllocateTraces_2Block.IsShowTextBox = false;
            Display_AllocateTraces_2Block.IsShowEllipse = true;
            Display_AllocateTraces_2Block.MotherItem_TB = Display_AllocateTraces;
            Display_AllocateTraces_2Block.Click += new EventHandler(Display_AllocateTraces_2Block_Click);
            Display_AllocateTraces_3Block.Text = "x3";
            Display_AllocateTraces_3Block.IsShowTextBox = false;
            Display_AllocateTraces_3Block.IsShowEllipse = true;
            Display_AllocateTraces_3Block.MotherItem_TB = Display_AllocateTraces;
            Display_AllocateTraces_3Block.Click += new EventHandler(Display_AllocateTraces_3Block_Click);
            Display_AllocateTraces_4Block.Text = "x4";
            Display_AllocateTraces_4Block.IsShowTextBox = false;
            Display_AllocateTraces_4Block.IsShowEllipse = true;
            Display_AllocateTraces_4Block.MotherItem_TB = Display_AllocateTraces;
            Display_AllocateTraces_4Block.Click += new EventHandler(Display_AllocateTraces_4Block_Click);
            Display_AllocateTracesSetup = new ToolStripItem[]{
                new ToolStripControlHost(Display_AllocateTraces_1Block),
                new ToolStripControlHost(Display_AllocateTraces_2Block),
                new ToolStripControlHost(Display_AllocateTraces_3Block),
                new ToolStripControlHost(Display_AllocateTraces_4Block)};

            // Average
            Average_Restart.Text = "Averaging\nRestart";
            // The Averaging Restart caption uses a newline to split across two lines. The button
            // gets no other setting.
            Average_Factor.Text = "Avg Factor";
            Average_Factor.IsShowTextBox = true;

            // The entry settings come right after the caption and text box flag, in the same
            // three-step order used for the other value buttons.
            Average_Factor.IsEnableInput = true;
            Average_Factor.InputBarTitle = "Averaging Factor";
            Average_Factor.UnitType = Base.Types.UnitType.UnitType_None;

            Average_Averaging.Text = "Averaging";
            Average_Averaging.IsShowTextBox = true;
            Average_SmoothAperture.Text = "Smo Aperture";
            Average_SmoothAperture.IsShowTextBox = true;

            // The aperture uses UnitType_Normal, while the IF bandwidth below uses
            // UnitType_Frequency, so each field is entered in its own unit set.
            Average_SmoothAperture.IsEnableInput = true;
            Average_SmoothAperture.InputBarTitle = "Smoothing Aperture";
            Average_SmoothAperture.UnitType = Base.Types.UnitType.UnitType_Normal;

            Average_Smoothing.Text = "Smoothing";
            Average_Smoothing.IsShowTextBox = true;
            Average_IFBandWidth.Text = "IF BandWidth";
            Average_IFBandWidth.IsShowTextBox = true;

            Average_IFBandWidth.IsEnableInput = true;
            Average_IFBandWidth.InputBarTitle = "IF Bandwidth";
            Average_IFBandWidth.UnitType = Base.Types.UnitType.UnitType_Frequency;



            // Average
            AverageSetup = new ToolStripItem[]{
                new ToolStripControlHost(Average_Factor),
                new ToolStripControlHost(Average_Averaging),
                new ToolStripControlHost(Average_IFBandWidth)
            };

            // Calibration
            Calibration_Correction.Text = "Correction";
            // Correction, Cal Kit and Load Cal Kit show a text box. Calibrate, ECal and Cal Kit
            // show the triangle.
            Calibration_Correction.IsShowTextBox = true;

            Calibration_Calibrate.Text = "Calibrate";
            Calibration_Calibrate.IsShowTriangle = true;

            Calibration_ECal.Text = "ECal";
            Calibration_ECal.IsShowTriangle = true;

            Calibration_CalKit.Text = "Cal Kit";
            Calibration_CalKit.IsShowTextBox = true;
            Calibration_CalKit.IsShowTriangle = true;

            Calibration_LoadCalKit.Text = "Load Cal Kit";
            Calibration_LoadCalKit.IsShowTextBox = true;


            // Calibration
            CalibrationSetup = new ToolStripItem[]{
                new ToolStripControlHost(Calibration_Correction),
                new ToolStripControlHost(Calibration_Calibrate),
                new ToolStripControlHost(Calibration_ECal),

                new ToolStripControlHost(Calibration_CalKit),
                new ToolStripControlHost(Calibration_LoadCalKit)
            };


            // The two calibration types both show a text box and a triangle. Each one later
            // becomes a page-opening button whose MotherItem_TB is Calibration_Calibrate.
            Calibration_Calibrate_1PortCal.Text = "1-Port Cal";
            Calibration_Calibrate_1PortCal.IsShowTextBox = true;
            Calibration_Calibrate_1PortCal.IsShowTriangle = true;
            Calibration_Calibrate_2PortCal.Text = "2-Port Cal";
            Calibration_Calibrate_2PortCal.IsShowTriangle = true;
            Calibration_Calibrate_2PortCal.IsShowTextBox = true;

            Calibration_Calibrate_Setup = new ToolStripItem[]{
                new ToolStripControlHost(Calibration_Calibrate_1PortCal),
                new ToolStripControlHost(Calibration_Calibrate_2PortCal)
            };

            // Select Port shows a text box and a triangle, and it opens the port-choice page.
            // Open, Short and Load show a text box. Done and Cancel get only a caption.
            Calibration_Calibrate_1PortCal_SelectPort.Text = "Select Port";
            Calibration_Calibrate_1PortCal_SelectPort.IsShowTextBox = true;
            Calibration_Calibrate_1PortCal_SelectPort.IsShowTriangle = true;

            Calibration_Calibrate_1PortCal_Open.Text = "Open";
            Calibration_Calibrate_1PortCal_Open.IsShowTextBox = true;
            Calibration_Calibrate_1PortCal_Short.Text = "Short";
            Calibration_Calibrate_1PortCal_Short.IsShowTextBox = true;
            Calibration_Calibrate_1PortCal_Load.Text = "Load";
            Calibration_Calibrate_1PortCal_Load.IsShowTextBox = true;
            Calibration_Calibrate_1PortCal_Done.Text = "Done";
            Calibration_Calibrate_1PortCal_Cancel.Text = "Cancle";

            Calibration_Calibrate_1PortCal_Setup = new ToolStripItem[]{
                new ToolStripControlHost(Calibration_Calibrate_1PortCal_SelectPort),
                new ToolStripControlHost(Calibration_Calibrate_1PortCal_Open),
                new ToolStripControlHost(Calibration_Calibrate_1PortCal_Short),
                new ToolStripControlHost(Calibration_Calibrate_1PortCal_Load),
                new ToolStripControlHost(Calibration_Calibrate_1PortCal_Done),
                new ToolStripControlHost(Calibration_Calibrate_1PortCal_Cancel)
            };

            // Each port choice sets IsShowEllipse. The captions are kept exactly as these strings.
            Calibration_Calibrate_1PortCal_SelectPort_Port1.Text = "1*";
            Calibration_Calibrate_1PortCal_SelectPort_Port1.IsShowEllipse = true;
            Calibration_Calibrate_1PortCal_SelectPort_Port2.Text = "2";
            Calibration_Calibrate_1PortCal_SelectPort_Port2.IsShowEllipse = true;
            Calibration_Calibrate_1PortCal_SelectPort_Port3.Text = "3*";
            Calibration_Calibrate_1PortCal_SelectPort_Port3.IsShowEllipse = true;
            Calibration_Calibrate_1PortCal_SelectPort_Port4.Text = "4*";
            Calibration_Calibrate_1PortCal_SelectPort_Port4.IsShowEllipse = true;
            Calibration_Calibrate_1PortCal_SelectPort_Cancel.Text = "Cancle";

            
            // The Select Port page holds three hosted items in this order: Port1, Port2 and the
            // cancel item.
            Calibration_Calibrate_1PortCal_SelectPort_Setup = new ToolStripItem[]{
                new ToolStripControlHost(Calibration_Calibrate_1PortCal_SelectPort_Port1),
                new ToolStripControlHost(Calibration_Calibrate_1PortCal_SelectPort_Port2),
                new ToolStripControlHost(Calibration_Calibrate_1PortCal_SelectPort_Cancel)
            }
            ;

            // Reflection and Transmission open their own pages. Isolation has a two-line caption
            // and the triangle, but it is not given MenuItems in the constructor.
            Calibration_Calibrate_2PortCal_Reflection.Text = "Reflection";
            Calibration_Calibrate_2PortCal_Reflection.IsShowTriangle = true;

            Calibration_Calibrate_2PortCal_Transmission.Text = "Transmission";
            Calibration_Calibrate_2PortCal_Transmission.IsShowTriangle = true;

            Calibration_Calibrate_2PortCal_Isolation.Text = "Isolation\n(Optional)";
            Calibration_Calibrate_2PortCal_Isolation.IsShowTriangle = true;

            Calibration_Calibrate_2PortCal_Done.Text = "Done";
            Calibration_Calibrate_2PortCal_Cancel.Text = "Cancle";

            // The 2-Port Cal page holds five items, in the order the steps are listed: Reflection,
            // Transmission, Isolation, Done and Cancel.
            Calibration_Calibrate_2PortCal_Setup = new ToolStripItem[]{
                new ToolStripControlHost(Calibration_Calibrate_2PortCal_Reflection),
                new ToolStripControlHost(Calibration_Calibrate_2PortCal_Transmission),
                new ToolStripControlHost(Calibration_Calibrate_2PortCal_Isolation),
                new ToolStripControlHost(Calibration_Calibrate_2PortCal_Done),
                new ToolStripControlHost(Calibration_Calibrate_2PortCal_Cancel)

            };


            // The Reflection standards come in Open, Short and Load order, first for port 1 and
            // then for port 2. Each standard shows a text box.
            Calibration_Calibrate_2PortCal_Reflection_Port1_Open.Text = "Port1 Open";
            Calibration_Calibrate_2PortCal_Reflection_Port1_Open.IsShowTextBox = true;
            Calibration_Calibrate_2PortCal_Reflection_Port1_Short.Text = "Port1 Short";
            Calibration_Calibrate_2PortCal_Reflection_Port1_Short.IsShowTextBox = true;
            Calibration_Calibrate_2PortCal_Reflection_Port1_Load.Text = "Port1 Load";
            Calibration_Calibrate_2PortCal_Reflection_Port1_Load.IsShowTextBox = true;

            Calibration_Calibrate_2PortCal_Reflection_Port2_Open.Text = "Port2 Open";
            Calibration_Calibrate_2PortCal_Reflection_Port2_Open.IsShowTextBox = true;
            Calibration_Calibrate_2PortCal_Reflection_Port2_Short.Text = "Port2 Short";
            Calibration_Calibrate_2PortCal_Reflection_Port2_Short.IsShowTextBox = true;
            Calibration_Calibrate_2PortCal_Reflection_Port2_Load.Text = "Port2 Load";
            Calibration_Calibrate_2PortCal_Reflection_Port2_Load.IsShowTextBox = true;

            Calibration_Calibrate_2PortCal_Reflection_Cancel.Text = "Cancle";

            // The Reflection page: the six port standards followed by the cancel item, seven
            // entries in all.
            Calibration_Calibrate_2PortCal_Reflection_Setup = new ToolStripItem[]{
                new ToolStripControlHost(Calibration_Calibrate_2PortCal_Reflection_Port1_Open),
                new ToolStripControlHost(Calibration_Calibrate_2PortCal_Reflection_Port1_Short),
                new ToolStripControlHost(Calibration_Calibrate_2PortCal_Reflection_Port1_Load),
                new ToolStripControlHost(Calibration_Calibrate_2PortCal_Reflection_Port2_Open),
                new ToolStripControlHost(Calibration_Calibrate_2PortCal_Reflection_Port2_Short),
                new ToolStripControlHost(Calibration_Calibrate_2PortCal_Reflection_Port2_Load),
                new ToolStripControlHost(Calibration_Calibrate_2PortCal_Reflection_Cancel)
            };

            // The Transmission page has only two entries: the Port12 Thru standard, which shows a
            // text box, and a cancel item.
            Calibration_Calibrate_2PortCal_Transmission_Port12.Text = "Port12 Thru";
            Calibration_Calibrate_2PortCal_Transmission_Port12.IsShowTextBox = true;
            Calibration_Calibrate_2PortCal_Transmission_Cancel.Text = "Cancle";

            Calibration_Calibrate_2PortCal_Transmission_Setup = new ToolStripItem[]{
                new ToolStripControlHost(Calibration_Calibrate_2PortCal_Transmission_Port12),
                new ToolStripControlHost(Calibration_Calibrate_2PortCal_Transmission_Cancel)
            };


            // Stimulus
            Stimulus_Start.Text = "Start";
            // Stimulus Start, Stop, Center and Span share one pattern. Each one shows a text box,
            // takes frequency input, and uses its caption as its entry title.
            Stimulus_Start.IsShowTextBox = true;
            Stimulus_Start.IsEnableInput = true;
            Stimulus_Start.InputBarTitle = "Start";
            Stimulus_Start.UnitType = Base.Types.UnitType.UnitType_Frequency;

            Stimulus_Stop.Text = "Stop";
            Stimulus_Stop.IsShowTextBox = true;
            Stimulus_Stop.IsEnableInput = true;
            Stimulus_Stop.InputBarTitle = "Stop";
            Stimulus_Stop.UnitType = Base.Types.UnitType.UnitType_Frequency;

            Stimulus_Center.Text = "Center";
            Stimulus_Center.IsShowTextBox = true;
            Stimulus_Center.IsEnableInput = true;
            Stimulus_Center.InputBarTitle = "Center";
            Stimulus_Center.UnitType = Base.Types.UnitType.UnitType_Frequency;


            Stimulus_Span.Text = "Span";
            Stimulus_Span.IsShowTextBox = true;
            Stimulus_Span.IsEnableInput = true;
            Stimulus_Span.InputBarTitle = "Span";
            Stimulus_Span.UnitType = Base.Types.UnitType.UnitType_Frequency;



            // Stimulus
            StimulusSetup = new ToolStripItem[]{
                new ToolStripControlHost(Stimulus_Start),
                new ToolStripControlHost(Stimulus_Stop),
                new ToolStripControlHost(Stimulus_Center),
                new ToolStripControlHost(Stimulus_Span)};




            // Sweep Setup
            SweepSetup_Points.Text = "Points";
            // Points is the only button on the Sweep Setup page. It takes a count with
            // UnitType_None and the title "Number of Points".
            SweepSetup_Points.IsShowTextBox = true;

            SweepSetup_Points.IsEnableInput = true;
            SweepSetup_Points.InputBarTitle = "Number of Points";
            SweepSetup_Points.UnitType = Base.Types.UnitType.UnitType_None;

            // Sweep Setup
            SweepSetupSetup = new ToolStripItem[]{
                new ToolStripControlHost(SweepSetup_Points)};
            // Trigger
            Trigger_Hold.Text = "Hold";
            // All five Trigger choices use the ellipse marker. The last two split their captions
            // over two lines with a newline.
            Trigger_Hold.IsShowEllipse = true;
            Trigger_Single.Text = "Single";
            Trigger_Single.IsShowEllipse = true;
            Trigger_Continuous.Text = "Continuous";
            Trigger_Continuous.IsShowEllipse = true;
            Trigger_HoldAllChannels.Text = "Hold\nAll Channels";
            Trigger_HoldAllChannels.IsShowEllipse = true;
            Trigger_ContinuousDispChannels.Text = "Continuous\nDisp Channels";
            Trigger_ContinuousDispChannels.IsShowEllipse = true;

            // Trigger
            TriggerSetup = new ToolStripItem[]{
                new ToolStripControlHost(Trigger_Hold),
                new ToolStripControlHost(Trigger_Single),
                new ToolStripControlHost(Trigger_Continuous),
                new ToolStripControlHost(Trigger_HoldAllChannels),
                new ToolStripControlHost(Trigger_ContinuousDispChannels)
                              };
            // Marker
            Marker_Marker1.Text = "Marker 1";
            // The nine marker buttons take frequency input. Each entry title repeats its own
            // caption, for example "Marker 3" for Marker_Marker3.
            Marker_Marker1.IsShowTextBox = true;

            Marker_Marker1.IsEnableInput = true;
            Marker_Marker1.InputBarTitle = "Marker 1";
            Marker_Marker1.UnitType = Base.Types.UnitType.UnitType_Frequency;


            Marker_Marker2.Text = "Marker 2";
            Marker_Marker2.IsShowTextBox = true;
            Marker_Marker2.IsEnableInput = true;
            Marker_Marker2.InputBarTitle = "Marker 2";
            Marker_Marker2.UnitType = Base.Types.UnitType.UnitType_Frequency;
            Marker_Marker3.Text = "Marker 3";
            Marker_Marker3.IsShowTextBox = true;
            Marker_Marker3.IsEnableInput = true;
            Marker_Marker3.InputBarTitle = "Marker 3";
            Marker_Marker3.UnitType = Base.Types.UnitType.UnitType_Frequency;

            Marker_Marker4.Text = "Marker 4";
            Marker_Marker4.IsShowTextBox = true;

            Marker_Marker4.IsEnableInput = true;
            Marker_Marker4.InputBarTitle = "Marker 4";
            Marker_Marker4.UnitType = Base.Types.UnitType.UnitType_Frequency;
            Marker_Marker5.Text = "Marker 5";
            Marker_Marker5.IsShowTextBox = true;
            Marker_Marker5.IsEnableInput = true;
            Marker_Marker5.InputBarTitle = "Marker 5";
            Marker_Marker5.UnitType = Base.Types.UnitType.UnitType_Frequency;

            Marker_Marker6.Text = "Marker 6";
            Marker_Marker6.IsShowTextBox = true;

            Marker_Marker6.IsEnableInput = true;
            Marker_Marker6.InputBarTitle = "Marker 6";
            Marker_Marker6.UnitType = Base.Types.UnitType.UnitType_Frequency;
            Marker_Marker7.Text = "Marker 7";
            Marker_Marker7.IsShowTextBox = true;
            Marker_Marker7.IsEnableInput = true;
            Marker_Marker7.InputBarTitle = "Marker 7";
            Marker_Marker7.UnitType = Base.Types.UnitType.UnitType_Frequency;

            Marker_Marker8.Text = "Marker 8";
            Marker_Marker8.IsShowTextBox = true;

            Marker_Marker8.IsEnableInput = true;
            Marker_Marker8.InputBarTitle = "Marker 8";
            Marker_Marker8.UnitType = Base.Types.UnitType.UnitType_Frequency;
            Marker_Marker9.Text = "Marker 9";
            Marker_Marker9.IsShowTextBox = true;
            Marker_Marker9.IsEnableInput = true;
            Marker_Marker9.InputBarTitle = "Marker 9";
            Marker_Marker9.UnitType = Base.Types.UnitType.UnitType_Frequency;

            // More Markers shows a text box. All OFF gets only a caption. Ref Marker takes
            // frequency input titled "Reference Marker".
            Marker_MoreMarkers.Text = "More Markers";
            Marker_MoreMarkers.IsShowTextBox = true;
            Marker_AllMarkersOFF.Text = "All OFF";
            Marker_RefMarker.Text = "Ref Marker";
            Marker_RefMarker.IsShowTextBox = true;
            Marker_RefMarker.IsEnableInput = true;
            Marker_RefMarker.InputBarTitle = "Reference Marker";
            Marker_RefMarker.UnitType = Base.Types.UnitType.UnitType_Frequency;


            

            // Marker
            MarkerSetup = new ToolStripItem[]{
                new ToolStripControlHost(Marker_Marker1),
                new ToolStripControlHost(Marker_Marker2),
                new ToolStripControlHost(Marker_Marker3),
                new ToolStripControlHost(Marker_Marker4),
                new ToolStripControlHost(Marker_Marker5),
                new ToolStripControlHost(Marker_Marker6),
                new ToolStripControlHost(Marker_Marker7),
                new ToolStripControlHost(Marker_Marker8),
                new ToolStripControlHost(Marker_Marker9),
                new ToolStripControlHost(Marker_AllMarkersOFF)};

            // Max, Min and Peak use the ellipse marker. The search-left, search-right, search-all
            // and clear buttons get only captions.
            MarkerSearch_Max.Text = "Max";
            MarkerSearch_Max.IsShowEllipse = true;
            MarkerSearch_Min.Text = "Min";
            MarkerSearch_Min.IsShowEllipse = true;
            MarkerSearch_Peak.Text = "Peak";
            MarkerSearch_Peak.IsShowEllipse = true;
            MarkerSearch_Target_Left.Text = "Search Left";
            MarkerSearch_Target_Right.Text = "Search Right";
            MarkerSearch_Target_Both.Text = "Search All";
            MarkerSearch_Target_Clear.Text = "Clear Target";
            MarkerSearch_Target_Value.Text = "Target Value";
            // Target Value combines the ellipse marker, a text box and a UnitType_Normal entry
            // titled "Target Value". No other Marker Search button takes input.
            MarkerSearch_Target_Value.IsShowEllipse = true;
            MarkerSearch_Target_Value.IsShowTextBox = true;

            MarkerSearch_Target_Value.IsEnableInput = true;
            MarkerSearch_Target_Value.InputBarTitle = "Target Value";
            MarkerSearch_Target_Value.UnitType = Base.Types.UnitType.UnitType_Normal;


            // Tracking shows a text box. The Marker Search page lists nine entries, with Target
            // Value placed before the four search actions.
            MarkerSearch_Tracking.Text = "Tracking";
            MarkerSearch_Tracking.IsShowTextBox = true;
            
            // Marker Search
            MarkerSearchSetup = new ToolStripItem[]{
                new ToolStripControlHost(MarkerSearch_Max),
                new ToolStripControlHost(MarkerSearch_Min),
                new ToolStripControlHost(MarkerSearch_Peak),
                new ToolStripControlHost(MarkerSearch_Target_Value),
                new ToolStripControlHost(MarkerSearch_Target_Left),
                new ToolStripControlHost(MarkerSearch_Target_Right),
                new ToolStripControlHost(MarkerSearch_Target_Both),
                new ToolStripControlHost(MarkerSearch_Target_Clear),
                new ToolStripControlHost(MarkerSearch_Tracking)
            };
            // Marker Functions
            MarkerFunction_Start.Text = "Marker ->\nStart";
            // The three "Marker ->" captions each contain a newline. Couple, Align and Display
            // Freq show text boxes. Annotation Options sets the triangle.
            MarkerFunction_Stop.Text = "Marker ->\nStop";
            MarkerFunction_Center.Text = "Marker ->\nCenter";
            MarkerFunction_Couple.Text = "Couple";
            MarkerFunction_Couple.IsShowTextBox = true;
            MarkerFunction_Align.Text = "Align";
            MarkerFunction_Align.IsShowTextBox = true;
            MarkerFunction_ShowFreq.Text = "Display Freq";
            MarkerFunction_ShowFreq.IsShowTextBox = true;
            MarkerFunction_Annotation.Text = "Annotation\n Options";
            MarkerFunction_Annotation.IsShowTriangle = true;
            // Font Size takes a UnitType_Normal entry. Its InputBarTitle is assigned before
            // IsEnableInput, unlike the other value buttons.
            MarkerFunction_FontSize.Text = "Font Size";
            MarkerFunction_FontSize.IsShowTextBox = true;
            MarkerFunction_FontSize.InputBarTitle = "Font Size";
            MarkerFunction_FontSize.IsEnableInput = true;
            MarkerFunction_FontSize.UnitType = Base.Types.UnitType.UnitType_Normal;
            // Marker Functions
            MarkerFunctionSetup = new ToolStripItem[]{
                new ToolStripControlHost(MarkerFunction_Start),
                new ToolStripControlHost(MarkerFunction_Stop),
                new ToolStripControlHost(MarkerFunction_Center),
                new ToolStripControlHost(MarkerFunction_Couple),
                new ToolStripControlHost(MarkerFunction_Align),
                new ToolStripControlHost(MarkerFunction_ShowFreq),
                new ToolStripControlHost(MarkerFunction_FontSize)
            };


            // Response - S11
            Response_S11.Text = "S11";
            // Each S-parameter button hides the text box and shows the ellipse marker. The four
            // are then hosted as the Measurement page in S11, S12, S21, S22 order.
            Response_S11.IsShowTextBox = false;
            Response_S11.IsShowEllipse = true;
            // Response - S12
            Response_S12.Text = "S12";
            Response_S12.IsShowTextBox = false;
            Response_S12.IsShowEllipse = true;
            // Response - S21
            Response_S21.Text = "S21";
            Response_S21.IsShowTextBox = false;
            Response_S21.IsShowEllipse = true;
            // Response - S22
            Response_S22.Text = "S22";
            Response_S22.IsShowTextBox = false;
            Response_S22.IsShowEllipse = true;
            // This array becomes m_Measurement.MenuItems when the home buttons are wired.
            MeasurementSetup = new ToolStripItem[]{
                new ToolStripControlHost(Response_S11),
                new ToolStripControlHost(Response_S12),
                new ToolStripControlHost(Response_S21),
                new ToolStripControlHost(Response_S22)};


            // Limit Test and Ripple Limit both use the ellipse marker. Ripple Limit also becomes a
            // page-opening button whose MotherItem_TB is m_Analysis.
            Analysis_LimitTest.Text = "Limit Test";
            Analysis_LimitTest.IsShowEllipse = true;
            Analysis_RippleTest.Text = "Ripple Limit";
            Analysis_RippleTest.IsShowEllipse = true;

            // Response - Analysis
            AnalysisSetup = new ToolStripItem[]
            {
                new ToolStripControlHost(Analysis_LimitTest),
                new ToolStripControlHost(Analysis_RippleTest)
            };


            // The Ripple Limit page buttons are set up here. State, Limit, Value, Band and Fail
            // Sign show text boxes, while Edit Ripple Limit gets only a caption.
            Analysis_RippleTest_State.Text = "Ripple Limit Test";
            Analysis_RippleTest_State.IsShowTextBox = true;
            Analysis_RippleTest_Limit.Text = "Ripple Limit";
            Analysis_RippleTest_Limit.IsShowTextBox = true;
            Analysis_RippleTest_Value.Text = "Ripple Value";
            Analysis_RippleTest_Value.IsShowTextBox = true;
            Analysis_RippleTest_Band.Text = "Ripple Band";
            Analysis_RippleTest_Band.IsShowTextBox = true;
            Analysis_RippleTest_EditLimit.Text = "Edit Ripple Limit";
            Analysis_RippleTest_FailSign.Text = "Fail Sign";
            Analysis_RippleTest_FailSign.IsShowTextBox = true;



            // Response - Analysis - Ripple Test
            Analysis_RippleTestSetup = new ToolStripItem[]
            {
                new ToolStripControlHost(Analysis_RippleTest_State),
                new ToolStripControlHost(Analysis_RippleTest_Limit),
                new ToolStripControlHost(Analysis_RippleTest_Value),
                new ToolStripControlHost(Analysis_RippleTest_Band),
                new ToolStripControlHost(Analysis_RippleTest_EditLimit),
                new ToolStripControlHost(Analysis_RippleTest_FailSign)
            };



            // Band choices 1 to 12 get captions only. Their order in the array below sets their
            // order on the Ripple Band page.
            Analysis_RippleTest_Band_1.Text = "1";
            Analysis_RippleTest_Band_2.Text = "2";
            Analysis_RippleTest_Band_3.Text = "3";
            Analysis_RippleTest_Band_4.Text = "4";
            Analysis_RippleTest_Band_5.Text = "5";
            Analysis_RippleTest_Band_6.Text = "6";
            Analysis_RippleTest_Band_7.Text = "7";
            Analysis_RippleTest_Band_8.Text = "8";
            Analysis_RippleTest_Band_9.Text = "9";
            Analysis_RippleTest_Band_10.Text = "10";
            Analysis_RippleTest_Band_11.Text = "11";
            Analysis_RippleTest_Band_12.Text = "12";




            // The Ripple Band page holds twelve hosted buttons. It becomes the MenuItems of
            // Analysis_RippleTest_Band.
            Analysis_RippleTest_BandSetup = new ToolStripItem[]
            {        
                new ToolStripControlHost(Analysis_RippleTest_Band_1),
                new ToolStripControlHost(Analysis_RippleTest_Band_2),
                new ToolStripControlHost(Analysis_RippleTest_Band_3),
                new ToolStripControlHost(Analysis_RippleTest_Band_4),
                new ToolStripControlHost(Analysis_RippleTest_Band_5),
                new ToolStripControlHost(Analysis_RippleTest_Band_6),
                new ToolStripControlHost(Analysis_RippleTest_Band_7),
                new ToolStripControlHost(Analysis_RippleTest_Band_8),
                new ToolStripControlHost(Analysis_RippleTest_Band_9),
                new ToolStripControlHost(Analysis_RippleTest_Band_10),
                new ToolStripControlHost(Analysis_RippleTest_Band_11),
                new ToolStripControlHost(Analysis_RippleTest_Band_12)
            };



            // The three Ripple Value options are hosted in OFF, Absolute, Margin order as the page
            // of Analysis_RippleTest_Value.
            Analysis_RippleTest_Value_OFF.Text = "OFF";
            Analysis_RippleTest_Value_Absolute.Text = "Absolute";
            Analysis_RippleTest_Value_Margin.Text = "Margin";
            Analysis_RippleTest_ValueSetup = new ToolStripItem[]
            {
                new ToolStripControlHost(Analysis_RippleTest_Value_OFF),
                new ToolStripControlHost(Analysis_RippleTest_Value_Absolute),
                new ToolStripControlHost(Analysis_RippleTest_Value_Margin)
            };



            // The Edit Ripple Limit action captions. Clear, Export and Import use newlines to
            // break their captions.
            Analysis_RippleTest_EditLimit_Delete.Text = "Delete";
            Analysis_RippleTest_EditLimit_Add.Text = "Add";
            Analysis_RippleTest_EditLimit_Clear.Text = "Clear\nRipple Test Table";
            Analysis_RippleTest_EditLimit_Export.Text = "Export to\nXML File";
            Analysis_RippleTest_EditLimit_Import.Text = "Import from\nXML File";
            Analysis_RippleTest_EditLimitSetup = new ToolStripItem[]
            {
                new ToolStripControlHost(Analysis_RippleTest_EditLimit_Delete),
                new ToolStripControlHost(Analysis_RippleTest_EditLimit_Add),
                new ToolStripControlHost(Analysis_RippleTest_EditLimit_Clear),
                new ToolStripControlHost(Analysis_RippleTest_EditLimit_Export),
                new ToolStripControlHost(Analysis_RippleTest_EditLimit_Import)
            };                        



            // Only the home page is put on the strip here. The sub-pages exist only as arrays held
            // by their parent buttons until navigation uses them. Click handlers are attached
            // below this point, but no user click can arrive while the constructor is still
            // running on the UI thread.
            this.toolStrip_Items.Items.AddRange(m_HomeMenuItems);


            // "Response"
            m_Measurement.BackAvailable = true;
            m_Measurement.NextAvailable = false;
            m_Measurement.HomeAvailable = true;
            m_Measurement.MenuTitle = "Measurement";
            m_Measurement.MenuItems = MeasurementSetup;
            m_Measurement.HomeMenuItems = m_HomeMenuItems;
            m_Measurement.MotherItem_TB = null;
            m_Measurement.Click += new EventHandler(m_Measurement_Click);


            // "Analysis"
            m_Analysis.BackAvailable = true;
            m_Analysis.NextAvailable = false;
            m_Analysis.HomeAvailable = true;
            m_Analysis.MenuTitle = "Analysis";
            m_Analysis.MenuItems = AnalysisSetup;
            m_Analysis.HomeMenuItems = m_HomeMenuItems;
            m_Analysis.MotherItem_TB = null;
            m_Analysis.Click += new EventHandler(m_Analysis_Click);


            // "Analysis - Ripple Test"
            Analysis_RippleTest.BackAvailable = true;
            Analysis_RippleTest.NextAvailable = false;
            Analysis_RippleTest.HomeAvailable = true;
            Analysis_RippleTest.MenuItems = Analysis_RippleTestSetup;
            Analysis_RippleTest.HomeMenuItems = m_HomeMenuItems;
            Analysis_RippleTest.MotherItem_TB = m_Analysis;
            Analysis_RippleTest.Click += new EventHandler(Analysis_RippleTest_Click);


            // "Analysis - Ripple Test - Ripple Band"
            Analysis_RippleTest_Band.BackAvailable = true;
            Analysis_RippleTest_Band.NextAvailable = false;
            Analysis_RippleTest_Band.HomeAvailable = true;
            Analysis_RippleTest_Band.MenuItems = Analysis_RippleTest_BandSetup;
            Analysis_RippleTest_Band.HomeMenuItems = m_HomeMenuItems;
            Analysis_RippleTest_Band.MotherItem_TB = Analysis_RippleTest;
            Analysis_RippleTest_Band.Click += new EventHandler(Analysis_RippleTest_Band_Click);


            // "Analysis - Ripple Test - Ripple Value"
            Analysis_RippleTest_Value.BackAvailable = true;
            Analysis_RippleTest_Value.NextAvailable = false;
            Analysis_RippleTest_Value.HomeAvailable = true;
            // Select
            Analysis_RippleTest_Value.MenuItems = Analysis_RippleTest_ValueSetup;
            Analysis_RippleTest_Value.HomeMenuItems = m_HomeMenuItems;
            Analysis_RippleTest_Value.MotherItem_TB = Analysis_RippleTest;
            Analysis_RippleTest_Value.Click += new EventHandler(Analysis_RippleTest_Value_Click);


            // "Analysis - Ripple Test - Edit Ripple Limit"
            Analysis_RippleTest_EditLimit.BackAvailable = true;
            Analysis_RippleTest_EditLimit.NextAvailable = false;
            Analysis_RippleTest_EditLimit.HomeAvailable = true;
            Analysis_RippleTest_EditLimit.MenuItems = Analysis_RippleTest_EditLimitSetup;
            Analysis_RippleTest_EditLimit.HomeMenuItems = m_HomeMenuItems;
            Analysis_RippleTest_EditLimit.MotherItem_TB = Analysis_RippleTest;
            Analysis_RippleTest_EditLimit.Click += new EventHandler(Analysis_RippleTest_EditLimit_Click);


            // "Response - Format"
            m_Format.BackAvailable = true;
            m_Format.NextAvailable = false;
            m_Format.HomeAvailable = true;
            m_Format.MenuTitle = "Format";
            m_Format.MenuItems = FormatSetup;
            m_Format.HomeMenuItems = m_HomeMenuItems;
            m_Format.MotherItem_TB = null;
            m_Format.Click += new EventHandler(m_Format_Click);

            // "Response - Scale"
            m_Scale.BackAvailable = true;
            m_Scale.NextAvailable = false;
            m_Scale.HomeAvailable = true;
            m_Scale.MenuTitle = "Scale";
            m_Scale.MenuItems = ScaleSetup;
            m_Scale.HomeMenuItems = m_HomeMenuItems;
            m_Scale.MotherItem_TB = null;
            m_Scale.Click += new EventHandler(m_Scale_Click);


            // "Response - Display"
            m_Display.BackAvailable = true;
            m_Display.NextAvailable = false;
            m_Display.HomeAvailable = true;
            m_Display.MenuTitle = "Display";
            m_Display.MenuItems = DisplaySetup;
            m_Display.HomeMenuItems = m_HomeMenuItems;
            m_Display.MotherItem_TB = null;
            m_Display.Click += new EventHandler(m_Display_Click);
            // "Response - Display - Allocate Channels"
            Display_AllocateChannels.BackAvailable = true;
            Display_AllocateChannels.NextAvailable = false;
            Display_AllocateChannels.HomeAvailable = true;
            Display_AllocateChannels.MenuTitle = "Allocate\nChannels";
            Display_AllocateChannels.MenuItems = Display_AllocateChannelsSetup;
            Display_AllocateChannels.HomeMenuItems = m_HomeMenuItems;
            Display_AllocateChannels.MotherItem_TB = m_Display;
            Display_AllocateChannels.Click += new EventHandler(Display_AllocateChannels_Click);
            // "Response - Display - Number of Traces"
            Display_NumberOfTraces.BackAvailable = true;
            Display_NumberOfTraces.NextAvailable = false;
            Display_NumberOfTraces.HomeAvailable = true;
            Display_NumberOfTraces.MenuTitle = "Number of Traces";
            Display_NumberOfTraces.MenuItems = Display_NumberOfTracesSetup;
            Display_NumberOfTraces.HomeMenuItems = m_HomeMenuItems;
            Display_NumberOfTraces.MotherItem_TB = m_Display;
            Display_NumberOfTraces.Click += new EventHandler(Display_NumberOfTraces_Click);
            // "Response - Display - Allocate Traces"
            Display_AllocateTraces.BackAvailable = true;
            Display_AllocateTraces.NextAvailable = false;
            Display_AllocateTraces.HomeAvailable = true;
            Display_AllocateTraces.MenuTitle = "Allocate\nTraces";
            Display_AllocateTraces.MenuItems = Display_AllocateTracesSetup;
            Display_AllocateTraces.HomeMenuItems = m_HomeMenuItems;
            Display_AllocateTraces.MotherItem_TB = m_Display;
            Display_AllocateTraces.Click += new EventHandler(Display_AllocateTraces_Click);

            // "Average"
            m_Average.BackAvailable = true;
            m_Average.NextAvailable = false;
            m_Average.HomeAvailable = true;
            m_Average.MenuTitle = "Average";
            m_Average.MenuItems = AverageSetup;
            m_Average.HomeMenuItems = m_HomeMenuItems;
            Average_Factor.MotherItem_TB = null;
            m_Average.Click += new EventHandler(m_Average_Click);

            // "Calibration"
            m_Calibration.BackAvailable = true;
            m_Calibration.NextAvailable = false;
            m_Calibration.HomeAvailable = true;
            m_Calibration.MenuTitle = "Calibration";
            m_Calibration.MenuItems = CalibrationSetup;
            m_Calibration.HomeMenuItems = m_HomeMenuItems;
            m_Calibration.MotherItem_TB = null;
            m_Calibration.Click += new EventHandler(m_Calibration_Click);
            // "Calibration - Calibrate"
            Calibration_Calibrate.Text = "Calibrate";
            Calibration_Calibrate.NextAvailable = false;
            Calibration_Calibrate.BackAvailable = true;
            Calibration_Calibrate.HomeAvailable = true;
            Calibration_Calibrate.MenuTitle = "Calibrate";
            Calibration_Calibrate.MenuItems = Calibration_Calibrate_Setup;
            Calibration_Calibrate.HomeMenuItems = m_HomeMenuItems;
            Calibration_Calibrate.MotherItem_TB = m_Calibration;
            Calibration_Calibrate.Click += new EventHandler(Calibration_Calibrate_Click);
            // "Calibration - Calibrate - 1Port Cal"
            Calibration_Calibrate_1PortCal.NextAvailable = false;
            Calibration_Calibrate_1PortCal.BackAvailable = true;
            Calibration_Calibrate_1PortCal.HomeAvailable = true;
            Calibration_Calibrate_1PortCal.MenuTitle = "1-Port Cal";
            Calibration_Calibrate_1PortCal.MenuItems = Calibration_Calibrate_1PortCal_Setup;
            Calibration_Calibrate_1PortCal.HomeMenuItems = m_HomeMenuItems;
            Calibration_Calibrate_1PortCal.MotherItem_TB = Calibration_Calibrate;
            Calibration_Calibrate_1PortCal.Click += new EventHandler(Calibration_Calibrate_1PortCal_Click);

            // Select Port is the fourth level, giving the chain Select Port → 1-Port Cal →
            // Calibrate → Calibration → null. Its page holds the port choices.
            Calibration_Calibrate_1PortCal_SelectPort.NextAvailable = false;
            Calibration_Calibrate_1PortCal_SelectPort.BackAvailable = true;
            Calibration_Calibrate_1PortCal_SelectPort.HomeAvailable = true;
            Calibration_Calibrate_1PortCal_SelectPort.MenuTitle = "Select Port";
            Calibration_Calibrate_1PortCal_SelectPort.MenuItems = Calibration_Calibrate_1PortCal_SelectPort_Setup;
            Calibration_Calibrate_1PortCal_SelectPort.HomeMenuItems = m_HomeMenuItems;
            Calibration_Calibrate_1PortCal_SelectPort.MotherItem_TB = Calibration_Calibrate_1PortCal;
            Calibration_Calibrate_1PortCal_SelectPort.Click += new EventHandler(Calibration_Calibrate_1PortCal_SelectPort_Click);

            // "Calibration - Calibrate - 2Port Cal"
            Calibration_Calibrate_2PortCal.NextAvailable = false;
            Calibration_Calibrate_2PortCal.BackAvailable = true;
            Calibration_Calibrate_2PortCal.HomeAvailable = true;
            Calibration_Calibrate_2PortCal.MenuTitle = "2-Port Cal";
            Calibration_Calibrate_2PortCal.MenuItems = Calibration_Calibrate_2PortCal_Setup;
            Calibration_Calibrate_2PortCal.HomeMenuItems = m_HomeMenuItems;
            Calibration_Calibrate_2PortCal.MotherItem_TB = Calibration_Calibrate;
            Calibration_Calibrate_2PortCal.Click += new EventHandler(Calibration_Calibrate_2PortCal_Click);

            // "Calibration - Calibrate - 2Port Cal - Reflection"
            Calibration_Calibrate_2PortCal_Reflection.NextAvailable = false;
            Calibration_Calibrate_2PortCal_Reflection.BackAvailable = true;
            Calibration_Calibrate_2PortCal_Reflection.HomeAvailable = true;
            Calibration_Calibrate_2PortCal_Reflection.MenuTitle = "Reflection";
            Calibration_Calibrate_2PortCal_Reflection.MenuItems = Calibration_Calibrate_2PortCal_Reflection_Setup;
            Calibration_Calibrate_2PortCal_Reflection.HomeMenuItems = m_HomeMenuItems;
            Calibration_Calibrate_2PortCal_Reflection.MotherItem_TB = Calibration_Calibrate_2PortCal;
            Calibration_Calibrate_2PortCal_Reflection.Click += new EventHandler(Calibration_Calibrate_2PortCal_Reflection_Click);

            // "Calibration - Calibrate - 2Port Cal - Transmission"
            Calibration_Calibrate_2PortCal_Transmission.NextAvailable = false;
            Calibration_Calibrate_2PortCal_Transmission.BackAvailable = true;
            Calibration_Calibrate_2PortCal_Transmission.HomeAvailable = true;
            Calibration_Calibrate_2PortCal_Transmission.MenuTitle = "Transmission";
            Calibration_Calibrate_2PortCal_Transmission.MenuItems = Calibration_Calibrate_2PortCal_Transmission_Setup;
            Calibration_Calibrate_2PortCal_Transmission.HomeMenuItems = m_HomeMenuItems;
            Calibration_Calibrate_2PortCal_Transmission.MotherItem_TB = Calibration_Calibrate_2PortCal;
            Calibration_Calibrate_2PortCal_Transmission.Click += new EventHandler(Calibration_Calibrate_2PortCal_Transmission_Click);


            // "Stimulus"
            m_Stimulus.NextAvailable = false;
            m_Stimulus.BackAvailable = true;
            m_Stimulus.HomeAvailable = true;
            m_Stimulus.MenuItems = StimulusSetup;
            m_Stimulus.HomeMenuItems = m_HomeMenuItems;
            m_Stimulus.MotherItem_TB = null;
            m_Stimulus.Click += new EventHandler(m_Stimulus_Click);

            // "Sweep Setup"
            m_SweepSetup.NextAvailable = false;
            m_SweepSetup.BackAvailable = true;
            m_SweepSetup.HomeAvailable = true;
            m_SweepSetup.MenuItems = SweepSetupSetup;
            m_SweepSetup.HomeMenuItems = m_HomeMenuItems;
            m_SweepSetup.MotherItem_TB = null;
            m_SweepSetup.Click += new EventHandler(m_SweepSetup_Click);

            // "Trigger"
            m_Trigger.NextAvailable = false;
            m_Trigger.BackAvailable = true;
            m_Trigger.HomeAvailable = true;
            m_Trigger.MenuItems = TriggerSetup;
            m_Trigger.HomeMenuItems = m_HomeMenuItems;
            m_Trigger.MotherItem_TB = null;
            m_Trigger.Click += new EventHandler(m_Trigger_Click);

            // "Marker"
            m_Marker.NextAvailable = false;
            m_Marker.BackAvailable = true;
            m_Marker.HomeAvailable = true;
            m_Marker.MenuItems = MarkerSetup;
            m_Marker.HomeMenuItems = m_HomeMenuItems;
            m_Marker.MotherItem_TB = null;
            m_Marker.Click += new EventHandler(m_Marker_Click);

            // "Marker Search"
            m_MarkerSearch.NextAvailable = false;
            m_MarkerSearch.BackAvailable = true;
            m_MarkerSearch.HomeAvailable = true;
            m_MarkerSearch.MenuItems = MarkerSearchSetup;
            m_MarkerSearch.HomeMenuItems = m_HomeMenuItems;
            m_MarkerSearch.MotherItem_TB = null;
            m_MarkerSearch.Click += new EventHandler(m_MarkerSearch_Click);

            // "Marker Function"
            m_MarkerFunction.NextAvailable = false;
            m_MarkerFunction.BackAvailable = true;
            m_MarkerFunction.HomeAvailable = true;
            m_MarkerFunction.MenuItems = MarkerFunctionSetup;
            m_MarkerFunction.HomeMenuItems = m_HomeMenuItems;
            m_MarkerFunction.MotherItem_TB = null;
            m_MarkerFunction.Click += new EventHandler(m_MarkerFunction_Click);


            // The title label gets the same font family and character-set argument as the
            // designer's control font, but at 12 points instead of 9. It is set after
            // InitializeComponent so that this value is the one that remains.
            this.label_MenuTitle.Font = new Font("Microsoft YaHei", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            // The title text shown while the home page is displayed at startup.
            this.label_MenuTitle.Text = "VNA";

            // The panel opens on the home page, so back, next and home are hidden until a sub-page
            // is entered. Each page item sets its own BackAvailable, NextAvailable and HomeAvailable
            // flags.
            this.ToolStripButton_back.Visible = false;
            this.ToolStripButton_next.Visible = false;
            this.ToolStripButton_home.Visible = false;

        }
        // "Analysis - Ripple Test - Ripple Value" //
        private void Analysis_RippleTest_Value_Click(object sender, EventArgs e)
        {
            // This handler and every page-opening handler below follow the same two steps. First
            // the button that owns the page is stored in the shared active_ToolStripButtonTextBox
            // field, then MenuNext_TB, which takes no arguments, is called. The order matters,
            // because that field is how the clicked button reaches MenuNext_TB.
            active_ToolStripButtonTextBox = Analysis_RippleTest_Value;
            MenuNext_TB();
        }
        // "Analysis - Ripple Test - Edit Ripple Limit"
        private void Analysis_RippleTest_EditLimit_Click(object sender, EventArgs e)
        {
            // Opens the Edit Ripple Limit page: Edit Limit becomes the active item, then
            // MenuNext_TB is called.
            active_ToolStripButtonTextBox = Analysis_RippleTest_EditLimit;
            MenuNext_TB();
        }
        // "Analysis - Ripple Test - Ripple Band"
        private void Analysis_RippleTest_Band_Click(object sender, EventArgs e)
        {
            // Opens the twelve-choice Ripple Band page by storing Analysis_RippleTest_Band before
            // calling MenuNext_TB.
            active_ToolStripButtonTextBox = Analysis_RippleTest_Band;
            MenuNext_TB();
        }
        // "Analysis - Ripple Test" // Analysis_RippleTest // 
        public void Analysis_RippleTest_Click(object sender, EventArgs e)
        {
            // This handler is public, unlike its siblings, so code outside the class can also open
            // the Ripple Limit page. It takes the same steps as a click.
            active_ToolStripButtonTextBox = Analysis_RippleTest;
            MenuNext_TB();
        }
        // "Analysis" // 
        private void m_Analysis_Click(object sender, EventArgs e)
        {
            // Opens the Analysis page from home. m_Analysis has MotherItem_TB null, so it is the
            // top of the Analysis branch.
            active_ToolStripButtonTextBox = m_Analysis;
            MenuNext_TB();
        }

        // "Calibration - Calibrate - 2Port Cal - Transmission"
        private void Calibration_Calibrate_2PortCal_Transmission_Click(object sender, EventArgs e)
        {
            // Opens the Transmission page, which sits four levels below home in the calibration
            // branch.
            active_ToolStripButtonTextBox = Calibration_Calibrate_2PortCal_Transmission;
            MenuNext_TB();
        }
        // "Calibration - Calibrate - 2Port Cal - Reflection"
        private void Calibration_Calibrate_2PortCal_Reflection_Click(object sender, EventArgs e)
        {
            // Opens the Reflection page. It takes the same steps as the Transmission handler, with
            // its own button.
            active_ToolStripButtonTextBox = Calibration_Calibrate_2PortCal_Reflection;
            MenuNext_TB();
        }
        // "Calibration - Calibrate - 1Port Cal - Select Port"
        private void Calibration_Calibrate_1PortCal_SelectPort_Click(object sender, EventArgs e)
        {
           
            // Opens the Select Port page under 1-Port Cal.
            active_ToolStripButtonTextBox = Calibration_Calibrate_1PortCal_SelectPort;
            MenuNext_TB();
        }
        // "Marker Function"
        private void m_MarkerFunction_Click(object sender, EventArgs e)
        {
            // Opens the Marker Function page from home.
            active_ToolStripButtonTextBox = m_MarkerFunction;
            MenuNext_TB();
        }
        // "Marker Search"
        private void m_MarkerSearch_Click(object sender, EventArgs e)
        {
            // Opens the Marker Search page from home.
            active_ToolStripButtonTextBox = m_MarkerSearch;
            MenuNext_TB();
        }
        // "Marker"
        private void m_Marker_Click(object sender, EventArgs e)
        {
            // Opens the Marker page, whose items come from the public MarkerSetup array.
            active_ToolStripButtonTextBox = m_Marker;
            MenuNext_TB();
        }
        //"Trigger"
        private void m_Trigger_Click(object sender, EventArgs e)
        {
            // Opens the Trigger page from home.
            active_ToolStripButtonTextBox = m_Trigger;
            MenuNext_TB();
        }
        // "Sweep Setup"
        private void m_SweepSetup_Click(object sender, EventArgs e)
        {
            // Opens the Sweep Setup page from home.
            active_ToolStripButtonTextBox = m_SweepSetup;
            MenuNext_TB();
        }
        // "Stimulus"
        private void m_Stimulus_Click(object sender, EventArgs e)
        {
            // Opens the Stimulus page from home.
            active_ToolStripButtonTextBox = m_Stimulus;
            MenuNext_TB();
        }
        // "Average - IFBandWidth"
        private void Average_IFBandWidth_Click(object sender, EventArgs e)
        {
            // This handler and the two below it only store the value button as the active item.
            // They call neither MenuNext_TB nor MenuBack_TB, so the current page stays as it is.
            active_ToolStripButtonTextBox = Average_IFBandWidth;
        }
        // "Average - Smoothing Aperture"
        private void Average_SmoothAperture_Click(object sender, EventArgs e)
        {
            // Stores Smo Aperture as the active item without changing the page.
            active_ToolStripButtonTextBox = Average_SmoothAperture;
        }
        // "Average - Averaging Factor"
        private void Average_Factor_Click(object sender, EventArgs e)
        {
            // Stores Avg Factor as the active item without changing the page.
            active_ToolStripButtonTextBox = Average_Factor;
        }


        // "Display - Number of Traces - 16"
        private void Display_NumberOfTraces_16_Click(object sender, EventArgs e)
        {
            // Each trace-count handler writes its own count into the ItemValue text of
            // Display_NumberOfTraces and then calls MenuBack_TB. For example, clicking "16" sets
            // that text to "16" and leaves the count page. Unlike the Allocate handlers, these do
            // not assign active_ToolStripButtonTextBox first.
            Display_NumberOfTraces.ItemValue.Text = "16";
            MenuBack_TB();
        }
        // "Display - Number of Traces - 15"
        private void Display_NumberOfTraces_15_Click(object sender, EventArgs e)
        {
            // Writes "15" into the parent's value text and then goes back one page.
            Display_NumberOfTraces.ItemValue.Text = "15";
            MenuBack_TB();
        }
        // "Display - Number of Traces - 14"
        private void Display_NumberOfTraces_14_Click(object sender, EventArgs e)
        {
            // Writes "14" into the parent's value text and then goes back one page.
            Display_NumberOfTraces.ItemValue.Text = "14";
            MenuBack_TB();
        }
        // "Display - Number of Traces - 13"
        private void Display_NumberOfTraces_13_Click(object sender, EventArgs e)
        {
            // Writes "13" into the parent's value text and then goes back one page.
            Display_NumberOfTraces.ItemValue.Text = "13";
            MenuBack_TB();
        }
        // "Display - Number of Traces - 12"
        private void Display_NumberOfTraces_12_Click(object sender, EventArgs e)
        {
            // Writes "12" into the parent's value text and then goes back one page.
            Display_NumberOfTraces.ItemValue.Text = "12";
            MenuBack_TB();
        }
        // "Display - Number of Traces - 11"
        private void Display_NumberOfTraces_11_Click(object sender, EventArgs e)
        {
            // Writes "11" into the parent's value text and then goes back one page.
            Display_NumberOfTraces.ItemValue.Text = "11";
            MenuBack_TB();
        }
        // "Display - Number of Traces - 10"
        private void Display_NumberOfTraces_10_Click(object sender, EventArgs e)
        {
            // Writes "10" into the parent's value text and then goes back one page.
            Display_NumberOfTraces.ItemValue.Text = "10";
            MenuBack_TB();
        }
        // "Display - Number of Traces - 9"
        private void Display_NumberOfTraces_9_Click(object sender, EventArgs e)
        {
            // Writes "9" into the parent's value text and then goes back one page.
            Display_NumberOfTraces.ItemValue.Text = "9";
            MenuBack_TB();
        }
        // "Display - Number of Traces - 8"
        private void Display_NumberOfTraces_8_Click(object sender, EventArgs e)
        {
            // Writes "8" into the parent's value text and then goes back one page.
            Display_NumberOfTraces.ItemValue.Text = "8";
            MenuBack_TB();
        }
        // "Display - Number of Traces - 7"
        private void Display_NumberOfTraces_7_Click(object sender, EventArgs e)
        {
            // Writes "7" into the parent's value text and then goes back one page.
            Display_NumberOfTraces.ItemValue.Text = "7";
            MenuBack_TB();
        }
        // "Display - Number of Traces - 6"
        private void Display_NumberOfTraces_6_Click(object sender, EventArgs e)
        {
            // Writes "6" into the parent's value text and then goes back one page.
            Display_NumberOfTraces.ItemValue.Text = "6";
            MenuBack_TB();
        }
        // "Display - Number of Traces - 5"
        private void Display_NumberOfTraces_5_Click(object sender, EventArgs e)
        {
            // Writes "5" into the parent's value text and then goes back one page.
            Display_NumberOfTraces.ItemValue.Text = "5";
            MenuBack_TB();
        }
        // "Display - Number of Traces - 4"
        private void Display_NumberOfTraces_4_Click(object sender, EventArgs e)
        {
            // Writes "4" into the parent's value text and then goes back one page.
            Display_NumberOfTraces.ItemValue.Text = "4";
            MenuBack_TB();
        }
        // "Display - Number of Traces - 3"
        private void Display_NumberOfTraces_3_Click(object sender, EventArgs e)
        {
            // Writes "3" into the parent's value text and then goes back one page.
            Display_NumberOfTraces.ItemValue.Text = "3";
            MenuBack_TB();
        }
        // "Display - Number of Traces - 2"
        private void Display_NumberOfTraces_2_Click(object sender, EventArgs e)
        {
            // Writes "2" into the parent's value text and then goes back one page.
            Display_NumberOfTraces.ItemValue.Text = "2";
            MenuBack_TB();
        }
        // "Display - Number of Traces - 1"
        private void Display_NumberOfTraces_1_Click(object sender, EventArgs e)
        {
            // Writes "1", the smallest count offered, into the parent's value text and then goes
            // back one page.
            Display_NumberOfTraces.ItemValue.Text = "1";
            MenuBack_TB();
        }
        // "Display - Number of Traces" //
        private void Display_NumberOfTraces_Click(object sender, EventArgs e)
        {
            // Opens the sixteen-choice count page. The value written by a child handler lands in
            // this same button's ItemValue.
            active_ToolStripButtonTextBox = Display_NumberOfTraces;
            MenuNext_TB();
        }



        // "Response - Scale - Scale/Div"
        private void Scale_Scale_Div_Enter(object sender, EventArgs e)
        {
            // An Enter handler, not a Click handler. It stores Scale/Div as the active item
            // without navigating.
            active_ToolStripButtonTextBox = Scale_Scale_Div;
        }
        // "Response - Scale - Divisions"
        private void Scale_Divisions_Enter(object sender, EventArgs e)
        {
            // Stores Divisions as the active item without navigating, just like the Scale/Div
            // Enter handler.
            active_ToolStripButtonTextBox = Scale_Divisions;
        }

        /// <summary>
        /// Called once for each item added to toolStrip_Items, including the thirteen home items
        /// added in the constructor. The body is empty, so adding items has no side effect here.
        /// </summary>
        private void toolStrip_Items_ItemAdded(object sender, ToolStripItemEventArgs e)
        {
        }
        // "Display - Allocate Traces - x4"
        private void Display_AllocateTraces_4Block_Click(object sender, EventArgs e)
        {
            // Each Allocate Traces choice stores the parent button, Display_AllocateTraces, rather
            // than the clicked choice, and then calls MenuBack_TB. So going back works from the
            // parent whichever of x1 to x4 was clicked. No value is written to the parent.
            active_ToolStripButtonTextBox = Display_AllocateTraces;
            MenuBack_TB();
        }
        // "Display - Allocate Traces - x3"
        private void Display_AllocateTraces_3Block_Click(object sender, EventArgs e)
        {
            // Same as x4: the parent becomes active, then the menu goes back.
            active_ToolStripButtonTextBox = Display_AllocateTraces;
            MenuBack_TB();
        }
        // "Display - Allocate Traces - x2"
        private void Display_AllocateTraces_2Block_Click(object sender, EventArgs e)
        {
            // Same as x4: the parent becomes active, then the menu goes back.
            active_ToolStripButtonTextBox = Display_AllocateTraces;
            MenuBack_TB();
        }
        // "Display - Allocate Traces - x1"
        private void Display_AllocateTraces_1Block_Click(object sender, EventArgs e)
        {
            // Same as x4: the parent becomes active, then the menu goes back.
            active_ToolStripButtonTextBox = Display_AllocateTraces;
            MenuBack_TB();
        }
        // "Display - Allocate Traces"
        private void Display_AllocateTraces_Click(object sender, EventArgs e)
        {
            // Opens the Allocate Traces page. The same button is stored again by its child
            // handlers before they go back.
            active_ToolStripButtonTextBox = Display_AllocateTraces;
            MenuNext_TB();
        }
        // "Display - Allocate Channels - x4"
        private void Display_AllocateChannels_4Block_Click(object sender, EventArgs e)
        {
            // Each Allocate Channels choice stores Display_AllocateChannels as the active item and
            // then calls MenuBack_TB. No value is written to the parent.
            active_ToolStripButtonTextBox = Display_AllocateChannels;
            MenuBack_TB();
        }
        // "Display - Allocate Channels - x3"
        private void Display_AllocateChannels_3Block_Click(object sender, EventArgs e)
        {
            // Same as x4 for channels: the parent becomes active, then the menu goes back.
            active_ToolStripButtonTextBox = Display_AllocateChannels;
            MenuBack_TB();
        }
        // "Display - Allocate Channels - x2"
        private void Display_AllocateChannels_2Block_Click(object sender, EventArgs e)
        {
            // Same as x4 for channels: the parent becomes active, then the menu goes back.
            active_ToolStripButtonTextBox = Display_AllocateChannels;
            MenuBack_TB();
        }
        // "Display - Allocate Channels - x1"
        private void Display_AllocateChannels_1Block_Click(object sender, EventArgs e)
        {
            // Same as x4 for channels: the parent becomes active, then the menu goes back.
            active_ToolStripButtonTextBox = Display_AllocateChannels;
            MenuBack_TB();
        }
        // "Display - Allocate Channels"     //
        private void Display_AllocateChannels_Click(object sender, EventArgs e)
        {
            // Opens the Allocate Channels page, one level below Display.
            active_ToolStripButtonTextBox = Display_AllocateChannels;
            MenuNext_TB();
        }
        // "Calibration - Calibrate - 2Port Cal"
        private void Calibration_Calibrate_2PortCal_Click(object sender, EventArgs e)
        {
            // Opens the 2-Port Cal page, from which Reflection and Transmission pages are reached.
            active_ToolStripButtonTextBox = Calibration_Calibrate_2PortCal;
            MenuNext_TB();
        }
        // "Calibration - Calibrate - 1Port Cal"
        private void Calibration_Calibrate_1PortCal_Click(object sender, EventArgs e)
        {
            // Opens the 1-Port Cal page, from which the Select Port page is reached.
            active_ToolStripButtonTextBox = Calibration_Calibrate_1PortCal;
            MenuNext_TB();
        }
        // "Calibration - Calibrate"
        private void Calibration_Calibrate_Click(object sender, EventArgs e)
        {
            // Opens the Calibrate page, the second level of the calibration branch.
            active_ToolStripButtonTextBox = Calibration_Calibrate;
            MenuNext_TB();
        }
        // "Calibration"
        private void m_Calibration_Click(object sender, EventArgs e)
        {
            // Opens the Calibration page from home. It is the top of the deepest branch in the
            // menu.
            active_ToolStripButtonTextBox = m_Calibration;
            MenuNext_TB();
        }
        // "Average"
        private void m_Average_Click(object sender, EventArgs e)
        {
            // Opens the Average page from home.
            active_ToolStripButtonTextBox = m_Average;
            MenuNext_TB();
        }
        // "Response - Display"    //
        private void m_Display_Click(object sender, EventArgs e)
        {
            // Opens the Display page from home. Its three nested pages are reached through their
            // own handlers.
            active_ToolStripButtonTextBox = m_Display;
            MenuNext_TB();
        }
        // "Response - Scale"    //
        private void m_Scale_Click(object sender, EventArgs e)
        {
            // Opens the Scale page from home.
            active_ToolStripButtonTextBox = m_Scale;
            MenuNext_TB();
        }
        // "Response - Format"    //
        private void m_Format_Click(object sender, EventArgs e)
        {
            // Opens the Format page from home.
            active_ToolStripButtonTextBox = m_Format;
            MenuNext_TB();
        }
        // "Response"     //
        private void m_Measurement_Click(object sender, EventArgs e)
        {
            // Opens the Measurement page, which holds the four S-parameter choices.
            active_ToolStripButtonTextBox = m_Measurement;
            MenuNext_TB();
        }
    }
}
