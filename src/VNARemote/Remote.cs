using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;

namespace VNARemote
{
    /// <summary>
    /// The program's link to the analyzer. Open takes a VISA-style socket resource,
    /// "TCPIP::host::SOCKET" or "TCPIP::host::port::SOCKET" (port 5001 when none is given), and
    /// every call speaks SCPI text over it, one command per line, a query answered by one line.
    /// A command is followed by ":SYST:ERR?", so an error the analyzer reports, like a lost
    /// connection, throws with a message that names the command. Calls from the sweep workers
    /// and from the user interface are serialized.
    /// </summary>
    public static class Remote
    {
        private static readonly object iLocker = new object();
        private static TcpClient iClient = null;
        private static StreamReader iReader = null;
        private static StreamWriter iWriter = null;
        private static string _ResourceName = "";

        /// <summary>
        /// Milliseconds to wait for a connection and for each answer.
        /// </summary>
        public static int Timeout = 10000;

        #region Session
        public static void Open(string ResourceName)
        {
            string[] tParts = ResourceName.Split(new string[] { "::" }, StringSplitOptions.None);
            if (tParts.Length < 3 || tParts.Length > 4 || tParts[0].ToUpper() != "TCPIP" || tParts[tParts.Length - 1].ToUpper() != "SOCKET")
                throw new Exception("Cannot open " + ResourceName + ": not a TCPIP socket resource");
            lock (iLocker)
            {
                Close();
                try
                {
                    int port = tParts.Length == 4 ? Convert.ToInt32(tParts[2]) : 5001;
                    TcpClient tClient = new TcpClient();
                    IAsyncResult tResult = tClient.BeginConnect(tParts[1], port, null, null);
                    if (!tResult.AsyncWaitHandle.WaitOne(Timeout))
                    {
                        tClient.Close();
                        throw new TimeoutException("no answer");
                    }
                    tClient.EndConnect(tResult);
                    tClient.NoDelay = true;
                    tClient.ReceiveTimeout = Timeout;
                    iClient = tClient;
                    iReader = new StreamReader(tClient.GetStream());
                    iWriter = new StreamWriter(tClient.GetStream());
                    iWriter.NewLine = "\n";
                    _ResourceName = ResourceName;
                }
                catch (Exception tE)
                {
                    Close();
                    throw new Exception("Cannot open " + ResourceName + ": " + tE.Message, tE);
                }
            }
        }

        public static void Close()
        {
            lock (iLocker)
            {
                if (iClient != null)
                    iClient.Close();
                iClient = null;
                iReader = null;
                iWriter = null;
            }
        }

        /// <summary>
        /// Sends a command and reads the analyzer's error queue; an error throws.
        /// </summary>
        public static void Write(string Command)
        {
            string tError = Exchange(Command, Command + "\n:SYST:ERR?");
            if (!tError.StartsWith("0"))
                throw new Exception(Command + ": " + tError);
        }

        /// <summary>
        /// Sends a query and returns its answer. An empty answer means the analyzer refused the
        /// query; its error throws.
        /// </summary>
        public static string Query(string Command)
        {
            string tAnswer = Exchange(Command, Command);
            if (tAnswer.Length == 0)
                throw new Exception(Command + ": " + Exchange(Command, ":SYST:ERR?"));
            return tAnswer;
        }

        private static string Exchange(string Command, string Lines)
        {
            lock (iLocker)
            {
                if (iClient == null)
                    throw new Exception(Command + ": no analyzer is open");
                try
                {
                    iWriter.WriteLine(Lines);
                    iWriter.Flush();
                    string tAnswer = iReader.ReadLine();
                    if (tAnswer == null)
                        throw new IOException("connection to " + _ResourceName + " lost");
                    return tAnswer.Trim();
                }
                catch (IOException tE)
                {
                    Close();
                    throw new Exception(Command + ": " + tE.Message, tE);
                }
            }
        }

        private static string Number(double Value)
        {
            return Value.ToString("R", CultureInfo.InvariantCulture);
        }

        private static double QueryDouble(string Command)
        {
            return Convert.ToDouble(Query(Command), CultureInfo.InvariantCulture);
        }

        private static int QueryInt(string Command)
        {
            return (int)Math.Round(QueryDouble(Command));
        }

        private static bool QueryBool(string Command)
        {
            string tAnswer = Query(Command).ToUpper();
            return tAnswer == "1" || tAnswer == "ON";
        }
        #endregion

