/*
 * Exposes popup-blocker options kept as string entries in two sections of a
 * SimpleXmlConfiguration: an allow list of URLs, and a set of flags plus a block level. Each
 * getter parses the stored text and, if reading or parsing throws, logs the error and returns a
 * fixed default. Each setter stores the value's ToString text and logs instead of throwing.
 * Setting BlockLevel also rewrites five flags to a preset. Save is passed to the configuration
 * given to the constructor or to the latest Refresh.
 */
using System;
using System.Collections.Generic;
using VelleRa.Base;

namespace VelleRa.ConfigReader
{
    public class PopupBlockerConfigManager
    {
        #region Local Var.

        /// <summary>
        /// Name of the section holding the allow list; each URL in it is stored as an entry named
        /// Allow.
        /// </summary>
        private static readonly string SectionNameAllowUrl = "AllowUrl";

        /// <summary>
        /// Name of the section holding the flags and the block level, each stored as text under one
        /// of the entry names below.
        /// </summary>
        private static readonly string SectionNameBlockerSettings = "BlockerSettings";

        private static readonly string EntryNameIsPopupBlock = "IsPopupBlock";

        private static readonly string EntryNameIsBlockPlaySound = "IsBlockPlaySound";

        private static readonly string EntryNameIsUseBand = "IsUseBand";

        private static readonly string EntryNameIsAllowHTTPS = "IsAllowHTTPS";

        private static readonly string EntryNameIsBlockControls = "IsBlockControls";

        private static readonly string EntryNameIsBlockUserInit = "IsBlockUserInit";

        private static readonly string EntryNameIsUseHooks = "IsUseHooks";

        private static readonly string EntryNameIsUseTimerMethod = "IsUseTimerMethod";

        private static readonly string EntryNamePopupLevel = "PopupLevel";
        
        /// <summary>
        /// Raised through OnPopupBlockSettingChanged, which in this class only the IsPopupBlock
        /// setter calls; BlockLevel and the other flags change without raising it.
        /// </summary>
        public event EventHandler PopupBlockSettingChanged;
        
        #endregion

        #region PopupBlocker Setting Property

        /// <summary>
        /// Kept so Save can be passed on to the whole configuration.
        /// </summary>
        private SimpleXmlConfiguration _popupBlockerSettings;

        /// <summary>
        /// Both section fields are looked up, or added when absent, by the constructor and again by
        /// Refresh.
        /// </summary>
        private SimpleXmlSection _sectionAllowUrl;

        private SimpleXmlSection _sectionBlockerSettings;

        /// <summary>
        /// Collects the values of entries named Allow in any casing, in section order. An empty
        /// section gives an empty array, but an exception is logged and gives null, so callers must
        /// handle both.
        /// </summary>
        public string[] AllowDir
        {
            get
            {
                try
                {
                    List<string> tAllowUrls = new List<string>();
                    int tCount = _sectionAllowUrl.Entries.Count;
                    if (tCount > 0)
                    {
                        foreach (SimpleXmlEntry tEntry in _sectionAllowUrl.Entries)
                        {
                            if (tEntry.Name.Equals("Allow", StringComparison.OrdinalIgnoreCase))
                            {
                                tAllowUrls.Add(tEntry.Value);
                            }
                        }
                    }
                    return tAllowUrls.ToArray();
                }
                catch (Exception e)
                {
                    BrinovikTrace.Error(e.ToString());
                    return null;
                }
            }
        }

        public bool IsPopupBlock
        {
            get
            {
                try
                {
                    // Text that bool.Parse rejects, such as "yes", throws, and the catch returns
                    // true, the same as the TrueString passed with the entry name.
                    return bool.Parse(this._sectionBlockerSettings[PopupBlockerConfigManager.EntryNameIsPopupBlock, bool.TrueString]);
                }
                catch (Exception e)
                {
                    BrinovikTrace.Error(e.ToString());                    
                    return true;
                }
            }
            set
            {
                try
                {
                    this._sectionBlockerSettings[PopupBlockerConfigManager.EntryNameIsPopupBlock] = value.ToString();
                    // The event fires only after the new text is stored, so handlers read the
                    // updated value.
                    this.OnPopupBlockSettingChanged();
                }
                catch (Exception e)
                {
                    BrinovikTrace.Error(e.ToString());
                }
            }
        }

        public bool IsBlockPlaySound
        {
            get
            {
                try
                {
                    return bool.Parse(this._sectionBlockerSettings[PopupBlockerConfigManager.EntryNameIsBlockPlaySound, bool.TrueString]);
                }
                catch (Exception e)
                {
                    BrinovikTrace.Error(e.ToString());
                    return true;
                }
            }
            set
            {
                try
                {
                    this._sectionBlockerSettings[PopupBlockerConfigManager.EntryNameIsBlockPlaySound] = value.ToString();
                }
                catch (Exception e)
                {
                    BrinovikTrace.Error(e.ToString());
                }
            }
        }

