/*
 * Tests ChannelControl on its own, hosted by ChannelForm without the main window. It covers the
 * defaults the control loads from the analyzer, how a saved channel comes back, and the auto-scale
 * rule. The constructor resets the analyzer and deletes saved files, so each test starts from the
 * analyzer's defaults with nothing to load.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Base.Types;
using VNARemote;
using Xunit;

namespace Tests
{
    [Collection("Analyzer")]
    public class ChannelControlTests
    {
        private readonly AnalyzerFixture iFixture;

        public ChannelControlTests(AnalyzerFixture Fixture)
        {
            iFixture = Fixture;
            iFixture.Reset();
        }

        /// <summary>
        /// Holds the channel after one more sweep: then its traces keep the data that the
        /// analyzer holds.
        /// </summary>
        private static void SingleSweep(ChannelForm iCH)
        {
            Ui.Run(() => iCH.Channel.iCHConfig.SweepMode = SweepMode.Single);
            // Waits, up to Ui.WaitFor's 15 seconds, until each of Tr1 to Tr4 holds exactly the
            // data that the analyzer returns for the same trace.
            Assert.True(Ui.WaitFor(() => Enumerable.Range(1, 4).All(i => Held(i).SequenceEqual(iCH.Values("Tr" + i)))));
        }

        private static double[] Held(int iTrace)
        {
            return Remote.FetchTraceData(iTrace, 401, 1).Select(v => (double)v).ToArray();
        }

        private static string[] Legends(ChannelForm iCH)
        {
            return Ui.Run(() => iCH.Chart.Series.Where(s => s.Name.StartsWith("Tr")).Select(s => s.LegendText).ToArray());
        }

        private static float[] Areas(ChannelForm iCH)
        {
            return Ui.Run(() => iCH.Chart.ChartAreas.SelectMany(a => new[] { a.Position.X, a.Position.Y, a.Position.Width, a.Position.Height }).ToArray());
        }

        [Fact]
        public void ANewChannelLoadsTheAnalyzersDefaultsAndSweepsItsData()
        {
            using (ChannelForm tCH = new ChannelForm())
            {
                // A trace counts as swept once it has 401 points and none of them still equals 3,
                // as App.Hold also takes it.
                Assert.True(Ui.WaitFor(() => tCH.Values("Tr3").Length == 401 && tCH.Values("Tr3").All(v => v != 3)));
                Assert.Equal(new[] { "S11 LogM", "S12 LogM", "S21 LogM", "S22 LogM" },
                    Ui.Run(() => new[] { "Tr1", "Tr2", "Tr3", "Tr4" }.Select(t => tCH.Chart.Series[t].LegendText).ToArray()));
                Assert.Equal(new[] { 1e9, 6e9 }, Ui.Run(() => new[] { tCH.Chart.Series["Tr1"].Points[0].XValue, tCH.Chart.Series["Tr1"].Points[400].XValue }));
                // The status strip is found by position: it is the second child of the channel's
                // first child control.
                StatusStrip tStatus = (StatusStrip)tCH.Channel.Controls[0].Controls[1];
                // Skips the first item and reads the next three, so the order start, IFBW, stop
                // matters.
                Assert.Equal("Start 1 GHz|IFBW 100 KHz|Stop 6 GHz", Ui.Run(() => string.Join("|", tStatus.Items.Cast<ToolStripItem>().Skip(1).Take(3).Select(i => i.Text))));

                SingleSweep(tCH);
            }
        }

        [Fact]
        public void ASavedChannelComesBackAsItWasLeft()
        {
            string[] tLegends;
            float[] tAreas;
            using (ChannelForm tCH = new ChannelForm())
            {
                // Edits wait for a ready config, since a config that is not ready does not write
                // to the analyzer.
                Assert.True(Ui.WaitFor(() => tCH.Channel.activeTrace != null && tCH.Channel.iCHConfig.IsReady));
                Ui.Run(() =>
                {
                    tCH.Channel.iCHConfig.StartFreq = 2e9;
                    tCH.Channel.SetTraceTitle(tCH.Chart.Series["Tr2"], "S21", "Phase");
                    // A press on the third trace's title makes it the active trace.
                    Chart tChart = tCH.Chart;
                    Legend tTitle = tChart.Legends["Tr3"];
                    // The legend's position is in percent of the chart. For example, a title at Y
                    // = 40 on a chart 500 pixels high is pressed at (40 + 3.5) * 500 / 100 = 217
                    // pixels, and 3% of the width from the left.
                    MouseEventArgs tPress = new MouseEventArgs(MouseButtons.Left, 1, (int)(tChart.Width * 0.03), (int)(tChart.Height * (tTitle.Position.Y + 3.5) / 100), 0);
                    // Calls the chart's protected mouse handlers by reflection, down and then up,
                    // as a click gives them.
                    Ui.Call(tChart, "OnMouseDown", tPress);
                    Ui.Call(tChart, "OnMouseUp", tPress);
                });
                Assert.Equal("Tr3", Ui.Run(() => tCH.Channel.activeTrace.traceSeries.Name));
                tLegends = Legends(tCH);
                tAreas = Areas(tCH);
                // Saves the channel under its name, CH1, which the next ChannelForm, also named
                // CH1, loads.
                Ui.Run(() => tCH.Channel.SerializeChannel());
            }
            using (ChannelForm tCH = new ChannelForm())
            {
                Assert.True(Ui.WaitFor(() => tCH.Channel.iCHConfig.IsReady));
                Assert.Equal(tLegends, Legends(tCH));
                Assert.Equal("Tr3", Ui.Run(() => tCH.Channel.activeTrace.traceSeries.Name));
                // The areas come back drawn as they were: one full-size area stays one.
                Assert.Equal(tAreas, Areas(tCH));
                Assert.Equal(2e9, tCH.Channel.iCHConfig.StartFreq);
                // The restored start is written to the analyzer as well, not only kept in the
                // config.
                Assert.Equal(2e9, Remote.GetStartFreq(1));
                Assert.True(Ui.WaitFor(() => tCH.Values("Tr2").All(v => v != 3) && tCH.Values("Tr2").Any(v => Math.Abs(v) > 90)));
            }
            // A malformed settings file keeps the default settings; the chart still comes back.
            File.WriteAllText(Application.StartupPath + @"\CH1_Config", "<CHConfig><Start");
            using (ChannelForm tCH = new ChannelForm())
            {
                Assert.True(Ui.WaitFor(() => tCH.Channel.iCHConfig.IsReady));
                // Trace titles still come back as saved, so they do not depend on the damaged
                // config file.
                Assert.Equal(tLegends, Legends(tCH));
                // The previous form left the analyzer at 2 GHz, and it is now back at 1 GHz, so
                // the default settings are written to it.
                Assert.Equal(1e9, Remote.GetStartFreq(1));
                Assert.True(Ui.WaitFor(() => tCH.Channel.IsOnSweeping));
            }
        }

        [Fact]
        public void AutoScaleFitsTheAxisAroundTheVisibleTraces()
        {
            using (ChannelForm tCH = new ChannelForm())
            {
                Assert.True(Ui.WaitFor(() => tCH.Channel.iCHConfig.IsReady));
                SingleSweep(tCH);
                Ui.Run(() =>
                {
                    ChartArea tArea = tCH.Chart.ChartAreas[0];
                    double[] tAll = tCH.Chart.Series.Where(s => s.Name.StartsWith("Tr")).SelectMany(s => s.Points.Select(p => p.YValues[0])).ToArray();
                    double tMax = tAll.Max(), tMin = tAll.Min();
                    // For example, a maximum of 10 becomes 15 and a minimum of -40 becomes -60. A
                    // positive minimum of 2 becomes 1, which is still below the data.
                    tCH.Channel.SetAutoScale(tArea);
                    // Each extreme is pushed outward by half its magnitude.
                    Assert.Equal(tMax + Math.Abs(tMax) * 0.5, tArea.AxisY.Maximum, 6);
                    Assert.Equal(tMin - Math.Abs(tMin) * 0.5, tArea.AxisY.Minimum, 6);
                });
            }
        }
    }
}
