using System;
using System.Drawing;
using System.Windows.Forms;
using Base.Types;

namespace BaseMenu
{
    /// <summary>
    /// The unit picker of the input bar. A press on it lists the units of its SetUnitType (Freq:
    /// GHz, MHz, KHz, Hz; dbM: dBm; Percent: %; others none); a pick, even of the unit shown, sets
    /// Unit and raises UnitChanged, so that it ends an entry as a unit key does.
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
                string[] tUnits;
                switch (_UnitType)
                {
                    case UnitType.Freq:
                        tUnits = new string[] { "GHz", "MHz", "KHz", "Hz" };
                        break;
                    case UnitType.dbM:
                        tUnits = new string[] { "dBm" };
                        break;
                    case UnitType.Percent:
                        tUnits = new string[] { "%" };
                        break;
                    default:
                        tUnits = new string[0];
                        break;
                }
                contextMenuStrip_Units.Items.Clear();
                foreach (string tUnit in tUnits)
                    contextMenuStrip_Units.Items.Add(tUnit, null, new EventHandler(UnitItem_Click)).Name = tUnit;
                label_Unit.Text = tUnits.Length > 0 ? tUnits[0] : "";
            }
        }

        public string Unit
        {
            get { return _Unit; }
            set
            {
                _Unit = value;
                if (contextMenuStrip_Units.Items.ContainsKey(_Unit))
                    label_Unit.Text = _Unit;
            }
        }

        private void label_Unit_Click(object sender, EventArgs e)
        {
            if (contextMenuStrip_Units.Items.Count > 0)
                contextMenuStrip_Units.Show(label_Unit, new Point(0, label_Unit.Height));
        }

        private void UnitItem_Click(object sender, EventArgs e)
        {
            Unit = ((ToolStripItem)sender).Text;
            if (UnitChanged != null)
            {
                UnitChanged(this, e);
            }
        }
    }
}
