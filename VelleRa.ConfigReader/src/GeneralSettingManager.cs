/*
 * Exposes the browser client's general settings as typed properties and methods, backed by three
 * XML configurations and the Windows registry. The constructor, and later Refresh, look up each
 * section once and add any that are missing, so the accessors work on the stored section fields.
 * User options, the address aliases and the chosen search engine live in the user configuration.
 * Languages, search engines and channel identifiers come from the system configuration, and search
 * and open-tab history go to a separate dynamic-data file that is saved after each history change.
 * Registry code covers auto-start, the typed-address list and switching the default browser
 * between this application and Internet Explorer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.XPath;
using VelleRa.Base;
using Microsoft.Win32;

namespace VelleRa.ConfigReader
{
	/// <summary>
	/// Property setters only write into the in-memory sections; Save writes the user configuration
	/// and raises GeneralSettingPropertyChanged. A few methods (language, search engine, history)
	/// save on their own, and the alias edit methods do not save at all.
	/// </summary>
	public class GeneralSettingManager
	{
	    /// <summary>
	    /// Shell notification used after the per-user association keys are rewritten, so the shell
	    /// picks up the new defaults; both item pointers are passed as IntPtr.Zero.
	    /// </summary>
	    [DllImport("shell32.dll", EntryPoint = "SHChangeNotify")]
		public static extern void SHChangeNotify(int wEventId, uint uFlags, IntPtr dwItem1, IntPtr dwItem2); 
		/// <summary>
		/// Association-changed event id, cast to int at the call site; the value fits in 32 bits,
		/// so the cast keeps it unchanged.
		/// </summary>
		public const long SHCNE_ASSOCCHANGED = 0x08000000L;
		/// <summary>
		/// Flag passed with the association-changed event; since both item pointers are zero, no id
		/// list is actually supplied.
		/// </summary>
		public const uint SHCNF_IDLIST = 0x0000;
		#region Fileds
		#region Filed
		/// <summary>
		/// Backs _sectionUser, the alias section and the user-side SearchEngines section; it is
		/// replaced by Refresh and written by Save and by the setters that save immediately.
		/// </summary>
		private SimpleXmlConfiguration _userSettings;
		/// <summary>
		/// The executable file name is appended to this directly with no separator, which relies on
		/// the base directory ending in a path separator, as AppDomain normally reports it.
		/// </summary>
		private string _baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
		/// <summary>
		/// Written as the default verb name under each shell key and as a value name under
		/// RegisteredApplications; IsDefaultExplorer compares the shell defaults against its own
		/// local copy of this same literal.
		/// </summary>
		private string _applicationName = "ZENNOMEXExplorer";
		/// <summary>
		/// Executable name used by SetZennomexExplorerAsDefaultOthers, both to build the command
		/// path and as the StartMenuInternet default value.
		/// </summary>
		private string _application = "cncexplorer.exe";
		/// <summary>
		/// Each registration method rebuilds this from _baseDirectory before reading it, so its
		/// initial empty value does not reach the registry.
		/// </summary>
		private string _applicationPath = string.Empty;
		/// <summary>
		/// Program id that SetZennomexExplorerAsDefaultOthers assigns to every HTML extension under
		/// Capabilities\FileAssociations.
		/// </summary>
		private string _zennomexHtmlFolder = "ZENNOMEXExplorerHTML";
		/// <summary>
		/// Program id that SetZennomexExplorerAsDefaultOthers assigns to every URL protocol under
		/// Capabilities\URLAssociations.
		/// </summary>
		private string _zennomexUrlFolder = "ZENNOMEXExplorerURL";
		/// <summary>
		/// Fixed Internet Explorer location used to build the restore commands in ResumeIEDefault
		/// and ResumeIEDefaultXP.
		/// </summary>
		private string _iePath = @"C:\Program Files\Internet Explorer\iexplore.exe";
		#endregion Filed
		#region Dynamic Data 相关

		/// <summary>
		/// Passed to LoadUser: alone in the constructor, and together with the logged-in user name
		/// in Refresh.
		/// </summary>
		private static readonly string FileNameDynamicData = "DynamicData.xml";
		/// <summary>
		/// Holds the search history and URL history sections; it is created once in the
		/// constructor, reloaded in place by Refresh, and saved by every method that changes either
		/// history.
		/// </summary>
		private SimpleXmlConfiguration _dynamicData;

		private static readonly string SectionNameSearchHistory = "SearchHistory";
		/// <summary>
		/// Entries are keyed by the time of the search and carry the search text as their value.
		/// </summary>
		private SimpleXmlSection _sectionSearchHistory;

		private static readonly string SectionNameUrlHistory = "UrlHistory";
		/// <summary>
		/// Entries are keyed by page URL and carry the page title as their value; they are written
		/// by SaveNextOpenUrlList and read back by GetOpenUrlList.
		/// </summary>
		private SimpleXmlSection _sectionUrlHistory;
		
		#endregion

		#region General Setting 相关

		/// <summary>
		/// Section in the user configuration that holds the per-user options behind the
		/// system-setting properties, and the DefaultLanguage entry.
		/// </summary>
		private static readonly string SectionNameGeneralSetting = "GeneralSetting";
		
		#endregion

		#region Language相关

		private static readonly string SectionNameLanguages = "Languages";
		/// <summary>
		/// Taken from the system configuration; only entries named Language are returned by
		/// GetLanguages.
		/// </summary>
		private SimpleXmlSection _sectionLanguages;

		#endregion

		#region Search Engines 相关

		/// <summary>
		/// The same section name is used in the system configuration, for the engine list, and in
		/// the user configuration, for the chosen default engine.
		/// </summary>
		private static readonly string SectionNameSearchEngines = "SearchEngines";

		/// <summary>
		/// Entry read and written only in the user-side SearchEngines section.
		/// </summary>
		private static readonly string EntryNameDefaultEngine = "DefaultEngine";
		/// <summary>
		/// GetAllSearchEngine turns only entries with this name into engines; entries with any
		/// other name are ignored.
		/// </summary>
		private static readonly string EntryNameSearchEngine = "SearchEngine";
		
		/// <summary>
		/// System-side SearchEngines section; Refresh rebinds it to the new system configuration.
		/// </summary>
		private SimpleXmlSection _sectionSearch;

		#endregion
		#region System Setting 相关
		/// <summary>
		/// The user's GeneralSetting section; SetTabDefaultOption empties it, after which every
		/// getter that reads it returns its fallback.
		/// </summary>
		private SimpleXmlSection _sectionUser;

		/// <summary>
		/// Entry names inside the GeneralSetting section; each property passes its own fallback, so
		/// a missing entry never fails a read.
		/// </summary>
		private static readonly string EntryNameAlwaysCheckDefaultExplorer = "AlwaysCheckDefaultExplorer";

		private static readonly string EntryNameRestrictTabsCount = "RestrictTabsCount";
		private static readonly string EntryNameMaxTabCount = "MaxTabCount";

		private static readonly string EntryNameAutoDialUp = "AutoDialUp";
		
		private static readonly string EntryNameOpenTabPosition = "OpenTabPosition";
		private static readonly string EntryNameOpenInNewTabPage = "OpenInNewTabPage";
		private static readonly string EntryNameIsOverTimeAlert = "IsOverTimeAlert";
		private static readonly string EntryNameIsOverTimeRepeatedAlert = "IsOverTimeRepeatedAlert";
		private static readonly string EntryNameOverTime = "OverTime";
		private static readonly string EntryNameOverTimePrompt = "OverTimePrompt";
		private static readonly string EntryNamePromptWhenCloseAllTabs="PromptWhenCloseAllTabs";
		private static readonly string EntryNamePromptWhenDisConnected = "PromptWhenDisConnected";
		private static readonly string EntryNamePromptWhenExit = "PromptWhenExit";
		private static readonly string EntryNameExitAppWhenCloseWindow = "ExitAppWhenCloseWindow";
		private static readonly string EntryNameStartupTabsType = "StartupTabsType";
		#endregion
		#region Channel Setting 相关
		/// <summary>
		/// Section in the system configuration; the channel properties only read it.
		/// </summary>
		private static readonly string SectionNameChannel = "Channel";

		/// <summary>
		/// Nine fixed entry names, one for each read-only ChannelID property.
		/// </summary>
		private static readonly string EntryNameChannelID1 = "ChannelID1";
		private static readonly string EntryNameChannelID2 = "ChannelID2";
		private static readonly string EntryNameChannelID3 = "ChannelID3";
		private static readonly string EntryNameChannelID4 = "ChannelID4";
		private static readonly string EntryNameChannelID5 = "ChannelID5";
		private static readonly string EntryNameChannelID6 = "ChannelID6";
		private static readonly string EntryNameChannelID7 = "ChannelID7";
		private static readonly string EntryNameChannelID8 = "ChannelID8";
		private static readonly string EntryNameChannelID9 = "ChannelID9";
		private SimpleXmlSection _sectionChannel;
		#endregion

		#region Address Alias Setting 相关

		/// <summary>
		/// The same name is used for the section in both the default and user configurations, and
		/// for every entry created inside it.
		/// </summary>
		private static readonly string SectionNameAddressAlias = "AddressAlias";

		private static readonly string EntryNameAddressAlias = "AddressAlias";
		/// <summary>
		/// Each alias entry carries two items, Alias and Url; GetAliasList, DelAddressAlias,
		/// AddAddressAlias and SaveAliasData all read or write that shape.
		/// </summary>
		private static readonly string ItemNameAddressAlias = "Alias";
		private static readonly string ItemNameAddressUrl = "Url";
		private SimpleXmlSection _sectionAddressAlias;
		#endregion
		/// <summary>
		/// 显示IE选项页面
		/// </summary>
		public event EventHandler ShowInternetOptionDialog;

		/// <summary>
		/// Raised by OnGeneralSettingPropertyChanged, which Save calls after writing the user
		/// configuration.
		/// </summary>
		public event EventHandler GeneralSettingPropertyChanged;        

		/// <summary>
		/// Raised by ClearSearchList only after the history section has been cleared and the
		/// dynamic-data file saved.
		/// </summary>
		public event EventHandler SearchListClear;
		#endregion

		/// <summary>
		/// Binds every section field and adds those that are missing: user options and aliases come
		/// from userSettings; languages, engines and channels from systemSettings; histories from
		/// the dynamic-data file. Added system sections are not saved here. Only the alias section
		/// causes an immediate save, and only on first use.
		/// </summary>
		internal GeneralSettingManager(SimpleXmlConfiguration defaultSettings, SimpleXmlConfiguration systemSettings, SimpleXmlConfiguration userSettings)
        {
            _userSettings = userSettings;

            _sectionUser = _userSettings[SectionNameGeneralSetting];
            if (_sectionUser == null)
            {
                _sectionUser = _userSettings.AddSection(SectionNameGeneralSetting);
            }

            _sectionLanguages = systemSettings[SectionNameLanguages];
            if (_sectionLanguages == null)
            {
                _sectionLanguages = systemSettings.AddSection(SectionNameLanguages);
            }

            _sectionSearch = systemSettings[SectionNameSearchEngines];
            if (_sectionSearch == null)
            {
                _sectionSearch = systemSettings.AddSection(SectionNameSearchEngines);
            }

            // A new configuration object is loaded without a user name; Refresh later reloads this
            // same object for the logged-in user.
            _dynamicData = new SimpleXmlConfiguration();
            _dynamicData.LoadUser(FileNameDynamicData);

            _sectionSearchHistory = _dynamicData[SectionNameSearchHistory];
            if (_sectionSearchHistory == null)
            {
                _sectionSearchHistory = _dynamicData.AddSection(SectionNameSearchHistory);
            }

            _sectionUrlHistory = _dynamicData[SectionNameUrlHistory];
            if (_sectionUrlHistory == null)
            {
                _sectionUrlHistory = _dynamicData.AddSection(SectionNameUrlHistory);
            }

            _sectionChannel = systemSettings[SectionNameChannel];
            if (_sectionChannel == null)
            {
                _sectionChannel = systemSettings.AddSection(SectionNameChannel);
            }

            _sectionAddressAlias = _userSettings[SectionNameAddressAlias];
            // When the user has no alias section yet, the defaults are copied in and saved at
            // once. Later runs find the user's section and keep the edited list without reading
            // the defaults again.
            if (_sectionAddressAlias == null)
            {
                //从系统设置中取得
                SimpleXmlSection sectionAddressAlias = defaultSettings[SectionNameAddressAlias];
                // If the default configuration lacks the section, AliasSectionClone returns
                // without copying anything, and the empty user section is still saved.
                _sectionAddressAlias = _userSettings.AddSection(SectionNameAddressAlias);
                AliasSectionClone(sectionAddressAlias, _sectionAddressAlias);
                _userSettings.Save();
            }
        }

		#region 频道设置信息

        /// <summary>
        /// Read-only channel identifiers from the system configuration; the second indexer argument
        /// "-1" is returned when the entry is absent.
        /// </summary>
        public string ChannelID1 { get { return _sectionChannel[EntryNameChannelID1, "-1"]; } }
        public string ChannelID2 { get { return _sectionChannel[EntryNameChannelID2, "-1"]; } }
        public string ChannelID3 { get { return _sectionChannel[EntryNameChannelID3, "-1"]; } }
        public string ChannelID4 { get { return _sectionChannel[EntryNameChannelID4, "-1"]; } }
        public string ChannelID5 { get { return _sectionChannel[EntryNameChannelID5, "-1"]; } }
        public string ChannelID6 { get { return _sectionChannel[EntryNameChannelID6, "-1"]; } }
        public string ChannelID7 { get { return _sectionChannel[EntryNameChannelID7, "-1"]; } }
        public string ChannelID8 { get { return _sectionChannel[EntryNameChannelID8, "-1"]; } }
        public string ChannelID9 { get { return _sectionChannel[EntryNameChannelID9, "-1"]; } }
		#endregion

		#region 系统设置

        /// <summary>
        /// Stored through bool.ToString as "True" or "False" and read back by GetBoolValue; the
        /// fallback here is true, so a fresh profile checks the default browser.
        /// </summary>
        public bool AlwaysCheckDefaultExplorer
        {
            get { return _sectionUser.GetBoolValue(EntryNameAlwaysCheckDefaultExplorer, true); }
            set
            {
                _sectionUser[EntryNameAlwaysCheckDefaultExplorer] = value.ToString();
            }
        }

        /// <summary>
        /// Stored like the other flags; it is off unless the user has set it.
        /// </summary>
        public bool AutoDialUp
        {
            get { return _sectionUser.GetBoolValue(EntryNameAutoDialUp, false); }
            set
            {
                _sectionUser[EntryNameAutoDialUp] = value.ToString();
            }
        }
        /// <summary>
        /// 开机自动启动客户端
        /// </summary>
        public bool AutoStartupClient
        {
            // Reads the machine-wide auto-run value instead of the XML configuration, so the
            // result reflects the registry at the moment of the call.
            get
            {
                
                // Any exception, such as a failure opening the HKEY_LOCAL_MACHINE key, reads as
                // false rather than propagating to the caller.
                try
                {
                    string path = RegistryHelper.GetRegValue(Registry.LocalMachine, ZennomexClientSettingConfig.RegistryAutoRunKey,
                                                             ZennomexClientSettingConfig.RegistryAutoRunValue);
                    // A present but empty value counts as not set; only a non-empty path means
                    // auto-start is on.
                    if (!string.IsNullOrEmpty(path))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                catch
                {
                    return false;
                } 
            }
            // Writes or deletes the registry value directly, so it takes effect without Save;
            // errors are logged, not thrown, and the getter then keeps reporting the old state.
            set
            {
                try
                {
                    if (value)
                    {
                        string exeFullPath = ZennomexClientSettingConfig.GetExeFullPath();
                        // With no executable path the setter returns without writing, leaving any
                        // existing auto-run entry in place.
                        if(string.IsNullOrEmpty(exeFullPath))
                        {
                            return;
                        }
                        RegistryHelper.SetRegValue(Registry.LocalMachine, ZennomexClientSettingConfig.RegistryAutoRunKey,
                                                   ZennomexClientSettingConfig.RegistryAutoRunValue, exeFullPath,
                                                   RegistryValueKind.String);
                    }
                    else
                    {
                        // Turning auto-start off removes the value entirely, which the getter then
                        // reports as false.
                        RegistryHelper.DelRegValue(Registry.LocalMachine, ZennomexClientSettingConfig.RegistryAutoRunKey, ZennomexClientSettingConfig.RegistryAutoRunValue);
                    }
                }
                catch (Exception ex)
                {
                    BrinovikTrace.Error(ex.ToString());
                }
            }
        }

        public bool RestrictTabsCount
        {
            // Defaults to true, so tab counts are limited until the user turns the limit off.
            get { return _sectionUser.GetBoolValue(EntryNameRestrictTabsCount, true); }
            set
            {
                _sectionUser[EntryNameRestrictTabsCount] = value.ToString();
            }
        }

        public int MaxTabCount
        {
            // Stored as decimal text; GetIntValue returns the configured MaxTabCount when the
            // entry is missing.
            get { return _sectionUser.GetIntValue(EntryNameMaxTabCount, ZennomexClientSettingConfig.MaxTabCount); }
            set
            {
                _sectionUser[EntryNameMaxTabCount] = value.ToString();
            }
        }

        public OpenPageStatus OpenTabPosition
        {
            get
            {
                // Stored as the enum member name written by the setter through ToString.
                string s = _sectionUser[EntryNameOpenTabPosition];
                // A missing entry reads as Active without logging anything.
                if (string.IsNullOrEmpty(s))
                {
                    return OpenPageStatus.Active;
                }
                else
                {
                    try
                    {
                        // Enum.Parse also accepts numeric text, so a hand-edited "0" yields the
                        // member with that value rather than an error.
                        return (OpenPageStatus)Enum.Parse(typeof(OpenPageStatus), s);
                    }
                    catch (Exception ex)
                    {
                        // Text that names no member is logged and read as Active, so a bad value
                        // never stops the caller.
                        BrinovikTrace.Error(ex.ToString());
                        return OpenPageStatus.Active;
                    }
                }
            }
            set
            {
                _sectionUser[EntryNameOpenTabPosition] = value.ToString();
            }
        }

        public bool OpenInNewTabPage
        {
            get
            {
                // Read as raw text and parsed with bool.Parse rather than GetBoolValue, so this
                // flag handles its own fallback.
                string s = _sectionUser[EntryNameOpenInNewTabPage];
                if (string.IsNullOrEmpty(s))
                {
                    return false;
                }
                else
                {
                    try
                    {
                        // bool.Parse accepts "True" or "False" in any letter case, which covers
                        // what the setter writes through ToString.
                        return bool.Parse(s);
                        
                    }
                    catch (Exception ex)
                    {
                        // Unparsable text is logged and read as false, the same result as a
                        // missing entry.
                        BrinovikTrace.Error(ex.ToString());
                        return false ;
                    }
                }
            }
            set
            {
                _sectionUser[EntryNameOpenInNewTabPage] = value.ToString();
            }
        }


        public string[] StartUpUrl
        {
            get
            {
                List<string> urlList = new List<string>();
                // The choice follows StartupTabsType, which falls back to InternetOptionTab when
                // its entry is missing or invalid.
                switch (StartupTabsType)
                {
                    case StartupTabsTypes.InternetOptionTab:
                        // Returns the single registry home page that HomePageUrl supplies.
                        return HomePageUrl;
                    case StartupTabsTypes.LastOpenTab:
                        // Restores the pages saved by SaveNextOpenUrlList; only their URLs are
                        // kept and the stored titles are dropped.
                        List<PageInformation> pageInformationList = GetOpenUrlList();
                        List<string> urlLit = new List<string>();
                        foreach (PageInformation page in pageInformationList)
                        {
                            urlLit.Add(page.PageUrl);
                        }
                        // An empty history gives an empty array, so this branch can ask for no
                        // start page at all.
                        return urlLit.ToArray();
                    default:
                        // Any other startup type opens a single blank page.
                        urlList.Add("about:blank");
                        return urlList.ToArray();
                }
            }
        }

        public string[] HomePageUrl
        {
            get
            {
                List<string> urlList = new List<string>();
                // Looks up the home page stored for the current user; the result always holds
                // exactly one URL.
                if (!RegistryHelper.ExistRegValue(Registry.CurrentUser, ZennomexClientSettingConfig.RegistryHomePageKey, ZennomexClientSettingConfig.RegistryHomePageValue))
                {
                    // Only a missing value, as ExistRegValue reports it, falls back to the
                    // configured default page.
                    urlList.Add(ZennomexClientSettingConfig.DefaultHomePage);
                }
                else
                {
                    string path = RegistryHelper.GetRegValue(Registry.CurrentUser, ZennomexClientSettingConfig.RegistryHomePageKey,
                                                             ZennomexClientSettingConfig.RegistryHomePageValue);
                    // For an existing value, whatever GetRegValue returns is used unchanged.
                    urlList.Add(path);
                }
                return urlList.ToArray();
            }
        }

	    public bool IsOverTimeAlert
        {
            // Both overtime alert flags default to false, so no alert is shown until the user
            // turns one on.
            get { return _sectionUser.GetBoolValue(EntryNameIsOverTimeAlert, false); }
            set
            {
                _sectionUser[EntryNameIsOverTimeAlert] = value.ToString();
            }
        }

        public bool IsOverTimeRepeatedAlert
        {
            get { return _sectionUser.GetBoolValue(EntryNameIsOverTimeRepeatedAlert, false); }
            set
            {
                _sectionUser[EntryNameIsOverTimeRepeatedAlert] = value.ToString();
            }
        }

        public int OverTime
        {
            // Stored as decimal text; it falls back to DefaultAlertOverTime when the entry is
            // missing.
            get { return _sectionUser.GetIntValue(EntryNameOverTime, ZennomexClientSettingConfig.DefaultAlertOverTime ); }
            set
            {
                _sectionUser[EntryNameOverTime] = value.ToString();
            }
        }

        public string OverTimePrompt
        {
            // Stored as raw text without conversion; a missing entry reads as an empty string.
            get { return _sectionUser[EntryNameOverTimePrompt, string.Empty]; }
            set
            {
                _sectionUser[EntryNameOverTimePrompt] = value;
            }
        }

        public bool PromptWhenExit
        {
            // The exit, disconnect and close-all prompts default to true, so a fresh profile asks
            // before each of these actions.
            get { return _sectionUser.GetBoolValue(EntryNamePromptWhenExit, true); }
            set
            {
                _sectionUser[EntryNamePromptWhenExit] = value.ToString();
            }
        }

        public bool PromptWhenDisConnected
        {
            get { return _sectionUser.GetBoolValue(EntryNamePromptWhenDisConnected, true); }
            set
            {
                _sectionUser[EntryNamePromptWhenDisConnected] = value.ToString();
            }
        }
        public bool PromptWhenCloseAllTabs
        {
            get { return _sectionUser.GetBoolValue(EntryNamePromptWhenCloseAllTabs, true); }
            set
            {
                _sectionUser[EntryNamePromptWhenCloseAllTabs] = value.ToString();
            }
        }

        public bool ExitAppWhenCloseWindow
        {
            // Defaults to true, so closing the window exits the application unless the user
            // changes it.
            get { return _sectionUser.GetBoolValue(EntryNameExitAppWhenCloseWindow, true); }
            set
            {
                _sectionUser[EntryNameExitAppWhenCloseWindow] = value.ToString();
            }
        }

        public StartupTabsTypes StartupTabsType
        {
            get
            {
                // Follows the same parse-and-fall-back pattern as OpenTabPosition; StartUpUrl maps
                // the fallback InternetOptionTab to the registry home page.
                string s = _sectionUser[EntryNameStartupTabsType];
                if (string.IsNullOrEmpty(s))
                {
                    return StartupTabsTypes.InternetOptionTab;
                }
                else
                {
                    try
                    {
                        return (StartupTabsTypes)Enum.Parse(typeof(StartupTabsTypes), s);
                       
                    }
                    catch (Exception ex)
                    {
                        // An unrecognised name is logged and treated as InternetOptionTab.
                        BrinovikTrace.Error(ex.ToString());
                        return StartupTabsTypes.InternetOptionTab;
                    }
                }
            }
            set
            {
                _sectionUser[EntryNameStartupTabsType] = value.ToString();
            }
        }

        public string WindowsUpdateUrl
        {
            get
            {
                // Passes through a constant from the shared client configuration; nothing is
                // stored per user.
                return ZennomexClientSettingConfig.WindowsUpdateUrl;
            }
        }
		#endregion

		public void Save()
		{
			// Only the user configuration is written here. Changes to system sections and to
			// dynamic data are saved elsewhere or not at all.
			_userSettings.Save();
            // Raised after the write, so listeners that re-read settings see what was persisted.
            OnGeneralSettingPropertyChanged();
		}
		#region Search 相关功能
		/// <summary>
		/// Builds one engine per SearchEngine entry from its name and url items, in section order.
		/// </summary>
		public SearchEngine[] GetAllSearchEngine()
		{
			
			try
			{
				List<SearchEngine> seList = new List<SearchEngine>() ;
				foreach (SimpleXmlEntry e in _sectionSearch.Entries)
				{
					// Other entry names in the same section, such as DefaultEngine, are skipped.
					if (e.Name == EntryNameSearchEngine)
					{
						SearchEngine searchEngine = new SearchEngine();
						searchEngine.SearchEngineName = e["name"];
						searchEngine.SearchEngineString = e["url"];
						seList.Add(searchEngine);    
					}
				} 
				return seList.ToArray();
			}
			catch (Exception ex)
			{
                BrinovikTrace.Error(ex.ToString());
				// Returns null, not an empty array, when reading fails, so callers must check for
				// null.
				return null;
			}
		}

        public string GetCurrentSearchEngine()
        {
            try
            {
                // The chosen engine lives in the user configuration, apart from the system list
                // that GetAllSearchEngine reads.
                SimpleXmlSection section = _userSettings[SectionNameSearchEngines];
                string ses = null ;
                if(section != null)
                {
                    ses = section[EntryNameDefaultEngine];
                }
                // Null when the user section or the entry is absent; the catch below returns an
                // empty string instead.
                return ses;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
                return string.Empty;
            }
            
        }
        /// <summary>
        /// Adds the user-side section on first use and saves immediately, without raising
        /// GeneralSettingPropertyChanged.
        /// </summary>
        public void SetCurrentSearchEngine(string newSearchEngine)
        {
            try
            {
                SimpleXmlSection section = _userSettings[SectionNameSearchEngines];
                if(section == null)
                {
                    section = _userSettings.AddSection(SectionNameSearchEngines);
                }
//              modify default engine in config
                section[EntryNameDefaultEngine] = newSearchEngine;
                _userSettings.Save();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        // 清空最近搜索记录
        public void ClearSearchList()
        {
            try
            {
                this._sectionSearchHistory.Clear();
                _dynamicData.Save(); 
                if (this.SearchListClear != null)
                {
                    this.SearchListClear(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }            
        }
        // 添加搜索记录
        public void AddSearchList(string searchStr)
        {
            try
            {
                // The entry name is the local time to the millisecond in the form yyyy-MM-dd
                // HH:mm:ss.fff, and the search text is the value.
                _sectionSearchHistory.AddEntry(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), searchStr);
                _dynamicData.Save(); 
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString()); 
            }                      
        }
        // 获取搜索记录
        public string[] GetSearchList()
        {
            try
            {
                List<string> sls = new List<string>();
                foreach (SimpleXmlEntry searchHistory in _sectionSearchHistory.Entries)
                {
                    string searchString = searchHistory.Value;
                    // Empty values are skipped, so the array can be shorter than the number of
                    // entries.
                    if (!string.IsNullOrEmpty(searchString))
                    {
                        sls.Add(searchString);
                    }
                }
                return sls.ToArray();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
                // Null on error, unlike the empty array returned when there is simply no history.
                return null;
            }
        }
        //设置首选项
        public void SetTabDefaultOption()
        {
            try
            {
                SimpleXmlSection section = _userSettings[SectionNameSearchEngines];
                // The user-side engine section may not exist yet; SetCurrentSearchEngine adds it
                // only on first use.
                if (section != null)
                {
                    section.Clear();
                }
                _sectionUser.Clear();
                _userSettings.Save();

            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
		#endregion
		
        #region Address 相关操作
        // 取得图域地址搜索记录
		public string[] GetAddressList()
		{
			try
			{
                // A missing key gives null rather than an empty array.
                if (!RegistryHelper.ExistRegKey(Registry.CurrentUser, @"Software\Microsoft\Internet Explorer", @"TypedURLs"))
			    {
                    return null;
			    }
                string[] autoCompleteValueNames = RegistryHelper.GetValueNames(Registry.CurrentUser, @"Software\Microsoft\Internet Explorer\TypedURLs");

                if(autoCompleteValueNames == null)
                {
                    return null ;
                }
                List<string> lAutoCompleteUrl = new List<string>() ;
                // Values are collected in the order GetValueNames returns them, not by the number
                // in their names.
                foreach (string autoCompleteUrlNames in autoCompleteValueNames)
                {
                    string aUrl = RegistryHelper.GetRegValue(Registry.CurrentUser, @"Software\Microsoft\Internet Explorer\TypedURLs",
                                                             autoCompleteUrlNames);
                    lAutoCompleteUrl.Add(aUrl);
                }
                return lAutoCompleteUrl.ToArray();                

			}
			catch (Exception ex)
			{
				BrinovikTrace.Error(ex.ToString());
				return null;
			}
		}
        // 添加图域地址搜索记录
		public void AppendAddressList(string s)
		{
			// An empty or null address returns before anything in the registry is touched.
			if (string.IsNullOrEmpty(s))
				return;
			List<string> aList = new List<string>();
			// Adding the new address before the existing ones makes it url1, ahead of the older
			// entries.
			aList.Add(s);
			string[] sArr = GetAddressList();
			if (sArr != null)
				aList.AddRange(sArr);
            
			//Delete
            if (RegistryHelper.ExistRegKey(Registry.CurrentUser, @"Software\Microsoft\Internet Explorer", @"TypedURLs"))
            {
                // Deleting the whole key first removes values outside the rebuilt range, such as
                // names that are not in the urlN pattern.
                RegistryHelper.DeleteRegKey(Registry.CurrentUser, @"Software\Microsoft\Internet Explorer\TypedURLs");
            }
			//Add
            RegistryHelper.AddRegKey(Registry.CurrentUser, @"Software\Microsoft\Internet Explorer", @"TypedURLs");
			int index = 1;
			foreach (string s1 in aList)
			{
                RegistryHelper.SetRegValue(Registry.CurrentUser, @"Software\Microsoft\Internet Explorer\TypedURLs",
                                           "url" + index.ToString(), s1, RegistryValueKind.String); 
				index++;
				// The check follows the increment, so at most twenty values are written. With 25
				// addresses in the list, the new one plus the first 19 old ones are kept.
				if (index > 20) break;
			}
		}
        // 清除图域地址搜索记录
        public void ClearAddressList()
        {
            if (RegistryHelper.ExistRegKey(Registry.CurrentUser, @"Software\Microsoft\Internet Explorer", @"TypedURLs"))
            {
                RegistryHelper.DeleteRegKey(Registry.CurrentUser, @"Software\Microsoft\Internet Explorer\TypedURLs");
            }            
            RegistryHelper.AddRegKey(Registry.CurrentUser, @"Software\Microsoft\Internet Explorer", @"TypedURLs"); 
        }
        #endregion
        
        #region Dynamic Data 操作

        /// <summary>
        /// Replaces the URL history with the given pages, storing the URL as the entry name and the
        /// title as the value, then saves. A null list throws after Clear; the error is logged and
        /// nothing is saved.
        /// </summary>
        public void SaveNextOpenUrlList(List<PageInformation> nextOpenUrlList)
        {
            try
            {
                _sectionUrlHistory.Clear();
                // An empty list still saves, which leaves an empty history on disk.
                if (nextOpenUrlList.Count > 0)
                {
                    foreach(PageInformation page in nextOpenUrlList)
                    {
                        _sectionUrlHistory.AddEntry(page.PageUrl, page.PageTitle) ;
                    }
                }
                _dynamicData.Save();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        /// <returns>当前用户的Url历史</returns>
        public List<PageInformation> GetOpenUrlList()
        {
            try
            {
                List<PageInformation> openUrlList = new List<PageInformation>();
                foreach(SimpleXmlEntry pageInfo in _sectionUrlHistory.Entries)
                {
                    PageInformation p = new PageInformation(pageInfo.Name,pageInfo.Value) ;
                    openUrlList.Add(p); 
                }
                return openUrlList;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Empties the URL history and saves, so a LastOpenTab startup then yields no pages.
        /// </summary>
        public void ClearOpenUrlList()
        {
            try
            {
                _sectionUrlHistory.Clear();
                _dynamicData.Save();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }                      
        }
        #endregion
        #region 语言设置操作
        // 获取当前默认语言
        public string GetDefaultLanguage()
        {
            try
            {
                return _sectionUser[@"DefaultLanguage", @"Chinese"];
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
                return @"Chinese";
            }
        }
        // 获取支持语言
        public string[] GetLanguages()
        {
            try
            {
                List<string> languages = new List<string>();
                foreach (SimpleXmlEntry language in _sectionLanguages.Entries)
                {
                    if(language.Name == @"Language")
                    {
                        languages.Add(language.Value);
                    }
                }
                return languages.ToArray();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
                return null;
            }
        }
        // 修改默认语言
        public void SetDefaultLanguage(string newLanguage)
        {
            try
            {
                _sectionUser[@"DefaultLanguage"] = newLanguage;
                _userSettings.Save();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }            
        }
        #endregion
        #region 弹出IE详细信息
        /// <summary>
        /// Raises the event so that a subscriber can show the dialog; with no subscriber, nothing
        /// happens.
        /// </summary>
        public void ShowInternetOption()
		{
            if (this.ShowInternetOptionDialog != null)
            {
                this.ShowInternetOptionDialog(this, EventArgs.Empty);
            }
		}        
        #endregion
		/// <summary>
		/// Public so that callers can announce a change without saving.
		/// </summary>
		public void OnGeneralSettingPropertyChanged()
        {
            if (this.GeneralSettingPropertyChanged != null)
            {
                this.GeneralSettingPropertyChanged(this, EventArgs.Empty);
            }
        }
        
        /// <summary>
        /// Rebinds to new configuration objects, for example after a login. The sections are looked
        /// up again in the same way as the constructor, except the channel section is kept and the
        /// alias section is created when missing but not seeded.
        /// </summary>
        public void Refresh(SimpleXmlConfiguration systemSettings, SimpleXmlConfiguration userSettings)
        {
            // Each section field still refers to the previous configuration until it is reassigned
            // here, so this must run before settings are read for the new user.
            _userSettings = userSettings;
            _sectionUser = _userSettings[SectionNameGeneralSetting];
            if (_sectionUser == null)
            {
                _sectionUser = _userSettings.AddSection(SectionNameGeneralSetting);
            }

            _sectionLanguages = systemSettings[SectionNameLanguages];
            if (_sectionLanguages == null)
            {
                _sectionLanguages = systemSettings.AddSection(SectionNameLanguages);
            }
            // Channel sections are not rebound here, so channel identifiers continue to come from
            // the earlier system configuration.
            _sectionSearch = systemSettings[SectionNameSearchEngines];
            if (_sectionSearch == null)
            {
                _sectionSearch = systemSettings.AddSection(SectionNameSearchEngines);
            }

            // Reloads the existing dynamic-data object from the logged-in user's file, so both
            // histories switch to that user.
            _dynamicData.LoadUser(ZennomexClientSettingConfig.LogginedUserName, FileNameDynamicData);

            _sectionSearchHistory = _dynamicData[SectionNameSearchHistory];
            if (_sectionSearchHistory == null)
            {
                _sectionSearchHistory = _dynamicData.AddSection(SectionNameSearchHistory);
            }

            _sectionUrlHistory = _dynamicData[SectionNameUrlHistory];
            if (_sectionUrlHistory == null)
            {
                _sectionUrlHistory = _dynamicData.AddSection(SectionNameUrlHistory);
            }
            // Unlike the constructor, a missing alias section is added empty rather than seeded
            // from the defaults.
            _sectionAddressAlias = _userSettings[SectionNameAddressAlias];
            if (_sectionAddressAlias == null)
            {
                _sectionAddressAlias = _userSettings.AddSection(SectionNameAddressAlias);
            }
        }

        #region 地址别名相关操作
        /// <summary>
        /// Turns every entry into an alias, whatever its name, reading the Alias and Url items.
        /// </summary>
        public List<AliasInformation> GetAliasList()
        {
            List<AliasInformation> aliasList = new List<AliasInformation>() ;
            try
            {
                foreach (SimpleXmlEntry alias in this._sectionAddressAlias.Entries)
                {
                    AliasInformation ai = new AliasInformation();
                    ai.AliasName = alias[ItemNameAddressAlias];
                    ai.WebUrl = alias[ItemNameAddressUrl];
                    aliasList.Add(ai);
                }
                return aliasList;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
                // On error this returns the aliases read so far rather than null, so callers can
                // always iterate the result.
                return aliasList ;
            }
        }

        /// <summary>
        /// Matches aliases ignoring case and returns the URL of the first match; it returns an
        /// empty string when none matches.
        /// </summary>
        public string GetAliasUrl(string alias)
        {
            List<AliasInformation> aliasList = GetAliasList();
            foreach(AliasInformation ai in aliasList)
            {
                if(string.Compare(ai.AliasName,alias,true) == 0)
                {
                    return ai.WebUrl;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Finds the first entry whose Alias item equals oldAlias exactly, which is case-sensitive
        /// unlike GetAliasUrl, and applies the replacements; nothing is saved here.
        /// </summary>
        public void UpdateAddressAlias(string oldAlias, string newAlias, string newUrl)
        {
            try
            {
                // Because && binds tighter than ||, this returns when oldAlias is null, or when
                // newAlias and newUrl are both null.
                if (oldAlias == null || newAlias == null && newUrl == null)
                {
                    return;
                }
                foreach (SimpleXmlEntry alias in this._sectionAddressAlias.Entries)
                {
                    foreach (SimpleXmlItem item in alias.Items)
                    {
                        if (item.Name == ItemNameAddressAlias)
                        {
                            if (item.Value == oldAlias)
                            {
                                // A null or empty replacement keeps the current value, so a caller
                                // can change only the name or only the URL.
                                if (!string.IsNullOrEmpty(newAlias))
                                {
                                    alias[ItemNameAddressAlias] = newAlias;
                                }
                                if (!string.IsNullOrEmpty(newUrl))
                                {
                                    alias[ItemNameAddressUrl] = newUrl;
                                }
                                // Stops after the first matching entry; any later entry with the
                                // same alias is left unchanged.
                                return;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
               BrinovikTrace.Error(ex.ToString());
            }
            
        }

        /// <summary>
        /// Renames the alias and keeps its URL.
        /// </summary>
        public void UpdateAddressAlias(string oldAlias, string newAlias)
        {
            UpdateAddressAlias(oldAlias, newAlias, null);
        }

        public void UpdateAddressAlias(AliasInformation oldAlias, string newAlias)
        {
            // Uses only the alias name from the object; a null object throws here, before the
            // guarded overload is reached.
            UpdateAddressAlias(oldAlias.AliasName, newAlias, null);
        }

        /// <summary>
        /// Drops from the GetAliasList copy the entries whose alias equals oldAlias ignoring case,
        /// then rewrites the section from that copy; nothing is saved.
        /// </summary>
        public void DelAddressAlias(string oldAlias)
        {
            List<AliasInformation> aiList = GetAliasList() ;
            for (int j = 0; j < aiList.Count;j++ )
            {
               if(string.Compare(oldAlias,aiList[j].AliasName,true) == 0)
               {
                   aiList.RemoveAt(j);
               }
            }
            // Rewriting gives every entry the AddressAlias name and only the Alias and Url items,
            // so any other items or entry values are lost.
            this._sectionAddressAlias.Clear();
            for(int i = 0; i < aiList.Count; i++)
            {
                SimpleXmlEntry alias = this._sectionAddressAlias.AddEntry(EntryNameAddressAlias);
                alias.AddItem(ItemNameAddressAlias, aiList[i].AliasName);
                alias.AddItem(ItemNameAddressUrl, aiList[i].WebUrl);
            }
        }

        /// <summary>
        /// Appends without checking for an existing alias and does not save.
        /// </summary>
        public void AddAddressAlias(string alias, string url)
        {
            SimpleXmlEntry aaEntry = this._sectionAddressAlias.AddEntry(EntryNameAddressAlias);
            aaEntry.AddItem(ItemNameAddressAlias,alias);
            aaEntry.AddItem(ItemNameAddressUrl, url);            
        }
        /// <summary>
        /// 改变并保存配置文件别名数据
        /// </summary>
        /// <param name="list"></param>
        public void SaveAliasData(List<AliasInformation> list)
        {
            // Replaces the section with the given list and then saves through Save, which also
            // raises the change event; a null list throws after the section has been cleared.
            this._sectionAddressAlias.Clear();
            foreach(AliasInformation ai in list)
            {
                SimpleXmlEntry aaEntry = this._sectionAddressAlias.AddEntry(EntryNameAddressAlias);
                aaEntry.AddItem(ItemNameAddressAlias, ai.AliasName);
                aaEntry.AddItem(ItemNameAddressUrl, ai.WebUrl);
            }
            Save();
        }

        /// <summary>
        /// 复制地址别名节点配置合并用户数据
        /// </summary>
        /// <param name="secSrc">系统设置</param>
        /// <param name="secDes">用户设置</param>
        private void AliasSectionClone(SimpleXmlSection secSrc, SimpleXmlSection secDes)
        {
            // A missing default or user section returns without copying.
            if(secSrc == null || secDes == null)
            {
                return ;
            }
            // Copies every default entry by name, and by value when it has one. Entries that carry
            // items get only the Alias and Url items copied.
            foreach (SimpleXmlEntry e in secSrc.Entries)
            {
                SimpleXmlEntry aaEntry;
                if (!string.IsNullOrEmpty(e.Value))
                {
                    aaEntry = secDes.AddEntry(e.Name, e.Value);
                }
                else
                {
                    aaEntry = secDes.AddEntry(e.Name);
                }
                if (e.Items.Count > 0)
                {
                    aaEntry.AddItem(ItemNameAddressAlias, e[ItemNameAddressAlias]);
                    aaEntry.AddItem(ItemNameAddressUrl, e[ItemNameAddressUrl]);
                }
            }
        }
		#endregion
		
        #region 默认浏览器检查操作
        public bool IsDefaultExplorer
        {
            get
            {
                // Compared against the shell-key defaults written by SetZennomexExplorerDefault,
                // where the same text comes from _applicationName.
                string applicationName = @"ZENNOMEXExplorer";
                Version systemVersion = Environment.OSVersion.Version;

                // Major version 6 or later also requires the per-user UserChoice keys; older
                // systems check only the shell keys.
                if (systemVersion.Major >= 6)
                {
                    //vista
                    string value = @"Applications\ZENNOMEXExplorer.exe";
                    RegistryKey subKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\ftp\UserChoice");
                    // A missing key or value gives false. Registry value names ignore case, so
                    // "progid" reads the "Progid" value written when the default is set.
                    if(subKey == null || !Equals(subKey.GetValue("progid"), value))
                    {
                        return false;
                    }
                    subKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice");
                    if (subKey == null || !Equals(subKey.GetValue("progid"), value))
                    {
                        return false;
                    }
                    subKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\https\UserChoice");
                    if (subKey == null || !Equals(subKey.GetValue("progid"), value))
                    {
                        return false;
                    } 
                    string htmlfile = RegistryHelper.GetRegValue(Registry.ClassesRoot, @"htmlfile\shell", string.Empty);//HtmlFileFolder
                    string http = RegistryHelper.GetRegValue(Registry.ClassesRoot, @"http\shell", string.Empty);
                    string https = RegistryHelper.GetRegValue(Registry.ClassesRoot, @"https\shell", string.Empty);
                    string ftp = RegistryHelper.GetRegValue(Registry.ClassesRoot, @"ftp\shell", string.Empty);
                    string mhtmlfile = RegistryHelper.GetRegValue(Registry.ClassesRoot, @"mhtmlfile\shell", string.Empty);
                    string file = RegistryHelper.GetRegValue(Registry.ClassesRoot, @"file\shell", string.Empty);
                    string startMenuInternet = RegistryHelper.GetRegValue(Registry.LocalMachine, @"SOFTWARE\Clients\StartMenuInternet", string.Empty);
                    // Each shell default must match the name exactly, including case, while
                    // StartMenuInternet is compared ignoring case.
                    if (htmlfile != applicationName || http != applicationName ||
                        https != applicationName || ftp != applicationName ||
                        mhtmlfile != applicationName || file != applicationName ||
                        startMenuInternet.ToLower() != @"ZENNOMEXExplorer.EXE".ToLower())
                    {
                        return false;
                    }
                    return true;                    
                }
                else
                {
                    // Older systems check the same six shell keys and the StartMenuInternet value
                    // as the newer path.
                    string htmlfile = RegistryHelper.GetRegValue(Registry.ClassesRoot, @"htmlfile\shell", string.Empty);//HtmlFileFolder
                    string http = RegistryHelper.GetRegValue(Registry.ClassesRoot, @"http\shell", string.Empty);
                    string https = RegistryHelper.GetRegValue(Registry.ClassesRoot, @"https\shell", string.Empty);
                    string ftp = RegistryHelper.GetRegValue(Registry.ClassesRoot, @"ftp\shell", string.Empty);
                    string mhtmlfile = RegistryHelper.GetRegValue(Registry.ClassesRoot, @"mhtmlfile\shell", string.Empty);
                    string file = RegistryHelper.GetRegValue(Registry.ClassesRoot, @"file\shell", string.Empty);
                    string internetShortcutFolder = RegistryHelper.GetRegValue(Registry.ClassesRoot, @"InternetShortcut\shell", string.Empty);
                    string startMenuInternet = RegistryHelper.GetRegValue(Registry.LocalMachine, @"SOFTWARE\Clients\StartMenuInternet", string.Empty);
                    if (htmlfile != applicationName || http != applicationName ||
                        https != applicationName || ftp != applicationName ||
                        mhtmlfile != applicationName || file != applicationName || startMenuInternet.ToLower() != @"ZENNOMEXExplorer.EXE".ToLower())
                    {
                        return false;
                    }
                    return true;
                }

            }
        }
        /// <summary>
        /// 改变默认浏览器属性为CncExplorer
        /// </summary>
        public void SetZennomexExplorerAsDefault()
        {
            // Splits on the major OS version, the same way as IsDefaultExplorer and
            // ResumeIEAsDefault.
            Version systemVersion = System.Environment.OSVersion.Version;

            if (systemVersion.Major >= 6)
            {
                //vista
                SetZennomexExplorerAsDefaultVista();
                // Only the newer path notifies the shell; the older path writes its keys without a
                // notification.
                SHChangeNotify((int)SHCNE_ASSOCCHANGED, SHCNF_IDLIST, IntPtr.Zero, IntPtr.Zero);
            }
            else
            {
                SetZennomexExplorerAsDefaultXP();
            }
        }

        /// <summary>
        /// Chooses the restore path by major version, using the same split as
        /// SetZennomexExplorerAsDefault.
        /// </summary>
        public void ResumeIEAsDefault()
        {
            
            // Neither restore path sends a shell change notification.
            Version systemVersion = System.Environment.OSVersion.Version;
            if (systemVersion.Major >= 6)
            {
                //vista
                ResumeIEDefaultVista();
            }
            else
            {
                ResumeIEDefaultXP();
            }
        }

        private void SetZennomexExplorerAsDefaultVista()
        {
            // Builds the open command from the base directory plus the executable name, with the
            // path in quotes as in the other handlers.
            string file = _baseDirectory + @"ZENNOMEXExplorer.exe";
            // Builds the quoted command; a base directory of C:\App\ gives
            // "C:\App\ZENNOMEXExplorer.exe" "%1".
            string fileOpen = string.Format(@"""{0}"" ""%1""", file);
            //Application ID for vista
            string progIDExe = @"Applications\ZENNOMEXExplorer.exe";
            try
            {
                // Writes the shared class keys first; an exception there skips every per-user
                // write below, and is logged by the outer catch.
                SetZennomexExplorerDefault();
                const string applicationHtml = @"Software\Classes\Applications\ZENNOMEXExplorer.exe\shell\open\command";
                // CreateSubKey opens the key if it already exists and creates it otherwise, so
                // repeated calls overwrite the command.
                RegistryKey key = Registry.CurrentUser.CreateSubKey(applicationHtml, RegistryKeyPermissionCheck.ReadWriteSubTree);
                key.SetValue(string.Empty, fileOpen);
                // Existing per-user choices are deleted before new ones are created, so each key
                // below holds only the Progid value written here.
                try
                {
                    //ClearForWin7
                    Registry.CurrentUser.DeleteSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\.htm\UserChoice", false);
                    // Passing false means an absent key is not an error; any other failure is
                    // logged and the method goes on to write the new choices.
                    Registry.CurrentUser.DeleteSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\.html\UserChoice", false);
                    Registry.CurrentUser.DeleteSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\.mht\UserChoice", false);
                    Registry.CurrentUser.DeleteSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\.mhtml\UserChoice", false);
                    Registry.CurrentUser.DeleteSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\.url\UserChoice", false);
                    Registry.CurrentUser.DeleteSubKey(@"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\ftp\UserChoice", false);
                    Registry.CurrentUser.DeleteSubKey(@"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice", false);
                    Registry.CurrentUser.DeleteSubKey(@"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\https\UserChoice", false);
                }
                catch(Exception ex)
                {
                    BrinovikTrace.Error(ex.ToString());
                }

                const string strFtp = @"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\ftp\UserChoice";
                key = Registry.CurrentUser.CreateSubKey(strFtp, RegistryKeyPermissionCheck.ReadWriteSubTree);
                // This application id is the same value IsDefaultExplorer expects in each of the
                // three protocol keys.
                key.SetValue(@"Progid", progIDExe);

                const string strHttp = @"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice";
                key = Registry.CurrentUser.CreateSubKey(strHttp, RegistryKeyPermissionCheck.ReadWriteSubTree);
                key.SetValue(@"Progid", progIDExe);

                const string strHttps = @"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\https\UserChoice";
                key = Registry.CurrentUser.CreateSubKey(strHttps, RegistryKeyPermissionCheck.ReadWriteSubTree);
                key.SetValue(@"Progid", progIDExe);
            }
            catch(Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void SetZennomexExplorerAsDefaultXP()
        {
            // The path must be built before SetZennomexExplorerDefault, which rebuilds it the same
            // way.
            _applicationPath = _baseDirectory + @"ZENNOMEXExplorer.exe";
            // The executable path is quoted and followed by a quoted "%1". For example, a base
            // directory of C:\App\ gives "C:\App\ZENNOMEXExplorer.exe" "%1".
            string fileOpen = string.Format(@"""{0}"" ""%1""", _applicationPath);
            SetZennomexExplorerDefault();
            // Sends .url shortcuts to the application by setting the default verb and writing the
            // same command under both open and the named verb.
            RegistryKey assoc = Registry.ClassesRoot.CreateSubKey(@"InternetShortcut\shell");
            assoc.SetValue(string.Empty, @"ZENNOMEXExplorer");
            assoc = Registry.ClassesRoot.CreateSubKey(@"InternetShortcut\shell\open\command");
            assoc.SetValue(string.Empty, fileOpen);
            assoc = Registry.ClassesRoot.CreateSubKey(@"InternetShortcut\shell\ZENNOMEXExplorer\command");
            assoc.SetValue(string.Empty, fileOpen);
        }

        /// <summary>
        /// Shared by both registration paths. For htmlfile, http, https, ftp, mhtmlfile and file,
        /// it sets the shell's default verb to the application name. It writes the quoted command
        /// under both open and the named verb, and sets StartMenuInternet.
        /// </summary>
        private void SetZennomexExplorerDefault()
		{
            
			_applicationPath = _baseDirectory + @"ZENNOMEXExplorer.exe";
			string fileOpen = string.Format(@"""{0}"" ""%1""", _applicationPath);
			// The ",0" suffix selects the first icon resource in the executable.
			string fileIcon = string.Format(@"{0},0", _applicationPath);

			//ZENNOMEXExplorer Shell
            RegistryKey assoc = Registry.ClassesRoot.CreateSubKey(@"ZENNOMEXExplorerURL\DefaultIcon");
            assoc.SetValue(string.Empty, fileIcon);

		    // Program id that ResumeIEDefault later deletes as a whole tree.
		    assoc = Registry.ClassesRoot.CreateSubKey(@"ZENNOMEXExplorerURL\shell\open\command");
		    assoc.SetValue(string.Empty, fileOpen);

			//htmlfile\shell
            assoc = Registry.ClassesRoot.CreateSubKey(@"htmlfile\shell");
			//htmlfile\shell\(Default) = ZENNOMEXExplorer
			assoc.SetValue(string.Empty, _applicationName);
			//htmlfile\shell\open\command
			//htmlfile\shell\open\command\(Default) = "C:\Program Files\ZENNOMEXExplorer\ZENNOMEXExplorer.exe" "%1"
            assoc = Registry.ClassesRoot.CreateSubKey(@"htmlfile\shell\open\command");
			assoc.SetValue(string.Empty, fileOpen);
			//htmlfile\shell\ZENNOMEXExplorer\command
			//htmlfile\shell\ZENNOMEXExplorer\command\(Default) = "C:\Program Files\ZENNOMEXExplorer\ZENNOMEXExplorer.exe" "%1"
            assoc = Registry.ClassesRoot.CreateSubKey(@"htmlfile\shell\ZENNOMEXExplorer\command");
			assoc.SetValue(string.Empty, fileOpen);


			//http\shell
            assoc = Registry.ClassesRoot.CreateSubKey(@"http\shell");
			//http\shell\(Default) = ZENNOMEXExplorer
			assoc.SetValue(string.Empty, _applicationName);
			//http\shell\open\command
			//http\shell\open\command\(Default) = "C:\Program Files\ZENNOMEXExplorer\ZENNOMEXExplorer.exe" "%1"
            assoc = Registry.ClassesRoot.CreateSubKey(@"http\shell\open\command");
			assoc.SetValue(string.Empty, fileOpen);
			//http\shell\ZENNOMEXExplorer\command
			//http\shell\ZENNOMEXExplorer\command\(Default) = "C:\Program Files\ZENNOMEXExplorer\ZENNOMEXExplorer.exe" "%1"
            assoc = Registry.ClassesRoot.CreateSubKey(@"http\shell\ZENNOMEXExplorer\command");
			assoc.SetValue(string.Empty, fileOpen);

			//https\shell
            assoc = Registry.ClassesRoot.CreateSubKey(@"https\shell");
			//https\shell\(Default) = ZENNOMEXExplorer
			assoc.SetValue(string.Empty, _applicationName);
			//https\shell\open\command
			//https\shell\open\command\(Default) = "C:\Program Files\ZENNOMEXExplorer\ZENNOMEXExplorer.exe" "%1"
            assoc = Registry.ClassesRoot.CreateSubKey(@"https\shell\open\command");
			assoc.SetValue(string.Empty, fileOpen);
			//https\shell\ZENNOMEXExplorer\command
			//https\shell\ZENNOMEXExplorer\command\(Default) = "C:\Program Files\ZENNOMEXExplorer\ZENNOMEXExplorer.exe" "%1"
            assoc = Registry.ClassesRoot.CreateSubKey(@"https\shell\ZENNOMEXExplorer\command");
			assoc.SetValue(string.Empty, fileOpen);

			//ftp\shell
            assoc = Registry.ClassesRoot.CreateSubKey(@"ftp\shell");
			//ftp\shell\(Default) = ZENNOMEXExplorer
			assoc.SetValue(string.Empty, _applicationName);
			//ftp\shell\open\command
			//ftp\shell\open\command\(Default) = "C:\Program Files\ZENNOMEXExplorer\ZENNOMEXExplorer.exe" "%1"
            assoc = Registry.ClassesRoot.CreateSubKey(@"ftp\shell\open\command");
			assoc.SetValue(string.Empty, fileOpen);
			//ftp\shell\ZENNOMEXExplorer\command
			//ftp\shell\ZENNOMEXExplorer\command\(Default) = "C:\Program Files\ZENNOMEXExplorer\ZENNOMEXExplorer.exe" "%1"
            assoc = Registry.ClassesRoot.CreateSubKey(@"ftp\shell\ZENNOMEXExplorer\command");
			assoc.SetValue(string.Empty, fileOpen);

			//mhtmlfile\shell
            assoc = Registry.ClassesRoot.CreateSubKey(@"mhtmlfile\shell");
			//mhtmlfile\shell\(Default) = ZENNOMEXExplorer
			assoc.SetValue(string.Empty, _applicationName);
			//mhtmlfile\shell\open\command
			//mhtmlfile\shell\open\command\(Default) = "C:\Program Files\ZENNOMEXExplorer\ZENNOMEXExplorer.exe" "%1"
            assoc = Registry.ClassesRoot.CreateSubKey(@"mhtmlfile\shell\open\command");
			assoc.SetValue(string.Empty, fileOpen);
			//mhtmlfile\shell\ZENNOMEXExplorer\command
			//mhtmlfile\shell\ZENNOMEXExplorer\command\(Default) = "C:\Program Files\ZENNOMEXExplorer\ZENNOMEXExplorer.exe" "%1"
            assoc = Registry.ClassesRoot.CreateSubKey(@"mhtmlfile\shell\ZENNOMEXExplorer\command");
			assoc.SetValue(string.Empty, fileOpen);

			//Local *.htm file association and * pic image file association
			//file\shell\(Default) = ZENNOMEXExplorer
            assoc = Registry.ClassesRoot.CreateSubKey(@"file\shell");
			assoc.SetValue(string.Empty, _applicationName);
			//file\shell\open\command
			//file\shell\open\command\(Default) = "C:\Program Files\ZENNOMEXExplorer\ZENNOMEXExplorer.exe" "%1"
            assoc = Registry.ClassesRoot.CreateSubKey(@"file\shell\open\command");
			assoc.SetValue(string.Empty, fileOpen);
			//file\shell\ZENNOMEXExplorer\command
			//file\shell\ZENNOMEXExplorer\command\(Default) = "C:\Program Files\ZENNOMEXExplorer\ZENNOMEXExplorer.exe" "%1"
            assoc = Registry.ClassesRoot.CreateSubKey(@"file\shell\ZENNOMEXExplorer\command");
			assoc.SetValue(string.Empty, fileOpen);

			//StartMenuInternet
            assoc = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Clients\StartMenuInternet");
			// IsDefaultExplorer compares this value case-insensitively with
			// "ZENNOMEXExplorer.EXE".
			assoc.SetValue(string.Empty, "ZENNOMEXExplorer.EXE");
		}

		/// <summary>
		/// A separate registration layout that uses _application for the executable name. It maps
		/// .htm and .html to htmlfile and registers protocol handlers. It also adds Capabilities,
		/// RegisteredApplications and App Paths entries, all inside one try whose errors are
		/// logged.
		/// </summary>
		private void SetZennomexExplorerAsDefaultOthers()
		{
            _applicationPath = _baseDirectory + _application;

			string[] htmlExts = { ".htm", ".html", ".shtml", ".xht", ".xhtml" };
			string[] urlProtocols = { "ftp", "gopher", "http", "https" };
			// This path is unquoted, unlike the "{0}" format used in SetZennomexExplorerDefault.
			string fileOpen = string.Format(@"{0} ""%1""", _applicationPath);
			// Protocol handlers get an extra -new argument; a base directory of C:\App\ gives
			// C:\App\cncexplorer.exe -new "%1".
			string fileOpenNew = string.Format(@"{0} -new ""%1""", _applicationPath);
			string fileIcon = string.Format(@"{0},0", _applicationPath);
			string valueHtm = "htmlfile";
			string htmlDescription = "";
			try
			{
				// STEP 1 Create Friendly Names Here
				//       htmlfile\shell        (Default) = OurNameUs
				//       htmlfile\DefaultIcon  (Default) = "C:\Program Files\OurNameUs\OurNameUs.exe",1
				//       htmlfile\shell\open\command
				//            (Default) = "C:\Program Files\OurNameUs\OurNameUs.exe" "%1"

				// .htm
				RegistryKey assoc = Registry.ClassesRoot.CreateSubKey(@".htm");
				// Points the extensions at the existing htmlfile class instead of at a program id
				// of the application's own.
				assoc.SetValue(string.Empty, valueHtm);

				// .html
				RegistryKey assoc2 = Registry.ClassesRoot.CreateSubKey(".html");
				assoc2.SetValue(string.Empty, valueHtm);

				// htmlfile for file ext .htm - File extension description : "OurNameUs HTML Document"
				RegistryKey assoc3 = Registry.ClassesRoot.CreateSubKey(@"htmlfile\shell");
				assoc3.SetValue(string.Empty, _applicationName);

				RegistryKey assoc4 = Registry.ClassesRoot.CreateSubKey(@"htmlfile\DefaultIcon");
				assoc4.SetValue(string.Empty, fileIcon);

				//HKEY_LOCAL_MACHINE\Software\Classes\Cncexplorer\htmlfile\shell\Cncexplorer\command
				//		(Default) = "C:\Program Files\ZENNOMEX Explorer\cncexplorer.exe" "%1"
				RegistryKey key = assoc3.CreateSubKey(_applicationName + @"\command");
				key.SetValue(string.Empty, fileOpen);


				// .url
				RegistryKey assoc5 = Registry.ClassesRoot.CreateSubKey(@".url");
				assoc5.SetValue(string.Empty, "InternetShortcut");


				// adding protocol handlers
				RegistryKey assoc6 = Registry.ClassesRoot.CreateSubKey(@"http\shell");
				assoc6.SetValue(string.Empty,_applicationName);
				RegistryKey assoc7 = Registry.ClassesRoot.CreateSubKey(@"http\shell\open\command");
				// The open command here uses the -new form, unlike the htmlfile verb above.
				assoc7.SetValue(string.Empty, fileOpenNew);
				RegistryKey key2 = assoc6.CreateSubKey(_applicationName + @"\command");
				key2.SetValue(string.Empty, fileOpenNew);


                RegistryKey assoc8 = Registry.ClassesRoot.CreateSubKey(@"https\shell");
                assoc8.SetValue(string.Empty, _applicationName);
                RegistryKey assoc9 = Registry.ClassesRoot.CreateSubKey(@"https\shell\open\command");
                assoc9.SetValue(string.Empty, fileOpenNew);
                RegistryKey key3 = assoc8.CreateSubKey(_applicationName + @"\command");
                key3.SetValue(string.Empty, fileOpenNew);

                RegistryKey assoc18 = Registry.ClassesRoot.CreateSubKey(@"mhtmlfile\shell");
                assoc18.SetValue(string.Empty, _applicationName);
                RegistryKey key8 = assoc18.CreateSubKey(_applicationName + @"\command");
                key8.SetValue(string.Empty, fileOpenNew);

				// ZENNOMEXExplorerHTML and ZENNOMEXExplorerURL program ids
				RegistryKey assoc10 = Registry.ClassesRoot.CreateSubKey(@"ZENNOMEXExplorerHTML\shell\open\command");
				RegistryKey assoc11 = Registry.ClassesRoot.CreateSubKey(@"ZENNOMEXExplorerHTML\DefaultIcon");
				assoc10.SetValue(string.Empty, fileOpen);
				assoc11.SetValue(string.Empty, fileIcon);
				RegistryKey assoc13 = Registry.ClassesRoot.CreateSubKey(@"ZENNOMEXExplorerURL\shell\open\command");
				RegistryKey assoc14 = Registry.ClassesRoot.CreateSubKey(@"ZENNOMEXExplorerURL\DefaultIcon");
				assoc13.SetValue(string.Empty, fileOpen);
				// The URL program id takes its icon from the system url.dll rather than from the
				// executable.
				assoc14.SetValue(string.Empty, @"%SystemRoot%\system32\url.dll,0");


				// ADD: Take for all the recognized URL protocols
				RegistryKey assoc17 = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Clients\\StartMenuInternet");
				assoc17.SetValue(string.Empty, _application); // How to brand it here ? -> ZENNOMEX Explorer Executable


				// Key name matches the StartMenuInternet value written just above and the
				// RegisteredApplications path below.
				RegistryKey assoc300 = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Clients\\StartMenuInternet\\cncexplorer.exe");
				assoc300.SetValue("LocalizedString", _applicationName); // "ZENNOMEX Explorer"

				RegistryKey capabilities = assoc300.CreateSubKey("Capabilities");
				capabilities.SetValue("ApplicationDescription", htmlDescription); // "The old IE6.0/6.1 viewer with tabulated functionality"
				capabilities.SetValue("ApplicationIcon", fileIcon); // "C:\Program Files\ZENNOMEX Explorer\cncexplorer.exe,0"
				capabilities.SetValue("ApplicationName", _applicationName); // "ZENNOMEX Explorer"

				// ADD all the HTML extensions here
				RegistryKey fileassoc = capabilities.CreateSubKey("FileAssociations");
                foreach (string ext in htmlExts)
				{
					// Every HTML extension maps to the ZENNOMEXExplorerHTML progid, which is
					// created above.
					fileassoc.SetValue(ext, _zennomexHtmlFolder);
				}

				RegistryKey startmenu = capabilities.CreateSubKey("StartMenu");
                startmenu.SetValue("StartMenuInternet", @"cncexplorer.exe");

				RegistryKey urlassoc = capabilities.CreateSubKey("URLAssociations");
                foreach (string urlProtocol in urlProtocols)
				{
					// Every protocol maps to the ZENNOMEXExplorerURL progid, which is created
					// above.
					urlassoc.SetValue(urlProtocol, _zennomexUrlFolder);
				}

				// ADD Default Icon of the program
				RegistryKey icon = assoc300.CreateSubKey("DefaultIcon");
				// Include Icon Ordinal index
				icon.SetValue(string.Empty,fileIcon); 

				RegistryKey regapp = Registry.LocalMachine.CreateSubKey("SOFTWARE\\RegisteredApplications");
				// Registers the Capabilities key path under the application name, so Default
				// Programs can list the associations declared above.
				regapp.SetValue(_applicationName, @"Software\Clients\StartMenuInternet\cncexplorer.exe\Capabilities");



				// The App Paths entry lets the shell find the executable by name; the Path value
				// supplies its directory.
				RegistryKey inprockey = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths\\cncexplorer.exe");
				inprockey.SetValue("", _applicationPath);
				inprockey.SetValue("Path", _baseDirectory);
			    RegistryKey assoc301 = Registry.ClassesRoot.CreateSubKey(@"InternetShortcut\shell");
			    assoc301.SetValue(string.Empty, _applicationName);
			    RegistryKey key301 = assoc301.CreateSubKey(_applicationName + @"\command");
			    key301.SetValue(string.Empty, fileOpen);
			}
			catch (Exception ex)
			{
				BrinovikTrace.Error(ex.ToString());
			}


		}

        /// <summary>
        /// Calls ResumeIEDefault, then writes the Internet Explorer program id into the three
        /// protocol UserChoice keys. The deletion block runs last and covers those three keys as
        /// well as the file-extension choices.
        /// </summary>
        private void ResumeIEDefaultVista()
        {
            //vista
            string progIDExe = @"IE.AssocFile.HTM";
            ResumeIEDefault();
            RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\ftp\UserChoice", RegistryKeyPermissionCheck.ReadWriteSubTree);
            key.SetValue(@"Progid", progIDExe);

            key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice", RegistryKeyPermissionCheck.ReadWriteSubTree);
            key.SetValue(@"Progid", progIDExe);

            key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\https\UserChoice", RegistryKeyPermissionCheck.ReadWriteSubTree);
            key.SetValue(@"Progid", progIDExe);
            try
            {
                //ClearForWin7
                Registry.CurrentUser.DeleteSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\.htm\UserChoice", false);
                // Absent keys are ignored; any other failure is logged and the remaining deletions
                // in this block are skipped.
                Registry.CurrentUser.DeleteSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\.html\UserChoice", false);
                Registry.CurrentUser.DeleteSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\.mht\UserChoice", false);
                Registry.CurrentUser.DeleteSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\.mhtml\UserChoice", false);
                Registry.CurrentUser.DeleteSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\.url\UserChoice", false);
                Registry.CurrentUser.DeleteSubKey(@"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\ftp\UserChoice", false);
                Registry.CurrentUser.DeleteSubKey(@"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice", false);
                Registry.CurrentUser.DeleteSubKey(@"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\https\UserChoice", false);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void ResumeIEDefaultXP()
        {
            // Calls ResumeIEDefault, then restores the .url handler to the rundll32 OpenURL
            // command and removes the application's named verb.
            string fileOpenNew = string.Format(@"""{0}"" ""%1""", _iePath);
            ResumeIEDefault();
            RegistryKey assoc = Registry.ClassesRoot.CreateSubKey(@"InternetShortcut\shell");
            assoc.SetValue(string.Empty, "opennew");
            assoc = Registry.ClassesRoot.CreateSubKey(@"InternetShortcut\shell\open\command");
            assoc.SetValue(string.Empty, "rundll32.exe shdocvw.dll,OpenURL %l");
            try
            {
                // DeleteSubKeyTree throws when the key is absent, so a second restore only logs an
                // error here.
                Registry.ClassesRoot.DeleteSubKeyTree(@"InternetShortcut\shell\ZENNOMEXExplorer");
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void ResumeIEDefault()
        {
            // Default verb names written back to the shell keys: the protocol keys get "open", and
            // htmlfile, mhtmlfile and file get "opennew".
            string valueOpenNew = "opennew";
            string valueOpen = "open";
            // The -nohome command carries no %1, while the ftp command passes the target unquoted
            // after the quoted path.
            string fileOpenNew = string.Format(@"""{0}"" -nohome", _iePath);
            string fileOpen = string.Format(@"""{0}"" %1", _iePath);

            RegistryKey assoc = Registry.ClassesRoot.CreateSubKey(@"http\shell");
            assoc.SetValue(string.Empty, valueOpen);
            assoc = Registry.ClassesRoot.CreateSubKey(@"http\shell\open\command");
            assoc.SetValue(string.Empty, fileOpenNew);

            assoc = Registry.ClassesRoot.CreateSubKey(@"https\shell");
            assoc.SetValue(string.Empty, valueOpen);
            assoc = Registry.ClassesRoot.CreateSubKey(@"https\shell\open\command");
            assoc.SetValue(string.Empty, fileOpenNew);

            assoc = Registry.ClassesRoot.CreateSubKey(@"ftp\shell");
            assoc.SetValue(string.Empty, valueOpen);
            assoc = Registry.ClassesRoot.CreateSubKey(@"ftp\shell\open\command");
            assoc.SetValue(string.Empty, fileOpen);

            assoc = Registry.ClassesRoot.CreateSubKey(@"htmlfile\shell");
            assoc.SetValue(string.Empty, valueOpenNew);
            assoc = Registry.ClassesRoot.CreateSubKey(@"htmlfile\shell\open\command");
            assoc.SetValue(string.Empty, fileOpenNew);

            assoc = Registry.ClassesRoot.CreateSubKey(@"mhtmlfile\shell");
            assoc.SetValue(string.Empty, valueOpenNew);
            assoc = Registry.ClassesRoot.CreateSubKey(@"mhtmlfile\shell\open\command");
            assoc.SetValue(string.Empty, fileOpenNew);

            assoc = Registry.ClassesRoot.CreateSubKey(@"file\shell");
            assoc.SetValue(string.Empty, valueOpenNew);
            assoc = Registry.ClassesRoot.CreateSubKey(@"file\shell\open\command");
            assoc.SetValue(string.Empty, fileOpenNew);

            // Keys under HKEY_LOCAL_MACHINE\SOFTWARE\Classes appear through HKEY_CLASSES_ROOT, so
            // this restores .url for every user without a per-user override.
            assoc = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Classes\.url");
            assoc.SetValue(string.Empty, "InternetShortcut");//设置为IE浏览器中.url文件类型的默认主键值

            assoc = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Clients\StartMenuInternet");
            // Resets the value that IsDefaultExplorer compares, so the check reports false after a
            // restore.
            assoc.SetValue(string.Empty, "IEXPLORE.EXE");
            try
            {
                // DeleteSubKeyTree throws on a missing key, so the first absent key stops the
                // remaining deletions; the error is only logged.
                Registry.ClassesRoot.DeleteSubKeyTree(@"ZENNOMEXExplorerURL");
                Registry.ClassesRoot.DeleteSubKeyTree(@"http\shell\ZENNOMEXExplorer");
                Registry.ClassesRoot.DeleteSubKeyTree(@"https\shell\ZENNOMEXExplorer");
                Registry.ClassesRoot.DeleteSubKeyTree(@"ftp\shell\ZENNOMEXExplorer");
                Registry.ClassesRoot.DeleteSubKeyTree(@"htmlfile\shell\ZENNOMEXExplorer");
                Registry.ClassesRoot.DeleteSubKeyTree(@"mhtmlfile\shell\ZENNOMEXExplorer");
                Registry.ClassesRoot.DeleteSubKeyTree(@"file\shell\ZENNOMEXExplorer");
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion
    }
}
