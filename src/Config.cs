/*
 * Holds the program's settings as a plain property bag, where each property reads and writes a
 * private field whose initializer gives its default. Attributes decide how the properties appear
 * and persist: Description and Editor shape how they look in a PropertyGrid, Browsable(false)
 * hides one there, and XmlIgnore keeps IsReady and ActiveChannel out of XML serialization. Only
 * ChannelLayoutType does more than store a value. Once IsReady is true, its setter sends the
 * channel count to the instrument through VNARemote.Remote, so IsReady has to be set after the
 * settings are loaded for later layout changes to reach the instrument.
 */
using System;
using System.ComponentModel;

namespace VectorStarExpand
{
    public class Config
    {
        /// <summary>
        /// Has no initializer, so it starts at the enum's default value, and that value is never
        /// sent to the instrument unless the property is set again while IsReady is true.
        /// </summary>
        private Base.Types.LayoutType _ChannelLayoutType;
        /// <summary>
        /// Stays false after construction or an XML load, because IsReady is marked XmlIgnore and
        /// is never read back from a file.
        /// </summary>
        private bool _IsReady = false;
        /// <summary>
        /// A runtime UI reference that is kept out of XML files. It stays null until code assigns
        /// it.
        /// </summary>
        private Display.ChannelControl _activeChannel = null;
        private string _RippleBandsFilePath = "";
        private string _LaestLoadedRippleBandsFile = "";
        private string _CalKitFilePath = "";
        private string _LaestLoadedCalKitFile = "";
        private bool _IsSNControlEnabled = false;
        private bool _IsAllowManualInput_SN = false;
        /// <summary>
        /// Takes any string without checking it; the shown code only stores and returns it.
        /// </summary>
        private string _characterCaseType_SN = "Normal";
        /// <summary>
        /// Milliseconds, as the DelayTime description says, so the default waits 300 ms.
        /// </summary>
        private int _DelayTime = 300;

        /// <summary>
        /// Window visibility flags that are hidden from the PropertyGrid but still serialized. All
        /// of them start false.
        /// </summary>
        private bool _IsShowTestItems = false;
        private bool _IsShowEventLog = false;
        private bool _IsShowInfoBorad = false;
        private bool _IsShowStatusBar = false;

        /// <summary>
        /// 加密/解密软件的密钥字符串
        /// </summary>
        private string _KeyString = "";
        /// <summary>
        /// 设置当前登录用户是否是管理者
        /// </summary>
        private bool _IsAdministrator = false;

        /// <summary>
        /// 设置项目名称
        /// </summary>
        private string _ProjectName = "iProject";

        /// <summary>
        /// Remembers values from the last session. They are hidden from the grid and start empty
        /// until something assigns them.
        /// </summary>
        private string _LastLoginUser = "";
        private string _LastLoadTestPlanPath = "";
        private string _LastLoadTestPlan = "";

        /// <summary>
        /// Starts as null, unlike the other string fields that start as empty strings, so a reader
        /// of DefaultTestPlan must handle null when no plan has been chosen.
        /// </summary>
        private string _defaultTestPlanPath = null;
        /// <summary>
        /// A VISA resource string in TCPIP socket form. It is used until a loaded setting or the
        /// ResourceName setter replaces it.
        /// </summary>
        private string _resourceName = "TCPIP::192.168.201.251::SOCKET";

        /// <summary>
        /// A public parameterless constructor is needed by XmlSerializer. It leaves every field at
        /// its initializer, which is what gives the defaults.
        /// </summary>
        public Config()
        {
        }

        /// <summary>
        /// 仪器资源地址
        /// </summary>
        public string ResourceName
        {
            get { return _resourceName; }
            set { _resourceName = value; }
        }

        /// <summary>
        /// 禁用序列化
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsReady
        {
            get { return _IsReady; }
            set { _IsReady = value; }
        }
        [Description("Set Channels Layout Type")]
        public Base.Types.LayoutType ChannelLayoutType
        {
            get { return _ChannelLayoutType; }
            set
            {
                _ChannelLayoutType = value;
                // The value is stored first, so it is kept even when the instrument is not ready.
                // For example, setting _3channels while IsReady is false only stores the value,
                // and setting it later while ready calls SetChannelCount(3).
                if (IsReady)
                {
                    switch (_ChannelLayoutType)
                    {
                        case Base.Types.LayoutType._1channel:
                            VNARemote.Remote.SetChannelCount(1);
                            break;
                        case Base.Types.LayoutType._2channels:
                            VNARemote.Remote.SetChannelCount(2);
                            break;
                        case Base.Types.LayoutType._3channels:
                            VNARemote.Remote.SetChannelCount(3);
                            break;
                        case Base.Types.LayoutType._4channels:
                            VNARemote.Remote.SetChannelCount(4);
                            break;
                        // Any other LayoutType value is stored but sends nothing to the
                        // instrument.
                        default:
                            break;
                    }
                }
            }
        }
        public string RippleBandsFilePath
        {
            get { return _RippleBandsFilePath; }
            set { _RippleBandsFilePath = value; }
        }
        public string LaestLoadedRippleBandsFile
        {
            get { return _LaestLoadedRippleBandsFile; }
            set { _LaestLoadedRippleBandsFile = value; }
        }
        /// <summary>
        /// 校准套件文件路径
        /// </summary>
        public string CalKitFilePath
        {
            get { return _CalKitFilePath; }
            set { _CalKitFilePath = value; }
        }
        /// <summary>
        /// 最近一次加载的校准套件文件
        /// </summary>
        public string LaestLoadedCalKitFile
        {
            get { return _LaestLoadedCalKitFile; }
            set { _LaestLoadedCalKitFile = value; }
        }
        /// <summary>
        /// 设置NI动作延迟时间。单位：ms
        /// </summary>
        [Description("设置NI USB-600X动作延迟时间。单位：ms")]
        public int DelayTime
        {
            get { return _DelayTime; }
            set { _DelayTime = value; }
        }

