/*
 * Lazily creates a single shared instance that loads several SimpleXmlConfiguration stores from
 * the files named by the aliased settings class and hands those store objects to five managers.
 * Initialize() builds the stores and managers; Initialize(string) reloads the same stores for a
 * named user, refreshes every manager, picks the data directory and raises ConfigurationRefreshed.
 * LoginOut saves four stores and drops them along with four managers, so Initialize(string) and
 * GetRoamingInfors need Initialize() to have run and LoginOut not to have run since.
 * SetRoamingInfors writes roaming sections into the managers and saves them, and GetRoamingInfors
 * reads the matching sections back out of the user store.
 */
using System;
using System.Collections.Generic;

using Kumaraji;
using Kumaraji.Xml.Stxd;
using System.Windows.Forms;
using System.Drawing;
using CncClientSettingConfig = VelleRa.ConfigReader.ZennomexClientSettingConfig;

namespace VelleRa.ConfigReader
{
    /// <summary>
    /// A manager for client configuration.
    /// </summary>
    public class ClientConfiguration
    {
        /// <summary>
        /// Key of the attribute that holds a roaming node's or subnode's name; the SimpleXmlNode
        /// indexer's second argument is the fallback when it is absent.
        /// </summary>
        private const string NodeName = "name";
        /// <summary>
        /// Key of the attribute that holds a roaming subnode's value.
        /// </summary>
        private const string NodeValue = "value";
        /// <summary>
        /// Volatile so that the unlocked read in Instance sees the reference written under the
        /// lock, together with the initialization done before that write.
        /// </summary>
        private static volatile ClientConfiguration _clientConfigurationClient;

        //config
        private SimpleXmlConfiguration _defaultSettings;
        /// <summary>
        /// The stores are shared: the same user and system objects go to several managers, and
        /// LoginOut saves and nulls them here.
        /// </summary>
        private SimpleXmlConfiguration _systemSettings;
        private SimpleXmlConfiguration _userSettings;
        private SimpleXmlConfiguration _popupBlockerSettings;
        private SimpleXmlConfiguration _unifiedAuthSettings;

        private UISettingManager _uiSettingManager;
        private GeneralSettingManager _generalSettingManager;
        private AccountManager _accountManager;
        private PopupBlockerConfigManager _popupBlockerConfigManager;
        private SystemConfigManager _systemConfigManager;

        /// <summary>
        /// Lock object that serializes creation of the shared instance.
        /// </summary>
        private static object _synRoot = new object();

        /// <summary>
        /// Configuration is refreshed event.
        /// </summary>
        public event EventHandler ConfigurationRefreshed;

        /// <summary>
        /// Gets the instance of ClientConfiguration. 
        /// </summary>
        public static ClientConfiguration Instance
        {
            // Double-checked creation: a lock-free read on the common path and a locked path only
            // while no instance exists.
            get
            {
                if (_clientConfigurationClient != null) return _clientConfigurationClient;

                lock (_synRoot)
                {
                    // Checked again because another thread may have created the instance while
                    // this one waited for the lock.
                    if (_clientConfigurationClient != null) return _clientConfigurationClient;

                    // Initialize runs before the field is set, so the lock-free path never returns
                    // a half-built instance; if Initialize throws, the field stays null and the
                    // next call tries again.
                    ClientConfiguration instance = new ClientConfiguration();
                    instance.Initialize();
                    _clientConfigurationClient = instance;
                }

                return _clientConfigurationClient;
            }
        }

        /// <summary>
        /// Gets the UISettingManager.
        /// </summary>
        public UISettingManager UISettingManager
        {
            // Null after LoginOut until Initialize() runs again.
            get
            {
                return _uiSettingManager;
            }
        }

        /// <summary>
        /// Gets thte GeneralSettingManager.
        /// </summary>
        public GeneralSettingManager GeneralSettingManager
        {
            // LoginOut does not clear this manager, so it stays set after logout.
            get
            {
                return _generalSettingManager;
            }
        }

