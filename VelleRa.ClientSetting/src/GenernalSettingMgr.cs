/*
 * Holds the general client settings in one configuration object loaded from a config file, and
 * exposes each one as a typed property over a section of it: General, ClearWhenExit,
 * OverTimeAlert, UiProvider, the LastPagess list and the Adsls collection. Initialize must run
 * first, because it creates that object, loads it, fills any missing sections with defaults from
 * ClientConfigrationMgr and then copies the endpoint id into the registry. Most setters change
 * only memory, and Save writes the whole object back to the file. The over-time alert setters also
 * raise a sidebar event through the controller. A few properties read the registry or WMI instead
 * of the configuration.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Management;
using System.Security;
using System.Windows.Forms;
using System.Xml;
using System.IO;

using VelleRa.Base;
using VelleRa.Common;
using VelleRa.GeneralSetting;

namespace VelleRa
{
    /// <summary>
    /// Derives from MarshalByRefObject, so callers in another application domain reach this
    /// instance through a proxy and see its current settings rather than a copy.
    /// </summary>
    [Serializable]
    public class GenernalSettingMgr:MarshalByRefObject
    {
  
        #region variable

        /// <summary>
        /// Null until Initialize runs. Every configuration-backed property dereferences it, so
        /// using one of them earlier throws NullReferenceException.
        /// </summary>
        private VelleRa.GeneralSetting.Configuration genernalConfig;
        /// <summary>
        /// Used by the IsOverTimeAlert, OverTime and ReplaceAlert setters to raise SidebarUpdate.
        /// Those setters throw if this is null and the value actually changes.
        /// </summary>
        private PrimaryController _ctrller;

        #endregion

        #region property

        public PrimaryController Ctrller
        {
            get { return _ctrller; }
            set { _ctrller = value; }
        }

        /// <summary>
        /// Stored as the enum name. An empty value gives BlankTab. A name Enum.Parse rejects, such
        /// as "Foo", is logged and also gives BlankTab. Enum.Parse here is case-sensitive and also
        /// accepts a numeric string.
        /// </summary>
        public StartupTabsTypes StartUpPage
        {
            get 
            {
                string s = genernalConfig.General.StartPage;
                if (string.IsNullOrEmpty(s))
                {
                    return StartupTabsTypes.BlankTab;
                }
                try
                {
                    return (StartupTabsTypes)Enum.Parse(typeof(StartupTabsTypes), s);
                }
                catch (Exception ex)
                {
                    BrinovikTrace.Error(ex.ToString());
                    return StartupTabsTypes.BlankTab;
                }
            }
            set { genernalConfig.General.StartPage = value.ToString(); }
    }

        /// <summary>
        /// Backed by the registry, not the configuration, so Save does not persist it. The setter
        /// writes only when the requested state differs from the current one.
        /// </summary>
        public bool AutoStartUpClient
        {
            get
            {
                return WrappedRegistryOperaton.IsAutoStart();
            }
            set
            {
                if (WrappedRegistryOperaton.IsAutoStart() != value)
                {
                    WrappedRegistryOperaton.SetAutoStart(value);
                }
            }
        }

        public bool AlwaysCheckDefaultExplorer
        {
            get { return genernalConfig.General.CheckDefault; }
            set { genernalConfig.General.CheckDefault = value; }
        }

        /// <summary>
        /// The getter has side effects. On the first read with no stored id, it makes a new GUID,
        /// saves the whole configuration to file at once and writes the id to the current user's
        /// EPID registry value. The setter changes memory only; it neither saves nor touches the
        /// registry.
        /// </summary>
        public string EndpointID 
        { 
            get
            {
                if (string.IsNullOrEmpty(genernalConfig.General.EndpointGuid))
                {
                    string epid = Guid.NewGuid().ToString();
                    genernalConfig.General.EndpointGuid = epid;
                    Save();
                    RegistryUtil.SetStringValue("HKEY_CURRENT_USER\\SOFTWARE\\ElveFen\\Brinovik", "EPID", epid);
                }
                return genernalConfig.General.EndpointGuid;
            }
            set { genernalConfig.General.EndpointGuid = value; }
        }

        public bool AutoDialUp
        {
            get { return genernalConfig.General.AutoDial; }
            set { genernalConfig.General.AutoDial = value; }
        }

        public bool AutoDialUpAtStart
        {
            get { return genernalConfig.General.AutoDialAtStart; }
            set { genernalConfig.General.AutoDialAtStart = value; }
        }

        /// <summary>
        /// Parsed the same way as StartUpPage. An empty or unparsable stored name falls back to
        /// Chinese, and the parse error is logged.
        /// </summary>
        public Language ClientLanguage
        {
            get 
            {
                string s = genernalConfig.General.Language;
                if (string.IsNullOrEmpty(s))
                {
                    return Language.Chinese;
                }
                try
                {
                    return (Language)Enum.Parse(typeof(Language), s);
                }
                catch (Exception ex)
                {
                    BrinovikTrace.Error(ex.ToString());
                    return Language.Chinese;
                }
            }
            set { genernalConfig.General.Language = value.ToString(); }
        }

        /// <summary>
        /// The setter copies the items into the existing collection instead of swapping it, so
        /// references already taken from the getter see the new contents. The ReferenceEquals guard
        /// matters: passing the same collection back would otherwise clear it first and then add
        /// from the now-empty list, leaving it empty.
        /// </summary>
        public AdslCollection AdslUsersInfo
        {
            get { return genernalConfig.Adsls; }
            set { if (!ReferenceEquals(value, genernalConfig.Adsls)) { genernalConfig.Adsls.Clear(); genernalConfig.Adsls.AddRange(value); } }
        }

        /// <summary>
        /// Returns an empty string in place of null, so callers need no null check.
        /// </summary>
        public string LastAdslDialAccount
        {
            get { if (string.IsNullOrEmpty(genernalConfig.General.LastDialAccount))
                    return string.Empty;
                return genernalConfig.General.LastDialAccount;
            }
            set {genernalConfig.General.LastDialAccount = value;}
        }

        /// <summary>
        /// SidebarUpdate is raised only when the value really changes, and before anything is
        /// saved. This also happens while defaults are applied during Initialize, if the default
        /// differs from the new section's initial value.
        /// </summary>
        public bool IsOverTimeAlert
        {
            get { return genernalConfig.OverTimeAlert.IsAlert; }
            set { if (value != genernalConfig.OverTimeAlert.IsAlert)
                    {
                        genernalConfig.OverTimeAlert.IsAlert = value;
                        AppEvent @event = new AppEvent(this, (int)VelleRa.Common.AppEventType.SidebarUpdate, VelleRa.Common.AppEventArgs.Empty);
                        _ctrller.Raise(@event);
                    }
            }
        }

        /// <summary>
        /// Same change-only event rule as IsOverTimeAlert. TimeSpan inequality compares ticks.
        /// </summary>
        public TimeSpan OverTime
        {
            get { return genernalConfig.OverTimeAlert.OverTime; }
            set { if (value != genernalConfig.OverTimeAlert.OverTime)
                    {
                        genernalConfig.OverTimeAlert.OverTime = value;
                        AppEvent @event = new AppEvent(this, (int)VelleRa.Common.AppEventType.SidebarUpdate, VelleRa.Common.AppEventArgs.Empty);
                        _ctrller.Raise(@event);
                    }
            }
        }

        /// <summary>
        /// Unlike the other over-time alert setters, this one raises no event. Changing only the
        /// prompt text therefore does not refresh the sidebar.
        /// </summary>
        public string OverTimeAlertText
        {
            get { return genernalConfig.OverTimeAlert.PromptText; }
            set { if (value != genernalConfig.OverTimeAlert.PromptText)
                    {
                        genernalConfig.OverTimeAlert.PromptText = value;
                    }
            }
        }

        public bool ReplaceAlert
        {
            get { return genernalConfig.OverTimeAlert.ReplaceAlert; }
            set { if (value != genernalConfig.OverTimeAlert.ReplaceAlert)
                    {
                        genernalConfig.OverTimeAlert.ReplaceAlert = value;
                        AppEvent @event = new AppEvent(this, (int)VelleRa.Common.AppEventType.SidebarUpdate, VelleRa.Common.AppEventArgs.Empty);
                        _ctrller.Raise(@event);
                    }
            }
        }

        public string UIProviderName
        {
            get { return genernalConfig.UiProvider.Name; }
            set { genernalConfig.UiProvider.Name = value; }
        }

        public string UIProviderType
        {
            get { return genernalConfig.UiProvider.Type; }
            set { genernalConfig.UiProvider.Type = value; }
        }

        public bool IsClearRecordWhenExit
        {
            get { return genernalConfig.ClearWhenExit.IsUse; }
            set { genernalConfig.ClearWhenExit.IsUse = value; }
        }

        public bool IsShowSideBar
        {
            get { return genernalConfig.General.IsShowSideBar; }
            set { genernalConfig.General.IsShowSideBar = value; }
        }

        public bool ActiveToHide
        {
            get { return genernalConfig.General.IsActiveToHide; }
            set { genernalConfig.General.IsActiveToHide = value; }
        }

        /// <summary>
        /// Width maps to WindowSizeLength and Height to WindowSizeHigh. For example, Size(800, 600)
        /// stores length 800 and high 600.
        /// </summary>
        public Size WindowSize
        {
            get
            {
                return new Size(genernalConfig.General.WindowSizeLength,
                      genernalConfig.General.WindowSizeHigh);
            }
            set
            {
                genernalConfig.General.WindowSizeHigh = value.Height;
                genernalConfig.General.WindowSizeLength = value.Width;
            }
        }

        public bool IsSplitScreen
        {
            get
            {
                return genernalConfig.General.IsSplitScreen;
            }
            set
            {
                genernalConfig.General.IsSplitScreen = value;
            }
        }

        /// <summary>
        /// X and Y are stored as separate PointX and PointY fields and rebuilt into a new Point on
        /// each read.
        /// </summary>
        public Point WindowLocation
        {
            get
            {
                return new Point(genernalConfig.General.PointX,
                      genernalConfig.General.PointY);
            }
            set
            {
                genernalConfig.General.PointX = value.X;
                genernalConfig.General.PointY = value.Y;
            }
        }

        /// <summary>
        /// Stored as the FormWindowState name. An empty value gives Normal. A value Enum.Parse
        /// rejects is logged and also gives Normal.
        /// </summary>
        public FormWindowState WindowState
        {
            get
            {
                string state = genernalConfig.General.WindowStatus;
                if (string.IsNullOrEmpty(state))
                {
                    return FormWindowState.Normal;
                }
                try
                {
                    return (FormWindowState)Enum.Parse(typeof(FormWindowState), state);
                }
                catch (Exception ex)
                {
                    BrinovikTrace.Error(ex.ToString());
                    return FormWindowState.Normal;
                }
            }
            set
            {
                genernalConfig.General.WindowStatus = value.ToString();
            }
        }

        public bool ClearCookiesWhenExit
        {
            get { return genernalConfig.ClearWhenExit.Cookies; }
            set { genernalConfig.ClearWhenExit.Cookies = value; }
        }

        public bool ClearBrowserHistroyWhenExit
        {
            get { return genernalConfig.ClearWhenExit.Record; }
            set { genernalConfig.ClearWhenExit.Record = value; }
        }

        public bool ClearSearchHistroyWhenExit
        {
            get { return genernalConfig.ClearWhenExit.SearchHistroy; }
            set { genernalConfig.ClearWhenExit.SearchHistroy = value; }
        }

        public bool ClearInputWebAddressWhenExit
        {
            get { return genernalConfig.ClearWhenExit.InputWebAddress; }
            set { genernalConfig.ClearWhenExit.InputWebAddress = value; }
        }

        /// <summary>
        /// Slot 0 of LastPagess. CheckSetting pads that list to at least two entries, so the index
        /// is valid after Initialize. The setter copies items in place, guarded like AdslUsersInfo.
        /// </summary>
        public PageCollection LastPageList
        {
            get
            {
                return genernalConfig.LastPagess[0].Pages;
            }
            set
            {
                if (!ReferenceEquals(value, genernalConfig.LastPagess[0].Pages))
                {
                    genernalConfig.LastPagess[0].Pages.Clear();
                    genernalConfig.LastPagess[0].Pages.AddRange(value);
                }
            }
        }

        /// <summary>
        /// Slot 1 of LastPagess, handled the same way as LastPageList.
        /// </summary>
        public PageCollection SlaverLastPageList
        {
            get
            {
                return genernalConfig.LastPagess[1].Pages;
            }
            set
            {
                if (!ReferenceEquals(value, genernalConfig.LastPagess[1].Pages))
                {
                    genernalConfig.LastPagess[1].Pages.Clear();
                    genernalConfig.LastPagess[1].Pages.AddRange(value);
                }
            }
        }

        /// <summary>
        /// An empty stored id falls back to the default on each read without writing it back, so
        /// the configuration stays empty until something sets it.
        /// </summary>
        public string ThemeID
        {
            get 
            {
                if (string.IsNullOrEmpty(genernalConfig.General.ThemeId))
                {
                    return ClientConfigrationMgr.Instance.ClientSettingMgr.DefaultThemeID;
                }
                return genernalConfig.General.ThemeId; 
            }
            set { genernalConfig.General.ThemeId = value; }
        }

        /// <summary>
        /// Same fallback rule as ThemeID, using the default scheme id.
        /// </summary>
        public string SchemaID
        {
            get 
            {
                if (string.IsNullOrEmpty(genernalConfig.General.SchemaId))
                {
                    return ClientConfigrationMgr.Instance.ClientSettingMgr.DefaultSchemeID;
                }
                return genernalConfig.General.SchemaId;
            }
            set { genernalConfig.General.SchemaId = value; }
        }

        /// <summary>
        /// Read-only. It reads the local machine registry on every call, and a missing value
        /// becomes an empty string.
        /// </summary>
        public string Channel
        {
            get
            {
                string ch = RegistryUtil.GetStringValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\ElveFen\\Brinovik\\", "Channel");
                if (ch == null)
                {
                    return string.Empty;
                }
                return ch;
            }
        }

        /// <summary>
        /// Cache filled on the first read of NetworkAdapters and never refreshed afterwards. Keys
        /// run from 0 in discovery order and count only the adapters kept, not every adapter found.
        /// </summary>
        private Dictionary<int, string> _networkAdapters;
        public Dictionary<int, string> NetworkAdapters
        {
            get 
            {
                if (_networkAdapters == null)
                {
                    string name = string.Empty;
                    _networkAdapters = new Dictionary<int, string>();
                    // The WMI query returns every adapter. The loop keeps only some of them,
                    // numbering the kept ones with i.
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from Win32_NetworkAdapter");
                    int i = 0;
                    try
                    {
                        ManagementObjectCollection adapters = searcher.Get();
                        foreach (ManagementObject adapter in adapters)
                        {
                            string adapterType = (string)adapter.GetPropertyValue("AdapterType");
                            string netConnectionId = (string)adapter.GetPropertyValue("NetConnectionID");

                            // Keeps only adapters reported as "Ethernet 802.3" that have a
                            // connection id. For example, if the second of three adapters fails
                            // the test, the other two get keys 0 and 1.
                            if (adapterType == "Ethernet 802.3"
                                && netConnectionId != null)
                            {
                                name = (string)adapter.GetPropertyValue("Name");
                                _networkAdapters.Add(i, name);
                                i++;
                            }
                        }
                    }
                    catch (NotImplementedException)
                    {
                        // Mono has no WMI: the Ethernet adapters come from the framework's list.
                        foreach (System.Net.NetworkInformation.NetworkInterface adapter in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
                        {
                            // In the fallback, Ethernet-type interfaces are numbered with the same
                            // counter and listed by Description instead of Name.
                            if (adapter.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Ethernet)
                            {
                                _networkAdapters.Add(i, adapter.Description);
                                i++;
                            }
                        }
                    }
                }

                return _networkAdapters;
            }
        }

        /// <summary>
        /// Reading this builds the adapter cache if it does not exist yet.
        /// </summary>
        public int NetworkAdapterCount
        {
            get { return NetworkAdapters.Count; }
        }

        /// <summary>
        /// A negative stored index, such as the -1 set by SetGeneralDefault, means none has been
        /// chosen yet. The first read replaces it with the first adapter key, for example 0, and
        /// saves at once. With no adapters found, the negative value stays, is returned and nothing
        /// is saved.
        /// </summary>
        public int CurrentNetWorkAdapter
        {
            get
            {
                if (genernalConfig.General.CurrentNetworkAdapter < 0)
                {
                    foreach (KeyValuePair<int, string> item in NetworkAdapters)
                    {
                        genernalConfig.General.CurrentNetworkAdapter = item.Key;
                        Save();
                        break;
                    }
                }
                return genernalConfig.General.CurrentNetworkAdapter;
            }
            set { genernalConfig.General.CurrentNetworkAdapter = value; }
        }

        public bool ShowScriptErrorDialog
        {
            get { return genernalConfig.General.ShowScriptErrorDialog; }
            set { genernalConfig.General.ShowScriptErrorDialog = value; }
        }

        /// <summary>
        /// Runtime-only flag. It is not part of the configuration, so it is neither saved nor
        /// loaded.
        /// </summary>
        private bool _hasConnectedPlatform;
        public bool HasConnectedPlatform
        {
            get { return _hasConnectedPlatform; }
            set { _hasConnectedPlatform = value; }
        }
        #endregion

        #region func

        /// <summary>
        /// Repairs what the loaded file lacked. Each missing section is created and then given
        /// defaults through the property setters. Sections already present are left as loaded.
        /// LastPagess is padded to exactly two entries when shorter, so indexes 0 and 1 exist. A
        /// new OverTimeAlert starts from its own initial values, so SetOverTimeAlertDefault raises
        /// SidebarUpdate for every default that differs from them.
        /// </summary>
        private void CheckSetting()
        {

            if (genernalConfig.ClearWhenExit == null)
            {
                genernalConfig.ClearWhenExit = new ClearWhenExit();
                SetClearWhenExitDefault();
            }
            if (genernalConfig.General == null)
            {
                genernalConfig.General = new Genernal();
                SetGeneralDefault();
            }
            if (genernalConfig.LastPagess.Count == 0)
            {
                genernalConfig.LastPagess.Add(new LastPages());
            }
            if (genernalConfig.LastPagess.Count == 1)
            {
                genernalConfig.LastPagess.Add(new LastPages());
            }

            if (genernalConfig.UiProvider == null)
            {
                genernalConfig.UiProvider = new UiProvider();
                SetUiProviderDefault();
            }

            if (genernalConfig.OverTimeAlert == null)
            {
                genernalConfig.OverTimeAlert = new OverTimeAlert();
                SetOverTimeAlertDefault();
            }
        }

        /// <summary>
        /// load xml document from file
        /// </summary>
         private bool LoadXml()
        {
            // Returns true only when a stream was obtained and loaded. A missing file (null
            // stream) or any exception gives false, with exceptions logged. Initialize ignores the
            // result and carries on with the fresh Configuration.
            try
            {
                Stream rfs = FileUtil.GetConfigFile("genernalsetting.date");
                if (rfs != null)
                {
                    genernalConfig.Load(rfs);
                    rfs.Close();

                    return true;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// A null stream makes saving a silent no-op. The writer is closed before the stream so
        /// that its buffered XML is flushed into the stream first. Closing the stream first would
        /// lose that output.
        /// </summary>
        private void WriteToFile()
        {
            Stream wfs = FileUtil.SaveConfigFile("genernalsetting.date");
            if (wfs == null)
            {
                return;
            }
            XmlWriter writer = XmlWriter.Create(wfs);
            genernalConfig.WriteTo(writer, string.Empty);

            writer.Close();
            wfs.Close();
        }

        /// <summary>
        /// The order matters. The controller is stored first because CheckSetting can raise
        /// over-time alert events through it. CheckSetting runs before WriteEpid, which reads the
        /// General section. Calling this again replaces the configuration and drops unsaved
        /// changes.
        /// </summary>
        public void Initialize(PrimaryController ctrller)
        {
            _ctrller = ctrller;
            genernalConfig = new Configuration();
            LoadXml();
            CheckSetting();
            WriteEpid();
        }

        /// <summary>
        /// Resets the ADSL, clear-on-exit, general, over-time alert and UI provider sections in
        /// memory only. Call Save to keep the result. LastPagess and the endpoint id are not reset,
        /// and the over-time alert setters may raise SidebarUpdate.
        /// </summary>
        public void LoadDefault()
        {
            SetAdslDefault();
            SetClearWhenExitDefault();
            SetGeneralDefault();
            SetOverTimeAlertDefault();
            SetUiProviderDefault();
        }

        private void SetAdslDefault()
        {
            // Goes through the AdslUsersInfo setter, so the existing collection is cleared in
            // place rather than replaced.
            AdslUsersInfo = new AdslCollection();
        }

        private void SetClearWhenExitDefault()
        {
            IsClearRecordWhenExit = ClientConfigrationMgr.Instance.DefaultSetting.IsClearRecordWhenExit;
            ClearCookiesWhenExit = ClientConfigrationMgr.Instance.DefaultSetting.ClearCookiesWhenExit;
            ClearBrowserHistroyWhenExit = ClientConfigrationMgr.Instance.DefaultSetting.ClearBrowserHistroyWhenExit;
            ClearSearchHistroyWhenExit = ClientConfigrationMgr.Instance.DefaultSetting.ClearSearchHistroyWhenExit;
            ClearInputWebAddressWhenExit = ClientConfigrationMgr.Instance.DefaultSetting.ClearInputWebAddressWhenExit;
        }

        /// <summary>
        /// Window location, window state, split screen, auto-dial at start and the last dial
        /// account are not set here. They keep whatever the section already held. The -1 adapter
        /// makes CurrentNetWorkAdapter choose the first adapter on its next read.
        /// </summary>
        private void SetGeneralDefault()
        {
            StartUpPage = ClientConfigrationMgr.Instance.DefaultSetting.StartUpPage;
            AlwaysCheckDefaultExplorer = ClientConfigrationMgr.Instance.DefaultSetting.AlwaysCheckDefaultExplorer;
            AutoDialUp = ClientConfigrationMgr.Instance.DefaultSetting.AutoDialUp;
            ClientLanguage = ClientConfigrationMgr.Instance.DefaultSetting.ClientLanguage;
            IsShowSideBar = ClientConfigrationMgr.Instance.DefaultSetting.IsShowSideBar;
            ActiveToHide = ClientConfigrationMgr.Instance.DefaultSetting.ActiveToHide;
            ThemeID = ClientConfigrationMgr.Instance.ClientSettingMgr.DefaultThemeID;
            SchemaID = ClientConfigrationMgr.Instance.ClientSettingMgr.DefaultSchemeID;
            ShowScriptErrorDialog = ClientConfigrationMgr.Instance.DefaultSetting.ShowScriptErrorDialog;
            WindowSize = new Size(800, 600);
            CurrentNetWorkAdapter = -1;
        }

        private void SetUiProviderDefault()
        {
            UIProviderName = ClientConfigrationMgr.Instance.DefaultSetting.UIProviderName;
            UIProviderType = ClientConfigrationMgr.Instance.DefaultSetting.UIProviderType;
        }

        /// <summary>
        /// Runs during Initialize only when the section was missing, and from LoadDefault. Each
        /// setter except the text one may raise SidebarUpdate.
        /// </summary>
        private void SetOverTimeAlertDefault()
        {
            IsOverTimeAlert = ClientConfigrationMgr.Instance.DefaultSetting.IsOverTimeAlert;
            OverTime = ClientConfigrationMgr.Instance.DefaultSetting.OverTime;
            OverTimeAlertText = ClientConfigrationMgr.Instance.DefaultSetting.OverTimeAlertText;
            ReplaceAlert = ClientConfigrationMgr.Instance.DefaultSetting.ReplaceAlert;
        }

        /// <summary>
        /// Copies the configured endpoint id to the registry only when the configuration has one
        /// and the registry value is empty. A different id already in the registry is kept. Any
        /// failure is logged and swallowed so that Initialize completes.
        /// </summary>
        private void WriteEpid()
        {
            try
            {
                if (string.IsNullOrEmpty(genernalConfig.General.EndpointGuid))
                {
                    return;
                }
                string value = RegistryUtil.GetStringValue(@"HKEY_CURRENT_USER\SOFTWARE\ElveFen\Brinovik", "EPID");
                if (string.IsNullOrEmpty(value))
                {
                    RegistryUtil.SetStringValue(@"HKEY_CURRENT_USER\SOFTWARE\ElveFen\Brinovik", "EPID", genernalConfig.General.EndpointGuid);
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
                
        /// <summary>
        /// Writes the whole configuration. Apart from the EndpointID and CurrentNetWorkAdapter
        /// getters, this is the only path that writes the configuration file.
        /// </summary>
        public void Save()
        {
            WriteToFile();
        }

        #endregion
    }
}