        public bool IsBlockUseBand
        {
            get
            {
                try
                {
                    return bool.Parse(this._sectionBlockerSettings[PopupBlockerConfigManager.EntryNameIsUseBand, bool.TrueString]);
                }
                catch (Exception e)
                {
                    BrinovikTrace.Error(e.ToString());                    
                    return true;
                }
            }
            set
            {
                try
                {
                    this._sectionBlockerSettings[PopupBlockerConfigManager.EntryNameIsUseBand] = value.ToString();
                }
                catch (Exception e)
                {
                    BrinovikTrace.Error(e.ToString());
                }
            }
        }

        public PopupBlockLevelTypes BlockLevel
        {
            get
            {
                try
                {
                    // Enum.Parse matches member names with case; text it rejects throws, and the
                    // catch returns MidLevel, the same level passed with the entry name.
                    return (PopupBlockLevelTypes)Enum.Parse(typeof(PopupBlockLevelTypes),
                            this._sectionBlockerSettings[PopupBlockerConfigManager.EntryNamePopupLevel, PopupBlockLevelTypes.MidLevel.ToString()]);
                }
                catch (Exception e)
                {
                    BrinovikTrace.Error(e.ToString());
                    return PopupBlockLevelTypes.MidLevel;
                }
            }
            set
            {
                try
                {
                    // If storing the level throws, the catch skips the preset, and the five flags
                    // keep their old values.
                    this._sectionBlockerSettings[PopupBlockerConfigManager.EntryNamePopupLevel] = value.ToString();
                    // LowLevel turns on IsAllowHTTPS, IsUseHooks and IsUseTimerMethod. MidLevel
                    // turns on only IsUseHooks. Any other value turns on IsBlockControls and
                    // IsBlockUserInit and turns the other three off. Each flag setter logs its own
                    // failure, so one failed write does not stop the rest.
                    if (value == PopupBlockLevelTypes.LowLevel)
                    {
                         this.IsAllowHTTPS = true;
                         this.IsBlockControls = false;
                         this.IsBlockUserInit = false;
                         this.IsUseHooks = true;
                         this.IsUseTimerMethod = true;
                    }
                    else if (value == PopupBlockLevelTypes.MidLevel)
                    {
                         this.IsAllowHTTPS = false;
                         this.IsBlockControls = false;
                         this.IsBlockUserInit = false;
                         this.IsUseHooks = true;
                         this.IsUseTimerMethod = false;
                    }
                    else
                    {
                         this.IsAllowHTTPS = false;
                         this.IsBlockControls = true;
                         this.IsBlockUserInit = true;
                         this.IsUseHooks = false;
                         this.IsUseTimerMethod = false;
                    }
                }
                catch (Exception e)
                {
                    BrinovikTrace.Error(e.ToString());
                }
            }
        }

        public bool IsAllowHTTPS
        {
            get
            {
                try
                {
                    // This flag and the four after it fall back to false on failure, unlike the
                    // three above, which fall back to true.
                    return bool.Parse(this._sectionBlockerSettings[PopupBlockerConfigManager.EntryNameIsAllowHTTPS, bool.FalseString]);
                }
                catch (Exception e)
                {
                    BrinovikTrace.Error(e.ToString());
                    return false;
                }
            }
            set
            {
                try
                {
                    this._sectionBlockerSettings[PopupBlockerConfigManager.EntryNameIsAllowHTTPS] = value.ToString();
                }
                catch (Exception e)
                {
                    BrinovikTrace.Error(e.ToString());
                }
            }
        }

        public bool IsBlockControls
        {
            get
            {
                try
                {
                    return bool.Parse(this._sectionBlockerSettings[PopupBlockerConfigManager.EntryNameIsBlockControls, bool.FalseString]);
                }
                catch (Exception e)
                {
                    BrinovikTrace.Error(e.ToString());
                    return false;
                }
            }
            set
            {
                try
                {
                    this._sectionBlockerSettings[PopupBlockerConfigManager.EntryNameIsBlockControls] = value.ToString();
                }
                catch (Exception e)
                {
                    BrinovikTrace.Error(e.ToString());
                }
            }
        }
 
        public bool IsBlockUserInit
        {
            get
            {
                try
                {
                    return bool.Parse(this._sectionBlockerSettings[PopupBlockerConfigManager.EntryNameIsBlockUserInit, bool.FalseString]);
                }
                catch (Exception e)
                {
                    BrinovikTrace.Error(e.ToString());
                    return false;
                }
            }
            set
            {
                try
                {
                    this._sectionBlockerSettings[PopupBlockerConfigManager.EntryNameIsBlockUserInit] = value.ToString();
                }
                catch (Exception e)
                {
                    BrinovikTrace.Error(e.ToString());
                }
            }
        }

        public bool IsUseHooks
        {
            get
            {
                try
                {
                    return bool.Parse(this._sectionBlockerSettings[PopupBlockerConfigManager.EntryNameIsUseHooks, bool.FalseString]);
                }
                catch (Exception e)
                {
                    BrinovikTrace.Error(e.ToString());
                    return false;
                }
            }
            set
            {
                try
                {
                    this._sectionBlockerSettings[PopupBlockerConfigManager.EntryNameIsUseHooks] = value.ToString();
                }
                catch (Exception e)
                {
                    BrinovikTrace.Error(e.ToString());
                }
            }
        }

