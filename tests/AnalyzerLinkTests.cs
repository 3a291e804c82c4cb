using System;
using System.Globalization;
using Base.Types;
using VectorStarExpand.Display;
using VNARemote;
using Xunit;

namespace Tests
{
    [Collection("Analyzer")]
    public class AnalyzerLinkTests
    {
        private readonly AnalyzerFixture iFixture;

        public AnalyzerLinkTests(AnalyzerFixture Fixture)
        {
            iFixture = Fixture;
        }

        private static double Read(string iQuery)
        {
            // Parses the reply with the invariant culture, so a decimal point reads the same under
            // any locale.
            return Convert.ToDouble(Remote.Query(iQuery), CultureInfo.InvariantCulture);
        }

        [Fact]
        public void ReadyChannelSettingsReachTheAnalyzerAndKeepItsReadback()
        {
            Ui.Run(() =>
            {
                CHConfig tConfig = new CHConfig() { ChannelIndex = 4 };
                tConfig.StartFreq = 1.5e9;
                // A config that is not yet ready writes nothing, so the analyzer still reads its 1
                // GHz start.
                Assert.Equal(1e9, Read(":SENS4:FREQ:STAR?"));

                tConfig.IsReady = true;
                tConfig.StartFreq = 2e9;
                Assert.Equal(2e9, Read(":SENS4:FREQ:STAR?"));
                // Stop stays at 6 GHz, so center is (2 + 6) / 2 = 4 GHz and span is 6 - 2 = 4 GHz.
                Assert.Equal(new double[] { 2e9, 6e9, 4e9, 4e9 }, new double[] { tConfig.StartFreq, tConfig.StopFreq, tConfig.CenterFreq, tConfig.FreqSpan });

                // The analyzer has no 15 kHz bandwidth and takes the next one up.
                tConfig.IFBW = 15e3;
                Assert.Equal(20e3, tConfig.IFBW);

                tConfig.SweepMode = SweepMode.Hold;
                Assert.Equal("HOLD", Remote.Query(":SENS4:HOLD:FUNC?"));
                tConfig.SweepMode = SweepMode.Continuous;
                Assert.Equal("CONT", Remote.Query(":SENS4:HOLD:FUNC?"));

                // Without a calibration the analyzer refuses correction, and the setting follows.
                tConfig.IsCorrectionON = true;
                Assert.False(tConfig.IsCorrectionON);
                Assert.Equal("0", Remote.Query(":SENS4:CORR:STAT?"));
            });
        }

        [Fact]
        public void OpeningAnAddressWhereNothingListensNamesIt()
        {
            // FreePort gives a loopback port with no listener, so the open must fail.
            string tDead = "TCPIP::127.0.0.1::" + FreePort() + "::SOCKET";
            try
            {
                Exception tE = Assert.ThrowsAny<Exception>(() => Remote.Open(tDead));
                Assert.Contains(tDead, tE.Message);
                // After the failed open a query fails too, and its message names the command it
                // sent.
                Exception tQuery = Assert.ThrowsAny<Exception>(() => Remote.GetStartFreq(1));
                Assert.Contains(":SENS1:FREQ:STAR?", tQuery.Message);
            }
            finally
            {
                // Reopens the fixture's address so that later tests in the collection find Remote
                // connected.
                Remote.Open(iFixture.ResourceName);
            }
        }

        internal static int FreePort()
        {
            // Port 0 lets the system pick a free port. The listener is stopped at once, so nothing
            // answers on that port.
            System.Net.Sockets.TcpListener tListener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            tListener.Start();
            int tPort = ((System.Net.IPEndPoint)tListener.LocalEndpoint).Port;
            tListener.Stop();
            return tPort;
        }
    }
}
