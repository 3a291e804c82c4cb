using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using AnalyzerStandIn;
using VectorStarExpand;
using VectorStarExpand.Display;
using VNARemote;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// One user-interface thread with its own message loop, as the program has, so that the
    /// controls' timers and sweeps run while a test waits.
    /// </summary>
    public static class Ui
    {
        private static Form iHost;
        private static readonly object iLocker = new object();

        /// <summary>
        /// Started on first use, not in a static constructor: the new thread reads iHost, which
        /// would wait for that constructor to end.
        /// </summary>
        private static Form Host
        {
            get
            {
                lock (iLocker)
                {
                    if (iHost == null) Start();
                    return iHost;
                }
            }
        }

        /// <summary>
        /// A failure to open the display ends the thread; it is thrown here, so that the tests
        /// fail at once instead of waiting for a thread that is gone.
        /// </summary>
        private static void Start()
        {
            ManualResetEvent tReady = new ManualResetEvent(false);
            Exception tError = null;
            Thread tThread = new Thread(() =>
            {
                try
                {
                    iHost = new Form();
                    IntPtr tHandle = iHost.Handle;
                }
                catch (Exception tE)
                {
                    tError = tE;
                }
                tReady.Set();
                if (tError == null)
                    Application.Run();
            });
            tThread.IsBackground = true;
            tThread.SetApartmentState(ApartmentState.STA);
            tThread.Start();
            tReady.WaitOne();
            if (tError != null)
            {
                iHost = null;
                throw new InvalidOperationException("The user-interface thread did not start", tError);
            }
        }

        public static T Run<T>(Func<T> iFunc)
        {
            return (T)Host.Invoke(iFunc);
        }

        public static void Run(Action iAction)
        {
            Host.Invoke(iAction);
        }

        /// <summary>
        /// Waits until the condition, checked on the user-interface thread, holds.
        /// </summary>
        public static bool WaitFor(Func<bool> iCondition, int iTimeout = 15000)
        {
            DateTime tEnd = DateTime.Now.AddMilliseconds(iTimeout);
            while (DateTime.Now < tEnd)
            {
                if (Run(iCondition)) return true;
                Thread.Sleep(50);
            }
            return false;
        }

        /// <summary>
        /// The values of a trace of a chart, read on the user-interface thread.
        /// </summary>
        public static double[] Values(Chart iChart, string iTrace)
        {
            return Run(() => iChart.Series[iTrace].Points.ToArray().Select(p => p.YValues[0]).ToArray());
        }

        /// <summary>
        /// A press on a control, as a click of the mouse raises it.
        /// </summary>
        public static void Press(Control iControl)
        {
            Run(() => Call(iControl, "OnClick", EventArgs.Empty));
        }

        public static object Call(object iTarget, string iMethod, params object[] iArgs)
        {
            return iTarget.GetType().GetMethod(iMethod, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(iTarget, iArgs);
        }

        public static T Field<T>(object iTarget, string iName)
        {
            for (Type tType = iTarget.GetType(); tType != null; tType = tType.BaseType)
            {
                FieldInfo tField = tType.GetField(iName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (tField != null) return (T)tField.GetValue(iTarget);
            }
            throw new ArgumentException(iName);
        }
    }

    /// <summary>
    /// The analyzer stand-in on a free loopback port, with Remote open on it.
    /// </summary>
    public class AnalyzerFixture : IDisposable
    {
        public AnalyzerServer Analyzer = new AnalyzerServer();
        public string ResourceName;

        public AnalyzerFixture()
        {
            ResourceName = "TCPIP::127.0.0.1::" + Analyzer.Start(0) + "::SOCKET";
            Remote.Open(ResourceName);
        }

        public void Dispose()
        {
            Reset();
            Remote.Close();
            Analyzer.Stop();
        }

        /// <summary>
        /// A fresh start: the analyzer back to its defaults, and no saved channels or settings
        /// beside the program (under the test host, the folder of the test host).
        /// </summary>
        public void Reset()
        {
            Remote.Write("*RST");
            foreach (string tFile in Directory.GetFiles(Application.StartupPath))
            {
                string tName = Path.GetFileName(tFile);
                if (tName == "Config.xml" || Regex.IsMatch(tName, @"^CH\d(_Config|_Trace\d+)?$"))
                    File.Delete(tFile);
            }
        }
    }

    /// <summary>
    /// A form holding a channel as the program shows it.
    /// </summary>
    public class ChannelForm : IDisposable
    {
        public Form Form;
        public ChannelControl Channel;

        public ChannelForm(string iName = "CH1")
        {
            Ui.Run(() =>
            {
                Form = new Form() { ClientSize = new System.Drawing.Size(900, 600) };
                Channel = new ChannelControl() { Dock = DockStyle.Fill };
                Channel.ChannelName = iName;
                Form.Controls.Add(Channel);
                Form.Show();
            });
        }

        public Chart Chart
        {
            get { return Ui.Field<Chart>(Channel, "chart1"); }
        }

        /// <summary>
        /// The values of a trace, read on the user-interface thread.
        /// </summary>
        public double[] Values(string iTrace)
        {
            return Ui.Values(Chart, iTrace);
        }

        public void Dispose()
        {
            Ui.Run(() => Form.Dispose());
        }
    }

    /// <summary>
    /// The program as it starts: its settings on the analyzer stand-in, the analyzer opened and
    /// the main window shown, CH1 loaded.
    /// </summary>
    public class App : IDisposable
    {
        public Config Config;
        public MainForm Form;

        public App(AnalyzerFixture iFixture)
        {
            Config = File.Exists(Program.ConfigPath) ? Program.LoadConfig() : new Config();
            Config.ResourceName = iFixture.ResourceName;
            Assert.Null(Program.OpenAnalyzer(Config));
            Ui.Run(() =>
            {
                Form = new MainForm(Config);
                Form.Show();
            });
            Assert.True(Ui.WaitFor(() => CH(1).iCHConfig.IsReady && CH(1).activeTrace != null));
        }

        public VectorStarExpand.MainMenu Menu
        {
            get { return Ui.Field<VectorStarExpand.MainMenu>(Form, "mainMenu1"); }
        }

        public InputToolStrip InputBar
        {
            get { return Ui.Field<InputToolStrip>(Form, "inputToolStrip1"); }
        }

        public ChannelControl CH(int iIndex)
        {
            return Ui.Field<ChannelControl[]>(Form, "iChannels")[iIndex - 1];
        }

        public Chart Chart(int iIndex)
        {
            return Ui.Field<Chart>(CH(iIndex), "chart1");
        }

        public double[] Values(int iIndex, string iTrace)
        {
            return Ui.Values(Chart(iIndex), iTrace);
        }

        /// <summary>
        /// The mouse pressed and let go at a point of a channel's chart, in pixels.
        /// </summary>
        public void Mouse(int iIndex, int x, int y)
        {
            MouseEventArgs tPress = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
            Ui.Call(Chart(iIndex), "OnMouseDown", tPress);
            Ui.Call(Chart(iIndex), "OnMouseUp", tPress);
        }

        /// <summary>
        /// A press on a trace's title makes it the channel's active trace.
        /// </summary>
        public void ClickTitle(int iIndex, string iTrace)
        {
            Ui.Run(() =>
            {
                Legend tTitle = Chart(iIndex).Legends[iTrace];
                Mouse(iIndex, (int)(Chart(iIndex).Width * (tTitle.Position.X + 3) / 100), (int)(Chart(iIndex).Height * (tTitle.Position.Bottom - 0.5) / 100));
            });
            Assert.Equal(iTrace, Ui.Run(() => CH(iIndex).activeTrace.traceSeries.Name));
        }

        /// <summary>
        /// Holds CH1 once its traces carry data, so that they keep it.
        /// </summary>
        public void Hold()
        {
            Assert.True(Ui.WaitFor(() => Values(1, "Tr1").All(v => v != 3)));
            Ui.Run(() => CH(1).iCHConfig.SweepMode = Base.Types.SweepMode.Hold);
            Assert.True(Ui.WaitFor(() => !CH(1).IsOnSweeping));
        }

        /// <summary>
        /// Presses an item that takes input, types the text into the input bar and presses Enter.
        /// </summary>
        public void Input(Control iItem, string iText)
        {
            Ui.Press(iItem);
            Ui.Run(() =>
            {
                TextBox tText = (TextBox)InputBar.Controls["textBox1"];
                tText.Text = iText;
                Ui.Call(tText, "OnKeyDown", new KeyEventArgs(Keys.Return));
            });
        }

        public void Dispose()
        {
            Ui.Run(() => Form.Dispose());
        }
    }

    [CollectionDefinition("Analyzer")]
    public class AnalyzerCollection : ICollectionFixture<AnalyzerFixture>
    {
    }
}
