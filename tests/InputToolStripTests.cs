/*
 * Exercises the InputToolStrip entry box and the frequency and group-delay formatters: typing a
 * value and submitting it with Return, picking a unit from the unit cell's menu, the fine and
 * coarse step buttons, and the key filter. NewStrip builds each strip on a shown form that the
 * test disposes, and TextOf reaches its text box by name. Submit is a static event, so each test
 * that counts submissions subscribes a recording handler and removes it in a finally block, which
 * keeps the handler from outliving the test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Base.Types;
using VectorStarExpand.Display;
using Xunit;

namespace Tests
{
    [Collection("Analyzer")]
    public class InputToolStripTests
    {
        /// <summary>
        /// Hosts the strip on the form and shows the form before setting the unit type; the caller
        /// owns the form, and disposing it also disposes the strip.
        /// </summary>
        private static InputToolStrip NewStrip(Form iForm, UnitType iUnitType)
        {
            InputToolStrip tStrip = new InputToolStrip();
            iForm.Controls.Add(tStrip);
            iForm.Show();
            tStrip.SetUnitType = iUnitType;
            return tStrip;
        }

        private static TextBox TextOf(InputToolStrip iStrip)
        {
            // Looks the text box up by its control name; the cast throws if the strip has no
            // TextBox named textBox1.
            return (TextBox)iStrip.Controls["textBox1"];
        }

        [Fact]
        public void TypedFrequencyIsSubmittedAndRedrawnInThePickedUnit()
        {
            List<string> tSubmitted = new List<string>();
            // Records each submission as value and unit joined by a space, so a strip holding 2.5
            // in GHz adds "2.5 GHz".
            InputToolStrip.Confirm_EventHandler tHandler = (s, e) => tSubmitted.Add(((InputToolStrip)s).Value + " " + ((InputToolStrip)s).Unit);
            InputToolStrip.Submit += tHandler;
            try
            {
                Ui.Run(() =>
                {
                    using (Form tForm = new Form())
                    {
                        InputToolStrip tStrip = NewStrip(tForm, UnitType.Freq);
                        TextOf(tStrip).Text = "2.5 GHz";
                        Ui.Call(TextOf(tStrip), "OnKeyDown", new KeyEventArgs(Keys.Return));
                        Assert.Equal(new[] { "2.5 GHz" }, tSubmitted);
                        // A unit left without its number keeps the value.
                        TextOf(tStrip).Text = " GHz";
                        Ui.Call(TextOf(tStrip), "OnKeyDown", new KeyEventArgs(Keys.Return));
                        Assert.Equal("2.5 GHz", TextOf(tStrip).Text);

                        // A unit pick keeps the number and redraws it under the new unit, as a
                        // unit key ends an entry.
                        Control tUnitCell = tStrip.Controls["unitCell1"];
                        Ui.Call(tUnitCell.Controls["label_Unit"], "OnClick", EventArgs.Empty);
                        ContextMenuStrip tUnits = Ui.Field<ContextMenuStrip>(tUnitCell, "contextMenuStrip_Units");
                        // The Freq unit menu lists its four units from largest to smallest.
                        Assert.Equal(new[] { "GHz", "MHz", "KHz", "Hz" }, tUnits.Items.Cast<ToolStripItem>().Select(i => i.Text));
                        tUnits.Items["MHz"].PerformClick();
                        Assert.Equal("2.5 MHz", TextOf(tStrip).Text);
                        // Value stays the number as shown in the picked unit, 2.5 under MHz, so
                        // 2.5 times 1e6 gives 2.5e6 Hz.
                        Assert.Equal(2.5e6, tStrip.Value * 1e6);
                    }
                });
            }
            finally
            {
                InputToolStrip.Submit -= tHandler;
            }
        }

        [Fact]
        public void ValuesAreWrittenInTheLargestUnitThatKeepsThemAtOneOrMore()
        {
            // Traced: 999e6 is under 1e9, so it stays in MHz; 1000000001 reaches 1e9 and keeps
            // every digit as 1.000000001 GHz; 0 reaches 1 in no unit and falls to the smallest,
            // Hz; -3e6 is placed by its size, giving -3 MHz.
            Assert.Equal(new[] { "2.5 GHz", "100 KHz", "999 MHz", "1.000000001 GHz", "0 Hz", "-3 MHz" },
                new[] { 2.5e9, 100e3, 999e6, 1000000001, 0, -3e6 }.Select(Base.Methods.FreqConvert));
            // Group delay follows the same rule downward from seconds, so 1.5e-9 gives 1.5 ns and
            // 0 falls to ps.
            Assert.Equal(new[] { "1.5 ns", "2 ms", "0 ps" }, new[] { 1.5e-9, 2e-3, 0 }.Select(Base.Methods.GroupDelayConvert));
        }

        [Fact]
        public void FineAndCoarseStepsFollowTheRulesAndSubmit()
        {
            List<double> tSubmitted = new List<double>();
            InputToolStrip tStrip = null;
            // Submit is static, so the sender check keeps any submission from tOther out of the
            // list.
            InputToolStrip.Confirm_EventHandler tHandler = (s, e) => { if (s == tStrip) tSubmitted.Add(tStrip.Value); };
            InputToolStrip.Submit += tHandler;
            try
            {
                Ui.Run(() =>
                {
                    using (Form tForm = new Form())
                    {
                        InputToolStrip tOther = NewStrip(tForm, UnitType.Decimal);
                        tOther.Value = 20;
                        tStrip = NewStrip(tForm, UnitType.Decimal);
                        tStrip.Value = 10;
                        // Fine up adds 1; coarse down takes 80 % and rounds up.
                        ((Button)tStrip.Controls["adjustButton_Small"].Controls["button_Up"]).PerformClick();
                        ((Button)tStrip.Controls["adjustButton_Large"].Controls["button_Down"]).PerformClick();
                        // Traced: 10 plus 1 gives 11, then 80 % of 11 is 8.8, rounded up to 9;
                        // each press submits once.
                        Assert.Equal(new double[] { 11, 9 }, tSubmitted);
                        Assert.Equal("9", TextOf(tStrip).Text);
                        // Another strip's value stays.
                        Assert.Equal("20", TextOf(tOther).Text);
                    }
                });
            }
            finally
            {
                InputToolStrip.Submit -= tHandler;
            }
        }

        [Fact]
        public void KeyFilterRefusesASecondDecimalPointAndBackspaceCutsTheUnitAlone()
        {
            Ui.Run(() =>
            {
                using (Form tForm = new Form())
                {
                    InputToolStrip tStrip = NewStrip(tForm, UnitType.Freq);
                    TextOf(tStrip).Text = "2.5";
                    // The caret sits at the end of "2.5", which already holds a point.
                    TextOf(tStrip).SelectionStart = 3;
                    KeyPressEventArgs tPoint = new KeyPressEventArgs('.');
                    Ui.Call(TextOf(tStrip), "OnKeyPress", tPoint);
                    // Handled means the filter swallowed the key, so a second point never reaches
                    // the text.
                    Assert.True(tPoint.Handled);
                    KeyPressEventArgs tDigit = new KeyPressEventArgs('7');
                    Ui.Call(TextOf(tStrip), "OnKeyPress", tDigit);
                    // A digit is left unhandled, so the text box itself inserts it.
                    Assert.False(tDigit.Handled);
                    // Backspace after the unit cuts the text to its number and deletes no digit.
                    TextOf(tStrip).Text = "10 MHz";
                    TextOf(tStrip).SelectionStart = 6;
                    KeyPressEventArgs tBack = new KeyPressEventArgs('\b');
                    Ui.Call(TextOf(tStrip), "OnKeyPress", tBack);
                    Assert.True(tBack.Handled);
                    Assert.Equal("10", TextOf(tStrip).Text);
                }
            });
        }
    }
}
