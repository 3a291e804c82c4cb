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
                Assert.True(Ui.WaitFor(() => tApp.Values(1, "Tr3").Length == 401 && tApp.Values(1, "Tr3").All(v => v != 3)));
                Assert.Null(tApp.CH(2));
            }
        }

        [Fact]
        public void TheStartTakesItsErrorPathWhenNothingListens()
        {
            Config tConfig = new Config() { ResourceName = "TCPIP::127.0.0.1::" + AnalyzerLinkTests.FreePort() + "::SOCKET" };
            try
            {
                string tError = Program.OpenAnalyzer(tConfig);
                Assert.Contains(tConfig.ResourceName, tError);
                Assert.False(tConfig.IsReady);
            }
            finally
            {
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
                Assert.Equal(2.5e9, Remote.GetStartFreq(1));
                Assert.Equal("2.5 GHz", tApp.Menu.Stimulus_Start.ItemValue.Text);
                Ui.Run(() => tApp.CH(1).iCHConfig.TraceCount = 2);
                Ui.Run(() => tApp.Form.Close());
            }
            Assert.True(File.Exists(Program.ConfigPath));
            Assert.True(File.Exists(Application.StartupPath + "/CH1_Config"));
            Remote.Write("*RST");
            using (App tApp = new App(iFixture))
            {
                Assert.True(Ui.WaitFor(() => tApp.CH(1).iCHConfig.IsReady));
                Assert.Equal(2, Ui.Run(() => tApp.Chart(1).Series.Count(s => s.Name.StartsWith("Tr"))));
                Assert.Equal(2.5e9, tApp.CH(1).iCHConfig.StartFreq);
                Assert.Equal(2.5e9, Remote.GetStartFreq(1));
            }
        }
    }
}
