/*
 * Drives CH1's calibration keys in the main window and checks the result in three places: the
 * analyzer's correction state, the channel's status label and the Correction key's value. Each
 * test gets a reset analyzer, no saved files and a new App whose error reports are collected in
 * iErrors rather than shown. The constructor presses Calibration and then Calibrate, so each test
 * starts from those keys. Dispose closes the main window.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VNARemote;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The Calibration keys on CH1.
    /// </summary>
    [Collection("Analyzer")]
    public class CalibrationKeysTests : IDisposable
    {
        private readonly App iApp;
        private readonly List<string> iErrors = new List<string>();

        public CalibrationKeysTests(AnalyzerFixture Fixture)
        {
            Fixture.Reset();
            iApp = new App(Fixture);
            // Collecting the errors lets a test ask for none, or for exactly one.
            iApp.Form.ShowError = iErrors.Add;
            Ui.Press(iApp.Menu.m_Calibration);
            Ui.Press(iApp.Menu.Calibration_Calibrate);
        }

        public void Dispose()
        {
            iApp.Dispose();
        }

        private string CalStatus
        {
            // Reads CH1's private status label by reflection, on the user-interface thread.
            get { return Ui.Run(() => Ui.Field<ToolStripStatusLabel>(iApp.CH(1), "toolStripStatusLabel_CalStatus").Text); }
        }

        [Fact]
        public void OnePortCalibrationTurnsCorrectionOnAndCorrectionKeyTurnsItOff()
        {
            Ui.Press(iApp.Menu.Calibration_Calibrate_1PortCal);
            Ui.Press(iApp.Menu.Calibration_Calibrate_1PortCal_SelectPort);
            Ui.Press(iApp.Menu.Calibration_Calibrate_1PortCal_SelectPort_Port1);
            // The Select Port key shows the chosen port as "1*".
            Assert.Equal("1*", iApp.Menu.Calibration_Calibrate_1PortCal_SelectPort.ItemValue.Text);
            Ui.Press(iApp.Menu.Calibration_Calibrate_1PortCal_Open);
            Ui.Press(iApp.Menu.Calibration_Calibrate_1PortCal_Short);
            Ui.Press(iApp.Menu.Calibration_Calibrate_1PortCal_Load);
            Assert.Equal("Done", iApp.Menu.Calibration_Calibrate_1PortCal_Load.ItemValue.Text);
            Ui.Press(iApp.Menu.Calibration_Calibrate_1PortCal_Done);
            Assert.Empty(iErrors);
            Assert.Equal("1", Remote.Query(":SENS1:CORR:STAT?"));
            Assert.Equal("ON", CalStatus);
            Assert.Equal("ON", iApp.Menu.Calibration_Correction.ItemValue.Text);

            // A second press on Correction turns correction off again, on the analyzer and in the
            // status label.
            Ui.Press(iApp.Menu.Calibration_Correction);
            Assert.Equal("0", Remote.Query(":SENS1:CORR:STAT?"));
            Assert.Equal("OFF", CalStatus);
        }

        [Fact]
        public void DoneWithAStandardMissingIsRefused()
        {
            Ui.Press(iApp.Menu.Calibration_Calibrate_1PortCal);
            Ui.Press(iApp.Menu.Calibration_Calibrate_1PortCal_Open);
            Ui.Press(iApp.Menu.Calibration_Calibrate_1PortCal_Short);
            // Load is never pressed, so Done comes with only two of the three one-port standards.
            Ui.Press(iApp.Menu.Calibration_Calibrate_1PortCal_Done);
            // Assert.Single fails on no error as well as on several, and the one error must
            // mention the missing standard.
            Assert.Contains("missing", Assert.Single(iErrors));
            Assert.Equal("0", Remote.Query(":SENS1:CORR:STAT?"));
            // The refused calibration leaves the channel's own setting off, as well as the
            // analyzer's.
            Assert.False(iApp.CH(1).iCHConfig.IsCorrectionON);
        }

        [Fact]
        public void TwoPortCalibrationWithAllItsStandardsApplies()
        {
            VectorStarExpand.MainMenu m = iApp.Menu;
            Ui.Press(m.Calibration_Calibrate_2PortCal);
            Ui.Press(m.Calibration_Calibrate_2PortCal_Reflection);
            // All six reflection standards are measured: open, short and load on each of the two
            // ports.
            foreach (Control tStandard in new Control[] { m.Calibration_Calibrate_2PortCal_Reflection_Port1_Open, m.Calibration_Calibrate_2PortCal_Reflection_Port1_Short, m.Calibration_Calibrate_2PortCal_Reflection_Port1_Load, m.Calibration_Calibrate_2PortCal_Reflection_Port2_Open, m.Calibration_Calibrate_2PortCal_Reflection_Port2_Short, m.Calibration_Calibrate_2PortCal_Reflection_Port2_Load })
                Ui.Press(tStandard);
            // Cancel here does not throw the measured standards away, since Done below still
            // succeeds.
            Ui.Press(m.Calibration_Calibrate_2PortCal_Reflection_Cancel);
            Ui.Press(m.Calibration_Calibrate_2PortCal_Transmission);
            // The one transmission standard, between ports 1 and 2.
            Ui.Press(m.Calibration_Calibrate_2PortCal_Transmission_Port12);
            Ui.Press(m.Calibration_Calibrate_2PortCal_Transmission_Cancel);
            Ui.Press(m.Calibration_Calibrate_2PortCal_Done);
            Assert.Empty(iErrors);
            Assert.Equal("1", Remote.Query(":SENS1:CORR:STAT?"));
            Assert.Equal("ON", CalStatus);
        }
    }
}