        /// <summary>
        /// Gets the AccountManager.
        /// </summary>
        public AccountManager AccountManager
        {
            // Null after LoginOut until Initialize() runs again.
            get
            {
                return _accountManager;
            }
        }

        /// <summary>
        /// Gets the PopupBlockerConfigManager.
        /// </summary>
        public PopupBlockerConfigManager PopupBlockerConfigManager
        {
            // Null after LoginOut until Initialize() runs again.
            get
            {
                return _popupBlockerConfigManager;
            }
        }

        /// <summary>
        /// Gets the SystemConfigManager.
        /// </summary>
        public SystemConfigManager SystemConfigManager
        {
            // Null after LoginOut until Initialize() runs again.
            get
            {
                return _systemConfigManager;
            }
        }

        /// <summary>
        /// Initializes the ClientConfiguration. 
        /// </summary>
        public void Initialize()
        {
            //config
            _defaultSettings = new SimpleXmlConfiguration();
            // The default store is only created, never loaded, so it starts empty; the other four
            // stores load their files.
            _systemSettings = new SimpleXmlConfiguration();
            _systemSettings.LoadUser(CncClientSettingConfig.SystemSettingsFile);
            _userSettings = new SimpleXmlConfiguration();
            _userSettings.LoadUser(CncClientSettingConfig.UserSettingFile);
            _popupBlockerSettings = new SimpleXmlConfiguration();
            _popupBlockerSettings.LoadUser(CncClientSettingConfig.PopupBlockerSettingsFile);
            _unifiedAuthSettings = new SimpleXmlConfiguration();
            _unifiedAuthSettings.LoadUser(CncClientSettingConfig.UnifiedAuthSettingFile);

            // The general manager gets all three layered stores here, but Refresh later passes it
            // only the system and user stores.
            _generalSettingManager = new GeneralSettingManager(_defaultSettings, _systemSettings, _userSettings);
            _uiSettingManager = new UISettingManager(_defaultSettings, _systemSettings, _userSettings);
            _accountManager = new AccountManager(_userSettings, _unifiedAuthSettings);
            _popupBlockerConfigManager = new PopupBlockerConfigManager(_popupBlockerSettings);
            _systemConfigManager = new SystemConfigManager(_systemSettings, _defaultSettings, _userSettings);
        }

        /// <summary>
        /// The user login out, set the config files to null
        /// </summary>
        public void LoginOut()
        {
            // Any null store ends the call without saving, so a second LoginOut does nothing; the
            // unified auth store is neither checked nor saved.
            if (_defaultSettings == null || _systemSettings == null || _userSettings == null || _popupBlockerSettings == null) return;
            // Each store is saved before its reference is dropped, so no pending changes are lost
            // with it.
            _defaultSettings.Save();
            _defaultSettings = null;
            _systemSettings.Save();
            _systemSettings = null;
            _userSettings.Save();
            _userSettings = null;
            _popupBlockerSettings.Save();
            _popupBlockerSettings = null;

            // The general manager and the unified auth store are left in place.
            _uiSettingManager = null;
            _accountManager = null;
            _popupBlockerConfigManager = null;
            _systemConfigManager = null;
        }

