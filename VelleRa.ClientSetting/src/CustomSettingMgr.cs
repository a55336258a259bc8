/*
 * Keeps one user's custom client settings in a Configuration object read from and written to the
 * "customsetting.date" config file, and exposes each setting as a property that reads or writes
 * one section of it. Initialize or Reload loads the file, fills any missing section with defaults
 * from ClientConfigrationMgr, merges the toolbar and sidebar lists with the tools and tabs the
 * controller reports, and raises change events so listeners redraw. Several setters announce
 * changes through the PrimaryController, some of them on new threads. ToolsUpdated and TabsUpdated
 * events rerun the merges, and Save writes the file and may upload it when roaming is on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using VelleRa.CustomSetting;
using VelleRa.Common;
using VelleRa.Base;
using FileUtil = VelleRa.Common.FileUtil;

namespace VelleRa
{
	/// <summary>
	/// _customConfig is the only store of setting values and every property dereferences it, so
	/// Initialize, Reload or DownloadSetting must run before any property is touched, or the
	/// getters throw a NullReferenceException.
	/// </summary>
	[Serializable()]
	public class CustomSettingMgr : MarshalByRefObject, IEventHandler
	{
        /// <summary>
        /// LoadXml replaces this with a fresh Configuration, so sections or collections read from
        /// it before a reload still belong to the previous object.
        /// </summary>
        private Configuration _customConfig;

		/// <summary>
		/// Selects which user's copy of the config file is read and written, and is the entry added
		/// to ClientConfigrationMgr's received-user lists after each merge.
		/// </summary>
		private string _currentUserName;

		/// <summary>
		/// Used to raise change events and to send the commands that return the current tool and
		/// tab lists; only Initialize sets it, so it must run before any setter that raises an
		/// event.
		/// </summary>
		private PrimaryController _ctrller;

		public bool ActivationNew
		{
			get
			{
				return _customConfig.Tab.ActivationNew;
			}
			set
			{
                // Returning early on an unchanged value keeps a repeated assignment from starting
                // a thread and raising ActivationNewChanged again.
                if (_customConfig.Tab.ActivationNew == value)
                {
                    return;
                }
                _customConfig.Tab.ActivationNew = value;

                // The event is raised on a new thread, so the setter returns before handlers run,
                // and handlers see the value already stored above.
                System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(ThreadProcActivationNew));
                thread.Start();
			}
		}

		public bool OpenInputAtNew
		{
			get
			{
				return _customConfig.Tab.OpenInputAtNew;
			}
			set
			{
                _customConfig.Tab.OpenInputAtNew = value;
			}
		}

		public OpenNewLink OpenLinkPosition
		{
			get
			{
				// The tab section stores the position as the enum member's name; a missing or
				// unknown name makes Enum.Parse throw, and this getter lets that exception reach
				// the caller, unlike PictureSaveForm.
				return (OpenNewLink)Enum.Parse(typeof(OpenNewLink), _customConfig.Tab.OpenPositionAtNew);
			}
			set
			{
				// Stores the member's name rather than its number, which is the form the getter
				// parses back.
				_customConfig.Tab.OpenPositionAtNew = value.ToString();
			}
		}

		public int MaxPageCount
		{
			get
			{
				return _customConfig.Tab.Maxpagecount;
			}
			set
			{
				_customConfig.Tab.Maxpagecount = value;
			}
		}

		public bool MouseMoveControlActivation
		{
			get
			{
				return _customConfig.Tab.MouseControlActivation;
			}
			set
			{
				_customConfig.Tab.MouseControlActivation = value;
			}
		}

		public bool MouseMoveControlNewPage
		{
			get
			{
				return _customConfig.Tab.MouseControlNew;
			}
			set
			{
				_customConfig.Tab.MouseControlNew = value;
			}
		}

		public int NewPageZoomPercent
		{
			get
			{
				return _customConfig.Tab.ZoomPercent;
			}
			set
			{
				// Only a different value is written, and no event is raised in either case.
				if (_customConfig.Tab.ZoomPercent != value)
				{
					_customConfig.Tab.ZoomPercent = value;
				}
			}
		}

		public bool IsFixedPicturePosition
		{
			get
			{
				return _customConfig.Picture.PositionSave;
			}
			set
			{
				_customConfig.Picture.PositionSave = value;
			}
		}

		public string PictureSavePath
		{
			get
			{
				return _customConfig.Picture.SavePath;
			}
			set
			{
				_customConfig.Picture.SavePath = value;
			}
		}

		public PictureForm PictureSaveForm
		{
			get
			{
				// A null or empty stored form falls back to JPG without logging anything.
				string form = _customConfig.Picture.SaveForm;
				if (string.IsNullOrEmpty(form))
				{
					return PictureForm.JPG;
				}    
				try
				{
					// Enum.Parse also accepts a numeric string and returns that value even when no
					// member has it; any other unknown name throws, is logged below, and also
					// gives JPG.
					return (PictureForm)Enum.Parse(typeof(PictureForm), form);
				}
				catch (Exception ex)
				{
                    BrinovikTrace.Error(ex.ToString());
					return PictureForm.JPG;
				}
			}
			set
			{
				_customConfig.Picture.SaveForm = value.ToString();
			}
		}

		public bool UseEnhancedDownloader
		{
			get
			{
				return _customConfig.Downloader.InUse;
			}
			set
			{
				_customConfig.Downloader.InUse = value;
			}
		}

		public string CurrentSearchEngine
		{
			get
			{
				return _customConfig.SearchEngines.CurrentSearchengine;
			}
			set
			{
                // String.Compare treats two nulls as equal and is case-sensitive, so assigning
                // null to a null engine raises nothing, while a change of letter case alone counts
                // as a change.
                if (String.Compare(_customConfig.SearchEngines.CurrentSearchengine, value) == 0)
                {
                    return;
                }
                _customConfig.SearchEngines.CurrentSearchengine = value;
                // Creating and starting the thread sit inside the try so a failure to start is
                // logged rather than thrown from the setter; exceptions raised inside the new
                // thread are not caught here.
                try
                {
                    System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(ThreadProcCurrentSearchEngine));
                    thread.Start();
                }
                catch (System.Exception ex)
                {
                    BrinovikTrace.Error(ex.ToString());
                }
			}
		}

		public bool IsShowMenuBar
		{
			get
			{
				return _customConfig.Show.MenuBar;
			}
			set
			{
                // All five Show setters follow the same pattern: skip when unchanged, store, then
                // raise ShowWindowChnaged on a new thread. The event carries empty arguments, so
                // it does not say which bar changed.
                if (_customConfig.Show.MenuBar == value)
                {
                    return;
                }
                _customConfig.Show.MenuBar = value;
                try
                {
                    System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(ThreadProcVisableChanged));
                    thread.Start();
                }
                catch (System.Exception ex)
                {
                    BrinovikTrace.Error(ex.ToString());
                }
			}
		}

		public bool IsShowMainToolBar
		{
			get
			{
				return _customConfig.Show.MainToolBar;
			}
			set
			{
                if (_customConfig.Show.MainToolBar == value)
                {
                    return;
                }
                _customConfig.Show.MainToolBar = value;
                try
                {
                    System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(ThreadProcVisableChanged));
                    thread.Start();
                }
                catch (System.Exception ex)
                {
                    BrinovikTrace.Error(ex.ToString());
                }
			}
		}

		public bool IsShowFavoriteBar
		{
			get
			{
				return _customConfig.Show.FavoriteBar;
			}
			set
			{
                if (_customConfig.Show.FavoriteBar == value)
                {
                    return;
                }
                _customConfig.Show.FavoriteBar = value;
                try
                {
                    System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(ThreadProcVisableChanged));
                    thread.Start();
                }
                catch (System.Exception ex)
                {
                    BrinovikTrace.Error(ex.ToString());
                }
			}
		}

		public bool IsShowBrowserToolBar
		{
			get
			{
				return _customConfig.Show.BrowserToolBar;
			}
			set
			{
                if (_customConfig.Show.BrowserToolBar == value)
                {
                    return;
                }
                _customConfig.Show.BrowserToolBar = value;
                try
                {
                    System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(ThreadProcVisableChanged));
                    thread.Start();
                }
                catch (System.Exception ex)
                {
                    BrinovikTrace.Error(ex.ToString());
                }
			}
		}

		public bool IsShowStatusBar
		{
			get
			{
				return _customConfig.Show.StatusBar;
			}
			set
			{
                if (_customConfig.Show.StatusBar == value)
                {
                    return;
                }
                _customConfig.Show.StatusBar = value;

                try
                {
                    System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(ThreadProcVisableChanged));
                    thread.Start();
                }
                catch (System.Exception ex)
                {
                    BrinovikTrace.Error(ex.ToString());
                }
			}
		}

        public bool UseDataRoam
        {
            get
            {
                // Together with IsUserSettingRoam, this flag decides whether Save uploads the
                // settings after writing the file.
                return _customConfig.DataRoam.UseDataRaam;
            }
            set
            {
                _customConfig.DataRoam.UseDataRaam = value;
            }
        }

        public bool IsFavoriteRoam
        {
            get
            {
                return _customConfig.DataRoam.UseFavoriteRoam;
            }
            set
            {
                _customConfig.DataRoam.UseFavoriteRoam = value;
            }
        }

        public bool IsRssRoam
        {
            get
            {
                return _customConfig.DataRoam.IsRssRoam;
            }
            set
            {
                _customConfig.DataRoam.IsRssRoam = value;
            }
        }

        public bool IsUserSettingRoam
        {
            get
            {
                return _customConfig.DataRoam.IsUserSettingRoam;
            }
            set
            {
                _customConfig.DataRoam.IsUserSettingRoam = value;
            }
        }

		public bool PromptWhenExit
		{
			get
			{
				return _customConfig.Promit.PromptWhenExit;
			}
			set
			{
				_customConfig.Promit.PromptWhenExit = value;
			}
		}

		public bool PromptWhenCloseAllTabs
		{
			get
			{
				return _customConfig.Promit.PromptWhenCloseAllTabs;
			}
			set
			{
				_customConfig.Promit.PromptWhenCloseAllTabs = value;
			}
		}

		public bool PromptWhenDisConnected
		{
			get
			{
				return _customConfig.Promit.PromptWhenDisconnect;
			}
			set
			{
				_customConfig.Promit.PromptWhenDisconnect = value;
			}
		}

        /// <summary>
        /// Each get builds a new list ordered by the stored Index values, and each set renumbers
        /// the given items and replaces the stored collection. Editing the returned list therefore
        /// changes nothing until it is assigned back, although the item objects themselves are
        /// shared with the stored collection.
        /// </summary>
        public List<ToolbarToolItem> ToolBarShowTools
        {
            get
            {
                return GetToolBarToolsList();
            }
            set
            {
                SetToolBarToolsList(value);
            }
        }

        public List<StatusbarToolItem> StatusBarShowTools
        {
            get
            {
                return GetStatusBarToolsList();
            }
            set
            {
                SetStatusBarToolsList(value);
            }
        }

        public List<SideBarToolItem> SideBarShowTools
        {
            get
            {
                return GetSideBarToolsList();
            }
            set
            {
                SetSideBarToolsList(value);
            }
        }

        public ToolBarHideToolItemCollection ToolBarHideTools
        {
            get
            {
                return _customConfig.ToolBarTools.ToolBarHideToolItems;
            }
            set
            {
                // The reference check is needed because assigning the stored collection to itself
                // would Clear it first and then copy from the now empty collection, losing every
                // hidden id.
                if (!ReferenceEquals(value, _customConfig.ToolBarTools.ToolBarHideToolItems))
                {
                    _customConfig.ToolBarTools.ToolBarHideToolItems.Clear();
                    _customConfig.ToolBarTools.ToolBarHideToolItems.AddRange(value);
                }
            }
        }

        public SideBarHideToolItemCollection SideBarHideTools
        {
            get
            {
                return _customConfig.SideBarTools.SideBarHideToolItems;
            }
            set
            {
                // Same self-assignment guard as ToolBarHideTools, for the sidebar's hidden ids.
                if (!ReferenceEquals(value, _customConfig.SideBarTools.SideBarHideToolItems))
                {
                    _customConfig.SideBarTools.SideBarHideToolItems.Clear();
                    _customConfig.SideBarTools.SideBarHideToolItems.AddRange(value);
                }
            }
        }

		public bool AutoSearchRss
		{
			get
			{
				return _customConfig.RssSearch.AutoSearchRss;
			}
			set
			{
                // Unlike the Show setters, this raises AutoSearchRssChanged on the caller's thread
                // rather than a new one, and any exception from Raise is logged instead of thrown.
                if (_customConfig.RssSearch.AutoSearchRss != value)
                {
                    _customConfig.RssSearch.AutoSearchRss = value;

                    try
                    {
                        AppEvent evt = new AppEvent(this, AppEvents.AutoSearchRssChanged, AppEventArgs.Empty);
                        _ctrller.Raise(evt);
                    }
                    catch (Exception ex)
                    {
                        BrinovikTrace.Error(ex.ToString());
                    }
                }
			}
		}

		public int RssAutoSearchInterval
		{
			get
			{
				return _customConfig.RssSearch.RssAutoSearchInterval;
			}
			set
			{
                // Same pattern as AutoSearchRss: only a changed interval is stored and announced.
                if (_customConfig.RssSearch.RssAutoSearchInterval != value)
                {
                    _customConfig.RssSearch.RssAutoSearchInterval = value;
                    try
                    {
                        AppEvent evt = new AppEvent(this, AppEvents.RssAutoSearchIntervalChanged, AppEventArgs.Empty);
                        _ctrller.Raise(evt);
                    }
                    catch (Exception ex)
                    {
                        BrinovikTrace.Error(ex.ToString());
                    }
                }
			}
		}

        public int SettingVersion
        {
            get
            {
                // LoadDefault sets this to -1 through GetMainDefault; CheckSetting never touches
                // it.
                return _customConfig.SettingVersion;
            }
            set
            {
                _customConfig.SettingVersion = value;
            }
        }

        // マルチスレッドの対応のため追加
        #region 全機能のスレッドProc
        /// <summary>
        /// メイントールバーのスレッドProc
        /// </summary>
        public void ThreadProcMainToolBarToolsChanged()
        {
            // Each of these raises one change event with empty arguments through the controller,
            // on whatever thread calls it.
            AppEvent evt = new AppEvent(this, AppEvents.MainTooBarChanged, AppEventArgs.Empty);
            _ctrller.Raise(evt);
        }

        /// <summary>
        /// ステータスバーのスレッドProc
        /// </summary>
        public void ThreadProcMainStatusBarToolsChanged()
        {
            AppEvent evt = new AppEvent(this, AppEvents.StatusbarChanged, AppEventArgs.Empty);
            _ctrller.Raise(evt);
        }

        /// <summary>
        /// サイトバーのスレッドProc
        /// </summary>
        public void ThreadProcSideBarToolsChanged()
        {
            AppEvent evt = new AppEvent(this, AppEvents.SidebarChanged, AppEventArgs.Empty);
            _ctrller.Raise(evt);
        }
        #endregion

		/// <summary>
		/// Runs after every LoadXml, because LoadXml starts from an empty Configuration and a
		/// missing or unreadable file leaves sections null. Each null section gets a new object and
		/// then its defaults through the property setters, which is why _ctrller must already be
		/// set: setters that compare old and new values raise their events when a default differs
		/// from the fresh section's initial value, and the toolbar and sidebar defaults send
		/// controller commands.
		/// </summary>
		private void CheckSetting()
		{
			if (_customConfig.Tab == null)
			{
				// The section object is created before its defaults are applied because each
				// default setter dereferences it.
				_customConfig.Tab = new Tab();
				GetTabDefault();
			}
			if (_customConfig.Picture == null)
			{
				_customConfig.Picture = new Picture();
				GetPictureDefault();
			}
			if (_customConfig.Downloader == null)
			{
				_customConfig.Downloader = new Downloader();
				GetDownloaderDefault();
			}
			if (_customConfig.SearchEngines == null)
			{
				_customConfig.SearchEngines = new SearchEngines();
				GetSearchEnginesDefault();
			}
			if (_customConfig.RssSearch == null)
			{
				_customConfig.RssSearch = new RssSearch();
				GetRssDefault();
			}
			if (_customConfig.Show == null)
			{
				_customConfig.Show = new Show();
				GetShowDefault();
			}
            // GetStatusBarToolsDefault reads StatusBarShowTools, which reads this new section, so
            // the section must exist before that call.
            if (_customConfig.StatusBarTools == null)
            {
                _customConfig.StatusBarTools = new StatusBarTools();
                GetStatusBarToolsDefault();
            }
            if (_customConfig.ToolBarTools == null)
            {
                _customConfig.ToolBarTools = new ToolBarTools();
                GetToolBarToolsDefault();
            }
            if (_customConfig.SideBarTools == null)
            {
                _customConfig.SideBarTools = new SideBarTools();
                GetSideBarToolsDefault();
            }
            if (_customConfig.Promit == null)
            {
                _customConfig.Promit = new Promit();
                GetPromitDefault();
            }
            if (_customConfig.DataRoam == null)
            {
                _customConfig.DataRoam = new DataRoam();
                GetDataRoamDefault();
            }
        }

		/// <summary>
		/// Always starts from a new, empty Configuration, so a missing file or a failed load leaves
		/// every section null for CheckSetting to fill. Returns true only when a stream was found
		/// and loaded; a null stream or any logged exception gives false.
		/// </summary>
		private bool LoadXml()
		{
			try
			{
				_customConfig = new Configuration();
				// The file name is fixed and the user name picks which user's copy is opened.
				Stream stream = FileUtil.GetConfigFile("customsetting.date", _currentUserName);
				if (stream != null)
				{
					LoadXmlFile(stream, null);
					stream.Close();
					return true;
				}
			}
			catch (System.Exception ex)
			{
				BrinovikTrace.Error(ex.ToString());
			}
			return false;
		}

		private void WriteToFile()
		{
			// When SaveConfigFile gives no stream, nothing is written and no error is reported.
			Stream stream = FileUtil.SaveConfigFile("customsetting.date", _currentUserName);
            if (stream == null)
            {
                return;
            }
            System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(stream);

            _customConfig.WriteTo(writer, string.Empty);

            // The writer is closed before the stream so its buffered XML is flushed into the
            // stream first.
            writer.Close();
            stream.Close();
		}

		/// <summary>
		/// Either input or both may be given: the stream is loaded first, then the string, both
		/// under _loadXmlObj so two loads into the same Configuration cannot interleave. A null
		/// stream and a null or empty string are skipped, so passing neither does nothing.
		/// </summary>
		private void LoadXmlFile(Stream xmlStream, string xmlString)
		{
			lock (_loadXmlObj)
			{
                if (xmlStream != null)
                {
                    _customConfig.Load(xmlStream);
                }
				if (!string.IsNullOrEmpty(xmlString))
				{
					_customConfig.LoadXml(xmlString);
                }
			}
		}

        /// <summary>
        /// Orders the stored items by their Index field by scanning the whole collection once for
        /// each index from 0 to Count-1, quadratic in the item count. Only items whose Index falls
        /// in that range are returned, and two items sharing an index both appear. Example: three
        /// items with Index 2, 0, 1 come back in the order 0, 1, 2; two items with Index 0 and 5
        /// come back as just the first.
        /// </summary>
        private List<ToolbarToolItem> GetToolBarToolsList()
        {
            List<ToolbarToolItem> toolBarShowTools = new List<ToolbarToolItem>();

            for (int i = 0; i < _customConfig.ToolBarTools.ToolbarToolItems.Count; i++)
            {
                foreach (ToolbarToolItem toolItem in _customConfig.ToolBarTools.ToolbarToolItems)
                {
                    if (toolItem.Index == i)
                    {
                        toolBarShowTools.Add(toolItem);
                    }
                }
            }

            return toolBarShowTools;
        }

        /// <summary>
        /// Writes each item's Index from its list position, which changes the caller's item
        /// objects, then replaces the stored contents; the indexes stay dense, so the matching Get
        /// method returns every item. Example: [X, Y, Z] stores X=0, Y=1, Z=2.
        /// </summary>
        private void SetToolBarToolsList(List<ToolbarToolItem> list)
        {
            ToolbarToolItemCollection items = new ToolbarToolItemCollection();

            for (int i = 0; i < list.Count; i++)
            {
                list[i].Index = i;
                items.Add(list[i]);
            }

            _customConfig.ToolBarTools.ToolbarToolItems.Clear();
            _customConfig.ToolBarTools.ToolbarToolItems.AddRange(items);
        }

        /// <summary>
        /// Same Index ordering as GetToolBarToolsList, applied to the sidebar items.
        /// </summary>
        private List<SideBarToolItem> GetSideBarToolsList()
        {
            List<SideBarToolItem> sideBarShowTools = new List<SideBarToolItem>();

            for (int i = 0; i < _customConfig.SideBarTools.SideBarToolItems.Count; i++)
            {
                foreach (SideBarToolItem toolItem in _customConfig.SideBarTools.SideBarToolItems)
                {
                    if (toolItem.Index == i)
                    {
                        sideBarShowTools.Add(toolItem);
                    }
                }
            }

            return sideBarShowTools;
        }

        /// <summary>
        /// Same renumber-and-replace as SetToolBarToolsList, applied to the sidebar items.
        /// </summary>
        private void SetSideBarToolsList(List<SideBarToolItem> list)
        {
            SideBarToolItemCollection items = new SideBarToolItemCollection();

            for (int i = 0; i < list.Count; i++)
            {
                list[i].Index = i;
                items.Add(list[i]);
            }

            _customConfig.SideBarTools.SideBarToolItems.Clear();
            _customConfig.SideBarTools.SideBarToolItems.AddRange(items);
        }

        /// <summary>
        /// Same Index ordering as GetToolBarToolsList, applied to the status bar items.
        /// </summary>
        private List<StatusbarToolItem> GetStatusBarToolsList()
        {
            List<StatusbarToolItem> statusBarShowTools = new List<StatusbarToolItem>();

            for (int i = 0; i < _customConfig.StatusBarTools.StatusbarToolItems.Count; i++)
            {
                foreach (StatusbarToolItem toolItem in _customConfig.StatusBarTools.StatusbarToolItems)
                {
                    if (toolItem.Index == i)
                    {
                        statusBarShowTools.Add(toolItem);
                    }
                }
            }

            return statusBarShowTools;
        }

        /// <summary>
        /// Same renumber-and-replace as SetToolBarToolsList, applied to the status bar items.
        /// </summary>
        private void SetStatusBarToolsList(List<StatusbarToolItem> list)
        {
            StatusbarToolItemCollection items = new StatusbarToolItemCollection();

            for (int i = 0; i < list.Count; i++)
            {
                list[i].Index = i;
                items.Add(list[i]);
            }

            _customConfig.StatusBarTools.StatusbarToolItems.Clear();
            _customConfig.StatusBarTools.StatusbarToolItems.AddRange(items);
        }

		/// <summary>
		/// Registers this object with the controller for ToolsUpdated and TabsUpdated, which arrive
		/// in Handle below; a registration failure is only logged.
		/// </summary>
		private void RegistEvn()
		{
			try
			{
				uint[] _handleEvents = new uint[]
				{
					AppEvents.ToolsUpdated,
					AppEvents.TabsUpdated
				};
				_ctrller.RegisterEventAsyncHandler(_handleEvents, this);
			}
			catch (System.Exception ex)
			{
				BrinovikTrace.Error(ex.ToString());
			}
		}

        /// <summary>
        /// Thread entry for the ActivationNew setter; it runs after the setter has stored the new
        /// value.
        /// </summary>
        private void ThreadProcActivationNew()
        {
            AppEvent evt = new AppEvent(this, AppEvents.ActivationNewChanged, AppEventArgs.Empty);
            _ctrller.Raise(evt);
        }

		private void ThreadProcCurrentSearchEngine()//invoke
		{
            AppEvent evt = new AppEvent(this, AppEvents.CurrentSearchEngineChanged, AppEventArgs.Empty);
			_ctrller.Raise(evt);
		}

		/// <summary>
		/// Shared by all five Show setters, so several quick changes start several threads that
		/// each raise the same event.
		/// </summary>
		private void ThreadProcVisableChanged()//invoke
		{
            AppEvent evt = new AppEvent(this, AppEvents.ShowWindowChnaged, AppEventArgs.Empty);
            _ctrller.Raise(evt);
		}

		/// <summary>
		/// Each assignment goes through the public setter, so ActivationNew raises its event when
		/// the default differs from the current value, while the others only store.
		/// </summary>
		private void GetTabDefault()
		{
			ActivationNew = ClientConfigrationMgr.Instance.DefaultSetting.ActivationNew;
			OpenInputAtNew = ClientConfigrationMgr.Instance.DefaultSetting.OpenInputAtNew;
			OpenLinkPosition = ClientConfigrationMgr.Instance.DefaultSetting.OpenLinkPosition;
			MaxPageCount = ClientConfigrationMgr.Instance.DefaultSetting.MaxPageCount;
			MouseMoveControlActivation = ClientConfigrationMgr.Instance.DefaultSetting.MouseMoveControlActivation;
			MouseMoveControlNewPage = ClientConfigrationMgr.Instance.DefaultSetting.MouseMoveControlNewPage;
			NewPageZoomPercent = ClientConfigrationMgr.Instance.DefaultSetting.NewPageZoomPercent;
		}

		private void GetPictureDefault()
		{
			IsFixedPicturePosition = ClientConfigrationMgr.Instance.DefaultSetting.IsFixedPicturePosition;
			PictureSavePath = ClientConfigrationMgr.Instance.DefaultSetting.PictureSavePath;
			PictureSaveForm = ClientConfigrationMgr.Instance.DefaultSetting.PictureSaveForm;
		}

		private void GetDownloaderDefault()
		{
			UseEnhancedDownloader = ClientConfigrationMgr.Instance.DefaultSetting.UseEnhancedDownloader;
		}

		/// <summary>
		/// Goes through the CurrentSearchEngine setter, which starts an event thread when the
		/// default differs from the stored engine.
		/// </summary>
		private void GetSearchEnginesDefault()
		{
			CurrentSearchEngine = ClientConfigrationMgr.Instance.DefaultSetting.CurrentSearchEngine;
		}

		/// <summary>
		/// These setters raise their events on the calling thread when a default differs from the
		/// stored value.
		/// </summary>
		private void GetRssDefault()
		{
			AutoSearchRss = ClientConfigrationMgr.Instance.DefaultSetting.AutoSearchRss;
			RssAutoSearchInterval = ClientConfigrationMgr.Instance.DefaultSetting.RssAutoSearchInterval;
		}

		/// <summary>
		/// Can start up to five threads, one for each bar whose default differs from its current
		/// value.
		/// </summary>
		private void GetShowDefault()
		{
			IsShowMenuBar = ClientConfigrationMgr.Instance.DefaultSetting.IsShowMenuBar;
			IsShowMainToolBar = ClientConfigrationMgr.Instance.DefaultSetting.IsShowMainToolBar;
			IsShowFavoriteBar = ClientConfigrationMgr.Instance.DefaultSetting.IsShowFavoriteBar;
			IsShowBrowserToolBar = ClientConfigrationMgr.Instance.DefaultSetting.IsShowBrowserToolBar;
			IsShowStatusBar = ClientConfigrationMgr.Instance.DefaultSetting.IsShowStatusBar;
		}

        #region デフォルトステータスバーツールを設定
        /// <summary>
        /// デフォルトステータスバーを設定
        /// </summary>
        private void GetStatusBarToolsDefault()
        {
            // Keeps every stored item marked ForceDisplay, in stored order, then appends each
            // built-in status bar tool whose Id is not already among them as a non-forced
            // ClientTool. Example: stored [A forced, B], built-ins [B, C]: the result is [A, new
            // B, C]; the old B entry is dropped because it was not forced, and a fresh B is
            // appended.
            List<StatusbarToolItem> forceList = new List<StatusbarToolItem>();
            #region -- 設定ファイルの中の強制表示の部分を ↓ ----------
            foreach (StatusbarToolItem item in StatusBarShowTools)
            {
                if (item.ForceDisplay == true)
                {
                    forceList.Add(item);
                }
            }
            #endregion

            #region -- 標準ツール ↓ ----------
            bool b;
            foreach (ClientTools cTool in ClientInsideTools.StatusBarClientTools)
            {
                b = false;

                #region -- 強制表示のアイテムの中に以下のツールを含んでいないか判断 ↓ ----------
                foreach (StatusbarToolItem item in forceList)
                {
                    if (item.Id == cTool.Id)
                    {
                        b = true;
                        break;
                    }
                }
                #endregion

                if (b)
                {
                    // continue skips only this tool, so later built-ins are still checked.
                    continue;
                }

                StatusbarToolItem sItem = new StatusbarToolItem();
                sItem.ForceDisplay = false;
                sItem.ForceSeq = false;
                sItem.Id = cTool.Id;
                sItem.Name = cTool.Text;
                sItem.Type = StatusbarToolItemType.ClientTool;

                forceList.Add(sItem);
            }
            #endregion

            // Assigning through the property renumbers Index from 0 in this order.
            StatusBarShowTools = forceList;
        }
        #endregion

        #region デフォルトツールバーツールを設定
        /// <summary>
        /// デフォルトツールバーツールを設定
        /// </summary>
        private void GetToolBarToolsDefault()
        {
            // Puts the built-in toolbar tools first, then the tools listed in the controller's
            // "toollist" reply as Pushing items carrying their own ForceDisplay and ForceSeq
            // flags; items already stored are not kept.
            List<ToolbarToolItem> forceList = new List<ToolbarToolItem>();
            #region -- 標準ツール ↓ ----------
            bool b;
            foreach (ClientTools cTool in ClientInsideTools.ToolBarClientTools)
            {
                b = false;

                #region -- 強制表示のアイテムの中に以下のツールを含んでいないか判断 ↓ ----------
                foreach (ToolbarToolItem item in forceList)
                {
                    if (item.Id == cTool.Id)
                    {
                        b = true;
                        break;
                    }
                }
                #endregion

                // break, unlike the status bar's continue, stops adding built-ins at the first
                // tool whose Id is already present.
                if (b)
                {
                    break;
                }

                ToolbarToolItem tItem = new ToolbarToolItem();
                tItem.ForceDisplay = false;
                tItem.ForceSeq = false;
                tItem.Id = cTool.Id;
                tItem.Name = cTool.Text;
                tItem.Type = (int)ToolbarToolType.ClientTools;

                forceList.Add(tItem);
            }
            #endregion

            #region -- 外部ツール ↓ ----------
            // The reply is read from the command right after Send; a missing "toollist" entry
            // leaves the list holding only the built-ins.
            AppCommand command = new AppCommand(this, AppCommands.ToolBarToolInfomation, AppCommandArgs.Empty);
            _ctrller.Send(command);

            if (command.GetData("toollist") != null)
            {
                List<BaseToolInfo> toolInfos = (List<BaseToolInfo>)command.GetData("toollist");

                foreach (BaseToolInfo info in toolInfos)
                {
                    ToolbarToolItem item = new ToolbarToolItem();
                    item.Type = (int)ToolbarToolType.Pushing;
                    item.Id = info.Id;
                    item.Name = info.Text;
                    item.ForceDisplay = info.ForceDisplay;
                    item.ForceSeq = info.ForceSeq;

                    forceList.Add(item);
                }
            }

            // Repeats the built-in pass against the list that now also holds the pushed tools,
            // again ending at the first Id already present.
            foreach (ClientTools cTool in ClientInsideTools.ToolBarClientTools)
            {
                b = false;

                #region -- 強制表示のアイテムの中に以下のツールを含んでいないか判断 ↓ ----------
                foreach (ToolbarToolItem item in forceList)
                {
                    if (item.Id == cTool.Id)
                    {
                        b = true;
                        break;
                    }
                }
                #endregion

                if (b)
                {
                    break;
                }

                ToolbarToolItem tItem = new ToolbarToolItem();
                tItem.ForceDisplay = false;
                tItem.ForceSeq = false;
                tItem.Id = cTool.Id;
                tItem.Name = cTool.Text;
                tItem.Type = (int)ToolbarToolType.ClientTools;

                forceList.Add(tItem);
            }
            #endregion

            ToolBarShowTools = forceList;
        }
        #endregion

        #region デフォルトサイトバーツールを設定
        /// <summary>
        /// デフォルトサイトバーツールを設定
        /// </summary>
        private void GetSideBarToolsDefault()
        {
            // Builds the sidebar list from the controller's "tablist" reply alone, in reply order,
            // with Type 1 and the reply's own ForceDisplay and ForceSeq flags; stored sidebar
            // items are not kept.
            List<SideBarToolItem> sideList = new List<SideBarToolItem>();

            AppCommand command = new AppCommand(this, AppCommands.SideBarTabInfomation, AppCommandArgs.Empty);
            _ctrller.Send(command);

            List<BaseSideTabInfo> infos = (List<BaseSideTabInfo>)command.GetData("tablist");

            foreach (BaseSideTabInfo info in infos)
            {
                SideBarToolItem item = new SideBarToolItem();
                item.ForceDisplay = info.ForceDisplay;
                item.ForceSeq = info.ForceSeq;
                item.Id = info.Id;
                item.Name = info.Text;
                item.Type = 1;

                sideList.Add(item);
            }

            SideBarShowTools = sideList;
        }
        #endregion

		private void GetMainDefault()
		{
            _customConfig.SettingVersion = -1;
		}

        private void GetPromitDefault()
        {
            PromptWhenExit = ClientConfigrationMgr.Instance.DefaultSetting.PromptWhenExit;
            PromptWhenCloseAllTabs = ClientConfigrationMgr.Instance.DefaultSetting.PromptWhenCloseAllTabs;
            PromptWhenDisConnected = ClientConfigrationMgr.Instance.DefaultSetting.PromptWhenDisConnected;
        }

        #region デフォルトデータローミングを設定
        /// <summary>
        /// デフォルトデータローミングを設定
        /// </summary>
        private void GetDataRoamDefault()
        {
            UseDataRoam = ClientConfigrationMgr.Instance.DefaultSetting.UseDataRoam;
            IsFavoriteRoam = ClientConfigrationMgr.Instance.DefaultSetting.IsFavoriteRoam;
            IsRssRoam = ClientConfigrationMgr.Instance.DefaultSetting.IsRssRoam;
            IsUserSettingRoam = ClientConfigrationMgr.Instance.DefaultSetting.IsUserSettingRoam;
        }
        #endregion

        /// <summary>
        /// Handles TabsUpdated: marks sidebar information as received and empties the list of users
        /// who already merged it, then merges for the current user, which adds that user back, and
        /// raises SidebarChanged.
        /// </summary>
        private void SideTabUpdate()
        {
            ClientConfigrationMgr.Instance.HasSideBarInfomationReceive = true;
            ClientConfigrationMgr.Instance.HasReceiveSideBarInfomationUser.Clear();
            RefreashSideBarToolList();

            AppEvent evt = new AppEvent(this, AppEvents.SidebarChanged, AppEventArgs.Empty);
            _ctrller.Raise(evt);
        }

        /// <summary>
        /// Handles ToolsUpdated: setting the received flag and clearing the user list are what let
        /// RefreashMainToolBarToolList pass both of its guards, so the merge runs again; that
        /// method raises MainTooBarChanged itself.
        /// </summary>
        private void ToolsUpdate()
        {
            ClientConfigrationMgr.Instance.HasToolBarInfomationReceive = true;
            ClientConfigrationMgr.Instance.HasReceiveToolBarInfomationUser.Clear();
            RefreashMainToolBarToolList();
        }

        /// <summary>
        /// Returns the position of the first item with the given Id, or -1 when none matches; ids
        /// are compared with string ==, so case matters.
        /// </summary>
        private int SideBarIsContainsIndex(SideBarToolItemCollection list, string id)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Id == id)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Places item at index, counted as if ForceSeq items were not in the list: when item
        /// itself is not ForceSeq, each ForceSeq item before index moves the target one slot right.
        /// The list is padded with nulls to reach the slot; a null slot is replaced, and an
        /// occupied one makes the method retry one place further. Example: list [A with ForceSeq,
        /// B], item at 1: offset 1 gives slot 2, one null is added, and the item fills it, giving
        /// [A, B, item].
        /// </summary>
        private void AddToolToSideBar(int index, SideBarToolItem item, SideBarToolItemCollection list)
        {
            int indexOffset = 0;

            if (item.ForceSeq == false)
            {
                for (int i = 0; i < index; i++)
                {
                    if (list[i].ForceSeq == true)
                    {
                        indexOffset++;
                    }
                }

                index += indexOffset;
            }

            if (list.Count <= index)
            {
                int count = list.Count;
                // Adds index - count + 1 nulls so that index becomes the last valid position; for
                // example count 2 and index 4 add 3 nulls.
                for (int i = 0; i < (index - count) + 1; i++)
                {
                    list.Add(null);
                }
            }

            if (list[index] == null)
            {
                list.RemoveAt(index);
                list.Insert(index, item);
            }
            else
            {
                // The offset is taken back out because the recursive call counts the ForceSeq
                // items and adds it again.
                AddToolToSideBar(index + 1 - indexOffset, item, list);
            }
        }

        /// <summary>
        /// Removes only the first item with the given Id and stops; the list is unchanged when none
        /// matches.
        /// </summary>
        private void RemoveToolItem(string id, SideBarToolItemCollection list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list.Count <= i)
                {
                    break;
                }

                if (list[i].Id == id)
                {
                    list.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Copies one tab description into a sidebar item with Type 0. If reading info throws, for
        /// example when info is null, the error is logged and the item is returned with only the
        /// fields set before the failure.
        /// </summary>
        private SideBarToolItem TransformReceiveSideBarTool(BaseSideTabInfo info)
        {
            SideBarToolItem item = new SideBarToolItem();

            try
            {
                item.ForceDisplay = info.ForceDisplay;
                item.ForceSeq = info.ForceSeq;
                item.Id = info.Id;
                item.Name = info.Text;
                item.Type = 0;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }

            return item;
        }

        /// <summary>
        /// Merges the stored sidebar order with the tabs the controller now reports, under _object
        /// so two merges cannot interleave. Reported tabs are filtered by the hide list and
        /// arranged in the stored order with new tabs after them, and ForceSeq tabs are then put
        /// back at their reported positions. The result replaces the stored list and hide list and
        /// is written with SaveWithoutUpdate, so nothing is uploaded. Unlike the toolbar merge,
        /// this one has no guard and runs on every call.
        /// </summary>
        private void RefreashSideBarToolList()
        {
            lock (_object)
            {
                #region 変数初期化
                // Holds the sidebar order stored in this user's settings; it is read here, before
                // the stored list is replaced further down.
                SideBarToolItemCollection serverList = _customConfig.SideBarTools.SideBarToolItems;
                SideBarToolItemCollection result = new SideBarToolItemCollection();
                AppCommand command = new AppCommand(this, AppCommands.SideBarTabInfomation, AppCommandArgs.Empty);

                _ctrller.Send(command);
                List<BaseSideTabInfo> localList =
                    (List<BaseSideTabInfo>)command.GetData("tablist");
                // A copy of the reply in its original order; its positions decide where ForceSeq
                // tabs are reinserted after localList has been edited.
                List<BaseSideTabInfo> reserveList = new List<BaseSideTabInfo>();

                reserveList.AddRange(localList);

                List<string> hideList = new List<string>();
                foreach (SideBarHideToolItem item in _customConfig.SideBarTools.SideBarHideToolItems)
                {
                    hideList.Add(item.Id);
                }
                List<string> removeList = new List<string>();
                
                // A hidden tab that is not force-displayed is dropped from localList; a
                // force-displayed one stays, and its Id is queued for removal from the hide list,
                // so such a tab cannot stay hidden.
                foreach (string id in hideList)
                {
                    for (int i = 0; i < localList.Count; i++)
                    {
                        if (localList[i].Id == id)
                        {
                            if (localList[i].ForceDisplay == false)
                            {
                                localList.RemoveAt(i);
                                // break follows the removal, so only the first matching tab for
                                // each hidden id is removed.
                                i--;
                                break;
                            }
                            else
                            {
                                removeList.Add(id);
                            }
                        }
                    }
                }

                foreach (string id in removeList)
                {
                    hideList.Remove(id);
                }

                // ForceSeq tabs are taken out here and put back later at fixed positions, so the
                // stored order cannot move them.
                for (int i = 0; i < localList.Count; i++)
                {
                    if (localList[i].ForceSeq == true)
                    {
                        localList.RemoveAt(i);
                        i--;
                    }
                }
                #endregion

                #region
                // Moves each tab to the position its Id has in the stored list. Example: stored
                // [C, A], reported [A, B, C]: C moves to 0 giving [C, A, B], A is already at 1, so
                // known tabs follow the stored order and new ones come after them.
                for (int i = 0; i < serverList.Count; i++)
                {
                    for (int j = 0; j < localList.Count; j++)
                    {
                        if (localList[j] != null && serverList[i].Id == localList[j].Id)
                        {
                            BaseSideTabInfo infoTemp = localList[j];
                            localList.RemoveAt(j);
                            // Padding lets Insert(i) work when stored entries before i are no
                            // longer reported; for example stored [X, A] with only A reported
                            // gives [null, A, null], and the nulls are stripped below, leaving
                            // [A].
                            if (localList.Count <= i)
                            {
                                int count = localList.Count;
                                for (int k = 0; k < (i - count) + 1; k++)
                                {
                                    localList.Add(null);
                                }
                            }
                            localList.Insert(i, infoTemp);
                            break;
                        }
                    }
                }

                // Strips the padding; i-- rechecks the slot that the removal shifted down.
                for(int i = 0; i < localList.Count; i++)
                {
                    if (localList[i] == null)
                    {
                        localList.RemoveAt(i);
                        i--;
                    }
                }
                #endregion

                //every forceSeq items
                #region
                foreach (BaseSideTabInfo info in reserveList)
                {
                    // Each ForceSeq tab that is not hidden goes back at its index in the reported
                    // order, or at the end when localList is shorter than that index. Example:
                    // reported [P, Q with ForceSeq, R] leaves [P, R] at this point, and Q is
                    // inserted at 1, giving [P, Q, R].
                    if (info.ForceSeq == true)
                    {
                        bool b = false;
                        // Force-displayed ids were already taken out of hideList above, so only
                        // hidden tabs without ForceDisplay are skipped here.
                        foreach (string id in hideList)
                        {
                            if (id == info.Id)
                            {
                                b = true;
                                break;
                            }
                        }
                        if (b == false)
                        {
                            if (localList.Count < reserveList.IndexOf(info))
                            {
                                localList.Add(info);
                            }
                            else
                            {
                             localList.Insert(reserveList.IndexOf(info), info);
                            }
                        }
                    }

                }

                foreach (BaseSideTabInfo info in localList)
                {
                    result.Add(TransformReceiveSideBarTool(info));
                }

                // The property setter renumbers Index in this final order.
                SideBarShowTools = result;
                #endregion
                
                #region
                // Rewrites the hide list from the filtered ids; ids of tabs the reply does not
                // contain at all stay hidden, unlike the toolbar merge, which drops them.
                SideBarHideToolItemCollection sideTbarList = new SideBarHideToolItemCollection();

                foreach (string id in hideList)
                {
                    SideBarHideToolItem item = new SideBarHideToolItem();
                    item.Id = id;
                    sideTbarList.Add(item);
                }

                _customConfig.SideBarTools.SideBarHideToolItems.Clear();
                _customConfig.SideBarTools.SideBarHideToolItems.AddRange(sideTbarList);

                // Writes locally without uploading, then records the current user in the sidebar
                // received list.
                SaveWithoutUpdate();
                ClientConfigrationMgr.Instance.HasReceiveSideBarInfomationUser.Add(_currentUserName);
                #endregion
            }
        }

        /// <summary>
        /// Tells whether any reported tool has the given Id.
        /// </summary>
        private bool ToolBarIsContains(List<BaseToolInfo> list, string id)
        {
            foreach (BaseToolInfo info in list)
            {
                if (info.Id == id)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the first toolbar item with the given Id, or null when none matches.
        /// </summary>
        private ToolbarToolItem ToolBarIsContains(ToolbarToolItemCollection list, string id)
        {
            foreach (ToolbarToolItem item in list)
            {
                if (item.Id == id)
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Merges the stored toolbar with the tools the controller reports. It runs only after tool
        /// information has been received and only once per user until ToolsUpdate clears the user
        /// list; with no "toollist" reply it returns before saving, so the user is not recorded and
        /// a later call tries again. Stale pushed items are dropped, hidden ids are pruned,
        /// reported tools missing from the toolbar are added at the front, and the toolbar and hide
        /// list are saved locally before MainTooBarChanged is raised.
        /// </summary>
        private void RefreashMainToolBarToolList()
        {
            #region -- 条件判断 ↓ ----------
            if (!ClientConfigrationMgr.Instance.HasToolBarInfomationReceive)
            {
                return;
            }

            if (ClientConfigrationMgr.Instance.HasReceiveToolBarInfomationUser.Contains(_currentUserName))
            {
                return;
            }
            #endregion

            #region -- 変数初期化 ↓ ----------
            ToolbarToolItemCollection resultList =
                new ToolbarToolItemCollection();

            // Works on a copy, so the stored collection is replaced only once, through the
            // property near the end.
            resultList.AddRange(_customConfig.ToolBarTools.ToolbarToolItems);

            AppCommand command = new AppCommand(this, AppCommands.ToolBarToolInfomation, AppCommandArgs.Empty);
            _ctrller.Send(command);

            if (command.GetData("toollist") == null)
            {
                return;
            }
            List<BaseToolInfo> toollist = (List<BaseToolInfo>)command.GetData("toollist");

            List<string> definedList = new List<string>();
            foreach (ToolBarHideToolItem item in _customConfig.ToolBarTools.ToolBarHideToolItems)
            {
                definedList.Add(item.Id);
            }
            #endregion

            #region -- Id重複を排除 ↓ ----------
            List<string> removeList = new List<string>();
            // Hidden ids for tools the reply no longer contains are forgotten, so such a tool is
            // added to the toolbar again if a later reply lists it.
            foreach (string id in definedList)
            {
                if(!ToolBarIsContains(toollist, id))
                {
                    removeList.Add(id);
                }
            }

            foreach (string id in removeList)
            {
                definedList.Remove(id);
            }
            #endregion

            #region -- 対象がないItemを削除 ↓ ----------
            List<ToolbarToolItem> staleItems = new List<ToolbarToolItem>();
            foreach (ToolbarToolItem item in resultList)
            {
                // Only Pushing items are checked against the reply; items of other types stay
                // whatever the reply holds.
                if (item.Type == (int)ToolbarToolType.Pushing && !ToolBarIsContains(toollist, item.Id))
                {
                    staleItems.Add(item);
                }
            }

            foreach (ToolbarToolItem item in staleItems)
            {
                resultList.Remove(item);
            }
            #endregion

            #region -- HideされたItemについての処理 ↓ ----------
            List<BaseToolInfo> hiddenTools =
                new List<BaseToolInfo>();
            foreach (BaseToolInfo info in toollist)
            {
                // A force-displayed tool cannot stay hidden, so its Id leaves the hide list; any
                // other hidden tool is taken out of toollist so the loop below does not add it.
                if (info.ForceDisplay)
                {
                    if (definedList.Contains(info.Id))
                    {
                        definedList.Remove(info.Id);
                    }
                }
                else
                {
                    if (definedList.Contains(info.Id))
                    {
                        hiddenTools.Add(info);
                    }
                }

            }

            foreach (BaseToolInfo info in hiddenTools)
            {
                toollist.Remove(info);
            }
            #endregion

            #region -- Tollリストの変更 ↓ ----------
            #region -- 外部ツールの場合 ↓ ----------
            // Walks the reply backwards and inserts each new tool at the front, which keeps the
            // reply's order at the front. A tool already on the toolbar keeps its place unless it
            // is ForceSeq, in which case it is moved to the front with fresh flags. Example: reply
            // [T1, T2], neither present: T2 is inserted at 0, then T1, giving [T1, T2, existing
            // items].
            for (int i = toollist.Count-1; i > -1; i--)
            {
                BaseToolInfo c = toollist[i];
                ToolbarToolItem item = ToolBarIsContains(resultList, c.Id);
                if (item != null)
                {
                    if (!item.ForceSeq)
                    {
                        continue;
                    }
                    else
                    {
                        resultList.Remove(item);
                    }
                }

                ToolbarToolItem tItem = new ToolbarToolItem();
                tItem.Type = (int)ToolbarToolType.Pushing;
                tItem.Id = c.Id;
                tItem.Name = c.Text;
                tItem.ForceDisplay = c.ForceDisplay;
                tItem.ForceSeq = c.ForceSeq;
                resultList.Insert(0, tItem);
            }
            #endregion

            // The setter renumbers Index in this order.
            ToolBarShowTools = resultList;
            #endregion

            #region -- 保存 ↓ ----------
            ToolBarHideToolItemCollection hideList = new ToolBarHideToolItemCollection();
            foreach (string id in definedList)
            {
                ToolBarHideToolItem item = new ToolBarHideToolItem();
                item.Id = id;
                hideList.Add(item);
            }

            // A new collection, so the self-assignment guard in ToolBarHideTools lets it replace
            // the stored ids.
            ToolBarHideTools = hideList;
            // Writes without uploading, then records the user so the guard at the top skips
            // further merges until the next ToolsUpdate.
            SaveWithoutUpdate();
            ClientConfigrationMgr.Instance.HasReceiveToolBarInfomationUser.Add(_currentUserName);
            #endregion

            #region -- イベント発行 ↓ ----------
            AppEvent evt = new AppEvent(this, AppEvents.MainTooBarChanged, AppEventArgs.Empty);
            _ctrller.Raise(evt);
            #endregion
        }

		/// <summary>
		/// Must be the first call: it stores the controller before CheckSetting, whose default
		/// setters and toolbar defaults use it, registers for updates before merging, and then
		/// raises the four layout events so listeners read the loaded settings. LoadXml's result is
		/// ignored, since a missing file only means every section comes from defaults.
		/// </summary>
		public void Initialize(string userName,PrimaryController ctrller)
		{
			_ctrller = ctrller;
            _currentUserName = userName;
			LoadXml();
			CheckSetting();
			RegistEvn();
			RefreashMainToolBarToolList();
			RefreashSideBarToolList();

			AppEvent evt3 = new AppEvent(this, AppEvents.SidebarChanged, AppEventArgs.Empty);
			_ctrller.Raise(evt3);

			AppEvent evt4 = new AppEvent(this, AppEvents.MainTooBarChanged, AppEventArgs.Empty);
			_ctrller.Raise(evt4);

			AppEvent evt5 = new AppEvent(this, AppEvents.StatusbarChanged, AppEventArgs.Empty);
			_ctrller.Raise(evt5);

			AppEvent evt = new AppEvent(this, AppEvents.ShowWindowChnaged, AppEventArgs.Empty);
			_ctrller.Raise(evt);
		}

		/// <summary>
		/// Writes the file, then asks ClientConfigrationMgr to upload the settings only when a user
		/// name is set and both UseDataRoam and IsUserSettingRoam are on.
		/// </summary>
		public void Save()
		{
            WriteToFile();
            if (!String.IsNullOrEmpty(_currentUserName) && UseDataRoam && IsUserSettingRoam)
            {
                ClientConfigrationMgr.Instance.UploadSetting();
            }
		}

        /// <summary>
        /// Local write only; the merge methods use it so that refreshing the tool lists never
        /// starts an upload.
        /// </summary>
        public void SaveWithoutUpdate()
        {
            WriteToFile();
        }

		/// <summary>
		/// Overwrites every section with defaults through the setters, so the usual change events
		/// fire where values differ, and keeps the result in memory until Save is called. Stored
		/// ForceDisplay status bar items survive, while the toolbar and sidebar are rebuilt from
		/// built-ins and controller replies.
		/// </summary>
		public void LoadDefault()
		{
			GetMainDefault();
            GetDataRoamDefault();
			GetDownloaderDefault();
			GetPictureDefault();
			GetPromitDefault();
			GetRssDefault();
			GetSearchEnginesDefault();
			GetShowDefault();
            GetSideBarToolsDefault();
            GetStatusBarToolsDefault();
			GetTabDefault();
            GetToolBarToolsDefault();
		}

        /// <summary>
        /// プラグイン追加時
        /// </summary>
        public void AddMainToolBarTool(string toolName, string localPath, string imagePath)
        {
            // The extension manager returns the new tool's Id, and a null or empty Id means
            // nothing is added. The tool is appended after the current toolbar items and the
            // setter gives it the next Index; nothing is saved or announced here.
            string id = ClientConfigrationMgr.Instance.ExtensionSettingMgr.AddOutSideTool(toolName, localPath, imagePath);
            if (!string.IsNullOrEmpty(id))
            {
                ToolbarToolItem item = new ToolbarToolItem();
                item.Id = id;
                item.Name = toolName;
                item.Type = (int)ToolbarToolType.OutSideTool;
                item.ForceDisplay = false;
                item.ForceSeq = false;
                List<ToolbarToolItem> list = new List<ToolbarToolItem>();
                list.AddRange(ToolBarShowTools);
                list.Add(item);
                ToolBarShowTools = list;
            }
        }

        /// <summary>
        /// ログインするとき
        /// </summary>
        internal void Reload(string currentUser)
        {
            // Switches to another user's file without registering for events again or changing the
            // controller, then repeats Initialize's load, default fill, merges and events.
            _currentUserName = currentUser;
            LoadXml();
            CheckSetting();
            RefreashMainToolBarToolList();
            RefreashSideBarToolList();

            AppEvent evt = new AppEvent(this, AppEvents.SidebarChanged, AppEventArgs.Empty);
            _ctrller.Raise(evt);

            AppEvent evt4 = new AppEvent(this, AppEvents.MainTooBarChanged, AppEventArgs.Empty);
            _ctrller.Raise(evt4);

            AppEvent evt5 = new AppEvent(this, AppEvents.StatusbarChanged, AppEventArgs.Empty);
            _ctrller.Raise(evt5);

            AppEvent evt2 = new AppEvent(this, AppEvents.ShowWindowChnaged, AppEventArgs.Empty);
            _ctrller.Raise(evt2);
        }

        internal string GetSettingString()
        {
            // Returns the configuration's document as a string; DownloadSetting loads a string of
            // this form back.
            return _customConfig.Document.ToString();
        }

        /// <summary>
        /// Loads settings received as a string into the current Configuration, creating one if none
        /// exists, and does not run CheckSetting afterwards. The sidebar merge then saves the
        /// result locally, the toolbar merge saves too when its guards pass, and the four layout
        /// events are raised.
        /// </summary>
        internal void DownloadSetting(string document)
        {
            if(_customConfig == null)
            {
                _customConfig = new Configuration();
            }
            LoadXmlFile(null, document);

            RefreashMainToolBarToolList();
            RefreashSideBarToolList();

            AppEvent evt = new AppEvent(this, AppEvents.SidebarChanged, AppEventArgs.Empty);
            _ctrller.Raise(evt);

            AppEvent evt4 = new AppEvent(this, AppEvents.MainTooBarChanged, AppEventArgs.Empty);
            _ctrller.Raise(evt4);

            AppEvent evt5 = new AppEvent(this, AppEvents.StatusbarChanged, AppEventArgs.Empty);
            _ctrller.Raise(evt5);

            AppEvent evt2 = new AppEvent(this, AppEvents.ShowWindowChnaged, AppEventArgs.Empty);
            _ctrller.Raise(evt2);
        }

		#region IEventHandler Members

		/// <summary>
		/// Runs for the events registered in RegistEvn; other ids are ignored, and any exception
		/// from the merges is logged so it does not reach the controller.
		/// </summary>
		void IEventHandler.Handle(AppEvent appEvent)
		{
			try
			{
				switch (appEvent.EventID)
				{
					case AppEvents.ToolsUpdated:
						ToolsUpdate();
						break;
					case AppEvents.TabsUpdated:
						SideTabUpdate();
						break;
				}
			}
			catch (Exception ex)
			{
                BrinovikTrace.Error(ex.ToString());
			}

		}

		#endregion

		/// <summary>
		/// Guards LoadXmlFile only.
		/// </summary>
		private object _loadXmlObj = new object();

        /// <summary>
        /// Guards RefreashSideBarToolList only; the toolbar merge takes no lock.
        /// </summary>
        private object _object = new object();
	}
}
