/*
 * Holds one plugin tab's panel together with its target and backup URLs. VerticalTabCtrlr gives
 * every instance the same browser, so Refresh first moves that browser onto this panel and then
 * loads the page. NavigateError loads the backup URL wherever the browser is currently attached.
 */
using System;
using VelleRa;
using SolsaVio;
using VelleRa.Common;

namespace SyneVex.pages
{
	/// <summary>
	/// 标签页
	/// </summary>
	public class SidePage
	{
		IUIFactory _uIFactory;
		IPrimaryController _clientCtrlr;
		PrimaryController _mainWindowCtrlr;
		ClientConfigrationMgr _cfgMgr;
		IExtWebBrowser _extWebBrowser;
		IControl _panel;

		public string Id
		{
			get { return _id; }
			set { _id = value; }
		}
		string _targetUrl = string.Empty;
		string _backupUrl = string.Empty;
		string _id = string.Empty;

		private delegate void _uiDelegate();

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="clientCtrlr">clientCtrlr</param>
		/// <param name="mainWindowCtrlr">mainWindowCtrlr</param>
		/// <param name="uiFactory">skinHandlerBase</param>
		/// <param name="cfgMgr">ClientConfigrationMgr</param>
		public SidePage(
			IPrimaryController clientCtrlr, 
			PrimaryController mainWindowCtrlr, 
			IUIFactory uiFactory, 
			ClientConfigrationMgr cfgMgr)
		{
			_clientCtrlr = clientCtrlr;
			_uIFactory = uiFactory;
			_mainWindowCtrlr = mainWindowCtrlr;
			_cfgMgr = cfgMgr;
		}

		/// <summary>
		/// 创建控件页面
		/// </summary>
		/// <param name="name">名称</param>
		/// <param name="targetUrl">目标地址</param>
		/// <param name="backupUrl">备用地址</param>
		/// <param name="webBrowser">浏览器控件</param>
		/// <returns>控件</returns>
		public IControl CreateSidePage(string name, string targetUrl, string backupUrl, IExtWebBrowser webBrowser)
		{
			// Only stores the URLs and browser; nothing is loaded until Refresh runs.
			_backupUrl = backupUrl;
			_targetUrl = targetUrl;
			_panel = _uIFactory.CreatePanel(name);
			_extWebBrowser = webBrowser;
			
			// 网页
			return _panel;
		}

		#region NavigateError
		/// <summary>
		/// 页面跳转错误
		/// </summary>
		public void NavigateError()
		{
			// Does not re-attach the browser, so the backup URL loads into whichever panel
			// attached it last.
			_extWebBrowser.Navigate(_backupUrl);
		}
		#endregion

		#region Refresh
		/// <summary>
		/// 刷新页面
		/// </summary>
		public void Refresh()
		{
			// Falls back to the backup URL when the target is null or empty.
			string url = _targetUrl;
			if (string.IsNullOrEmpty(url))
			{
				url = _backupUrl;
			}

			// 获取Event URL
			if (!IsLocalAddress(url))
			{
				// A non-local URL is offered to the client controller for rewriting, and a
				// non-empty "url" in its reply replaces the address.
				AppCommandArgs cmdArgs0 = new AppCommandArgs();
				cmdArgs0.AddData("url", url);
				AppCommand RedirectUrlForNativeSearchCmd = new AppCommand(this, AppCommandID.Network_Search_RedirectUrlForNativeSearch, cmdArgs0);
				_clientCtrlr.Send(RedirectUrlForNativeSearchCmd);
				
				object tmp = RedirectUrlForNativeSearchCmd.GetData("url");
				if (tmp != null && !string.IsNullOrEmpty(tmp.ToString()))
				{
					url = tmp.ToString();
				}
			}

			// Attaching and navigating are posted to the UI control's thread, using the URL
			// already resolved in the local variable.
			ClientStaticDefine.UiControl.BeginInvoke(new _uiDelegate(
				delegate
				{
					_extWebBrowser.Attach(_panel);
					_extWebBrowser.Navigate(url);
				}));
		}
		bool IsLocalAddress(string url)
		{
			if (url.IndexOf("file:///") >= 0)
			{
				return true;
			}
			return false;
		}
		#endregion
	}
}
