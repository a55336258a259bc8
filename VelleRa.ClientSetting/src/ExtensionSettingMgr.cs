/*
 * Keeps the extension settings as one Configuration object, loaded from and saved to the config
 * file "extensionsetting.date" through FileUtil, and exposes its proxy, URL nickname, outside-tool
 * and popup-blocker parts as properties. Initialize must run before any other member; it stores
 * the controller, creates the configuration, loads the file and fills every missing section from
 * ClientConfigrationMgr.Instance.DefaultSetting. The collection setters renumber each item's Index
 * and then refill the existing collection. Changing IsPopupBlock raises an application event on a
 * new thread. Changes stay in memory until Save writes them out.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Xml;

using VelleRa.ExtensionSetting;
using VelleRa.Common;
using VelleRa.Base;

namespace VelleRa
{
    /// <summary>
    /// Deriving from MarshalByRefObject means callers in another application domain work on this
    /// one instance through a proxy rather than on a copy.
    /// </summary>
    public class ExtensionSettingMgr : MarshalByRefObject
    {
        #region vars
        /// <summary>
        /// Stays null until Initialize runs, and every property reads through it.
        /// </summary>
        private Configuration _extensionSetting;

        /// <summary>
        /// ThreadProcPopUp is its only reader, so Initialize sets it before any defaults are
        /// applied.
        /// </summary>
        private PrimaryController _ctrller;
        #endregion

        #region Properties

        public ProxyCollection ProxyList
        {
            get
            {
                return _extensionSetting.ProxySetting.Proxys;
            }
            set
            {
                // The Index values are rewritten before the reference check, so they are refreshed
                // even when the live collection itself is assigned back. For example, three
                // proxies get the values 0, 1 and 2.
                for (int i = 0; i < value.Count; i++)
                {
                    value[i].Index = i;
                }

                // If value is the live collection itself, Clear would empty it before AddRange
                // ran, and every entry would be lost. Skipping the copy keeps the entries.
                if (!ReferenceEquals(value, _extensionSetting.ProxySetting.Proxys))
                {
                    // The existing collection object is kept and refilled, so a reference returned
                    // earlier by the getter sees the new contents.
                    _extensionSetting.ProxySetting.Proxys.Clear();
                    _extensionSetting.ProxySetting.Proxys.AddRange(value);
                }
            }
        }

        public ExcludeSitesCollection ProxyExcludeSideList
        {
            get
            {
                return _extensionSetting.ProxySetting.ExcludeSitess;
            }
            set
            {
                // Unlike the other list setters, this one does not renumber Index.
                if (!ReferenceEquals(value, _extensionSetting.ProxySetting.ExcludeSitess))
                {
                    _extensionSetting.ProxySetting.ExcludeSitess.Clear();
                    _extensionSetting.ProxySetting.ExcludeSitess.AddRange(value);
                }
            }
        }

        public bool LocalHostWithoutProxy
        {
            get
            {
                return _extensionSetting.ProxySetting.IsLocalhostWithoutProxy;
            }
            set
            {
                _extensionSetting.ProxySetting.IsLocalhostWithoutProxy=value;
            }
        }


        public PakeCollection UrlNickName
        {
            get
            {
                return _extensionSetting.UrlPake.Pakes;
            }
            set
            {
                for (int i = 0; i < value.Count; i++)
                {
                    value[i].Index = i;
                }

                if (!ReferenceEquals(value, _extensionSetting.UrlPake.Pakes))
                {
                    _extensionSetting.UrlPake.Pakes.Clear();
                    _extensionSetting.UrlPake.Pakes.AddRange(value);
                }
            }
        }

        public OutSideToolCollection ClientToolsList
        {
            get
            {
                return _extensionSetting.Tools.OutSideTools;
            }
            set
            {
                for (int i = 0; i < value.Count; i++)
                {
                    value[i].Index = i;
                }

                if (!ReferenceEquals(value, _extensionSetting.Tools.OutSideTools))
                {
                    _extensionSetting.Tools.OutSideTools.Clear();
                    _extensionSetting.Tools.OutSideTools.AddRange(value);
                }
            }
        }

        public bool IsPopupBlock
        {
            get
            {
                return _extensionSetting.PopupBlocker.IsPopupBlock;
            }
            set
            {
                // Returning early when the value is unchanged means no event is raised for a no-op
                // assignment.
                if (_extensionSetting.PopupBlocker.IsPopupBlock == value)
                {
                    return;
                }

                _extensionSetting.PopupBlocker.IsPopupBlock = value;
                
                try
                {
                    // Raising the event on its own thread lets the setter return without waiting
                    // for the controller. The try only covers creating and starting the thread; an
                    // exception inside ThreadProcPopUp happens on the new thread.
                    Thread thToken = new Thread(ThreadProcPopUp);
                    thToken.Start();
                }
                catch (Exception ex)
                {
                    BrinovikTrace.Error(ex.ToString());
                }
            }
        }


        public AllowCollection AllowUrlList
        {
            get
            {
                return _extensionSetting.PopupBlocker.AllowUrl.Allows;
            }

            set
            {
                if (!ReferenceEquals(value, _extensionSetting.PopupBlocker.AllowUrl.Allows))
                {
                    _extensionSetting.PopupBlocker.AllowUrl.Allows.Clear();
                    _extensionSetting.PopupBlocker.AllowUrl.Allows.AddRange(value);
                }
            }
        }

        public bool IsAllowHttps
        {
            get
            {
                return _extensionSetting.PopupBlocker.IsAllowHttps;
            }
            set
            {
                _extensionSetting.PopupBlocker.IsAllowHttps = value;
            }
        }

        public bool IsBlockPlaySound
        {
            get
            {
                return _extensionSetting.PopupBlocker.IsBlockPlaySound;
            }
            set
            {
                _extensionSetting.PopupBlocker.IsBlockPlaySound = value;
            }
        }


        public bool IsUseBand
        {
            get
            {
                return _extensionSetting.PopupBlocker.IsUseBand;
            }
            set
            {
                _extensionSetting.PopupBlocker.IsUseBand = value;
            }
        }


        public PopupBlockLevel PopupLevel
        {
            get
            {
                string levelstring = _extensionSetting.PopupBlocker.PopupLevel;
                // A missing or empty stored level reads as MidLevel.
                if (string.IsNullOrEmpty(levelstring))
                {
                    return PopupBlockLevel.MidLevel;
                }

                PopupBlockLevel level;
                try
                {
                    // Enum.Parse is case-sensitive, so text that differs from a member name only
                    // in case throws. The exception is logged, and the getter falls through to
                    // MidLevel.
                    level = (PopupBlockLevel)Enum.Parse(typeof(PopupBlockLevel), levelstring);
                    return level;
                }
                catch (Exception ex)
                {
                    BrinovikTrace.Error(ex.ToString());
                }

                return PopupBlockLevel.MidLevel;

            }
            set
            {
                // The level is stored as the enum member name, which is the form the getter parses
                // back.
                _extensionSetting.PopupBlocker.PopupLevel = value.ToString();
            }
        }

        #endregion


        #region PrivateMethods

        /// <summary>
        /// Each section that is still null after loading is created and then filled from the
        /// defaults, so later code can read the sections without null checks. A section that
        /// already exists is left as loaded.
        /// </summary>
        private void CheckSetting()
        {
            //检查PopUP
            if (_extensionSetting.PopupBlocker == null)
            {
                _extensionSetting.PopupBlocker = new PopupBlocker();

                // This check runs only for a PopupBlocker that was just created.
                if (_extensionSetting.PopupBlocker.AllowUrl == null)
                {
                    _extensionSetting.PopupBlocker.AllowUrl = new AllowUrl();
                }

                // This goes through the IsPopupBlock setter, so if the default differs from the
                // current value it starts the event thread, which uses _ctrller.
                SetPopUpBlockerDefault();
            }

            //检查Proxy
            if (_extensionSetting.ProxySetting == null)
            {
                _extensionSetting.ProxySetting = new ProxySetting();
                SetProxyDefault();
            }

            //检查Tools
            if (_extensionSetting.Tools == null)
            {
                _extensionSetting.Tools = new Tools();
                SetOutsideToolsDefault();
            }

            if (_extensionSetting.UrlPake == null)
            {
                _extensionSetting.UrlPake = new UrlPakes();
                SetUrlPakeDefault();
            }
        }

        /// <summary>
        /// Returns true only when a stream was obtained and loaded. A null stream or an exception,
        /// which is logged, gives false. Initialize ignores the result and calls CheckSetting
        /// anyway; after a successful load that second call finds no null section and does nothing.
        /// </summary>
        private bool LoadXml()
        {
            try
            {
                Stream extensionConfigFile = FileUtil.GetConfigFile("extensionsetting.date");
                if(extensionConfigFile!=null)
                {
                    _extensionSetting.Load(extensionConfigFile);
                    extensionConfigFile.Close();
                    CheckSetting();
                    return true;
                }
            }
            catch(Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }

            return false;
        }

        private void WriteToFile()
        {
            // When no stream is returned, nothing is saved and the caller is not told.
            Stream writestream = FileUtil.SaveConfigFile("extensionsetting.date");
            if (writestream == null)
            {
                return;
            }
            XmlWriter writer = XmlWriter.Create(writestream);
            _extensionSetting.WriteTo(writer,string.Empty);

            // The writer is closed first so its buffered output is flushed into the stream.
            // XmlWriter.Create does not close the stream by default, so the stream is closed
            // separately.
            writer.Close();
            writestream.Close();

        }

        private void ThreadProcPopUp()
        {
            // The event carries this manager as sender and empty arguments, and it runs on the
            // thread started by the IsPopupBlock setter.
            AppEvent ae = new AppEvent(this, 9u, AppEventArgs.Empty);
            _ctrller.Raise(ae);

        }
        #endregion

        #region Set Default Value

        private void SetProxyDefault()
        {
            // Defaults are assigned through the public setters, so the lists get the Index
            // renumbering and the level gets its string conversion, as with any other assignment.
            this.ProxyList = ClientConfigrationMgr.Instance.DefaultSetting.ProxyList;
            this.ProxyExcludeSideList = ClientConfigrationMgr.Instance.DefaultSetting.ProxyExcludeSideList;
            this.LocalHostWithoutProxy = ClientConfigrationMgr.Instance.DefaultSetting.LocalHostWithoutProxy;
        }
        private void SetPopUpBlockerDefault()
        {
            this.IsPopupBlock = ClientConfigrationMgr.Instance.DefaultSetting.IsPopupBlock;
            this.AllowUrlList = ClientConfigrationMgr.Instance.DefaultSetting.AllowUrlList;
            this.IsAllowHttps = ClientConfigrationMgr.Instance.DefaultSetting.IsAllowHttps;
            this.IsBlockPlaySound = ClientConfigrationMgr.Instance.DefaultSetting.IsBlockPlaySound;
            this.IsUseBand = ClientConfigrationMgr.Instance.DefaultSetting.IsUseBand;
            this.PopupLevel = ClientConfigrationMgr.Instance.DefaultSetting.PopupLevel;
        }
        private void SetUrlPakeDefault()
        {
            this.UrlNickName = ClientConfigrationMgr.Instance.DefaultSetting.UrlNickName;
        }

        private void SetOutsideToolsDefault()
        {
            this.ClientToolsList = ClientConfigrationMgr.Instance.DefaultSetting.ClientToolsList;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The steps run in this order because CheckSetting can trigger ThreadProcPopUp, which
        /// needs _ctrller, and every property needs _extensionSetting.
        /// </summary>
        public void Initialize(PrimaryController ctrller)
        {
            _ctrller = ctrller;
            _extensionSetting = new Configuration();
            LoadXml();
            CheckSetting();
        }


        public void Save()
        {
            WriteToFile();
        }

        /// <summary>
        /// Resets all four sections in memory without writing them to the file; Save must follow to
        /// keep them. The popup reset can raise the popup event.
        /// </summary>
        public void LoadDefault()
        {
            SetPopUpBlockerDefault();
            SetProxyDefault();
            SetUrlPakeDefault();
            SetOutsideToolsDefault();
        }

        public string AddOutSideTool(string toolName, string toolPath, string imagePath)
        {
            OutSideTool client = new OutSideTool();
            // A fresh GUID string is the tool's identifier, and it is returned to the caller.
            client.Id = Guid.NewGuid().ToString();
            client.Name = toolName;
            client.ProgramPath = toolPath;
            client.ImagePath = imagePath;

            OutSideToolCollection list = new OutSideToolCollection();
            list.AddRange(ClientToolsList);
            list.Add(client);

            // Assigning a new list through the setter renumbers every tool. The new tool's Index
            // equals the previous count, for example 2 when two tools already exist.
            this.ClientToolsList = list;

            return client.Id;
        }

        /// <summary>
        /// Always returns true, even when Add throws; the exception is only logged. An address that
        /// is already present is added again.
        /// </summary>
        public bool AddProxyExcludeSide(string url)
        {
            ExcludeSites exsite = new ExcludeSites();
            exsite.Address = url;
            try
            {
                _extensionSetting.ProxySetting.ExcludeSitess.Add(exsite);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
            return true;
        }



        public bool RemoveProxyExcludeSide(string url)
        {
            // Compares with ordinal, case-sensitive string equality and removes only the first
            // match. Returning right after Remove keeps the foreach from advancing over the
            // modified collection.
            foreach (ExcludeSites exclude in _extensionSetting.ProxySetting.ExcludeSitess)
            {
                if (exclude.Address == url)
                {
                    try
                    {
                        _extensionSetting.ProxySetting.ExcludeSitess.Remove(exclude);
                    }
                    catch (Exception ex)
                    {
                        BrinovikTrace.Error(ex.ToString());
                        return false;
                    }
                    return true;
                }
            }

            return false;
        }

        public bool AddPopupBlockerAllowUrl(string url)
        {
            Allow exsite = new Allow();
            exsite.Value = url;
            try
            {
                _extensionSetting.PopupBlocker.AllowUrl.Allows.Add(exsite);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
            return true;
        }

        public bool RemovePopupBlockerAllowUrl(string url)
        {
            // Works like RemoveProxyExcludeSide: the first matching Value is removed and the
            // method returns at once. It returns false when nothing matches or when Remove throws.
            foreach (Allow exclude in _extensionSetting.PopupBlocker.AllowUrl.Allows)
            {
                if (exclude.Value == url)
                {
                    try
                    {
                        _extensionSetting.PopupBlocker.AllowUrl.Allows.Remove(exclude);
                    }
                    catch (Exception ex)
                    {
                        BrinovikTrace.Error(ex.ToString());
                        return false;
                    }
                    return true;
                }
            }

            return false;
        }

        public Stream LoadPlugInFile(string guid)
        {
            // The file name is the guid text plus ".plg", for example "abc" gives "abc.plg". The
            // guid is used as given, and the caller must close the returned stream.
            string filename = guid + ".plg";

            Stream st = FileUtil.GetPlugInConfigFile(filename);

            return st;
        }

        public Stream SavePlugInFile(string guid)
        {
            // Uses the same name rule as LoadPlugInFile, so the same guid reaches the same file,
            // and the caller closes the returned stream.
            string filename = guid + ".plg";

            Stream st = FileUtil.SavePlugInConfigFile(filename);

            return st;
        }

        public bool RemovePlugInFile(string guid)
        {
            string filename = guid + ".plg";

            // The result is whatever FileUtil reports for the removal.
            return FileUtil.RemovePlugInConfigFile(filename);
        }

        #endregion
    }
}
