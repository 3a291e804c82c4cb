using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Base;
using Base.Types;
using BaseMenu;
using VectorStarExpand.Display;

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
            public Func<double> Get;
            public Action<double> Set;
        }

        private Config iConfig;
        private ChannelControl[] iChannels = new ChannelControl[4];
        private ChannelControl maximizedChannel = null;
        private Dictionary<m_ToolStripButtonTextBox, InputSetting> InputSettings = new Dictionary<m_ToolStripButtonTextBox, InputSetting>();
        private m_ToolStripButtonTextBox activeInputItem = null;

        public MainForm(Config Config)
        {
            iConfig = Config;
            InitializeComponent();
            ChannelControl.ActiveEvent += new ChannelControl.Active_EventHandler(ChannelControl_ActiveEvent);
            ChannelControl.DoubleClickEvent += new ChannelControl.DoubleClick_EventHandler(ChannelControl_DoubleClickEvent);
            InputToolStrip.Submit += new InputToolStrip.Confirm_EventHandler(InputToolStrip_Submit);
            AddInputSettings();
            foreach (m_ToolStripButtonTextBox tItem in InputSettings.Keys)
                tItem.Click += new EventHandler(InputItem_Click);
            ShowChannels();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ChannelControl.ActiveEvent -= new ChannelControl.Active_EventHandler(ChannelControl_ActiveEvent);
                ChannelControl.DoubleClickEvent -= new ChannelControl.DoubleClick_EventHandler(ChannelControl_DoubleClickEvent);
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
            get { return iConfig.ActiveChannel; }
        }

        #region Channels
        /// <summary>
        /// Shows as many channels as the layout says, creating each the first time it shows; a
        /// maximized channel is shown alone.
        /// </summary>
        private void ShowChannels()
        {
            int tCount = (int)iConfig.ChannelLayoutType - (int)LayoutType._1channel + 1;
            if (tCount < 1 || tCount > 4) tCount = 1;
            if (maximizedChannel != null && Array.IndexOf(iChannels, maximizedChannel) >= tCount)
                maximizedChannel = null;
            for (int i = 0; i < iChannels.Length; i++)
            {
                if (i < tCount && iChannels[i] == null)
                {
                    iChannels[i] = new ChannelControl();
                    iChannels[i].Name = "CH" + (i + 1);
                    iChannels[i].ChannelName = "CH" + (i + 1);
                    panel_Channels.Controls.Add(iChannels[i]);
                }
                if (iChannels[i] != null)
                    iChannels[i].Visible = i < tCount && (maximizedChannel == null || maximizedChannel == iChannels[i]);
            }
            panel_Channels.PerformLayout();
        }

        /// <summary>
        /// One channel fills the area, two or three are stacked, four stand in two rows of two.
        /// </summary>
        private void panel_Channels_Layout(object sender, LayoutEventArgs e)
        {
            List<ChannelControl> tShown = new List<ChannelControl>();
            foreach (ChannelControl tChannel in iChannels)
                if (tChannel != null && tChannel.Visible) tShown.Add(tChannel);
            int tColumns = tShown.Count == 4 ? 2 : 1;
            int tRows = Math.Max(1, (tShown.Count + tColumns - 1) / tColumns);
            int tWidth = panel_Channels.ClientSize.Width / tColumns;
            int tHeight = panel_Channels.ClientSize.Height / tRows;
            for (int i = 0; i < tShown.Count; i++)
                tShown[i].SetBounds((i % tColumns) * tWidth, (i / tColumns) * tHeight, tWidth, tHeight);
        }

        private void ChannelControl_ActiveEvent(object sender, EventArgs e)
        {
            ChannelControl tChannel = (ChannelControl)sender;
            if (Array.IndexOf(iChannels, tChannel) < 0) return;
            iConfig.ActiveChannel = tChannel;
            foreach (ChannelControl tOther in iChannels)
            {
                if (tOther != null && tOther != tChannel)
                    tOther.DeActive();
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
            maximizedChannel = maximizedChannel == null ? tChannel : null;
            ShowChannels();
        }

        /// <summary>
        /// At exit every shown channel saves its chart, settings and ripple bands, and the
        /// settings are written back.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            foreach (ChannelControl tChannel in iChannels)
            {
                if (tChannel == null || !tChannel.Visible) continue;
                tChannel.SerializeChannel();
                tChannel.SaveTraceRippleBands();
            }
            Program.SaveConfig(iConfig);
        }
        #endregion

        #region Input bar
        private void AddInputSettings()
        {
            AddInput(mainMenu1.Stimulus_Start, () => ActiveChannel.iCHConfig.StartFreq, v => ActiveChannel.iCHConfig.StartFreq = v);
            AddInput(mainMenu1.Stimulus_Stop, () => ActiveChannel.iCHConfig.StopFreq, v => ActiveChannel.iCHConfig.StopFreq = v);
            AddInput(mainMenu1.Stimulus_Center, () => ActiveChannel.iCHConfig.CenterFreq, v => ActiveChannel.iCHConfig.CenterFreq = v);
            AddInput(mainMenu1.Stimulus_Span, () => ActiveChannel.iCHConfig.FreqSpan, v => ActiveChannel.iCHConfig.FreqSpan = v);
        }

        private void AddInput(m_ToolStripButtonTextBox iItem, Func<double> iGet, Action<double> iSet)
        {
            InputSettings[iItem] = new InputSetting() { Get = iGet, Set = iSet };
        }

        /// <summary>
        /// Opens the input bar on the pressed item's setting, with its title, its kind of value
        /// and the active channel's current value.
        /// </summary>
        private void InputItem_Click(object sender, EventArgs e)
        {
            m_ToolStripButtonTextBox tItem = (m_ToolStripButtonTextBox)sender;
            if (!tItem.IsEnableInput || ActiveChannel == null) return;
            activeInputItem = tItem;
            inputToolStrip1.Title = tItem.InputBarTitle;
            switch (tItem.UnitType)
            {
                case UnitType.UnitType_Frequency:
                    inputToolStrip1.SetUnitType = UnitType.Freq;
                    inputToolStrip1.Unit = "Hz";
                    break;
                case UnitType.UnitType_None:
                    inputToolStrip1.SetUnitType = UnitType.Decimal;
                    break;
                default:
                    inputToolStrip1.SetUnitType = tItem.UnitType;
                    inputToolStrip1.Unit = "";
                    break;
            }
            inputToolStrip1.Visible = true;
            inputToolStrip1.Value = InputSettings[tItem].Get();
        }

        /// <summary>
        /// Applies the input bar's value to the setting of the item it was opened on; a
        /// frequency is turned into Hz by the bar's unit.
        /// </summary>
        private void InputToolStrip_Submit(object sender, EventArgs e)
        {
            if (sender != inputToolStrip1 || activeInputItem == null || ActiveChannel == null) return;
            double tValue = inputToolStrip1.Value;
            if (activeInputItem.UnitType == UnitType.UnitType_Frequency)
            {
                switch (inputToolStrip1.Unit)
                {
                    case "GHz":
                        tValue *= 1e9;
                        break;
                    case "MHz":
                        tValue *= 1e6;
                        break;
                    case "KHz":
                        tValue *= 1e3;
                        break;
                }
            }
            InputSettings[activeInputItem].Set(tValue);
            UpdateMenuValues();
        }
        #endregion

        #region Menu values
        /// <summary>
        /// Shows in the menu's value boxes what the active channel holds.
        /// </summary>
        private void UpdateMenuValues()
        {
            ChannelControl tChannel = ActiveChannel;
            if (tChannel == null) return;
            CHConfig tConfig = tChannel.iCHConfig;
            mainMenu1.Stimulus_Start.ItemValue.Text = Methods.FreqConvert(tConfig.StartFreq);
            mainMenu1.Stimulus_Stop.ItemValue.Text = Methods.FreqConvert(tConfig.StopFreq);
            mainMenu1.Stimulus_Center.ItemValue.Text = Methods.FreqConvert(tConfig.CenterFreq);
            mainMenu1.Stimulus_Span.ItemValue.Text = Methods.FreqConvert(tConfig.FreqSpan);
        }
        #endregion
    }
}