        /// <summary>
        /// Initializes the instance. 
        /// </summary>
        /// <param name="userName">Current user name.</param>
        public void Initialize(string userName)
        {
            //config
            _systemSettings.LoadUser(userName, CncClientSettingConfig.SystemSettingsFile);
            // Reuses the store objects from Initialize(), so it throws if they were nulled by
            // LoginOut.
            _userSettings.LoadUser(userName, CncClientSettingConfig.UserSettingFile);
            _popupBlockerSettings.LoadUser(userName, CncClientSettingConfig.PopupBlockerSettingsFile);
            // The unified auth store is reloaded with the same overload as Initialize(), without
            // the user name.
            _unifiedAuthSettings.LoadUser(CncClientSettingConfig.UnifiedAuthSettingFile);

            _generalSettingManager.Refresh(_systemSettings, _userSettings);
            _uiSettingManager.Refresh(_defaultSettings, _systemSettings, _userSettings);
            _accountManager.Refresh(_userSettings, _unifiedAuthSettings);
            _popupBlockerConfigManager.Refresh(_popupBlockerSettings);
            _systemConfigManager.Refresh(_systemSettings, _defaultSettings, _userSettings);

            // The branch depends on the logged-in name held by the settings class, not on the
            // userName argument. For example, an empty logged-in name with userName "bob" still
            // selects ...\CncExplorer\Default\Data\.
            if (CncClientSettingConfig.LogginedUserName.Length <= 0)
            {
                string defaultDataDirectory = System.Environment.GetFolderPath
                    (Environment.SpecialFolder.ApplicationData) + "\\CncExplorer\\Default\\Data\\";
                DataXmlDocument.DefaultDataConfigDirectory = defaultDataDirectory;
            }
            else
            {
                string userDataDirectory = System.Environment.GetFolderPath
                    (Environment.SpecialFolder.ApplicationData) + "\\CncExplorer\\" + userName + "\\Data\\";
                DataXmlDocument.DefaultDataConfigDirectory = userDataDirectory;
            }

            // Raised only after every store and manager has been refreshed and the data directory
            // is set, so handlers see the new state.
            OnConfigurationRefreshed();
        }

