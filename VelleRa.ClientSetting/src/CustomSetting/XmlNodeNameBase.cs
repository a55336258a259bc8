namespace VelleRa.CustomSetting
{
    /// <summary>
    /// Represents the names of the nodes of some Xml file in this application.
    /// </summary>
    public abstract class XmlNodeNameBase
    {
        /// <summary>
        /// Represents the node name: "configuration".
        /// </summary>
        public const string Configuration = "configuration";
        
        /// <summary>
        /// Represents the node name: "tab".
        /// </summary>
        public const string Tab = "tab";
        
        /// <summary>
        /// Represents the node name: "picture".
        /// </summary>
        public const string Picture = "picture";
        
        /// <summary>
        /// Represents the node name: "downloader".
        /// </summary>
        public const string Downloader = "downloader";
        
        /// <summary>
        /// Represents the node name: "search-engines".
        /// </summary>
        public const string SearchEngines = "search-engines";
        
        /// <summary>
        /// Represents the node name: "rss-search".
        /// </summary>
        public const string RssSearch = "rss-search";
        
        /// <summary>
        /// Represents the node name: "show".
        /// </summary>
        public const string Show = "show";
        
        /// <summary>
        /// Represents the node name: "tool-bar-tools".
        /// </summary>
        public const string ToolBarTools = "tool-bar-tools";
        
        /// <summary>
        /// Represents the node name: "toolbar-tool-item".
        /// </summary>
        public const string ToolbarToolItem = "toolbar-tool-item";
        
        /// <summary>
        /// Represents the node name: "tool-bar-hide-tool-item".
        /// </summary>
        public const string ToolBarHideToolItem = "tool-bar-hide-tool-item";
        
        /// <summary>
        /// Represents the node name: "status-bar-tools".
        /// </summary>
        public const string StatusBarTools = "status-bar-tools";
        
        /// <summary>
        /// Represents the node name: "statusbar-tool-item".
        /// </summary>
        public const string StatusbarToolItem = "statusbar-tool-item";
        
        /// <summary>
        /// Represents the node name: "data-roam".
        /// </summary>
        public const string DataRoam = "data-roam";
        
        /// <summary>
        /// Represents the node name: "promit".
        /// </summary>
        public const string Promit = "promit";
        
        /// <summary>
        /// Represents the node name: "side-bar-tools".
        /// </summary>
        public const string SideBarTools = "side-bar-tools";
        
        /// <summary>
        /// Represents the node name: "side-bar-tool-item".
        /// </summary>
        public const string SideBarToolItem = "side-bar-tool-item";
        
        /// <summary>
        /// Represents the node name: "side-bar-hide-tool-item".
        /// </summary>
        public const string SideBarHideToolItem = "side-bar-hide-tool-item";
    }
}
