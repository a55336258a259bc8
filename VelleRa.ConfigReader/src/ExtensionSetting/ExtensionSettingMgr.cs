/*
 * Keeps the extension settings (proxy, URL nicknames, outside tools and popup blocker) in one
 * Configuration object and exposes each section through pass-through properties. Initialize must
 * run first: it fills the field from the saved file, and CheckSetting then creates any missing
 * section and gives it defaults. Callers read or replace lists and flags through the properties,
 * and Save writes the whole object back to the same file name. The default setters reuse the
 * public properties, so they assume the section they touch already exists.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;

using Kumaraji.Xml.Stxd;
using VelleRa.Common;
using VelleRa.Base;
using VelleRa.ConfigReader;
using VelleRa.ExtensionSetting;

namespace VelleRa.ConfigReader.ExtensionSetting {
    class ExtensionSettingMgr {
        /// <summary>
        /// Null until Initialize runs, so every property, Save, LoadDefault and the Add methods
        /// throw NullReferenceException if called before it.
        /// </summary>
        private Configuration _extensionSetting;

        #region Proxy Property

        /// <summary>
        /// The setter numbers the given items by position, so passing three proxies sets their
        /// Index to 0, 1 and 2.
        /// </summary>
        public ProxyCollection ProxyList {
            get { return _extensionSetting.ProxySetting.Proxys; }
            set {
                for (int i = 0; i < value.Count; i++) {
                    value[i].Index = i;
                }

                // Without the reference check, assigning the live collection to itself would clear
                // it before AddRange copies from it, leaving it empty.
                if (!ReferenceEquals(value, this._extensionSetting.ProxySetting.Proxys)) {
                    this._extensionSetting.ProxySetting.Proxys.Clear();
                    this._extensionSetting.ProxySetting.Proxys.AddRange(value);
                }
            }
        }

        /// <summary>
        /// Unlike the proxy list, items here are copied in without being renumbered.
        /// </summary>
        public ExcludeSitesCollection ProxyExcludeSideList {
            get { return _extensionSetting.ProxySetting.ExcludeSitess; }
            set {
                if (!ReferenceEquals(value, this._extensionSetting.ProxySetting.ExcludeSitess)) {
                    this._extensionSetting.ProxySetting.ExcludeSitess.Clear();
                    this._extensionSetting.ProxySetting.ExcludeSitess.AddRange(value);
                }
            }
        }

        /// <summary>
        /// LocalHostWithoutProxy
        /// </summary>
        public bool LocalHostWithoutProxy {
            get { return this._extensionSetting.ProxySetting.IsLocalhostWithoutProxy; }
            set { this._extensionSetting.ProxySetting.IsLocalhostWithoutProxy = value; }
        }
        #endregion Proxy Property

        #region PakeProperty
        /// <summary>
        /// Works like ProxyList: renumbers from 0, then replaces the stored items only when given a
        /// different collection; a null value throws at value.Count.
        /// </summary>
        public PakeCollection UrlNickName {
            get { return _extensionSetting.UrlPake.Pakes; }
            set {
                for (int index = 0; index < value.Count; index++) {
                    value[index].Index = index;
                }

                if (!ReferenceEquals(value, _extensionSetting.UrlPake.Pakes)) {
                    _extensionSetting.UrlPake.Pakes.Clear();
                    _extensionSetting.UrlPake.Pakes.AddRange(value);
                }
            }
        }
        #endregion PakeProperty

        #region ToolsProperty

        /// <summary>
        /// Same renumber-then-copy rule as ProxyList, applied to the tools section's collection.
        /// </summary>
        public OutSideToolCollection ClientToolsList {
            get { return _extensionSetting.Tools.OutSideTools; }
            set {
                for (int index = 0; index < value.Count; index++) {
                    value[index].Index = index;
                }
                if (!ReferenceEquals(value, this._extensionSetting.Tools.OutSideTools)) {
                    this._extensionSetting.Tools.OutSideTools.Clear();
                    this._extensionSetting.Tools.OutSideTools.AddRange(value);
                }
            }
        }
        #endregion ToolsProperty

        #region PopupBlockerProperty

        /// <summary>
        /// IsPopupBlock
        /// </summary>
        public bool IsPopupBlock {
            // The setter returns early when the value is unchanged, so assigning the current value
            // writes nothing.
            get { return _extensionSetting.PopupBlocker.IsPopupBlock; }
            set 
            {    if (_extensionSetting.PopupBlocker.IsPopupBlock == value)
                    return;
                _extensionSetting.PopupBlocker.IsPopupBlock = value; 
            }
        }


        /// <summary>
        /// AllowUrlList
        /// </summary>
        public AllowCollection AllowUrlList {
            // Copies without renumbering; the reference check keeps self-assignment from emptying
            // the list.
            get { return _extensionSetting.PopupBlocker.AllowUrl.Allows; }
            set { 
                if (!ReferenceEquals(value, this._extensionSetting.PopupBlocker.AllowUrl.Allows)) {
                    this._extensionSetting.PopupBlocker.AllowUrl.Allows.Clear();
                    this._extensionSetting.PopupBlocker.AllowUrl.Allows.AddRange(value);
                }
            }
        }

        /// <summary>
        /// IsAllowHttps
        /// </summary>
        public bool IsAllowHttps {
            get { return _extensionSetting.PopupBlocker.IsAllowHttps; }
            set { this._extensionSetting.PopupBlocker.IsAllowHttps = value; }
        }

        /// <summary>
        /// IsBlockPlaySound
        /// </summary>
        public bool IsBlockPlaySound {
            get { return _extensionSetting.PopupBlocker.IsBlockPlaySound; }
            set { this._extensionSetting.PopupBlocker.IsBlockPlaySound = value; }
        }

        /// <summary>
        /// IsUseBand
        /// </summary>
        public bool IsUseBand {
            get { return _extensionSetting.PopupBlocker.IsUseBand; }
            set { this._extensionSetting.PopupBlocker.IsUseBand = value; }
        }

        /// <summary>
        /// PopupLevel
        /// </summary>
        public string PopupLevel {
            // Write-only here; the level can be set but not read through this class.
            set { this._extensionSetting.PopupBlocker.PopupLevel = value; }
        }
        #endregion PopupBlockerProperty

        /// <summary>
        /// Order matters: PopupBlocker is created before its AllowUrl is checked, since that check
        /// dereferences it. Each default setter writes through the properties, which reach into the
        /// section just created. An AllowUrl that is null gets a new empty object but no other
        /// defaults.
        /// </summary>
        private void CheckSetting()
        {
            if (this._extensionSetting.PopupBlocker == null)
            {
                this._extensionSetting.PopupBlocker = new PopupBlocker();
                this.SetPopUpBlockerDefault();

            }
            if (this._extensionSetting.PopupBlocker.AllowUrl == null)
            {
                this._extensionSetting.PopupBlocker.AllowUrl = new AllowUrl();
            }
            if (this._extensionSetting.ProxySetting == null)
            {
                this._extensionSetting.ProxySetting = new ProxySetting();
                this.SetProxyDefault();
                
            }
            
            if ( this._extensionSetting.Tools == null)
            {
                this._extensionSetting.Tools = new Tools();
                this.SetOutsideToolsDefault();
            }
            if (this._extensionSetting.UrlPake == null)
            {
                this._extensionSetting.UrlPake = new UrlPakes();
                this.SetUrlPakeDefault();
            }
        }

        /// <summary>
        /// Failures are logged and swallowed, so Save gives the caller no sign that nothing was
        /// written.
        /// </summary>
        private void WriteToFile()
        {
            try
            {

                // A null stream means there is nowhere to write, and the method returns without
                // logging.
                Stream stream = FileUtil.SaveConfigFile("extensionsetting.date");
                if (stream == null)
                    return;
                XmlWriter xw = XmlWriter.Create(stream);
                // Passes an empty element name to Configuration.WriteTo.
                this._extensionSetting.WriteTo(xw, string.Empty);
                xw.Close();
                stream.Close();
            }
            catch (Exception ex) {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 设置代理配置默认值
        /// Set proxy to default value
        /// </summary>
        private void SetProxyDefault() {
            // Assigning fresh empty collections clears the stored lists, because they are
            // different instances from the ones held.
            this.ProxyList = new ProxyCollection();
            this.ProxyExcludeSideList = new ExcludeSitesCollection();
            this.LocalHostWithoutProxy = true;
        }

        /// <summary>
        /// 设置PopUpBlocker配置为默认值
        /// Set PopUpBlocker to do it's default value
        /// </summary>
        private void SetPopUpBlockerDefault() { 
            // On a fresh section IsPopupBlock may already equal true, in which case its setter
            // skips the write.
            this.IsPopupBlock = true ; 
            this.IsAllowHttps=true ; 
            this.IsBlockPlaySound=true; 
            this.IsUseBand=true ; 
            this.PopupLevel="MidLevel"; 
        }

        /// <summary>
        ///set Urlpake to do it's default value 
        /// 
        /// </summary>
        private void SetUrlPakeDefault() {
            // Empties the stored nickname list through the UrlNickName setter.
            this.UrlNickName = new PakeCollection();
        }

        private void SetOutsideToolsDefault() {
            // Empties the stored outside-tool list through the ClientToolsList setter.
            this.ClientToolsList = new OutSideToolCollection();
        }

        /// <summary>
        /// 初始化
        /// Initialize
        /// </summary>
        public void Initialize() {
            // Reads the saved file when there is one, so the next Save keeps what it holds.
            // CheckSetting then creates and defaults whatever section is still null.
            this._extensionSetting = new Configuration();
            try
            {
                Stream stream = FileUtil.GetConfigFile("extensionsetting.date");
                if (stream != null)
                {
                    this._extensionSetting.Load(stream);
                    stream.Close();
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
                // A load that throws midway may leave a partly filled object, so it is replaced
                // whole; CheckSetting then defaults every section.
                this._extensionSetting = new Configuration();
            }
            CheckSetting();
        }

        /// <summary>
        /// 保存
        /// Save
        /// </summary>
        public void Save() {
            WriteToFile();
        }
        /// <summary>
        /// 设置扩展配置默认值
        /// Set the extensionsetting config file  to do it's default value
        /// </summary>
        public void LoadDefault() {
            // Resets values in existing sections without saving them; the popup allow list is not
            // cleared.
            this.SetPopUpBlockerDefault();
            this.SetProxyDefault();
            this.SetUrlPakeDefault();
            this.SetOutsideToolsDefault();
        }

        /// <summary>
        /// Add a site withoutProxy list 
        /// </summary>
        /// <param name="url">the web link</param>
        /// <returns></returns>
        public bool AddProxyExcludeSide(string url)
        {

            // The new entry has no Index set and is appended at the end of the list.
            ExcludeSites excludeSite = new ExcludeSites();
            excludeSite.Address = url;
            try
            {
                this._extensionSetting.ProxySetting.ExcludeSitess.Add(excludeSite);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
            // Returns true even when Add threw and only a log entry was made.
            return true;
        }

        /// <summary>
        /// 添加不进行网址拦截的列表
        /// Add a site in the allowUrlList
        /// </summary>
        /// <param name="url">the web link</param>
        /// <returns></returns>
        public bool AddPopupBlockerAllowUrl(string url) {
            // The allow entry holds the URL in Value; as with the exclude list, errors are logged
            // and true is still returned.
            Allow allowSite = new Allow();
            allowSite.Value = url;
            try
            {
                _extensionSetting.PopupBlocker.AllowUrl.Allows.Add(allowSite);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
            return true;
        }

    }
}
