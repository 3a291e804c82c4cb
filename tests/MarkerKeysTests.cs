/*
 * Runs the full application for each test, with the constructor resetting the fixture and opening
 * an App that Dispose closes, and drives the marker keys of channel 1's menu, reading marker
 * positions back from the chart. Marker points live in series named like their traces with Mr in
 * place of Tr. FreqOfExtreme computes from the trace's own data the frequency a search should land
 * on, so the assertions compare the marker against what the chart shows.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using VNARemote;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The Marker, Marker Search and Marker Function keys, and a marker dragged with the mouse.
    /// </summary>
    [Collection("Analyzer")]
    public class MarkerKeysTests : IDisposable
    {
        private readonly App iApp;

        public MarkerKeysTests(AnalyzerFixture Fixture)
        {
            Fixture.Reset();
            iApp = new App(Fixture);
        }

        public void Dispose()
        {
            iApp.Dispose();
        }

        private DataPoint Marker(string iTrace, int n)
        {
            // Marker n is 1-based: Tr1 with n equal to 1 reads point 0 of series Mr1.
            return Ui.Run(() => iApp.Chart(1).Series[iTrace.Replace("Tr", "Mr")].Points[n - 1]);
        }

        /// <summary>
        /// The frequency of the point with the greatest (or least) value from an index on.
        /// </summary>
        private double FreqOfExtreme(string iTrace, int iFrom, bool isMax)
        {
            return Ui.Run(() =>
            {
                DataPoint[] tPoints = iApp.Chart(1).Series[iTrace].Points.ToArray().Skip(iFrom).ToArray();
                // OrderBy is stable, so among equal values the earliest point wins; First throws
                // if iFrom skips every point.
                return (isMax ? tPoints.OrderByDescending(p => p.YValues[0]) : tPoints.OrderBy(p => p.YValues[0])).First().XValue;
            });
        }

        [Fact]
        public void MarkerAtAFrequencySitsOnTheNearestPointAndInTheTable()
        {
            iApp.Hold();
            Ui.Press(iApp.Menu.m_Marker);
            iApp.Input(iApp.Menu.Marker_Marker1, "3.5 GHz");
            Assert.Equal(3.5e9, Marker("Tr1", 1).XValue);
            // 3.5 GHz lands on point 200, and the drag test finds 4 GHz on point 240, so 0.5 GHz
            // spans 40 points.
            Assert.Equal(iApp.Values(1, "Tr1")[200], Marker("Tr1", 1).YValues[0]);
            Assert.Equal("3.5 GHz", iApp.Menu.Marker_Marker1.ItemValue.Text);
            LegendItem tRow = Ui.Run(() => iApp.Chart(1).Legends["ML1"].CustomItems[0]);
            Assert.True(tRow.Enabled);
            // The marker's row carries ">", the marker name M1 and its frequency in its first
            // three cells.
            Assert.Equal(new[] { ">", "M1", "3.5 GHz" }, Ui.Run(() => tRow.Cells.Take(3).Select(c => c.Text).ToArray()));

            Ui.Press(iApp.Menu.Marker_AllMarkersOFF);
            // tRow was read before the key was pressed, so the legend row is updated in place, not
            // replaced.
            Assert.Equal(0, Marker("Tr1", 1).MarkerSize);
            Assert.False(tRow.Enabled);
            Assert.Equal("", iApp.Menu.Marker_Marker1.ItemValue.Text);
        }

        [Fact]
        public void AMarkerDraggedWithTheMouseMovesAlongItsTrace()
        {
            iApp.Hold();
            iApp.Input(iApp.Menu.Marker_Marker1, "3.5 GHz");
            Ui.Run(() =>
            {
                Axis tX = iApp.Chart(1).ChartAreas[0].AxisX, tY = iApp.Chart(1).ChartAreas[0].AxisY;
                // Maps an axis value to a pixel by linear interpolation between the values at
                // pixels 0 and 100; if those were 1 and 2 GHz, 3.5 GHz would map to pixel 250.
                Func<Axis, double, int> tPixel = (a, v) => (int)Math.Round((v - a.PixelPositionToValue(0)) * 100 / (a.PixelPositionToValue(100) - a.PixelPositionToValue(0)));
                DataPoint tMarker = Marker("Tr1", 1);
                // Presses on the marker's own point, moves to 4 GHz at the same height, and
                // releases there.
                Ui.Call(iApp.Chart(1), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, tPixel(tX, 3.5e9), tPixel(tY, tMarker.YValues[0]), 0));
                Ui.Call(iApp.Chart(1), "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, tPixel(tX, 4e9), tPixel(tY, tMarker.YValues[0]), 0));
                Ui.Call(iApp.Chart(1), "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, tPixel(tX, 4e9), tPixel(tY, tMarker.YValues[0]), 0));
                // tMarker was taken before the drag, so this same DataPoint must have moved.
                Assert.Equal(4e9, tMarker.XValue);
                Assert.Equal(iApp.Values(1, "Tr1")[240], tMarker.YValues[0]);
                Assert.Equal("4 GHz", iApp.Chart(1).Legends["ML1"].CustomItems[0].Cells[2].Text);
            });
        }

        [Fact]
        public void SearchesMoveTheActiveMarker()
        {
            iApp.Hold();
            iApp.Input(iApp.Menu.Marker_Marker1, "2 GHz");
            Ui.Press(iApp.Menu.m_MarkerSearch);
            Ui.Press(iApp.Menu.MarkerSearch_Max);
            Assert.Equal(FreqOfExtreme("Tr1", 0, true), Marker("Tr1", 1).XValue);
            // The search key's value box shows which search ran last.
            Assert.Equal("Max", iApp.Menu.m_MarkerSearch.ItemValue.Text);

            // From the first point, a search to the right finds the least value after it.
            Ui.Press(iApp.Menu.MarkerSearch_Min);
            iApp.Input(iApp.Menu.Marker_Marker1, "1 GHz");
            Ui.Press(iApp.Menu.MarkerSearch_Target_Right);
            Assert.Equal(FreqOfExtreme("Tr1", 1, false), Marker("Tr1", 1).XValue);
        }

        [Fact]
        public void TargetValueTakesANegativeNumberTypedKeyByKeyAndTheSearchesLandOnIt()
        {
            iApp.Hold();
            Ui.Press(iApp.Menu.MarkerSearch_Target_Value);
            Ui.Run(() =>
            {
                TextBox tText = (TextBox)iApp.InputBar.Controls["textBox1"];
                foreach (char tKey in "-3")
                {
                    KeyPressEventArgs tPress = new KeyPressEventArgs(tKey);
                    Ui.Call(tText, "OnKeyPress", tPress);
                    // A key the filter leaves unhandled is inserted at the caret as the text box
                    // would insert it, so both "-" and "3" must pass the filter.
                    if (!tPress.Handled) tText.SelectedText = tKey.ToString();
                }
                Ui.Call(tText, "OnKeyDown", new KeyEventArgs(Keys.Return));
            });
            Assert.Equal(-3, iApp.CH(1).iCHConfig.TargetSearchValue);

            // From a marker in S11's dip, each side's search lands on a point that reads -3 dB.
            iApp.Input(iApp.Menu.Marker_Marker1, "3.5 GHz");
            Ui.Press(iApp.Menu.MarkerSearch_Target_Left);
            Assert.True(Marker("Tr1", 1).XValue < 3.5e9);
            // Rounded to a whole dB, since the nearest point need not read exactly -3.
            Assert.Equal(-3, Math.Round(Marker("Tr1", 1).YValues[0]));
            // The marker goes back to 3.5 GHz so the right search starts from the same dip as the
            // left one.
            iApp.Input(iApp.Menu.Marker_Marker1, "3.5 GHz");
            Ui.Press(iApp.Menu.MarkerSearch_Target_Right);
            Assert.True(Marker("Tr1", 1).XValue > 3.5e9);
            Assert.Equal(-3, Math.Round(Marker("Tr1", 1).YValues[0]));
        }

        [Fact]
        public void MarkerToCenterMovesTheAnalyzersCentre()
        {
            iApp.Input(iApp.Menu.Marker_Marker1, "3 GHz");
            Ui.Press(iApp.Menu.m_MarkerFunction);
            Ui.Press(iApp.Menu.MarkerFunction_Center);
            Assert.Equal(3e9, Remote.GetCenterFreq(1));
            Assert.Equal("3 GHz", iApp.Menu.Stimulus_Center.ItemValue.Text);
        }

        [Fact]
        public void CoupledMarkersFollowToTheSameIndex()
        {
            iApp.ClickTitle(1, "Tr2");
            iApp.Input(iApp.Menu.Marker_Marker1, "2 GHz");
            iApp.ClickTitle(1, "Tr1");
            iApp.Input(iApp.Menu.Marker_Marker1, "3 GHz");
            // Before coupling, placing Tr1's marker leaves Tr2's at 2 GHz.
            Assert.Equal(2e9, Marker("Tr2", 1).XValue);
            Ui.Press(iApp.Menu.MarkerFunction_Couple);
            Assert.Equal("ON", iApp.Menu.MarkerFunction_Couple.ItemValue.Text);
            iApp.Input(iApp.Menu.Marker_Marker1, "4 GHz");
            // Once coupled, moving Tr1's marker carries Tr2's to the same frequency.
            Assert.Equal(4e9, Marker("Tr2", 1).XValue);
        }

        [Fact]
        public void TheActiveReferenceMarkerStaysActiveWhenItsTraceIsPickedAgain()
        {
            iApp.Hold();
            Ui.Run(() =>
            {
                // Turns on marker number _MarkerCount on Tr1, which the assertion reads as marker
                // 12, then calls MarkerToTarget with 4 GHz.
                iApp.CH(1).SetMarkerState(iApp.Chart(1).Series["Tr1"], iApp.CH(1)._MarkerCount, true);
                iApp.CH(1).MarkerToTarget(4e9);
            });
            iApp.ClickTitle(1, "Tr2");
            iApp.ClickTitle(1, "Tr1");
            // Assert.Same needs the very DataPoint of marker 12 to be active again after Tr2 and
            // then Tr1 are picked.
            Assert.Same(Marker("Tr1", 12), Ui.Run(() => iApp.CH(1).ActiveMarker.DataPoint));
        }

        [Fact]
        public void ATrackingMaxMarkerFollowsTheDataAsItChanges()
        {
            iApp.Input(iApp.Menu.Marker_Marker1, "2 GHz");
            Ui.Press(iApp.Menu.MarkerSearch_Max);
            Ui.Press(iApp.Menu.MarkerSearch_Tracking);
            Assert.Equal("ON", iApp.Menu.MarkerSearch_Tracking.ItemValue.Text);
            // S21's maximum is in its pass band, where S11 has its minimum.
            Ui.Press(iApp.Menu.m_Measurement);
            Ui.Press(iApp.Menu.Response_S21);
            // Passes once the marker is within 0.3 GHz of 3.5 GHz and sits on Tr1's current
            // maximum, which now comes from S21.
            Assert.True(Ui.WaitFor(() => Math.Abs(Marker("Tr1", 1).XValue - 3.5e9) < 0.3e9 && Marker("Tr1", 1).XValue == FreqOfExtreme("Tr1", 0, true)));
        }
    }
}
