/*
 * A one-line value entry strip: a title label, a text box holding a number and an optional unit, a
 * unit selector, two step buttons and Enter and Close buttons, with step rules for the Decimal,
 * Percent, Freq and dbM unit types. The text box holds the value. GetValue parses it into _Value
 * and Unit, and SetValue formats _Value back for the current unit type. The Value property runs
 * GetValue on each read and SetValue on each write, so one statement such as Value -= 1 parses,
 * steps and redisplays. Step presses and unit changes arrive through static events shared by all
 * strips, so each handler first checks that the sender is one of its own children. Enter, Return
 * and each accepted step raise the static Submit event with the strip as sender, while Close only
 * hides the strip.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Base.Types;
using BaseMenu;
using Base;

namespace VectorStarExpand.Display
{
    public partial class InputToolStrip : UserControl
    {
        /// <summary>
        /// Copy of the label text; the Title getter refreshes it from label_Title before returning
        /// it.
        /// </summary>
        private string _Title = "";
        /// <summary>
        /// Last number parsed from, or written to, the text box; GetValue keeps it when the text
        /// does not parse.
        /// </summary>
        private double _Value = 0;
        /// <summary>
        /// Unit suffix shown after the number; GetValue overwrites it with the second
        /// space-separated word of the text, so it follows what is displayed.
        /// </summary>
        private string _Unit = "";
        private UnitType _UnitType = UnitType.Decimal;

        /// <summary>
        /// Child step button that raised the latest Increase or Reduce; a Name containing "Small"
        /// selects the fine step, and any other name selects the coarse one.
        /// </summary>
        private AdjustButton activeAdjustButton = null;

        public delegate void Confirm_EventHandler(object sender, EventArgs e);
        /// <summary>
        /// Static, so one subscriber hears every strip; the sender argument tells which strip was
        /// confirmed or stepped.
        /// </summary>
        public static event Confirm_EventHandler Submit;

        public InputToolStrip()
        {
            // Must run first, because it creates unitCell1 and the other children that the code
            // below touches.
            InitializeComponent();
            BackColor = System.Drawing.Color.FromArgb(239, 235, 232);
            label_Title.BackColor = System.Drawing.Color.FromArgb(48, 48, 98);

            // AdjustButton.Increase/Reduce and UnitCell.UnitChanged are static events, so this
            // strip's handlers are raised for presses on any AdjustButton or UnitCell; each acts
            // only for its own children.
            AdjustButton.Increase += new AdjustButton.Increase_EventHandler(AdjustButton_Increase);
            AdjustButton.Reduce += new AdjustButton.Reduce_EventHandler(AdjustButton_Reduce);
            UnitCell.UnitChanged += new UnitCell.UnitChanged_EventHandler(UnitCell_UnitChanged);

            // Fills in a default unit only when none is set yet; an existing unit is kept.
            switch (SetUnitType)
            {
                case UnitType.Freq:
                    if (String.IsNullOrEmpty(Unit))
                        Unit = "Hz";
                    break;
                case UnitType.dbM:
                    if (String.IsNullOrEmpty(Unit))
                        Unit = "dBm";
                    break;
                default:
                    if (String.IsNullOrEmpty(Unit))
                        Unit = "";
                    break;
            }
        }

        void UnitCell_UnitChanged(object sender, EventArgs e)
        {
            // Parse under the old unit first, then take the selector's unit and redraw, so the
            // number stays and only its unit changes; e.g. in Freq mode "10 MHz" with GHz chosen
            // keeps 10 and SetValue formats 10e9 Hz. Unit is assigned after GetValue so the
            // selector's choice replaces the unit parsed from the text.
            if (!Contains((Control)sender)) return;
            GetValue();
            Unit = unitCell1.Unit;
            SetValue();
        }

        void AdjustButton_Reduce(object sender, EventArgs e)
        {
            // The event is static, so presses on another strip's buttons are ignored here.
            if (!Contains((Control)sender)) return;
            activeAdjustButton = (AdjustButton)sender;

            // Each Value read below reparses the text and each write reformats it through
            // SetValue, so a step works on what is currently typed.
            if (activeAdjustButton.Name.Contains("Small"))
            {
                // Fine steps: Decimal drops by 1 only above 1, Percent and dbM shrink by 1% (50
                // becomes 49.5), and Freq shrinks by a fraction that depends on the unit, e.g. 200
                // KHz becomes 199.8.
                switch (SetUnitType)
                {
                    case UnitType.Decimal:
                        if (Value > 1)
                            Value -= 1;
                        break;
                    case UnitType.Percent:
                        Value -= Value * 0.01;
                        break;
                    case UnitType.Freq:
                        switch (Unit)
                        {
                            case "GHz":
                                if (Value > 1)
                                    Value -= Value * 0.000000001;
                                break;
                            case "MHz":
                                if (Value > 1)
                                    Value -= Value * 0.000001;
                                break;
                            case "KHz":
                                if (Value > 1)
                                    Value -= Value * 0.001;
                                break;
                            default:
                                if (Value > 1)
                                    Value -= 1;
                                break;
                        }
                        break;
                    case UnitType.dbM:
                        Value -= Value * 0.01;
                        break;
                }
            }
            else
            {
                // Coarse steps: Decimal takes 80% rounded up (10 becomes 8, 7 becomes 6), Percent
                // and dbM lose 20%, and Freq steps by 1 in GHz, 0.1% in MHz or half in KHz, e.g.
                // 200 KHz becomes 100. Where a Value > 1 guard is present, the step is skipped at
                // or below 1.
                switch (SetUnitType)
                {
                    case UnitType.Decimal:
                        if (Value > 1)
                            Value = Math.Ceiling(Value * 0.8);
                        break;
                    case UnitType.Percent:
                        if (Value > 1)
                            Value -= Value * 0.2;
                        break;
                    case UnitType.Freq:
                        switch (Unit)
                        {
                            case "GHz":
                                if (Value > 1)
                                    Value -= 1;
                                break;
                            case "MHz":
                                if (Value > 1)
                                    Value -= Value * 0.001;
                                break;
                            case "KHz":
                                if (Value > 1)
                                    Value -= Value * 0.5;
                                break;
                            default:
                                if (Value > 1)
                                    Value -= 1;
                                break;

                        }
                        break;
                    case UnitType.dbM:
                        Value -= Value * 0.2;
                        break;
                }
            }
            // A step counts as a confirmation, so listeners are told after every accepted press,
            // with the strip as sender.
            if (Submit != null)
            {
                Submit(this, e);
            }
        }

        void AdjustButton_Increase(object sender, EventArgs e)
        {
            if (!Contains((Control)sender)) return;
            activeAdjustButton = (AdjustButton)sender;

            // Mirrors the reduce path but has no lower-bound guards.
            if (activeAdjustButton.Name.Contains("Small"))
            {
                // Fine steps: Decimal adds 1, Percent and dbM grow by 1% (50 becomes 50.5), and
                // Freq grows by the unit-dependent fraction, e.g. 200 KHz becomes 200.2.
                switch (SetUnitType)
                {
                    case UnitType.Decimal:
                        Value += 1;
                        break;
                    case UnitType.Percent:
                        Value += Value * 0.01;
                        break;
                    case UnitType.Freq:
                        switch (Unit)
                        {
                            case "GHz":
                                Value += Value * 0.000000001;
                                break;
                            case "MHz":
                                Value += Value * 0.000001;
                                break;
                            case "KHz":
                                Value += Value * 0.001;
                                break;
                            default:
                                Value += 1;
                                break;
                        }
                        break;
                    case UnitType.dbM:
                        Value += Value * 0.01;
                        break;
                }
            }
            else
            {
                // Coarse steps: Decimal scales by 1.2 through Math.Round (10 becomes 12), Percent
                // and dbM grow by 20%, and Freq adds 1 in GHz, 0.1% in MHz or half in KHz (200
                // becomes 300).
                switch (SetUnitType)
                {
                    case UnitType.Decimal:
                        Value = Math.Round(Value * 1.2);
                        break;
                    case UnitType.Percent:
                        Value += Value * 0.2;
                        break;
                    case UnitType.Freq:
                        switch (Unit)
                        {
                            case "GHz":
                                Value += 1;
                                break;
                            case "MHz":
                                Value += Value * 0.001;
                                break;
                            case "KHz":
                                Value += Value * 0.5;
                                break;
                            default:
                                Value += 1;
                                break;
                        }
                        break;
                    case UnitType.dbM:
                        Value += Value * 0.2;
                        break;
                }
            }
            if (Submit != null)
            {
                Submit(this, e);
            }
        }

        /// <summary>
        /// Setting this also forwards the type to unitCell1; the text keeps its old format until
        /// the next SetValue.
        /// </summary>
        public UnitType SetUnitType
        {
            get { return _UnitType; }
            set
            {
                _UnitType = value;
                unitCell1.SetUnitType = _UnitType;
            }
        }

        private void InputToolStrip_ClientSizeChanged(object sender, EventArgs e)
        {
            // Gives the text box the width its visible siblings leave; e.g. with the designer
            // widths 100+68+20+52+32+32 = 304 in an 858-wide strip it gets 858 - 304 + 15 = 569.
            // Hidden children are not counted, so hiding a button widens the text box.
            int count = 0;
            foreach (var item in Controls)
            {
                if (!(item is TextBox))
                    if (((Control)item).Visible)
                        count += ((Control)item).Width;
            }
            textBox1.Width = Width - count + 15;
        }

        private void label_Title_TextChanged(object sender, EventArgs e)
        {
            using (Graphics graphics = CreateGraphics())
            {
                // The label is sized to its text, wrapping at 495 pixels, plus 5 pixels of
                // padding.
                SizeF size = graphics.MeasureString(label_Title.Text, label_Title.Font, 495);
                label_Title.Width = (int)Math.Round(size.Width, 0) + 5;
            }
        }

        public string Title
        {
            set
            {
                _Title = value;
                label_Title.Text = _Title;
            }
            get
            {
                // Read back from the label, so the label text is the one place the title lives.
                _Title = label_Title.Text;
                return _Title;
            }
        }

        public double Value
        {
            get 
            {
                // Reading reparses the text box first, so Value reflects what is typed even before
                // Enter; text that does not parse returns the previous value.
                GetValue();
                return _Value; 
            }
            set 
            {
                _Value = value;
                // Writing reformats the text and focuses the box with all of it selected.
                SetValue();
            }
        }

        public string Unit
        {
            get { return _Unit; }
            set { _Unit = value; }
        }

        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // A minus sign is allowed only for dbM and Percent and only with the caret at the
            // start; it then skips the digit filter below.
            if (SetUnitType == UnitType.dbM || SetUnitType == UnitType.Percent)
            {
                if (e.KeyChar == '-')
                {
                    if (textBox1.SelectionStart != 0)
                    {
                        e.Handled = true;
                        return;
                    }
                    return;
                }
            }
            // For every type but Decimal, one dot is allowed, and only right after a digit; in
            // Decimal mode the dot falls through to the final filter and is rejected.
            if (SetUnitType != UnitType.Decimal)
            {
                if (e.KeyChar == '.')
                {
                    if (textBox1.Text.Contains("."))
                    {
                        e.Handled = true;
                        return;
                    }
                    else
                    {
                        if (textBox1.Text.Length == 0)
                        {
                            e.Handled = true;
                            return;
                        }
                        if (textBox1.SelectionStart == 0)
                        {
                            e.Handled = true;
                            return;
                        }
                        if (!Char.IsDigit(Convert.ToChar(textBox1.Text.Substring(textBox1.SelectionStart - 1, 1))))
                        {
                            e.Handled = true;
                            return;
                        }
                        return;
                    }
                }
            }
            // Backspace just after a non-digit character, such as inside the unit suffix, cuts the
            // text down to the part before the first space, e.g. "10 MHz" becomes "10", and is not
            // passed on to delete a digit too.
            if (e.KeyChar == 8)
            {
                if (textBox1.SelectionStart > 0)
                {
                    if (!Char.IsNumber(Convert.ToChar(textBox1.Text.Substring(textBox1.SelectionStart - 1, 1))))
                    {
                        textBox1.Text = textBox1.Text.Split(' ')[0];
                        textBox1.SelectionStart = textBox1.Text.Length;
                        textBox1.SelectionLength = 0;
                        e.Handled = true;
                        return;
                    }
                }
            }
            // Any remaining printable key that is not a digit is dropped, including spaces and
            // letters, so a unit suffix can come only from SetValue or SetInputText.
            if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Formats with a fixed number of decimals for each frequency unit and trims trailing zeros
        /// and the dot, e.g. 2.5 in GHz shows "2.5 GHz"; types other than Decimal, Freq and dbM,
        /// and frequency units other than the four listed, leave the text as it is.
        /// </summary>
        public void SetValue_old()
        {
            switch (SetUnitType)
            {
                case UnitType.Decimal:
                    textBox1.Text = _Value.ToString("0");
                    break;

                case UnitType.Freq:
                    switch (Unit)
                    {
                        case "GHz":
                            textBox1.Text = _Value.ToString("0.000000000").TrimEnd(new char[] { '0', '.' }) + " " + Unit;
                            break;
                        case "MHz":
                            textBox1.Text = _Value.ToString("0.000000").TrimEnd(new char[] { '0', '.' }) + " " + Unit;
                            break;
                        case "KHz":
                            textBox1.Text = _Value.ToString("0.000").TrimEnd(new char[] { '0', '.' }) + " " + Unit;
                            break;
                        case "Hz":
                            textBox1.Text = _Value.ToString("0").TrimEnd(new char[] { '0', '.' }) + " " + Unit;
                            break;
                    }
                    break;
                case UnitType.dbM:
                    textBox1.Text = _Value.ToString("0.00") + " " + Unit;
                    break;
            }
            textBox1.Focus();
            textBox1.SelectAll();
        }

        public void SetValue()
        {
            // Decimal is rounded to a whole number (12.6 shows "13"); Freq is converted to hertz
            // by the current unit and formatted by Methods.FreqConvert; the other types show three
            // decimals and the unit, e.g. -10 dBm as "-10.000 dBm", which GetValue splits back
            // into number and unit.
            switch (SetUnitType)
            {
                case UnitType.Decimal:
                    textBox1.Text = _Value.ToString("0");
                    break;
                case UnitType.Freq:
                    switch (Unit)
                    {
                        case "GHz":
                            textBox1.Text = Methods.FreqConvert(_Value * 1e9);
                            break;
                        case "MHz":
                            textBox1.Text = Methods.FreqConvert(_Value * 1e6);
                            break;
                        case "KHz":
                            textBox1.Text = Methods.FreqConvert(_Value * 1e3);
                            break;
                        default:
                            textBox1.Text = Methods.FreqConvert(_Value);
                            break;
                    }
                    break;
                case UnitType.dbM:
                    textBox1.Text = _Value.ToString("0.000") + " " + Unit;
                    break;
                default:
                    textBox1.Text = _Value.ToString("0.000") + " " + Unit;
                    break;
            }
            // Focusing and selecting all lets the next keystroke replace the whole value.
            textBox1.Focus();
            textBox1.SelectAll();
        }

        public void GetValue()
        {
            // Empty text, or text whose number does not parse (such as a unit alone), leaves the
            // previous _Value and Unit unchanged. The number is the whole text for Decimal, else
            // the part before the first space.
            double tNumber;
            if (String.IsNullOrEmpty(textBox1.Text) || !Double.TryParse(SetUnitType == UnitType.Decimal ? textBox1.Text : textBox1.Text.Split(' ')[0], out tNumber))
                return;

            // The non-Decimal branches all do the same thing: the second space-separated word
            // becomes Unit, or Unit is emptied when there is only one word; e.g. "1.5 GHz" gives
            // 1.5 and "GHz".
            switch (SetUnitType)
            {
                case UnitType.Decimal:
                    _Value = tNumber;
                    break;
                case UnitType.Freq:
                    _Value = tNumber;
                    if (textBox1.Text.Split(' ').Length > 1)
                        Unit = textBox1.Text.Split(' ')[1];
                    else
                        Unit = "";
                    break;
                case UnitType.dbM:
                    _Value = tNumber;
                    if (textBox1.Text.Split(' ').Length > 1)
                        Unit = textBox1.Text.Split(' ')[1];
                    else
                        Unit = "";
                    break;
                default:
                    _Value = tNumber;
                    if (textBox1.Text.Split(' ').Length > 1)
                        Unit = textBox1.Text.Split(' ')[1];
                    else
                        Unit = "";
                    break;

            }
        }
        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // Return commits the typed text: parse it, rewrite it in formatted form, then notify,
            // passing the KeyEventArgs as the Submit args.
            if (e.KeyCode == Keys.Return)
            {
                GetValue();
                SetValue();
                if (Submit != null)
                {
                    Submit(this, e);
                }
            }
        }

        private void iButton_Enter_Click(object sender, EventArgs e)
        {
            // Same commit sequence as pressing Return.
            GetValue();
            SetValue();
            if (Submit != null)
            {
                Submit(this, e);
            }
        }

        private void iButton_Close_Click(object sender, EventArgs e)
        {
            // Only hides the strip; the text is not parsed and Submit is not raised.
            Visible = false;
        }

        public void SetInputText(string text)
        {
            // Sets the raw text without parsing it; _Value and Unit change on the next GetValue or
            // Value read.
            textBox1.Text = text;
        }

    }
}
