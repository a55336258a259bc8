/*
 * Exposes live-update and base settings drawn from three SimpleXmlConfiguration sources: system,
 * default and user. The constructor and Refresh pick sections the same way. For the base section
 * they fall back from system to default settings, and they add any section still missing. The
 * properties then read entries from the chosen sections, passing false or an empty string as the
 * default.
 */
using System;
namespace VelleRa.ConfigReader
{
    public class SystemConfigManager
    {
        /// <summary>
        /// Base values may come from the default settings' Base section, while the endpoint ID is
        /// read only from the user settings' section of the same name.
        /// </summary>
        private SimpleXmlSection _sectionUpdate = null;
        private SimpleXmlSection _sectionBase = null;
        private SimpleXmlSection _sectionUser = null;

        private static readonly string SectionNameLiveUpdate = "LiveUpdate";
        private static readonly string SectionNameBase = "Base";

        private static readonly string EntryNameHasUpdate = "HasUpdate";
        private static readonly string EntryNameConfigServer = "ConfigServer";
        private static readonly string EntryNameProvinceCode = "ProvinceCode";
        private static readonly string EntryNameVersion = "Version";
        private static readonly string EntryNameEditionType = "EditionType";
        private static readonly string EntryNameEndPointID = "EndPointID";

        public bool HasAppUpdate
        {
            get
            {
                return _sectionUpdate.GetBoolValue(EntryNameHasUpdate, false);
            }
        }
        public string ConfigServer
        {
            get 
            {
                return this._sectionBase[EntryNameConfigServer, string.Empty];
            }
        }
        public string ProvinceCode
        {
            get 
            { 
                return this._sectionBase[EntryNameProvinceCode, string.Empty]; 
            }
        }

        public string Version
        {
            get 
            {
                return this._sectionBase[EntryNameVersion, string.Empty];
            }
        }
        public string EditionType
        {
            get
            {
                return this._sectionBase[EntryNameEditionType, string.Empty];
            }
        }

        public string EndPointID
        {
            get
            {
                return this._sectionUser[EntryNameEndPointID, string.Empty];
            }
        }
        internal SystemConfigManager(SimpleXmlConfiguration systemSettings,SimpleXmlConfiguration defaultSettings,SimpleXmlConfiguration userSettings)
        {
            this._sectionUpdate = systemSettings[SectionNameLiveUpdate];
            if (this._sectionUpdate == null)
            {
                this._sectionUpdate = systemSettings.AddSection(SectionNameLiveUpdate);
            }

            // The system Base section wins, and the default one is used only when the system one
            // is absent. A new empty section is added to the system settings only when neither
            // exists, and this class never saves systemSettings.
            this._sectionBase = systemSettings[SectionNameBase];
            if (this._sectionBase == null)
            {
                this._sectionBase = defaultSettings[SectionNameBase];
            }
            if (this._sectionBase == null)
            {
                this._sectionBase = systemSettings.AddSection(SectionNameBase);
            }
            this._sectionUser = userSettings[SectionNameBase];

            // A missing user Base section is treated as first use: a fresh GUID becomes the
            // endpoint ID and the user settings are saved at once, so later runs find the same ID.
            // If the section exists without that entry, EndPointID returns the empty default
            // instead.
            if (this._sectionUser == null)
            {
                this._sectionUser = userSettings.AddSection(SectionNameBase);
                _sectionUser[EntryNameEndPointID] = System.Guid.NewGuid().ToString();
                userSettings.Save();
            }
        }

        /// <summary>
        /// Repeats the constructor's selection against the given configuration objects, so
        /// properties read afterwards reflect them; it can also create and save a new user endpoint
        /// ID.
        /// </summary>
        public void Refresh(SimpleXmlConfiguration systemSettings, SimpleXmlConfiguration defaultSettings, SimpleXmlConfiguration userSettings)
        {
            this._sectionUpdate = systemSettings[SectionNameLiveUpdate];
            if (this._sectionUpdate == null)
            {
                this._sectionUpdate = systemSettings.AddSection(SectionNameLiveUpdate);
            }

            this._sectionBase = systemSettings[SectionNameBase];
            if (this._sectionBase == null)
            {
                this._sectionBase = defaultSettings[SectionNameBase];
            }
            if (this._sectionBase == null)
            {
                this._sectionBase = systemSettings.AddSection(SectionNameBase);
            }
            this._sectionUser = userSettings[SectionNameBase];

            if (this._sectionUser == null)
            {
                this._sectionUser = userSettings.AddSection(SectionNameBase);
                _sectionUser[EntryNameEndPointID] = System.Guid.NewGuid().ToString();
                userSettings.Save();
            }
        }
    }
}
