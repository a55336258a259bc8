/*
 * Holds one Configuration object loaded from the client configuration file and exposes its values
 * as read-only properties, most of them passing straight through to one section of that object.
 * Initialize must run before any property is read. It creates the Configuration, loads it from the
 * stream FileUtil.GetClientConfigFile returns, fills several missing sections with empty defaults
 * and sets the trace level. OsVersion and UserCareInformation compute their values on first use
 * and cache them, while CncIMPath reads the registry again on every access. Deriving from
 * MarshalByRefObject lets the instance be used by reference across application domain boundaries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using VelleRa.Base;
using VelleRa.Common;
using VelleRa.ClientSetting;
using System.Diagnostics;
using Microsoft.Win32;

namespace VelleRa
{
    /// <summary>
    /// Flamme客户端参数设置类。
    /// </summary>
    [Serializable]
    public class ClientSettingMgr:MarshalByRefObject
    {
        /// <summary>
        /// Flamme客户端配置。
        /// </summary>
        private Configuration _clientSetting;
        /// <summary>
        /// Holds Major*100+Minor of the running OS once GetOsVersion has stored it; 0 means not yet
        /// computed.
        /// </summary>
        private int _osVersion;
        /// <summary>
        /// Built lazily from UserCareList by GetUserCareInfo; null until UserCareInformation is
        /// first read.
        /// </summary>
        private Dictionary<string, string> _userCareInformation;

        /// <summary>
        /// 加载Flamme客户端帮助文件路径。
        /// </summary>
        public string HelpFileName
        {
            // Like the other pass-through properties, this throws NullReferenceException when read
            // before Initialize, since _clientSetting is still null then.
            get { return _clientSetting.FixedName.HelpFileName; }
        }

        /// <summary>
        /// 默认侧边页面。
        /// </summary>
        public string DefaultSideAd
        {
            get { return _clientSetting.FixedName.DefaultSideAd; }
        }

        /// <summary>
        /// 获取软件挂起幸运用户发送邮件地址。
        /// </summary>
        public string SendReportAddress
        {
            get { return _clientSetting.FixedName.SendReport; }
        }

        /// <summary>
        /// 获取商务搜索链接地址。
        /// </summary>
        public string NetBusiness
        {
            get { return _clientSetting.FixedName.NetBusiness; }
        }

        /// <summary>
        /// 跳转到联网WEB联机帮助的地址。
        /// </summary>
        public string OnlineHelp
        {
            get { return _clientSetting.FixedName.OnlineHelp; }
        }

        /// <summary>
        /// 获取本地《用户协议》文件路径。
        /// </summary>
        public string UserProtocolLocalPath
        {
            get { return _clientSetting.Base.UserProtocol; }
        }

        /// <summary>
        /// 获取服务器地址和端口。
        /// </summary>
        public string ConfigServer 
        {
            get { return _clientSetting.Base.ConfigServer; }
        }

        /// <summary>
        /// 获取Flamme客户端版本对应的省份代码。
        /// </summary>
        public string Region
        {
            get { return _clientSetting.Base.ProvinceCode; }
        }

        /// <summary>
        /// 获取安装包版本。
        /// </summary>
        public string Version
        {
            get { return _clientSetting.Base.Version; }
        }

        /// <summary>
        /// 获取Flamme客户端的类型：正式版、宽带版。
        /// </summary>
        public string EditionType
        {
            get { return _clientSetting.Base.EditionType; }
        }

        /// <summary>
        /// 调用Flamme客户端前，检查网讯路径存不存在；Flamme客户端主界面启动时，检查网讯安装状态。
        /// </summary>
        public string CncIMPath
        {
            get
            {
                // No caching: each read queries the registry, so installing or removing either
                // edition while running shows up on the next read.
                return GetCncIMPath();
            }
        }
        
        /// <summary>
        /// 正式版网讯安装路径注册表位置。
        /// </summary>
        public string CncIMStandardEditionRegKey
        {
            get {return _clientSetting.CncmaxIm.StandardEdition.InstallPathRegKey;}
        }

        /// <summary>
        /// 正式版网讯安装路径注册表位置。
        /// </summary>
        public string CncIMStandardEditionRegValue
        {
            get { return _clientSetting.CncmaxIm.StandardEdition.InstallPathRegValue; }
        }

        /// <summary>
        /// 宽带版网讯安装路径注册表位置。
        /// </summary>
        public string CncIMAdslEditionRegKey
        {
            get { return _clientSetting.CncmaxIm.AdslEdition.InstallPathRegKey; }
        }

        /// <summary>
        /// 宽带版网讯安装路径注册表位置。
        /// </summary>
        public string CncIMAdslEditionRegValue
        {
            get { return _clientSetting.CncmaxIm.AdslEdition.InstallPathRegValue; }
        }

        /// <summary>
        /// 缺省门户网站URL
        /// </summary>
        public string CncImDefaultPage
        {
            get { return _clientSetting.CncmaxIm.PortalUrl; }
        }

        /// <summary>
        /// 客户端当前运行的操作系统版本。
        /// </summary>
        public int OsVersion
        {
            get
            {
                // 0 is the not-yet-computed marker; GetOsVersion stores its result, so later reads
                // return the field directly.
                if (_osVersion == 0)
                    return GetOsVersion();

                return _osVersion;
            }
        }

        /// <summary>
        /// 获取默认搜索引擎的列表。
        /// </summary>
        public SearchEngineItemCollection SearchEngine
        {
            get { return _clientSetting.SearchEngine.SearchEngineItems; }
        }

        /// <summary>
        /// 对应用户关心信息id和显示名称。
        /// </summary>
        public Dictionary<string, string> UserCareInformation
        {
            get
            {
                // The dictionary is built on first access and reused afterwards, so later changes
                // to UserCareList are not reflected.
                if (_userCareInformation == null)
                    GetUserCareInfo();

                return _userCareInformation;
            }
        }

        /// <summary>
        /// 获取并值网升级网站的地址。
        /// </summary>
        public string LiveUpdateWebAddress
        {
            get { return _clientSetting.Liveupdate.LiveupdateWebAddress; }
        }

        /// <summary>
        /// 获取默认密码提示问题。
        /// </summary>
        public QuestionItemCollection PasswordPromptQuestion
        {
            get { return _clientSetting.PasswordQuestion.QuestionItems; }
        }

        /// <summary>
        /// 获取客户服务电话号码。
        /// </summary>
        public string TelephoneNumber
        {
            get { return _clientSetting.FixedName.TelNumber; }
        }

        /// <summary>
        /// 获取默认快捷键内容。
        /// </summary>
        public DefaultShortKeyCollection DefaultShortCutKey
        {
            get { return _clientSetting.DefaultShortCutKey.DefaultShortKeys; }
        }

        /// <summary>
        /// 获取默认快捷链接呢称列表。
        /// </summary>
        public DefaultNickNameItemCollection DefaultNickNameList 
        {
            get { return _clientSetting.DefaultUrlNickName.DefaultNickNameItems; }
        }

        /// <summary>
        /// 获取客户端记录日志级别。
        /// </summary>
        public TraceEventType ClientLogLevel
        {
            get
            {
                try
                {
                    // Parses LogLevel case-insensitively against the TraceEventType member names,
                    // so "warning" gives TraceEventType.Warning. A null, empty or unknown value
                    // makes Enum.Parse throw; the exception is logged and the level falls back to
                    // TraceEventType.Error.
                    return (TraceEventType)Enum.Parse(typeof(TraceEventType), _clientSetting.Base.LogLevel, true);
                }
                catch (Exception ex)
                {
                    BrinovikTrace.Error(ex.ToString());
                    return TraceEventType.Error;
                }
            }
        }

        /// <summary>
        /// 获取强制拨号类型。
        /// </summary>
        public string DialEnforceType 
        {
            get { return _clientSetting.AdslSuppost.DialEnforceType; }
        }

        /// <summary>
        /// 是否支持自动获取DCHP服务器地址。
        /// </summary>
        public bool SuppostDhcp 
        {
            get { return _clientSetting.AdslSuppost.SuppostDhcp; }
        }

        /// <summary>
        /// 获取默认主题ID。
        /// </summary>
        public string DefaultThemeID 
        {
            get { return _clientSetting.DefaultTheme.DefaultThemeId; }
        }

        /// <summary>
        /// 获取默认配色方案ID。
        /// </summary>
        public string DefaultSchemeID 
        {
            get { return _clientSetting.DefaultTheme.DefaultSchemeId; }
        }

        /// <summary>
        /// 获取DHCP主服务器IP地址。
        /// </summary>
        public string MasterDhcpIP 
        {
            get { return _clientSetting.AdslSuppost.DhcpMasterIp; }
        }

        /// <summary>
        /// 获取DHCP备用服务器IP地址。
        /// </summary>
        public string SlaverDhcpIp 
        {
            get { return _clientSetting.AdslSuppost.DhcpSlaverIp; } 
        }

        /// <summary>
        /// 初始化客户端设置中心。
        /// </summary>
        public void Initialize()
        {
            // Each call replaces the whole Configuration, discarding what an earlier call loaded;
            // the cached _osVersion and _userCareInformation are kept.
            _clientSetting = new Configuration();
            // The bool result is ignored: a missing or unreadable file leaves the Configuration as
            // constructed, and CheckSetting then supplies default sections.
            LoadXml();
            CheckSetting();
        }

        /// <summary>
        /// 从clientsetting.xml文件中加载配置参数。
        /// </summary>
        /// <returns></returns>
        private bool LoadXml()
        {
            try
            {
                Stream stream = FileUtil.GetClientConfigFile();
                // A null stream means there is no configuration file to read; nothing is loaded
                // and false is returned.
                if (stream != null)
                {
                    _clientSetting.Load(stream);
                    stream.Close();

                    return true;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from opening or parsing are logged and swallowed, so Initialize goes
                // on with defaults.
                BrinovikTrace.Error(ex.ToString());
            }

            return false;
        }

        /// <summary>
        /// 获取当前操作系统版本。
        /// </summary>
        /// <returns></returns>
        private int GetOsVersion()
        {
            //专业版=5.1.2600   Home版=5.1.2600
            //XP=5.1.2600        Advanced Server版=5.0.2195
            //2000=5.0.2195  2003=5.2.3790 longhorn=6.0.5048   
            //Vista测试版=6.0.5112  Vista正式版=6.0.6000  Server 2008正式版=6.0.6001   
            //windows7=6.1.7600.16385

            Version version = Environment.OSVersion.Version;
            // Example: Windows 7 reports 6.1, which gives 6*100+1 = 601, and XP's 5.1 gives 501,
            // so a newer version yields a larger number as long as Minor stays below 100.
            _osVersion = version.Major * 100 + version.Minor;

            return _osVersion;
        }

        /// <summary>
        /// 检查客户端设置参数是否存在。
        /// </summary>
        private void CheckSetting()
        {
            // Base must be ensured before the trace level is set, because ClientLogLevel reads
            // Base.LogLevel.
            if (_clientSetting.Base == null)
                _clientSetting.Base = new ClientSetting.Base();

            // With a freshly created Base, the level comes from that object's LogLevel; a value
            // that fails to parse yields Error.
            BrinovikTrace.TraceLevel = ClientLogLevel;

            // The sections below are replaced with empty objects only when absent, so properties
            // reading these sections find an object rather than null.
            if (_clientSetting.CncmaxIm == null)
                _clientSetting.CncmaxIm = new CncmaxIm();

            if (_clientSetting.FixedName == null)
                _clientSetting.FixedName = new FixedName();

            if (_clientSetting.SearchEngine == null)
                _clientSetting.SearchEngine = new SearchEngine();

            if (_clientSetting.UserCareList == null)
                _clientSetting.UserCareList = new UserCareList();

            if (_clientSetting.PasswordQuestion == null)
                _clientSetting.PasswordQuestion = new PasswordQuestion();

            if (_clientSetting.DefaultShortCutKey == null)
                _clientSetting.DefaultShortCutKey = new DefaultShortCutKey();

            if (_clientSetting.DefaultUrlNickName == null)
                _clientSetting.DefaultUrlNickName = new DefaultUrlNickName();
        }

        /// <summary>
        /// 获取对应用户关心信息id和显示名称。
        /// </summary>
        private void GetUserCareInfo()
        {
            _userCareInformation = new Dictionary<string, string>();
            // Dictionary.Add throws ArgumentException on a duplicate Id and ArgumentNullException
            // on a null Id, so each entry in UserCareInformations needs a distinct non-null Id.
            foreach (UserCareInformation info in _clientSetting.UserCareList.UserCareInformations)
            {
                _userCareInformation.Add(info.Id, info.Name);
            }
        }

        /// <summary>
        /// 获取网讯路径。
        /// </summary>
        /// <returns></returns>
        private string GetCncIMPath()
        {
            //先读取宽带版本
            string path = RegistryUtil.GetStringValue(Registry.LocalMachine, _clientSetting.CncmaxIm.AdslEdition.InstallPathRegKey,
                 _clientSetting.CncmaxIm.AdslEdition.InstallPathRegValue);

            // The ADSL edition's value under HKEY_LOCAL_MACHINE takes priority; a null or empty
            // result falls through to the standard edition's key and value.
            if (!string.IsNullOrEmpty(path))
                return path;

            //读取正式版本
            string path2 = RegistryUtil.GetStringValue(Registry.LocalMachine, _clientSetting.CncmaxIm.StandardEdition.InstallPathRegKey,
                 _clientSetting.CncmaxIm.StandardEdition.InstallPathRegValue);

            if (!string.IsNullOrEmpty(path2))
                return path2;

            // When neither edition yields a path, an empty string is returned rather than null.
            return string.Empty;
        }
    }
}