        /// <summary>
        /// 禁用序列化
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [Description("")]
        public Display.ChannelControl ActiveChannel
        {
            get { return _activeChannel; }
            set { _activeChannel = value; }
        }
        /// <summary>
        /// 设置是否控制SN输入内容
        /// </summary>
        [Description("设置是否控制SN输入内容")]
        public bool IsSNControlEnabled
        {
            get { return _IsSNControlEnabled; }
            set { _IsSNControlEnabled = value; }
        }

        /// <summary>
        /// 设置是否允许手动输入SN
        /// </summary>
        [Description("设置是否允许手动输入SN")]
        public bool IsAllowManualInput_SN
        {
            get { return _IsAllowManualInput_SN; }
            set { _IsAllowManualInput_SN = value; }
        }

        /// <summary>
        /// Hidden from the PropertyGrid, but without XmlIgnore it is still written to and read from
        /// XML.
        /// </summary>
        [Browsable(false)]
        public string CharacterCaseType_SN
        {
            get { return _characterCaseType_SN; }
            set { _characterCaseType_SN = value; }
        }
        /// <summary>
        /// 是否显示测试项对话框
        /// </summary>
        [Browsable(false)]
        public bool IsShowTestItems
        {
            get { return _IsShowTestItems; }
            set { _IsShowTestItems = value; }
        }
        /// <summary>
        /// 是否显示事件日志
        /// </summary>
        [Browsable(false)]
        public bool IsShowEventLog
        {
            get { return _IsShowEventLog; }
            set { _IsShowEventLog = value; }
        }
        /// <summary>
        /// 是否显示排除条件信息
        /// </summary>
        [Browsable(false)]
        public bool IsShowInfoBorad
        {
            get { return _IsShowInfoBorad; }
            set { _IsShowInfoBorad = value; }
        }
        /// <summary>
        /// 是否显示状态信息
        /// </summary>
        [Browsable(false)]
        public bool IsShowStatusBar
        {
            get { return _IsShowStatusBar; }
            set { _IsShowStatusBar = value; }
        }


        /// <summary>
        /// 加密/解密软件的密钥字符串
        /// </summary>
        [Browsable(false)]
        public string KeyString
        {
            get { return _KeyString; }
            set { _KeyString = value; }
        }
        /// <summary>
        /// 设置当前登录用户是否是管理者
        /// </summary>
        [Browsable(false)]
        public bool IsAdministrator
        {
            get { return _IsAdministrator; }
            set { _IsAdministrator = value; }
        }
        /// <summary>
        /// 设置项目名称
        /// </summary>
        [Description("输入项目名称，该名称用于保存测试记录。默认为\"iProject\"")]
        public string ProjectName
        {
            get { return _ProjectName; }
            set { _ProjectName = value; }
        }
        [Browsable(false)]
        public string LastLoginUser
        {
            get { return _LastLoginUser; }
            set { _LastLoginUser = value; }
        }
        [Browsable(false)]
        public string LastLoadTestPlanPath
        {
            get { return _LastLoadTestPlanPath; }
            set { _LastLoadTestPlanPath = value; }
        }
        [Browsable(false)]
        public string LastLoadTestPlan
        {
            get { return _LastLoadTestPlan; }
            set { _LastLoadTestPlan = value; }
        }

        /// <summary>
        /// FileNameEditor adds a browse button in the PropertyGrid that opens a file dialog, and
        /// the chosen full path becomes the property value.
        /// </summary>
        [Editor(typeof(System.Windows.Forms.Design.FileNameEditor)
               , typeof(System.Drawing.Design.UITypeEditor))]
        [Description("设置程序启动时自动加载的测试用例")]
        public string DefaultTestPlan
        {
            get
            {
                // Returns the stored path exactly as it was set; the shown code does not check
                // whether the file exists.
                return _defaultTestPlanPath;
            }
            set
            {
                _defaultTestPlanPath = value;
            }
        }
    }
}
