using System;
using VelleRa.Common;
using SolsaVio;

namespace SyneVex
{
	/// <summary>
	/// Tab 页面管理器, 主要是处理页面间的数据交换.
	/// </summary>
	public class TabHeaderCtrlr
	{
		private PrimaryController _mainWindowController;
		private IUIFactory _uIFactory;

		#region Graphical Controls Definition

		private IMainTabControl _browserTabCtrl;

		#endregion

		#region Data Defination

		/// <summary>
		/// 取得当前 TabPage 个数.
		/// </summary>
		public Int32 TabPageCount
		{
			get { return _browserTabCtrl.PageCount; }
		}

		/// <summary>
		/// 取得当前 TabPage.
		/// </summary>
		public IMainTabPage CurrentPage
		{
			get { return _browserTabCtrl.GetFrontPage(); }
		}

		/// <summary>
		/// 取得或设置当前 TabPage 的 Index.
		/// </summary>
		public Int32 CurrentPageIndex
		{
			// 设置当前的 TabPage Index.
			set
			{
				// Skips ShowPage when the requested index is already in front, so re-selecting the
				// current tab does nothing.
				if (CurrentPageIndex != value)
					_browserTabCtrl.ShowPage(value);
			}

			// 取得当前的 TabPage Index
			get { return _browserTabCtrl.GetFrontPageIndex(); }
		}

		/// <summary>
		/// 得到或设置TabPage显示的内容.
		/// </summary>
		public string Url
		{
			get
			{
				// The front page must be a BrowserTabPage, or this cast throws
				// InvalidCastException.
				BrowserTabPage frontPage = (BrowserTabPage)CurrentPage;
				return frontPage.Url;
			}
			set
			{
				// Same cast as the getter, so a non-browser front page throws.
				BrowserTabPage frontPage = (BrowserTabPage)CurrentPage;
				frontPage.Url = value;
			}
		}

		/// <summary>
		/// 取得浏览器的Tab控制器
		/// </summary>
		public IMainTabControl BrowserTabCtrl
		{
			get { return _browserTabCtrl; }
		}

		#endregion

		#region Functions

		/// <summary>
		/// 管理器初始化.
		/// </summary>
		public void Initialize(PrimaryController mainWindowController, IUIFactory factory, string name)
		{
			// Initialize must run before any other member, since they all go through
			// _browserTabCtrl.
			_mainWindowController = mainWindowController;
			// The factory must be stored before InitializeComponent, which creates the tab control
			// through it.
			_uIFactory = factory;
			InitializeComponent(name);
		}

		private void InitializeComponent(string name)
		{
			// BrowserTabCtrl
			_browserTabCtrl = _uIFactory.CreateMainTabControl(name);
		}

		#endregion
	}
}
