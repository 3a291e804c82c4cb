// Stand-in for the network analyzer, a device that cannot be had here. It listens on
// 127.0.0.1 and answers the SCPI text that VNARemote.Remote sends: each channel keeps its
// settings, and each fetched trace is computed from them for a simulated two-port (a band-pass
// around 3.5 GHz), with noise that averaging and a narrower IF bandwidth reduce, and a small
// systematic ripple that a calibration with correction on removes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Numerics;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;

namespace AnalyzerStandIn
{
    public class Measurement
    {
        public string SParameter;
        public string Format = "LogM";
        public float[] HeldData;
    }

    public class Channel
    {
        public double Start = 1e9;
        public double Stop = 6e9;
        public int Points = 401;
        public double IFBW = 100e3;
        public bool Averaging = false;
        public int AverageCount = 2;
        public string SweepMode = "CONT";
        public bool Correction = false;
        public int CalType = -1;
        public bool IsCalibrated = false;
        /// <summary>
        /// Standards measured since the calibration was set up, as "OPEN1", "THRU12" and so on.
        /// </summary>
        public HashSet<string> Standards = new HashSet<string>();
        public List<Measurement> Measurements = new List<Measurement>();

        public Channel()
        {
            foreach (string tS in new string[] { "S11", "S12", "S21", "S22" })
                Measurements.Add(new Measurement() { SParameter = tS });
        }
    }

    public class AnalyzerServer
    {
        private static readonly string[] SParameters = { "S11", "S12", "S21", "S22" };
        private static readonly string[] Formats = { "LogM", "Phase", "GroupDelay", "SWR", "LinM" };
        private static readonly Regex Node = new Regex(@"^([A-Z\*]+)(\d*)$");

        private TcpListener iListener;
        private readonly Random iRandom = new Random();
        public int ChannelCount = 1;
        public readonly Dictionary<int, Channel> Channels = new Dictionary<int, Channel>();
        public string CalKit = "";

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? Convert.ToInt32(args[0]) : 5001;
            new AnalyzerServer().Start(port);
            Console.WriteLine("Analyzer stand-in listening on 127.0.0.1:" + port);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Listens on 127.0.0.1 at the port (0: a free one) and returns the port.
        /// </summary>
        public int Start(int port)
        {
            iListener = new TcpListener(IPAddress.Loopback, port);
            iListener.Start();
            Thread tThread = new Thread(AcceptClients) { IsBackground = true };
            tThread.Start();
            return ((IPEndPoint)iListener.LocalEndpoint).Port;
        }

        public void Stop()
        {
            iListener.Stop();
        }

        private void AcceptClients()
        {
            try
            {
                while (true)
                {
                    TcpClient tClient = iListener.AcceptTcpClient();
                    Thread tThread = new Thread(() => Serve(tClient)) { IsBackground = true };
                    tThread.Start();
                }
            }
            catch (Exception)
            {
                // The listener was stopped.
            }
        }

