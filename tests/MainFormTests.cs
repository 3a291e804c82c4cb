/*
 * Runs the full application against the shared analyzer fixture and checks the main window:
 * channel 1 active with live traces at start, channel selection and filling the area by
 * double-click, the error text OpenAnalyzer returns for a loopback resource, and the channel
 * settings that closing saves and the next start restores. The constructor resets the fixture
 * before every test, since xUnit builds a new instance of the class for each one.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VectorStarExpand;
using VectorStarExpand.Display;
using VNARemote;
using Xunit;

namespace Tests
{
    [Collection("Analyzer")]
    public class MainFormTests
    {
        private readonly AnalyzerFixture iFixture;

        public MainFormTests(AnalyzerFixture Fixture)
        {
            iFixture = Fixture;
            iFixture.Reset();
        }

        [Fact]
        public void TheMainWindowShowsCH1ActiveWithLiveTraces()
        {
            using (App tApp = new App(iFixture))
            {
                Assert.True(Ui.WaitFor(() => tApp.Config.ActiveChannel == tApp.CH(1) && tApp.CH(1).IsActive));
                // Trace Tr3 of channel 1 must come to hold 401 points, none of them equal to 3.
                Assert.True(Ui.WaitFor(() => tApp.Values(1, "Tr3").Length == 401 && tApp.Values(1, "Tr3").All(v => v != 3)));
                Assert.Null(tApp.CH(2));
            }
        }

        [Fact]
        public void ChannelsActivateOnAClickAndFillTheAreaOnADoubleClick()
        {
            using (App tApp = new App(iFixture))
            {
                Ui.Press(tApp.Menu.Display_AllocateChannels_2Block);
                Assert.True(Ui.WaitFor(() => tApp.CH(2) != null && tApp.CH(2).iCHConfig.IsReady));
                // The status strip is found by position, as the second child of the channel's
                // first control, so a change to that layout breaks this lookup.
                StatusStrip tStatus1 = (StatusStrip)tApp.CH(1).Controls[0].Controls[1];
                Ui.Press(tStatus1);
                Assert.True(tApp.CH(1).IsActive && !tApp.CH(2).IsActive);
                Assert.Same(tApp.CH(1), tApp.Config.ActiveChannel);

                // Each double-click comes after the last resize has settled, as a user's does:
                // Mono's X11 driver later applies the size the X server reports back, which would
                // overtake a resize made before that report is read.
                System.Threading.Thread.Sleep(300);
                Ui.Run(() => Ui.Call(tStatus1, "OnDoubleClick", EventArgs.Empty));
                Assert.False(tApp.CH(2).Visible);
                // Filling the area means channel 1 matches its parent's client area exactly; the
                // second double-click restores the layout, with channel 2 below channel 1.
                Assert.Equal(Ui.Run(() => tApp.CH(1).Parent.ClientSize), Ui.Run(() => tApp.CH(1).Size));
                System.Threading.Thread.Sleep(300);
                Ui.Run(() => Ui.Call(tStatus1, "OnDoubleClick", EventArgs.Empty));
                Assert.True(tApp.CH(2).Visible);
                Assert.True(Ui.Run(() => tApp.CH(2).Top >= tApp.CH(1).Bottom));
            }
        }

        [Fact]
        public void TheStartTakesItsErrorPathWhenNothingListens()
        {
            // Points the resource at a loopback port taken from AnalyzerLinkTests.FreePort; the
            // returned error must name that resource and the config must stay not ready.
            Config tConfig = new Config() { ResourceName = "TCPIP::127.0.0.1::" + AnalyzerLinkTests.FreePort() + "::SOCKET" };
            try
            {
                string tError = Program.OpenAnalyzer(tConfig);
                Assert.Contains(tConfig.ResourceName, tError);
                Assert.False(tConfig.IsReady);
            }
            finally
            {
                // Whether or not the asserts pass, the fixture's resource is opened again for the
                // tests that follow.
                Remote.Open(iFixture.ResourceName);
            }
        }

        [Fact]
        public void ClosingSavesTheChannelsAndTheNextStartRestoresThem()
        {
            using (App tApp = new App(iFixture))
            {
                tApp.Input(tApp.Menu.Stimulus_Start, "2.5 GHz");
                Assert.Equal(2.5e9, tApp.CH(1).iCHConfig.StartFreq);
                // The typed value is checked in three places: the channel's config, the analyzer
                // itself and the menu's value text.
                Assert.Equal(2.5e9, Remote.GetStartFreq(1));
                Assert.Equal("2.5 GHz", tApp.Menu.Stimulus_Start.ItemValue.Text);
                Ui.Run(() => tApp.CH(1).iCHConfig.TraceCount = 2);
                Ui.Run(() => tApp.Form.Close());
            }
            Assert.True(File.Exists(Program.ConfigPath));
            Assert.True(File.Exists(Application.StartupPath + "/CH1_Config"));
            // *RST is the IEEE 488.2 reset, so the 2.5 GHz read back afterwards shows that the
            // second start sent the saved setting again.
            Remote.Write("*RST");
            using (App tApp = new App(iFixture))
            {
                Assert.True(Ui.WaitFor(() => tApp.CH(1).iCHConfig.IsReady));
                // Two series whose names start with Tr show that the saved trace count came back
                // too.
                Assert.Equal(2, Ui.Run(() => tApp.Chart(1).Series.Count(s => s.Name.StartsWith("Tr"))));
                Assert.Equal(2.5e9, tApp.CH(1).iCHConfig.StartFreq);
                Assert.Equal(2.5e9, Remote.GetStartFreq(1));
            }
        }
    }
}