        /// <summary>
        /// Set the user and ui setting by roaming
        /// </summary>
        /// <param name="roamingInfors">List of roaming infors.</param>
        public void SetRoamingInfors(List<SimpleXmlNode> roamingInfors)
        {
            // Each node is tested against every section name in turn; a node whose name matches
            // none of them is ignored.
            foreach (SimpleXmlNode node in roamingInfors)
            {
                #region General Setting

                if (node[NodeName, string.Empty].Equals("GeneralSetting", StringComparison.OrdinalIgnoreCase))
                {
                    foreach (SimpleXmlNode subNode in node)
                    {
                    }
                }

                #endregion

                #region UI Setting

                // The section name is matched case-insensitively, but the subnode names in the
                // switch below are matched case-sensitively.
                if (node[NodeName, string.Empty].Equals("UISetting", StringComparison.OrdinalIgnoreCase))
                {
                    foreach (SimpleXmlNode subNode in node)
                    {
                        string name = subNode[NodeName, string.Empty];
                        switch (name)
                        {
                            case "WindowState":
                                // A missing value defaults to "Normal", and any text other than
                                // "Maximized" or "Minimized" also gives Normal.
                                string windowState = subNode[NodeValue, "Normal"];
                                if (windowState.Equals("Maximized", StringComparison.OrdinalIgnoreCase))
                                {
                                    UISettingManager.WindowState = FormWindowState.Maximized;
                                }
                                else if (windowState.Equals("Minimized", StringComparison.OrdinalIgnoreCase))
                                {
                                    UISettingManager.WindowState = FormWindowState.Minimized;
                                }
                                else
                                {
                                    UISettingManager.WindowState = FormWindowState.Normal;
                                }
                                break;
                            case "WindowLocation":
                                // Parsed as "x,y". For example, "120,45" gives index 3, X 120 and
                                // Y 45. Text with no comma gives index -1, and Substring then
                                // throws; non-numeric parts make int.Parse throw.
                                string location = subNode[NodeValue, "0,0"];
                                int index = location.IndexOf(",");
                                int locationX = int.Parse(location.Substring(0, index));
                                int locationY = int.Parse(location.Substring(index + 1));

                                UISettingManager.WindowLocation = new Point(locationX, locationY);
                                break;
                            case "WindowSize":
                                // Same "width,height" format. The default "1024,768" gives index
                                // 4, width 1024 and height 768. The index variable is the one
                                // declared in the WindowLocation case, because all switch sections
                                // share one scope.
                                string size = subNode[NodeValue, "1024,768"];
                                index = size.IndexOf(",");
                                int sizeX = int.Parse(size.Substring(0, index));
                                int sizeY = int.Parse(size.Substring(index + 1));

                                UISettingManager.WindowSize = new Size(sizeX, sizeY);
                                break;
                            default:
                                break;
                        }
                    }
                }

                #endregion

                #region Search Engines

                if (node[NodeName, string.Empty].Equals("SearchEngines", StringComparison.OrdinalIgnoreCase))
                {
                    foreach (SimpleXmlNode subNode in node)
                    {
                        string name = subNode[NodeName, string.Empty];

                        switch (name)
                        {
                            case "DefaultEngine":
                                break;
                            default:
                                break;
                        }
                    }
                }

                #endregion

                #region unified autho

                // Every value starts as empty, so a missing subnode passes an empty string; if a
                // name repeats, the last subnode with that name wins.
                if (node[NodeName, string.Empty].Equals("AuthAccountSetting", StringComparison.OrdinalIgnoreCase))
                {
                    string authUserName = string.Empty;                    
                    string authNickName = string.Empty;
                    string sync = string.Empty;
                    string syncTime = string.Empty;
                    string careTopic = string.Empty;
                    foreach (SimpleXmlNode subNode in node)
                    {
                        string name = subNode[NodeName, string.Empty];
                        switch (name)
                        {
                            case "AuthUserName":
                                authUserName = subNode[NodeValue, ""];
                                break;                                                        
                            case "AuthNickName":
                                authNickName = subNode[NodeValue, ""];
                                break;                           
                            case "Sync":
                                sync = subNode[NodeValue, ""];
                                break;
                            case "SyncTime":
                                syncTime = subNode[NodeValue, ""];
                                break;
                            case "CareTopic":
                                careTopic = subNode[NodeValue, ""];
                                break;
                            default:
                                break;
                        }
                    }

                    // Stays null when CareTopic is missing or empty; otherwise a new CareTopics
                    // object is filled from the string.
                    CareTopics topic = null;
                    if (!string.IsNullOrEmpty(careTopic))
                    {
                        topic = new CareTopics();
                        AccountManager.CreateTopicsAccordingToString(careTopic, topic);
                    }

                    // Sync and SyncTime are passed on as the raw strings read from the subnodes.
                    AccountManager.UpdateLoginUser(authUserName, authNickName, null, null, null
                        , sync, syncTime, topic);
                }
                #endregion
            }

            // Runs once after all nodes have been processed, and also for an empty list.
            AccountManager.Save();
            UISettingManager.Save();
        }

        /// <summary>
        /// Get roaming setting infors.
        /// </summary>
        /// <returns>List of roaming setting infors.</returns>
        public List<SimpleXmlSection> GetRoamingInfors()
        {
            // Returns the four sections in a fixed order, named as the sections SetRoamingInfors
            // handles; it reads _userSettings, so it throws after LoginOut.
            List<SimpleXmlSection> infors = new List<SimpleXmlSection>();

            SimpleXmlSection generalSetting = _userSettings["GeneralSetting"];
            SimpleXmlSection uiSetting = _userSettings["UISetting"];
            SimpleXmlSection searchEngines = _userSettings["SearchEngines"];
            SimpleXmlSection authAccounSetting = _userSettings["AuthAccountSetting"];

            infors.Add(generalSetting);
            infors.Add(uiSetting);
            infors.Add(searchEngines);
            infors.Add(authAccounSetting);

            return infors;
        }

        /// <summary>
        /// Raises the ConfigurationRefreshed event.
        /// </summary>
        public void OnConfigurationRefreshed()
        {
            // With no subscribers the delegate is null and nothing is raised.
            if(ConfigurationRefreshed != null) ConfigurationRefreshed(this, EventArgs.Empty);
        }
    }
}