        public bool IsUseTimerMethod
        {
            get
            {
                try
                {
                    return bool.Parse(this._sectionBlockerSettings[PopupBlockerConfigManager.EntryNameIsUseTimerMethod, bool.FalseString]);
                }
                catch (Exception e)
                {
                    BrinovikTrace.Error(e.ToString());
                    return false;
                }
            }
            set
            {
                try
                {
                    this._sectionBlockerSettings[PopupBlockerConfigManager.EntryNameIsUseTimerMethod] = value.ToString();
                }
                catch (Exception e)
                {
                    BrinovikTrace.Error(e.ToString());
                }
            }
        }
        #endregion

        #region Common Method

        /// <summary>
        /// Internal, so instances are made only inside this assembly; it binds both sections and
        /// adds any that are missing, so later reads and writes have a section to use.
        /// </summary>
        internal PopupBlockerConfigManager(SimpleXmlConfiguration popupBlockerSettings)
        {
            this._popupBlockerSettings = popupBlockerSettings;
            this._sectionAllowUrl = popupBlockerSettings[PopupBlockerConfigManager.SectionNameAllowUrl];
            if (this._sectionAllowUrl == null)
            {
                this._sectionAllowUrl = popupBlockerSettings.AddSection(PopupBlockerConfigManager.SectionNameAllowUrl);
            }
            this._sectionBlockerSettings = popupBlockerSettings[PopupBlockerConfigManager.SectionNameBlockerSettings];
            if (this._sectionBlockerSettings == null)
            {
                this._sectionBlockerSettings = popupBlockerSettings.AddSection(PopupBlockerConfigManager.SectionNameBlockerSettings);
            }
        }

        /// <summary>
        /// Rebinds to a new configuration with the same lookups as the constructor; it raises no
        /// event, so listeners are not told that values may have changed.
        /// </summary>
        public void Refresh(SimpleXmlConfiguration popupBlockerSettings)
        {
            this._popupBlockerSettings = popupBlockerSettings;
            this._sectionAllowUrl = popupBlockerSettings[PopupBlockerConfigManager.SectionNameAllowUrl];
            if (this._sectionAllowUrl == null)
            {
                this._sectionAllowUrl = popupBlockerSettings.AddSection(PopupBlockerConfigManager.SectionNameAllowUrl);
            }
            this._sectionBlockerSettings = popupBlockerSettings[PopupBlockerConfigManager.SectionNameBlockerSettings];
            if (this._sectionBlockerSettings == null)
            {
                this._sectionBlockerSettings = popupBlockerSettings.AddSection(PopupBlockerConfigManager.SectionNameBlockerSettings);
            }
        }

        /// <summary>
        /// Goes through the IsPopupBlock setter, so the change event fires whether blocking is
        /// turned on or off.
        /// </summary>
        public void ChangePopupBlockSet(bool enableBlock)
        {
            if (enableBlock)
            {
                this.IsPopupBlock = true;
            }
            else
            {
                this.IsPopupBlock = false;
            }
        }

        public void AppendPermittedUrl(string url)
        {
            // There is no duplicate check, so the same URL can be added more than once;
            // DelPermittedUrl later removes every copy.
            this._sectionAllowUrl.AddEntry("Allow", url);
        }

        public void DelPermittedUrl(string url)
        {
            try
            {
                // Rebuilds the section instead of removing in place: values not equal to url,
                // ignoring case, are collected, the section is cleared, and they are added back in
                // order. Every kept entry comes back under the name Allow, whatever name it had.
                List<string> tAllowPopupUrls = new List<string>();
                foreach (SimpleXmlEntry tEntry in _sectionAllowUrl.Entries)
                {
                    if (!tEntry.Value.Equals(url, StringComparison.OrdinalIgnoreCase))
                    {
                        tAllowPopupUrls.Add(tEntry.Value);
                    }
                }
                _sectionAllowUrl.Clear();
                foreach (string l_Url in tAllowPopupUrls)
                {
                    this._sectionAllowUrl.AddEntry("Allow", l_Url);
                }

            }
            catch (Exception e)
            {
                BrinovikTrace.Error(e.ToString());
            }
        }

        public void Save()
        {
            // Persists through whichever configuration the constructor or the last Refresh
            // supplied.
            this._popupBlockerSettings.Save();
        }

        #endregion
        #region Event Handle

        /// <summary>
        /// Does nothing when no handler is attached; otherwise calls the handlers with this manager
        /// as sender and empty event args.
        /// </summary>
        public void OnPopupBlockSettingChanged()
        {
            if (this.PopupBlockSettingChanged != null)
            {
                this.PopupBlockSettingChanged(this, EventArgs.Empty);
            }
        }
        #endregion
    }
}
