namespace Brinovik.Platform.Share.GaldeVel.GetInfomations.Response
{
	/// <summary>
	/// 节名
	/// </summary>
	public abstract class XmlNodeNameBase
	{
		/// <summary>
		/// 错误 (Result)
		/// </summary>
		public const string Result = "result";
		/// <summary>
		/// 信息组集合 (Infomations)
		/// </summary>
		public const string Infomations = "infomations";
		/// <summary>
		/// 侧窗信息组集合 (side-window-infos)
		/// </summary>
		public const string SideWindowInfos = "side-window-infos";
		/// <summary>
		/// 侧窗信息组 (side-window-info)
		/// </summary>
		public const string SideWindowInfo = "side-window-info";
		/// <summary>
		/// 状态栏信息组集合 (status-bar-infos)
		/// </summary>
		public const string StatusBarInfos = "status-bar-infos";
		/// <summary>
		/// 状态栏信息组 (status-bar-info)
		/// </summary>
		public const string StatusBarInfo = "status-bar-info";
		/// <summary>
		/// 托盘图标信息组集合 (icon-tray-infos)
		/// </summary>
		public const string IconTrayInfos = "icon-tray-infos";
		/// <summary>
		/// 托盘图标信息组 (icon-tray-info)
		/// </summary>
		public const string IconTrayInfo = "icon-tray-info";

		/// <summary>
		/// Initializes a new instance of the XmlNodeNameBase class.         
		/// </summary>
		protected XmlNodeNameBase()
		{
		}
	}
}
