using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using VNARemote;

namespace VectorStarExpand
{
    public static class Program
    {
        /// <summary>
        /// Reads Config.xml beside the program, opens the analyzer that it names and runs the
        /// main window; exits with 1 when the analyzer cannot be opened.
        /// </summary>
        [STAThread]
        public static int Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Config tConfig = LoadConfig();
            string tError = OpenAnalyzer(tConfig);
            if (tError != null)
            {
                MessageBox.Show(tError, "VNA", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 1;
            }
            Application.Run(new MainForm(tConfig));
            return 0;
        }

        public static string ConfigPath
        {
            get { return Application.StartupPath + @"\Config.xml"; }
        }

        /// <summary>
        /// The saved settings, or the defaults when there are none.
        /// </summary>
        public static Config LoadConfig()
        {
            if (!File.Exists(ConfigPath))
                return new Config();
            using (FileStream fs = File.OpenRead(ConfigPath))
            {
                return (Config)new XmlSerializer(typeof(Config)).Deserialize(fs);
            }
        }

        public static void SaveConfig(Config iConfig)
        {
            using (FileStream fs = File.Create(ConfigPath))
            {
                new XmlSerializer(typeof(Config)).Serialize(fs, iConfig);
            }
        }

        /// <summary>
        /// Opens the analyzer named by Config.ResourceName, then marks the settings ready and
        /// assigns the channel layout again so that the analyzer gets the channel count. Returns
        /// the error, naming the resource, when the analyzer cannot be opened.
        /// </summary>
        public static string OpenAnalyzer(Config iConfig)
        {
            try
            {
                Remote.Open(iConfig.ResourceName);
            }
            catch (Exception tE)
            {
                return tE.Message;
            }
            iConfig.IsReady = true;
            iConfig.ChannelLayoutType = iConfig.ChannelLayoutType;
            return null;
        }
    }
}
