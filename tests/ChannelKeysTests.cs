/*
 * Presses main-window keys on CH1 and checks what reaches the analyzer, what the keys show and
 * what the chart draws. Each test starts a new App after a reset, so the analyzer is at its
 * defaults and no saved channel is loaded. Dispose closes the main window. Swept waits until a
 * trace carries data, with no point still at 3, and its values meet the test's condition.
 */
using System;
using System.Linq;
using Base.Types;
using VNARemote;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The Measurement, Format, Scale, Display, Average, Stimulus, Sweep Setup and Trigger keys,
    /// pressed in the main window, on the active channel CH1.
    /// </summary>
    [Collection("Analyzer")]
    public class ChannelKeysTests : IDisposable
    {
        private readonly App iApp;

        public ChannelKeysTests(AnalyzerFixture Fixture)
        {
            Fixture.Reset();
            iApp = new App(Fixture);
        }

        public void Dispose()
        {
            iApp.Dispose();
        }

        private bool Swept(string iTrace, Func<double[], bool> iCondition)
        {
            return Ui.WaitFor(() => { double[] tValues = iApp.Values(1, iTrace); return tValues.All(v => v != 3) && iCondition(tValues); });
        }

        [Fact]
        public void MeasurementS21OnTrace1()
        {
            Ui.Press(iApp.Menu.m_Measurement);
            // Response_S21 sets the active trace, Tr1, which starts as S11.
            Ui.Press(iApp.Menu.Response_S21);
            Assert.Equal("S21 LogM", Ui.Run(() => iApp.Chart(1).Series["Tr1"].LegendText));
            Assert.Equal("S21", iApp.Menu.m_Measurement.ItemValue.Text);
            // The four traces on S11, S12, S21 and S22 become S21, S12, S21 and S22. The analyzer
            // keeps one measurement per parameter, so S11 goes and three remain.
            Assert.Equal(new[] { "S12", "S21", "S22" }, Enumerable.Range(1, Remote.GetMeasurementCount(1)).Select(i => Remote.GetMeasurementSPara(i, 1)));
            // Tr1 now shares S21's data with Tr3, and every other trace keeps its own: S22 still
            // has its match at 3.5 GHz.
            Assert.True(Ui.WaitFor(() => iApp.Values(1, "Tr1").SequenceEqual(iApp.Values(1, "Tr3")) && iApp.Values(1, "Tr1")[200] > -3 && iApp.Values(1, "Tr4")[200] < -15));
        }

        [Fact]
        public void FormatPhaseGivesDegrees()
        {
            Ui.Press(iApp.Menu.m_Format);
            Ui.Press(iApp.Menu.Format_Phase);
            Assert.Equal("S11 Phase", Ui.Run(() => iApp.Chart(1).Series["Tr1"].LegendText));
            // Every point lies within 180 degrees either way and some pass 90, so the trace shows
            // phase data.
            Assert.True(Swept("Tr1", v => v.All(p => Math.Abs(p) <= 180) && v.Any(p => Math.Abs(p) > 90)));
        }

        [Fact]
        public void StimulusStopMovesTheLastPoint()
        {
            Ui.Press(iApp.Menu.m_Stimulus);
            // The unit in the text is parsed, so "4 GHz" reaches the analyzer as 4e9.
            iApp.Input(iApp.Menu.Stimulus_Stop, "4 GHz");
            Assert.Equal(4e9, Remote.GetStopFreq(1));
            Assert.Equal("4 GHz", iApp.Menu.Stimulus_Stop.ItemValue.Text);
            // Start stays at 1 GHz, so center is (1 + 4) / 2 = 2.5 GHz.
            Assert.Equal("2.5 GHz", iApp.Menu.Stimulus_Center.ItemValue.Text);
            // The chart's x values follow: the last point sits at the new stop.
            Assert.Equal(4e9, Ui.Run(() => iApp.Chart(1).Series["Tr1"].Points.Last().XValue));
        }

        [Fact]
        public void SweepSetupPoints()
        {
            Ui.Press(iApp.Menu.m_SweepSetup);
            iApp.Input(iApp.Menu.SweepSetup_Points, "201");
            Assert.Equal(201, Remote.GetSweepPoints(1));
            // Tr3 also sweeps with 201 points, not only the active Tr1.
            Assert.True(Swept("Tr3", v => v.Length == 201));
        }

        [Fact]
        public void TriggerHoldStopsTheSweep()
        {
            // Waits for real data first, so that the held values are measured ones.
            Assert.True(Swept("Tr1", v => true));
            Ui.Press(iApp.Menu.m_Trigger);
            Ui.Press(iApp.Menu.Trigger_Hold);
            Assert.Equal("HOLD", Remote.Query(":SENS1:HOLD:FUNC?"));
            // Waits for the channel to stop sweeping before taking the values it holds.
            Assert.True(Ui.WaitFor(() => !iApp.CH(1).IsOnSweeping));
            double[] tHeld = iApp.Values(1, "Tr1");
            System.Threading.Thread.Sleep(500);
            // Half a second later the trace is unchanged, so no further sweep reached it.
            Assert.Equal(tHeld, iApp.Values(1, "Tr1"));
        }

        [Fact]
        public void DisplayKeys()
        {
            Ui.Press(iApp.Menu.m_Display);
            Ui.Press(iApp.Menu.Display_NumberOfTraces);
            Ui.Press(iApp.Menu.Display_NumberOfTraces_2);
            // Tr3 and Tr4 leave the chart, and the analyzer keeps two measurements.
            Assert.Equal(new[] { "Tr1", "Tr2" }, Ui.Run(() => iApp.Chart(1).Series.Where(s => s.Name.StartsWith("Tr")).Select(s => s.Name).ToArray()));
            Assert.Equal("2", iApp.Menu.Display_NumberOfTraces.ItemValue.Text);
            Assert.Equal(2, Remote.GetMeasurementCount(1));

            Ui.Press(iApp.Menu.Display_AllocateChannels);
            Ui.Press(iApp.Menu.Display_AllocateChannels_2Block);
            Assert.Equal("2", Remote.Query(":DISP:COUN?"));
            // CH2's entry can still be null right after the key, so the wait checks it before
            // reading it.
            Assert.True(Ui.WaitFor(() => iApp.CH(2) != null && iApp.CH(2).Visible && iApp.CH(2).iCHConfig.IsReady));
            // Two blocks stack CH2 below CH1.
            Assert.True(Ui.Run(() => iApp.CH(2).Top >= iApp.CH(1).Bottom));
        }

        [Fact]
        public void AveragingReachesTheAnalyzer()
        {
            Ui.Press(iApp.Menu.m_Average);
            Ui.Press(iApp.Menu.Average_Averaging);
            // The analyzer answers 1 when averaging is on.
            Assert.Equal("1", Remote.Query(":SENS1:AVER?"));
            Assert.Equal("ON", iApp.Menu.Average_Averaging.ItemValue.Text);
        }

        [Fact]
        public void AutoScaleFitsTheYAxis()
        {
            // Waits for a full sweep so that the auto scale has data to fit.
            Assert.True(Swept("Tr4", v => true));
            Ui.Press(iApp.Menu.m_Scale);
            Ui.Press(iApp.Menu.Scale_Auto);
            Assert.True(iApp.CH(1).IsAutoScale);
            Ui.Run(() =>
            {
                // The fixed scale of +-50 gives way to one around the data (the rule itself is
                // tested with ChannelControl).
                System.Windows.Forms.DataVisualization.Charting.Axis tAxis = iApp.Chart(1).ChartAreas[0].AxisY;
                Assert.NotEqual(50, tAxis.Maximum);
                // The axis encloses the lowest value of Tr2 and the highest value of Tr1.
                Assert.True(tAxis.Minimum < iApp.Values(1, "Tr2").Min() && tAxis.Maximum > iApp.Values(1, "Tr1").Max());
            });
        }
    }
}