        #region Channel
        public static void SetChannelCount(int Count)
        {
            Write(":DISP:COUN " + Count);
        }
        public static void SetStartFreq(double Freq, int ch)
        {
            Write(":SENS" + ch + ":FREQ:STAR " + Number(Freq));
        }
        public static double GetStartFreq(int ch)
        {
            return QueryDouble(":SENS" + ch + ":FREQ:STAR?");
        }
        public static void SetStopFreq(double Freq, int ch)
        {
            Write(":SENS" + ch + ":FREQ:STOP " + Number(Freq));
        }
        public static double GetStopFreq(int ch)
        {
            return QueryDouble(":SENS" + ch + ":FREQ:STOP?");
        }
        public static void SetCenterFreq(double Freq, int ch)
        {
            Write(":SENS" + ch + ":FREQ:CENT " + Number(Freq));
        }
        public static double GetCenterFreq(int ch)
        {
            return QueryDouble(":SENS" + ch + ":FREQ:CENT?");
        }
        public static void SetFreqSpan(double Freq, int ch)
        {
            Write(":SENS" + ch + ":FREQ:SPAN " + Number(Freq));
        }
        public static double GetFreqSpan(int ch)
        {
            return QueryDouble(":SENS" + ch + ":FREQ:SPAN?");
        }
        public static void SetSweepPoints(int Points, int ch)
        {
            Write(":SENS" + ch + ":SWE:POIN " + Points);
        }
        public static int GetSweepPoints(int ch)
        {
            return QueryInt(":SENS" + ch + ":SWE:POIN?");
        }
        public static void SetChannelIFBW(double IFBW, int ch)
        {
            Write(":SENS" + ch + ":BWID " + Number(IFBW));
        }
        public static double GetChannelIFBW(int ch)
        {
            return QueryDouble(":SENS" + ch + ":BWID?");
        }
        public static void SetAverageState(bool State, int ch)
        {
            Write(":SENS" + ch + ":AVER " + (State ? "ON" : "OFF"));
        }
        public static bool GetAverageState(int ch)
        {
            return QueryBool(":SENS" + ch + ":AVER?");
        }
        public static void SetAveragingFactor(int Factor, int ch)
        {
            Write(":SENS" + ch + ":AVER:COUN " + Factor);
        }
        public static int GetAveragingFactor(int ch)
        {
            return QueryInt(":SENS" + ch + ":AVER:COUN?");
        }
        public static void HoldSweep(int ch)
        {
            Write(":SENS" + ch + ":HOLD:FUNC HOLD");
        }
        public static void SingleSweep(int ch)
        {
            Write(":SENS" + ch + ":HOLD:FUNC SING");
        }
        public static void ContinuousSweep(int ch)
        {
            Write(":SENS" + ch + ":HOLD:FUNC CONT");
        }
        #endregion

        #region Measurements
        public static void SetMeasurementCount(int Count, int ch)
        {
            Write(":CALC" + ch + ":PAR:COUN " + Count);
        }
        public static int GetMeasurementCount(int ch)
        {
            return QueryInt(":CALC" + ch + ":PAR:COUN?");
        }
        public static void CreateChannelMeasurement(int Trace, string SParameter, int ch)
        {
            Write(":CALC" + ch + ":PAR" + Trace + ":DEF " + SParameter);
        }
        public static string GetMeasurementSPara(int Trace, int ch)
        {
            return Query(":CALC" + ch + ":PAR" + Trace + ":DEF?");
        }
        public static void SetTraceFormat(int Trace, string Format, int ch)
        {
            Write(":CALC" + ch + ":PAR" + Trace + ":FORM " + Format);
        }
        public static string GetTraceFormat(int Trace, int ch)
        {
            return Query(":CALC" + ch + ":PAR" + Trace + ":FORM?");
        }
        /// <summary>
        /// The formatted data of a measurement, one value a point.
        /// </summary>
        public static List<float> FetchTraceData(int Trace, int Points, int ch)
        {
            string[] tValues = Query(":CALC" + ch + ":PAR" + Trace + ":DATA:FDAT?").Split(',');
            List<float> tData = new List<float>(Points);
            foreach (string tValue in tValues)
                tData.Add(Convert.ToSingle(tValue, CultureInfo.InvariantCulture));
            return tData;
        }
        #endregion

        #region Calibration
        public static void SetCorrectionState(bool State, int ch)
        {
            Write(":SENS" + ch + ":CORR:STAT " + (State ? "ON" : "OFF"));
        }
        public static bool GetCorrectionState(int ch)
        {
            return QueryBool(":SENS" + ch + ":CORR:STAT?");
        }
        /// <summary>
        /// Starts a calibration of the given type, method and line type on a channel; the
        /// standards measured before are dropped.
        /// </summary>
        public static void SetupCalibration(bool IsReflection, bool IsTransmission, int ch, bool IsForward, bool IsReverse, int CalType, int CalMethod, int LineType)
        {
            Write(":SENS" + ch + ":CORR:COLL:METH " + CalType + "," + CalMethod + "," + LineType + ","
                + (IsReflection ? 1 : 0) + "," + (IsTransmission ? 1 : 0) + "," + (IsForward ? 1 : 0) + "," + (IsReverse ? 1 : 0));
        }
        /// <summary>
        /// Has the analyzer measure a standard of the calibration set up: "OPEN", "SHOR" or
        /// "LOAD" on a port ("1"), "THRU" or "ISOL" between two ("1,2").
        /// </summary>
        public static void MeasureCalStandard(string Standard, string Ports, int ch)
        {
            Write(":SENS" + ch + ":CORR:COLL:" + Standard + " " + Ports);
        }
        /// <summary>
        /// Has the analyzer compute and apply the calibration; it refuses while a standard is
        /// missing.
        /// </summary>
        public static void ApplyCalibration(int ch)
        {
            Write(":SENS" + ch + ":CORR:COLL:SAVE");
        }
        /// <summary>
        /// Sends a cal kit file to the analyzer: its name, and its content in base64.
        /// </summary>
        public static void LoadCalKit(string FilePath)
        {
            Write(":SENS:CORR:CKIT:LOAD \"" + Path.GetFileName(FilePath) + "\"," + Convert.ToBase64String(File.ReadAllBytes(FilePath)));
        }
        #endregion
    }
}
