using System;
using System.Windows.Forms;
using Base.Types;

namespace BaseMenu
{
    /// <summary>
    /// The unit picker of the input bar. It lists the units of its SetUnitType (Freq: GHz, MHz,
    /// KHz, Hz; dbM: dBm; Percent: %; others none); a pick sets Unit and raises UnitChanged.
    /// </summary>
    public partial class UnitCell : UserControl
    {
        public delegate void UnitChanged_EventHandler(object sender, EventArgs e);
        /// <summary>
        /// Static, like the input bar's other events: handlers tell the cell by sender.
        /// </summary>
        public static event UnitChanged_EventHandler UnitChanged;

        private UnitType _UnitType = UnitType.Decimal;
        private string _Unit = "";
        private bool IsFilling = false;

        public UnitCell()
        {
            InitializeComponent();
        }

        public UnitType SetUnitType
        {
            get { return _UnitType; }
            set
            {
                _UnitType = value;
                IsFilling = true;
                comboBox_Unit.Items.Clear();
                switch (_UnitType)
                {
                    case UnitType.Freq:
                        comboBox_Unit.Items.AddRange(new object[] { "GHz", "MHz", "KHz", "Hz" });
                        break;
                    case UnitType.dbM:
                        comboBox_Unit.Items.Add("dBm");
                        break;
                    case UnitType.Percent:
                        comboBox_Unit.Items.Add("%");
                        break;
                }
                comboBox_Unit.Enabled = comboBox_Unit.Items.Count > 0;
                if (comboBox_Unit.Items.Count > 0)
                    comboBox_Unit.SelectedIndex = 0;
                IsFilling = false;
            }
        }

        public string Unit
        {
            get { return _Unit; }
            set
            {
                _Unit = value;
                IsFilling = true;
                if (comboBox_Unit.Items.Contains(_Unit))
                    comboBox_Unit.SelectedItem = _Unit;
                IsFilling = false;
            }
        }

        private void comboBox_Unit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsFilling || comboBox_Unit.SelectedItem == null) return;
            _Unit = comboBox_Unit.SelectedItem.ToString();
            if (UnitChanged != null)
            {
                UnitChanged(this, e);
            }
        }
    }
}
