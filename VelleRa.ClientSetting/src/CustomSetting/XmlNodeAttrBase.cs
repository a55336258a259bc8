/*
 * Holds the attribute names of the settings XML as public string constants in an abstract class,
 * so the class is never instantiated and only serves as a name holder that XmlNodeAttr inherits.
 * Being const, each value is copied into any code that refers to it when that code is compiled.
 */
namespace VelleRa.CustomSetting
{
    /// <summary>
    /// Xmlノード属性名のリソースです。
    /// </summary>
    public abstract class XmlNodeAttrBase
    {
        /// <summary>
        /// Values are lowercase and hyphenated, the same form as the attribute names matched in the
        /// parsers above, such as "install-path-reg-key". Changing a value changes which XML
        /// attribute is looked up wherever the constant is used.
        /// </summary>
        public const string SettingVersion = "setting-version";
        public const string ActivationNew = "activation-new";
        public const string OpenInputAtNew = "open-input-at-new";
        public const string OpenPositionAtNew = "open-position-at-new";
        public const string Maxpagecount = "maxpagecount";
        public const string ZoomPercent = "zoom-percent";
        public const string MouseControlActivation = "mouse-control-activation";
        public const string MouseControlNew = "mouse-control-new";
        public const string PositionSave = "position-save";
        public const string SavePath = "save-path";
        public const string SaveForm = "save-form";
        public const string InUse = "in-use";
        public const string CurrentSearchengine = "current-searchengine";
        public const string RssAutoSearchInterval = "rss-auto-search-interval";
        public const string AutoSearchRss = "auto-search-rss";
        public const string MenuBar = "menu-bar";
        public const string MainToolBar = "main-tool-bar";
        public const string FavoriteBar = "favorite-bar";
        public const string BrowserToolBar = "browser-tool-bar";
        public const string StatusBar = "status-bar";
        /// <summary>
        /// Index, Id, Name and Type are plain generic names rather than names tied to one feature.
        /// </summary>
        public const string Index = "index";
        public const string Id = "id";
        public const string Name = "name";
        public const string Type = "type";
        public const string ForceDisplay = "force-display";
        public const string ForceSeq = "force-seq";
        /// <summary>
        /// The value is spelled exactly as the constant's name, "use-data-raam"; it must match the
        /// attribute text byte for byte.
        /// </summary>
        public const string UseDataRaam = "use-data-raam";
        public const string UseFavoriteRoam = "use-favorite-roam";
        public const string IsRssRoam = "is-rss-roam";
        public const string IsUserSettingRoam = "is-user-setting-roam";
        /// <summary>
        /// The three prompt-* names share one prefix, but each is a separate attribute.
        /// </summary>
        public const string PromptWhenExit = "prompt-when-exit";
        public const string PromptWhenCloseAllTabs = "prompt-when-close-all-tabs";
        public const string PromptWhenDisconnect = "prompt-when-disconnect";
    }
}
