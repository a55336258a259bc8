/*
 * Declares the fixed option sets a configuration can hold: font sizes, page language, how new
 * links open, page activation, image save formats, popup blocking levels, shortcut functions,
 * startup tabs and tool kinds. Each enum uses implicit values, numbered from 0 in declaration
 * order.
 */
using System.Windows.Forms;
namespace VelleRa.ConfigReader
{
	#region 预定义字体
	/// <summary>
	/// 预定义字体
	/// </summary>
	public enum FontSizeType
	{
		/// <summary>
		/// Values run from Biggest = 0 to Smallest = 4, so a larger number means a smaller font.
		/// </summary>
		Biggest,
		Bigger,
		Normal,
		Smaller,
		Smallest
	}
	#endregion
	#region 网页语言
	public enum Language
	{
		/// <summary>
		/// Chinese is the only member, so it is also default(Language).
		/// </summary>
		Chinese
	}
	#endregion
	#region  打开新链接
	public enum OpenNewLink
	{
		NewWindow,
		CurrentWindowNewTab,
		CurrentTab
	}
	#endregion
	#region 页面激活状态
	/// <summary>
	/// 页面激活状态
	/// </summary>
	public enum OpenPageStatus
	{
		/// <summary>
		/// 激活状态
		/// </summary>
		Active,
		/// <summary>
		/// 未激活状态
		/// </summary>
		UnActive
	}
	#endregion
	#region 图象另存类型
	public enum PictureForm
	{
		BMP,
		JPG,
		JIF
	}
	#endregion
	#region 弹窗阻止级别
	public enum PopupBlockLevel
	{
		LowLevel,
		MidLevel,
		HighLevel
	}
	#endregion
	#region 弹窗阻止级别类型
	/// <summary>
	/// This enum has the same member names and values (0 to 2) as PopupBlockLevel, but it is a
	/// separate type, so converting between them needs a cast.
	/// </summary>
	public enum PopupBlockLevelTypes
	{
		LowLevel,
		MidLevel,
		HighLevel
	}
	#endregion
	#region 快捷键功能
	public enum ShortCutKeyFunction
	{
		/// <summary>
		/// Inserting or reordering members renumbers every later one; RunHelpFile is 0 and
		/// LiveUpdate is 49.
		/// </summary>
		RunHelpFile, 
		SwitchLastPage, 
		SwitchNextPage, 
		ShowAddressList, 
		RefreashCurrentPage, 
		AddressBarGetFocus, 
		SwitchSplitScreen, 
		SwitchFullScreen, 
		ShowAboutDialog, 
		SaveCurrentTable, 
		AutoFullUpTable, 
		ShowFavouriteAtSideBar, 
		Cancel, 
		TakeOriginalZoom, 
		AddFavourite, 
		CleanUpFavourite, 
		SearchBarGetFocus, 
		ShowHistroy, 
		CreateBlankTab, 
		Open, 
		CloseTabPage, 
		ZoomAddTenPercent, 
		ZoomReduceTenPercent, 
		AllRefreash, 
		AllStop, 
		CopyUrlFromClipboard,
		ShowMenuAddressAndStatusBar,
		ShowLogonDialog,
		ShowSettingDialog,
		LogoutCurrentUser,
		Cut,
		Copy,
		Plaster,
		Search,
		GoForward,
		GoBack,
		Stop,
		GoHomePage,
		PageUp,
		PageDown,
		GoEndPage,
		GoForwardPage,
		LockPage,
		SearchSource,
		SaveAs,
		CloseAllPage,
		CloseOtherPage,
		Print,
		PrintPerview,
		LiveUpdate
	}
	#endregion
	#region 启动页签类型
	public enum StartupTabsTypes
	{
		/// <summary>
		/// BlankTab is 0, so an unset StartupTabsTypes value reads as BlankTab.
		/// </summary>
		BlankTab,
		LastOpenTab,
		InternetOptionTab
	}
	#endregion
	#region 工具类型
	public enum ToolType
	{
		ClientTools,
		PushingTools,
		OutSideTools
	}
	#endregion
}
