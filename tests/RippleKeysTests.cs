/*
 * Checks the Ripple Test analysis: adding a band through its table, pass and fail results in the
 * chart legend and in the table, the margin readout, export and import of bands, and the fail
 * sign. The constructor resets the fixture and presses Measurement, S21, Analysis, Ripple Test and
 * its State key in that order, so every test starts with the state ON, as the first test confirms.
 * AddBand leaves the table open with one band from 3 to 4 GHz, and the properties read the grid,
 * the legend's result line and the first band back.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using VectorStarExpand.Display;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The Ripple Limit keys and the table of bands, on S21 in trace 1 of CH1.
    /// </summary>
    [Collection("Analyzer")]
    public class RippleKeysTests : IDisposable
    {
        private readonly App iApp;

        public RippleKeysTests(AnalyzerFixture Fixture)
        {
            Fixture.Reset();
            iApp = new App(Fixture);
            Ui.Press(iApp.Menu.m_Measurement);
            Ui.Press(iApp.Menu.Response_S21);
            Ui.Press(iApp.Menu.m_Analysis);
            Ui.Press(iApp.Menu.Analysis_RippleTest);
            Ui.Press(iApp.Menu.Analysis_RippleTest_State);
        }

        public void Dispose()
        {
            iApp.Dispose();
        }

        private DataGridView Table
        {
            get { return Ui.Field<DataGridView>(iApp.Form, "dataGridView_RippleBands"); }
        }

        private LegendCell ResultRow
        {
            // The second custom item of the Analysis1 legend holds the result line.
            get { return Ui.Run(() => iApp.Chart(1).Legends["Analysis1"].CustomItems[1].Cells[0]); }
        }

        private Band Band1
        {
            get { return Ui.Run(() => iApp.CH(1).activeTrace.RippleTest.Bands[0]); }
        }

        /// <summary>
        /// Opens the table and adds a band ON from 3 GHz to 4 GHz, typed into its cells.
        /// </summary>
        private void AddBand(string iMaxRipple)
        {
            Ui.Press(iApp.Menu.Analysis_RippleTest_EditLimit);
            Assert.True(Table.Visible);
            Assert.True(iApp.CH(1).IsEditingRippleLimit);
            Ui.Press(iApp.Menu.Analysis_RippleTest_EditLimit_Add);
            Ui.Run(() =>
            {
                // The table must start empty for the new band to be row 0; its cells take state,
                // start, stop and max ripple as typed text.
                DataGridViewRow tRow = Table.Rows[0];
                tRow.Cells[0].Value = "ON";
                tRow.Cells[1].Value = "3 GHz";
                tRow.Cells[2].Value = "4 GHz";
                tRow.Cells[3].Value = iMaxRipple;
            });
        }

        [Fact]
        public void ABandPassesOrFailsByItsMaxRipple()
        {
            Assert.Equal("ON", iApp.Menu.Analysis_RippleTest_State.ItemValue.Text);
            AddBand("0.1");
            // Start and stop stay as typed, while the max ripple is shown with three decimals.
            Assert.Equal(new[] { "ON", "3 GHz", "4 GHz", "0.100" }, Ui.Run(() => Table.Rows[0].Cells.Cast<DataGridViewCell>().Take(4).Select(c => c.Value).ToArray()));
            Assert.True(Ui.WaitFor(() => ResultRow.Text == "Ripl1: Fail" && ResultRow.ForeColor == System.Drawing.Color.Red));
            Assert.True(Ui.Run(() => iApp.Chart(1).Legends["Analysis1"].CustomItems[1].Enabled));
            // The sixth column holds the band's own result.
            Assert.True(Ui.WaitFor(() => (string)Table.Rows[0].Cells[5].Value == "Fail"));

            // Raising the limit on the same cell to 50 is enough to flip the result to Pass.
            Ui.Run(() => Table.Rows[0].Cells[3].Value = "50");
            Assert.True(Ui.WaitFor(() => ResultRow.Text == "Ripl1: Pass"));
        }

        [Fact]
        public void MarginShowsMaxRippleLessTheMeasuredRipple()
        {
            AddBand("50");
            Ui.Press(iApp.Menu.Analysis_RippleTest_Value);
            Ui.Press(iApp.Menu.Analysis_RippleTest_Value_Margin);
            Ui.Press(iApp.Menu.Analysis_RippleTest_Band);
            Ui.Press(iApp.Menu.Analysis_RippleTest_Band_1);
            Assert.Equal("Margin", iApp.Menu.Analysis_RippleTest_Value.ItemValue.Text);
            // Once the sweep has brought data, the pass band's slope gives some dB of ripple.
            Assert.True(Ui.WaitFor(() => Band1.RippleValue > 3 && ResultRow.Text == "Ripl1: Pass B1 " + (Band1.MaxRipple - Band1.RippleValue)));
        }

        [Fact]
        public void ExportedBandsComeBackOnImport()
        {
            // A Guid in the name keeps each run's file separate.
            string tFile = Path.Combine(Path.GetTempPath(), "bands-" + Guid.NewGuid() + ".xml");
            // Every file dialog is answered with tFile and OK, so export writes and import reads
            // the same file.
            iApp.Form.ShowFileDialog = d => { d.FileName = tFile; return DialogResult.OK; };
            try
            {
                AddBand("0.5");
                Ui.Press(iApp.Menu.Analysis_RippleTest_EditLimit_Export);
                Ui.Press(iApp.Menu.Analysis_RippleTest_EditLimit_Clear);
                Assert.Equal(0, Ui.Run(() => Table.Rows.Count));
                Ui.Press(iApp.Menu.Analysis_RippleTest_EditLimit_Import);
                // The typed "3 GHz" and "4 GHz" come back as numbers in Hz.
                Assert.Equal(new object[] { "ON", 3e9, 4e9, 0.5 }, new object[] { Band1.Type, Band1.StartStimulus, Band1.EndStimulus, Band1.MaxRipple });
                Assert.Equal(1, Ui.Run(() => Table.Rows.Count));
                // Only the file name is remembered, not its folder.
                Assert.Equal(Path.GetFileName(tFile), iApp.Config.LaestLoadedRippleBandsFile);

                // Leaving the page hides the table and saves the bands beside the program.
                Ui.Run(() => iApp.Menu.MenuBack_TB());
                Assert.False(Table.Visible);
                Assert.False(iApp.CH(1).IsEditingRippleLimit);
                Assert.Contains("<MaxRipple>0.5</MaxRipple>", File.ReadAllText(Application.StartupPath + "/CH1_Trace1"));
            }
            finally
            {
                // Removes the exported file whatever the outcome.
                File.Delete(tFile);
            }
        }

        [Fact]
        public void FailSignShowsTheTipsWindowWithTheFailingTrace()
        {
            AddBand("0.1");
            Ui.Run(() => iApp.Menu.MenuBack_TB());
            Ui.Press(iApp.Menu.Analysis_RippleTest_FailSign);
            // The tips window is channel 1's iTips field, and it must come up reading FAIL with
            // the failing trace's name.
            BaseMenu.TipsWindow tTips = Ui.Field<BaseMenu.TipsWindow>(iApp.CH(1), "iTips");
            Assert.True(Ui.WaitFor(() => tTips.Visible && tTips.Controls["label_Tips"].Text == "FAIL" && tTips.Controls["label_Remark"].Text == "Tr1"));
        }
    }
}