        private void Serve(TcpClient iClient)
        {
            Queue<string> tErrors = new Queue<string>();
            using (iClient)
            using (StreamReader tReader = new StreamReader(iClient.GetStream()))
            using (StreamWriter tWriter = new StreamWriter(iClient.GetStream()))
            {
                tWriter.NewLine = "\n";
                try
                {
                    string tLine;
                    while ((tLine = tReader.ReadLine()) != null)
                    {
                        if (tLine.Trim().Length == 0) continue;
                        string tAnswer = Handle(tLine.Trim(), tErrors);
                        if (tAnswer != null)
                        {
                            tWriter.WriteLine(tAnswer);
                            tWriter.Flush();
                        }
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        public Channel GetChannel(int ch)
        {
            lock (Channels)
            {
                if (!Channels.ContainsKey(ch))
                    Channels[ch] = new Channel();
                return Channels[ch];
            }
        }

        /// <summary>
        /// Carries out one command or query; returns the answer of a query (empty when it fails)
        /// and null for a command. Errors go into the session's queue for :SYST:ERR?.
        /// </summary>
        private string Handle(string iLine, Queue<string> iErrors)
        {
            int tSpace = iLine.IndexOf(' ');
            string tHeader = (tSpace < 0 ? iLine : iLine.Substring(0, tSpace)).ToUpper();
            string tArg = tSpace < 0 ? "" : iLine.Substring(tSpace + 1).Trim();
            bool isQuery = tHeader.EndsWith("?");
            List<string> tNames = new List<string>();
            List<int> tNumbers = new List<int>();
            foreach (string tNode in tHeader.TrimEnd('?').Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries))
            {
                Match tMatch = Node.Match(tNode);
                tNames.Add(tMatch.Groups[1].Value);
                tNumbers.Add(tMatch.Groups[2].Value.Length > 0 ? Convert.ToInt32(tMatch.Groups[2].Value) : 1);
            }
            // Headers are matched only in the short forms used below, so a long form such as
            // SENSE1:FREQUENCY:START, which SCPI instruments accept, is answered with -113 in this
            // stub.
            string tKey = string.Join(":", tNames);
            try
            {
                if (tKey == "SYST:ERR")
                    return iErrors.Count > 0 ? iErrors.Dequeue() : "0,\"No error\"";
                // The answer is fixed in this stub, whereas a real instrument answers *IDN? with
                // its own maker, model, serial number and firmware, as IEEE 488.2 defines.
                if (tKey == "*IDN")
                    return "Stand-in,Network Analyzer,0,1.0";
                if (tKey == "*RST")
                {
                    lock (Channels)
                        Channels.Clear();
                    ChannelCount = 1;
                    CalKit = "";
                    return null;
                }
                string tAnswer;
                if (tKey == "DISP:COUN")
                {
                    if (!isQuery) ChannelCount = Range(Integer(tArg), 1, 4);
                    tAnswer = ChannelCount.ToString();
                }
                else if (tKey == "SENS:CORR:CKIT:LOAD")
                {
                    // The file's name in quotes, then its content in base64.
                    if (!isQuery)
                    {
                        int tComma = tArg.LastIndexOf(',');
                        // The base64 content is decoded only to check that it is valid, and then
                        // it is dropped. Only the file name is kept, so in this stub the kit takes
                        // no part in the calibration, whereas an analyzer loads the kit's standard
                        // definitions from it.
                        Convert.FromBase64String(tArg.Substring(tComma + 1));
                        CalKit = tArg.Substring(0, Math.Max(0, tComma)).Trim('"');
                    }
                    tAnswer = "\"" + CalKit + "\"";
                }
                else if (tKey.StartsWith("SENS:"))
                    tAnswer = Sense(GetChannel(tNumbers[0]), tKey.Substring(5), tArg, isQuery);
                else if (tKey.StartsWith("CALC:"))
                    tAnswer = Calculate(GetChannel(tNumbers[0]), tKey.Substring(5), tNumbers, tArg, isQuery);
                else
                    throw new AnalyzerException("-113,\"Undefined header\"");
                return isQuery ? tAnswer : null;
            }
            catch (AnalyzerException tE)
            {
                iErrors.Enqueue(tE.Message);
            }
            catch (FormatException)
            {
                iErrors.Enqueue("-104,\"Data type error\"");
            }
            return isQuery ? "" : null;
        }

        private string Sense(Channel iCh, string iKey, string iArg, bool isQuery)
        {
            lock (iCh)
            {
                switch (iKey)
                {
                    case "FREQ:STAR":
                        if (!isQuery) SetSpan(iCh, Number(iArg), Math.Max(iCh.Stop, Number(iArg)));
                        return Text(iCh.Start);
                    case "FREQ:STOP":
                        if (!isQuery) SetSpan(iCh, Math.Min(iCh.Start, Number(iArg)), Number(iArg));
                        return Text(iCh.Stop);
                    case "FREQ:CENT":
                        if (!isQuery) SetSpan(iCh, Number(iArg) - (iCh.Stop - iCh.Start) / 2, Number(iArg) + (iCh.Stop - iCh.Start) / 2);
                        return Text((iCh.Start + iCh.Stop) / 2);
                    case "FREQ:SPAN":
                        if (!isQuery) SetSpan(iCh, (iCh.Start + iCh.Stop) / 2 - Math.Abs(Number(iArg)) / 2, (iCh.Start + iCh.Stop) / 2 + Math.Abs(Number(iArg)) / 2);
                        return Text(iCh.Stop - iCh.Start);
                    case "SWE:POIN":
                        if (!isQuery) iCh.Points = Range(Integer(iArg), 2, 10001);
                        return iCh.Points.ToString();
                    case "BWID":
                        if (!isQuery) iCh.IFBW = AllowedIFBW(Number(iArg));
                        return Text(iCh.IFBW);
                    case "AVER":
                        if (!isQuery) iCh.Averaging = Boolean(iArg);
                        return iCh.Averaging ? "1" : "0";
                    case "AVER:COUN":
                        if (!isQuery) iCh.AverageCount = Range(Integer(iArg), 1, 1024);
                        return iCh.AverageCount.ToString();
                    case "HOLD:FUNC":
                        if (!isQuery)
                        {
                            string tMode = iArg.ToUpper();
                            if (tMode.StartsWith("HOLD")) iCh.SweepMode = "HOLD";
                            else if (tMode.StartsWith("SING")) iCh.SweepMode = "SING";
                            else if (tMode.StartsWith("CONT")) iCh.SweepMode = "CONT";
                            else throw new FormatException();
                        }
                        return iCh.SweepMode;
                    case "CORR:STAT":
                        if (!isQuery)
                        {
                            bool tState = Boolean(iArg);
                            if (tState && !iCh.IsCalibrated)
                                throw new AnalyzerException("-221,\"Settings conflict; no calibration\"");
                            iCh.Correction = tState;
                        }
                        return iCh.Correction ? "1" : "0";
                    case "CORR:COLL:METH":
                        if (!isQuery)
                        {
                            // Only the first field, the calibration type, is read. The method,
                            // line type and port flags that Remote.SetupCalibration sends are
                            // ignored in this stub.
                            iCh.CalType = Integer(iArg.Split(',')[0]);
                            iCh.Standards.Clear();
                        }
                        return iCh.CalType.ToString();
                    case "CORR:COLL:OPEN":
                    case "CORR:COLL:SHOR":
                    case "CORR:COLL:LOAD":
                    case "CORR:COLL:THRU":
                    case "CORR:COLL:ISOL":
                        if (!isQuery)
                        {
                            if (iCh.CalType < 0)
                                throw new AnalyzerException("-221,\"Settings conflict; no calibration set up\"");
                            string tPorts = string.Join("", iArg.Split(',').Select(p => Range(Integer(p), 1, 2).ToString()).ToArray());
                            iCh.Standards.Add(iKey.Substring(10) + tPorts);
                        }
                        return string.Join(",", iCh.Standards.ToArray());
                    case "CORR:COLL:SAVE":
                        if (!isQuery) ApplyCalibration(iCh);
                        return iCh.IsCalibrated ? "1" : "0";
                }
            }
            throw new AnalyzerException("-113,\"Undefined header\"");
        }

        private string Calculate(Channel iCh, string iKey, List<int> iNumbers, string iArg, bool isQuery)
        {
            Measurement tMeas = null;
            lock (iCh)
            {
                if (iKey == "PAR:COUN")
                {
                    if (!isQuery)
                    {
                        int tCount = Range(Integer(iArg), 1, 16);
                        while (iCh.Measurements.Count > tCount)
                            iCh.Measurements.RemoveAt(iCh.Measurements.Count - 1);
                        while (iCh.Measurements.Count < tCount)
                            iCh.Measurements.Add(new Measurement() { SParameter = SParameters[iCh.Measurements.Count % 4] });
                    }
                    return iCh.Measurements.Count.ToString();
                }
                if (iNumbers[1] < 1 || iNumbers[1] > iCh.Measurements.Count)
                    throw new AnalyzerException("-222,\"Data out of range; no measurement " + iNumbers[1] + "\"");
                tMeas = iCh.Measurements[iNumbers[1] - 1];
                switch (iKey)
                {
                    case "PAR:DEF":
                        if (!isQuery)
                        {
                            tMeas.SParameter = Choice(iArg, SParameters);
                            tMeas.HeldData = null;
                        }
                        return tMeas.SParameter;
                    case "PAR:FORM":
                        if (!isQuery)
                        {
                            tMeas.Format = Choice(iArg, Formats);
                            tMeas.HeldData = null;
                        }
                        return tMeas.Format;
                }
            }
            if (iKey == "PAR:DATA:FDAT" && isQuery)
                return string.Join(",", Fetch(iCh, tMeas).Select(v => v.ToString("R", CultureInfo.InvariantCulture)).ToArray());
            throw new AnalyzerException("-113,\"Undefined header\"");
        }

        #region Measurement
        /// <summary>
        /// Held data is answered as it is; otherwise a sweep runs (a short wait that grows with
        /// the points and a narrower IF bandwidth) and a single sweep then holds.
        /// </summary>
        private float[] Fetch(Channel iCh, Measurement iMeas)
        {
            double start, stop, ifbw;
            int points, averaging;
            bool corrected;
            lock (iCh)
            {
                if (iCh.SweepMode == "HOLD" && iMeas.HeldData != null && iMeas.HeldData.Length == iCh.Points)
                    return iMeas.HeldData;
                start = iCh.Start; stop = iCh.Stop; points = iCh.Points; ifbw = iCh.IFBW;
                averaging = iCh.Averaging ? iCh.AverageCount : 1;
                corrected = iCh.Correction;
            }
            // This stub caps the wait at 100 ms, whereas a real sweep takes about the point count
            // divided by the IF bandwidth. For example, 10001 points at 10 Hz wait 100 ms here,
            // not some 1000 s.
            Thread.Sleep((int)Math.Max(5, Math.Min(100, points * 1000.0 / ifbw)));
            double noise = 0.002 * Math.Sqrt(ifbw / 100e3 / averaging);
            float[] tData = new float[points];
            for (int i = 0; i < points; i++)
            {
                double f = points > 1 ? start + i * (stop - start) / (points - 1) : start;
                Complex s = Response(iMeas.SParameter, f, corrected);
                double value;
                if (iMeas.Format == "GroupDelay")
                {
                    double df = 1e6;
                    Complex s2 = Response(iMeas.SParameter, f + df, corrected);
                    double dPhase = Math.Atan2((s2 / s).Imaginary, (s2 / s).Real);
                    value = -dPhase / (2 * Math.PI * df) + Gaussian() * noise * 1e-10;
                }
                else
                    value = Format(s + new Complex(Gaussian() * noise, Gaussian() * noise), iMeas.Format);
                tData[i] = (float)value;
            }
            lock (iCh)
            {
                iMeas.HeldData = tData;
                if (iCh.SweepMode == "SING")
                    iCh.SweepMode = "HOLD";
            }
            return tData;
        }

        /// <summary>
        /// The simulated two-port: a second-order band-pass at 3.5 GHz with a 1 GHz bandwidth and
        /// 1 ns of line on each side. Without correction the traces carry a small ripple.
        /// </summary>
        private static Complex Response(string iSParameter, double f, bool corrected)
        {
            double f0 = 3.5e9, q = 3.5;
            Complex h = Complex.One / new Complex(1, q * (f / f0 - f0 / f));
            Complex pass = h * h;
            // A lossless match: what does not pass is reflected.
            Complex reflect = Complex.FromPolarCoordinates(Math.Sqrt(Math.Max(0, 1 - pass.Magnitude * pass.Magnitude)), (Complex.One - pass).Phase);
            Complex s;
            switch (iSParameter)
            {
                case "S21":
                case "S12":
                    s = pass * Complex.FromPolarCoordinates(1, -2 * Math.PI * f * 2e-9);
                    break;
                case "S22":
                    s = reflect * Complex.FromPolarCoordinates(0.95, -2 * Math.PI * f * 2.2e-9);
                    break;
                default:
                    s = reflect * Complex.FromPolarCoordinates(0.97, -2 * Math.PI * f * 2e-9);
                    break;
            }
            if (!corrected)
                s = s * (1 + 0.03 * Math.Sin(2 * Math.PI * f / 150e6));
            return s;
        }

        private static double Format(Complex s, string iFormat)
        {
            double magnitude = Math.Max(s.Magnitude, 1e-12);
            switch (iFormat)
            {
                case "Phase":
                    return s.Phase * 180 / Math.PI;
                case "SWR":
                    return Math.Min(1000, (1 + Math.Min(magnitude, 0.999999)) / (1 - Math.Min(magnitude, 0.999999)));
                case "LinM":
                    return magnitude;
                default:
                    return 20 * Math.Log10(magnitude);
            }
        }

        private double Gaussian()
        {
            lock (iRandom)
                return Math.Sqrt(-2 * Math.Log(1 - iRandom.NextDouble())) * Math.Cos(2 * Math.PI * iRandom.NextDouble());
        }
        #endregion

        #region Calibration
        /// <summary>
        /// A full two-port calibration (type 11) needs open, short and load on ports 1 and 2 and
        /// the thru; any other type needs open, short and load on one port.
        /// </summary>
        private static void ApplyCalibration(Channel iCh)
        {
            if (iCh.CalType < 0)
                throw new AnalyzerException("-221,\"Settings conflict; no calibration set up\"");
            List<string> tMissing = new List<string>();
            if (iCh.CalType == 11)
            {
                foreach (string tStandard in new string[] { "OPEN1", "SHOR1", "LOAD1", "OPEN2", "SHOR2", "LOAD2", "THRU12" })
                    if (!iCh.Standards.Contains(tStandard)) tMissing.Add(tStandard);
            }
            else if (!new string[] { "1", "2" }.Any(p => iCh.Standards.Contains("OPEN" + p) && iCh.Standards.Contains("SHOR" + p) && iCh.Standards.Contains("LOAD" + p)))
                tMissing.Add("OPEN, SHOR and LOAD on one port");
            if (tMissing.Count > 0)
                throw new AnalyzerException("-221,\"Settings conflict; standards missing: " + string.Join(" ", tMissing.ToArray()) + "\"");
            iCh.IsCalibrated = true;
            iCh.Correction = true;
            iCh.Standards.Clear();
            iCh.CalType = -1;
        }

        #endregion

        #region Values
        private static void SetSpan(Channel iCh, double iStart, double iStop)
        {
            iCh.Start = Math.Max(10e3, Math.Min(20e9, iStart));
            iCh.Stop = Math.Max(iCh.Start, Math.Min(20e9, iStop));
        }

        /// <summary>
        /// The smallest IF bandwidth of the 1-2-5 steps from 10 Hz to 1 MHz that is not below
        /// the one asked for.
        /// </summary>
        private static double AllowedIFBW(double iIFBW)
        {
            for (double tDecade = 10; tDecade <= 1e6; tDecade *= 10)
                foreach (double tStep in new double[] { 1, 2, 5 })
                    if (tDecade * tStep >= iIFBW * 0.999999)
                        return Math.Min(1e6, tDecade * tStep);
            return 1e6;
        }

        private static double Number(string iArg)
        {
            return Convert.ToDouble(iArg, CultureInfo.InvariantCulture);
        }

        private static int Integer(string iArg)
        {
            return (int)Math.Round(Number(iArg));
        }

        private static int Range(int iValue, int iMin, int iMax)
        {
            if (iValue < iMin || iValue > iMax)
                throw new AnalyzerException("-222,\"Data out of range\"");
            return iValue;
        }

        private static bool Boolean(string iArg)
        {
            switch (iArg.ToUpper())
            {
                case "ON":
                case "1":
                    return true;
                case "OFF":
                case "0":
                    return false;
            }
            throw new FormatException();
        }

        private static string Choice(string iArg, string[] iChoices)
        {
            foreach (string tChoice in iChoices)
                if (string.Equals(tChoice, iArg.Trim(), StringComparison.OrdinalIgnoreCase))
                    return tChoice;
            throw new AnalyzerException("-224,\"Illegal parameter value\"");
        }

        private static string Text(double iValue)
        {
            return iValue.ToString("R", CultureInfo.InvariantCulture);
        }
        #endregion
    }

    public class AnalyzerException : Exception
    {
        public AnalyzerException(string message) : base(message)
        {
        }
    }
}
