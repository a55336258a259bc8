/*
 * Holds the element names of the settings XML as string constants on an abstract partial class,
 * from the root configuration element to paired names such as tool-bar-tools and
 * toolbar-tool-item. XML names are case-sensitive, so case and hyphens must stay exactly as
 * written.
 */
namespace VelleRa.ConfigReader.CustomSetting
{
	public abstract partial class XmlNodeNameBase 
	{
		public const string Configuration = "configuration";
		public const string Tab = "tab";
		public const string Picture = "picture";
		public const string Downloader = "downloader";
		public const string SearchEngines = "search-engines";
		public const string Rss = "rss";
		public const string Show = "show";
		public const string ToolBarTools = "tool-bar-tools";
		public const string ToolbarToolItem = "toolbar-tool-item";
		public const string StatusBarTools = "status-bar-tools";
		public const string StatusbarToolItem = "statusbar-tool-item";
		public const string DataRoam = "data-roam";
		public const string Promit = "promit";
		public const string SideBarTools = "side-bar-tools";
		public const string SideBarToolItem = "side-bar-tool-item";
	}
}
