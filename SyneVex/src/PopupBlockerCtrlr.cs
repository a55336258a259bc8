/*
 * Decides how each request to open a new browser window is handled: open it in a tab, open it in a
 * compact popup window, or block it and show an info bar. OnNewWindow2 and OnNewWindow3 classify a
 * request through IsBlock2 or IsBlock3, which read the shared extension settings (block switch,
 * level, allow list). A blocked request sets _instanceBar, _eventBrowser, _eventCmpWnd and
 * _eventPopupInTab, and the end of each handler reads them to call AddInfoBar. The info bar's
 * PermitPopup event marks the page so that CheckTempPopup lets later popups through. Initialize
 * must run before any handler.
 */
using VelleRa;
using ExtensionSetting = VelleRa.ExtensionSetting;
using BrowserEncryption = System.Windows.Forms.WebBrowserEncryptionLevel;
using VelleRa.Base;
using VelleRa.Common;
using SolsaVio;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
namespace SyneVex
{
	/// <summary>
	/// Bundles the inputs for IsBlock3; OnNewWindow3 fills WebBrowser and Flag from the event and
	/// leaves PpDisp at its default.
	/// </summary>
	public struct BlockParameter
	{
		public IExtWebBrowser WebBrowser;

		/// <summary>
		/// Raw new-window flags, tested bit by bit against NewWindowFlag and also compared as a
		/// whole value in IsBlock3.
		/// </summary>
		public ulong Flag;

		public object PpDisp;
	}

	public class PopupBlockerCtrlr
	{
		/// <summary>
		/// Allow-list prefixes that CheckChars strips before matching the rest against the host, so
		/// an entry "*.example.org" tests whether the host contains "example.org".
		/// </summary>
		private static readonly string WildcardPrefix = "*.";

		private static readonly string WwwPrefix = "www.";

		private PrimaryController _mainWindowCtrlr;

		private IPrimaryController _clientCtrlr;

		private IUIFactory _uIFactory;

		private ClientConfigrationMgr _cfgMgr;

		private TabControlMgr _tabControlMgr;

		/// <summary>
		/// Set only in OnNewWindow2's BlockInTab case; both handlers pass it to AddInfoBar.
		/// </summary>
		private ICompactWindow _eventCmpWnd;

		/// <summary>
		/// Set by the two block cases of OnNewWindow3 and passed to the info bar as
		/// IsPopupInTabPage; OnNewWindow2 leaves the earlier value.
		/// </summary>
		private bool _eventPopupInTab;

		private bool _instancePopup;

		/// <summary>
		/// Set to true when a request is blocked while the info bar is enabled, checked at the end
		/// of both handlers, and cleared only by AddInfoBar.
		/// </summary>
		private bool _instanceBar;

		private IExtWebBrowser _eventBrowser;

		/// <summary>
		/// This and the next settings properties read and write ExtensionSettingMgr directly, so a
		/// change takes effect for the next request.
		/// </summary>
		public bool IsPopupBlock
		{
			get
			{
				return this._cfgMgr.ExtensionSettingMgr.IsPopupBlock;
			}
			set
			{
				this._cfgMgr.ExtensionSettingMgr.IsPopupBlock = value;
			}
		}

		public bool IsSound
		{
			get
			{
				return this._cfgMgr.ExtensionSettingMgr.IsBlockPlaySound;
			}
			set
			{
				this._cfgMgr.ExtensionSettingMgr.IsBlockPlaySound = value;
			}
		}

		public bool IsShowInfoBar
		{
			get
			{
				return this._cfgMgr.ExtensionSettingMgr.IsUseBand;
			}
			set
			{
				this._cfgMgr.ExtensionSettingMgr.IsUseBand = value;
			}
		}

		public PopupBlockLevel PopupLevel
		{
			get
			{
				return this._cfgMgr.ExtensionSettingMgr.PopupLevel;
			}
			set
			{
				this._cfgMgr.ExtensionSettingMgr.PopupLevel = value;
			}
		}

		public ExtensionSetting.AllowCollection AllowUrl
		{
			get
			{
				return this._cfgMgr.ExtensionSettingMgr.AllowUrlList;
			}
		}

		public bool InstancePopup
		{
			get
			{
				return this._instancePopup;
			}
			set
			{
				this._instancePopup = value;
			}
		}

		/// <summary>
		/// Stores the collaborators that every handler dereferences, so it must be called before
		/// any event arrives.
		/// </summary>
		public void Initialize(IPrimaryController clientCtrlr, PrimaryController mainWindowCtrlr, IUIFactory factory, ClientConfigrationMgr cfgMgr, TabControlMgr tabControlMgr)
		{
			this._clientCtrlr = clientCtrlr;
			this._mainWindowCtrlr = mainWindowCtrlr;
			this._uIFactory = factory;
			this._cfgMgr = cfgMgr;
			this._tabControlMgr = tabControlMgr;
		}

		/// <summary>
		/// Replaces any existing info bar on the page the tab manager reports as current. It
		/// detaches the old panel from the browser that held it, builds a new BlockInfoCtrlr wired
		/// to this controller's permit and closing handlers, and attaches its panel to the given
		/// browser.
		/// </summary>
		public void AddInfoBar(IExtWebBrowser webBrowser, ICompactWindow cmpWindow, bool inTab)
		{
			BrowserTabPage browserTabPage = (BrowserTabPage)this._tabControlMgr.GetCurrentPage();
			if (browserTabPage.BlockInfoCtrlr != null)
			{
				browserTabPage.BlockInfoCtrlr.CurrentWebBrowser.RemoveBlocker();
				browserTabPage.BlockInfoCtrlr = null;
			}
			BlockInfoCtrlr blockInfoCtrlr = new BlockInfoCtrlr();
			blockInfoCtrlr.Initialize(this._mainWindowCtrlr, this._uIFactory, this._cfgMgr);
			// Static counter shared by all BlockInfoCtrlr instances.
			BlockInfoCtrlr.CurrentNum++;
			blockInfoCtrlr.IsPopupInTabPage = inTab;
			blockInfoCtrlr.CurrentUrl = CommonMethodsDefine.TryCreateUri(webBrowser.Url, UriKind.RelativeOrAbsolute);
			blockInfoCtrlr.BlockCompactWindow = cmpWindow;
			blockInfoCtrlr.CurrentWebBrowser = webBrowser;
			// Starts unpermitted, so CheckTempPopup returns None until the user permits popups
			// from the bar.
			blockInfoCtrlr.IsPopupTemp = false;
			blockInfoCtrlr.PermitPopup += new EventHandler(this.OnInfoBarPermitPopup);
			blockInfoCtrlr.Closing += new EventHandler(this.OnInfoBarClosing);
			browserTabPage.BlockInfoCtrlr = blockInfoCtrlr;
			webBrowser.AddBlocker(blockInfoCtrlr.BlockInfoBarPanel);
			// Cleared so that the next request adds a bar only if it is blocked again.
			this._instanceBar = false;
		}

		/// <summary>
		/// Handles the older event, which carries no URL or flags, so the decision uses the
		/// opener's URL. Any exception is logged and the request is cancelled.
		/// </summary>
		public void OnNewWindow2(object sender, AxWebBrowserNewWindow2EventArgs e)
		{
			try
			{
				IExtWebBrowser extWebBrowser = sender as IExtWebBrowser;
				ICompactWindow compatWindow;
				// If the result is null, IsBlock2 returns None, neither case below runs, and the
				// request is left as it is.
				Uri uri = CommonMethodsDefine.TryCreateUri(extWebBrowser.Url, UriKind.Absolute);
				BlockType blockType = this.IsBlock2(uri, extWebBrowser);
				switch (blockType)
				{
				case BlockType.InTab:
				{
					IMainTabPage newPage = this._tabControlMgr.CreateNewPage();
					((BrowserTabPage)newPage).Title = ResUtil.GetString(ResEnum.KeyValueList, "BrowserTabPage_Linking");
					// Returning the new tab's browser object through ppDisp makes the new window
					// load inside that tab.
					e.ppDisp = newPage.BodyControl.Application;
					break;
				}
				case BlockType.BlockInTab:
				{
					if (this.IsShowInfoBar)
					{
						this._instanceBar = true;
					}
					// Here BlockInTab does not cancel. A compact window is created and handed out
					// as ppDisp, and its window is kept in _eventCmpWnd for the info bar.
					compatWindow = this.NewCompactWindow2(e).CompatWindow;
					this._eventBrowser = extWebBrowser;
					this._eventCmpWnd = compatWindow;
					if (this.IsSound)
					{
						this.PlaySound();
					}
					break;
				}
				}
				if (this._instanceBar)
				{
					this.AddInfoBar(this._eventBrowser, this._eventCmpWnd, this._eventPopupInTab);
					this._tabControlMgr.BeforeNavigate += new EventHandler<AxWebBrowserBeforeNavigate2EventArgs>(this.OnCurrentPageBeforeNavigate);
				}
			}
			catch (Exception ex)
			{
				BrinovikTrace.Error(ex.ToString());
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Handles the newer event, which carries the target URL and flags. A request with zero
		/// flags and no URL is passed to the OnNewWindow2 logic instead.
		/// </summary>
		public void OnNewWindow3(object sender, AxWebBrowserNewWindow3EventArgs e)
		{
			if (e.Flags == 0uL && string.IsNullOrEmpty(e.Url))
			{
				this.OnNewWindow2(sender, e);
				return;
			}
			IExtWebBrowser extWebBrowser = (IExtWebBrowser)sender;
			BlockParameter blockParameter = default(BlockParameter);
			blockParameter.Flag = e.Flags;
			blockParameter.WebBrowser = extWebBrowser;
			switch (this.IsBlock3(blockParameter))
			{
			case BlockType.InTab:
				try
				{
					// OpenLinkPosition picks where a tab-style request opens. Tab and CurrentTab
					// both create a new page loaded with e.Url.
					switch (this._cfgMgr.CustomSettingMgr.OpenLinkPosition)
					{
					case OpenNewLink.Tab:
					case OpenNewLink.CurrentTab:
					{
						IMainTabPage mainTabPage = this._tabControlMgr.CreateNewPage(e.Url);
						e.ppDisp = mainTabPage.BodyControl.Application;
						break;
					}
					case OpenNewLink.Window:
					{
						// For Window, the embedded request is cancelled and the client controller
						// is asked to open a new main window. The URL defaults to about:blank when
						// the event has none.
						e.Cancel = true;
						string value = e.Url;
						if (string.IsNullOrEmpty(value))
						{
							value = "about:blank";
						}
						AppCommandArgs appCommandArgs = new AppCommandArgs();
						appCommandArgs.AddData("url", value);
						AppCommand appCommand = new AppCommand(this, CommandIds.CreateMainWindow, appCommandArgs);
						this._clientCtrlr.Send(appCommand);
						break;
					}
					}
				}
				catch (Exception ex)
				{
					BrinovikTrace.Error(ex.ToString());
					e.Cancel = true;
				}
				break;
			case BlockType.Compact:
			{
				// A compact popup with no URL or with about:blank (case-insensitive) is cancelled
				// without a window. The return also skips the info-bar step.
				if (string.IsNullOrEmpty(e.Url) || string.Compare(e.Url, "about:blank", true) == 0)
				{
					e.Cancel = true;
					return;
				}
				this._instancePopup = true;
				this.NewCompactWindow3(e);
				break;
			}
			// Both block cases cancel the request and differ only in _eventPopupInTab.
			// _eventCmpWnd is not updated here, so AddInfoBar receives whatever OnNewWindow2 last
			// stored there, or null.
			case BlockType.BlockInTab:
				if (this.IsShowInfoBar)
				{
					this._instanceBar = true;
				}
				e.Cancel = true;
				this._eventBrowser = extWebBrowser;
				this._eventPopupInTab = true;
				if (this.IsSound)
				{
					this.PlaySound();
				}
				break;
			case BlockType.BlockCompact:
				if (this.IsShowInfoBar)
				{
					this._instanceBar = true;
				}
				e.Cancel = true;
				this._eventBrowser = extWebBrowser;
				this._eventPopupInTab = false;
				if (this.IsSound)
				{
					this.PlaySound();
				}
				break;
			}
			// The info-bar step has its own try block, so a failure there is logged and the
			// request cancelled.
			try
			{
				if (this._instanceBar)
				{
					this.AddInfoBar(this._eventBrowser, this._eventCmpWnd, this._eventPopupInTab);
					this._tabControlMgr.BeforeNavigate += new EventHandler<AxWebBrowserBeforeNavigate2EventArgs>(this.OnCurrentPageBeforeNavigate);
				}
			}
			catch (Exception ex)
			{
				BrinovikTrace.Error(ex.ToString());
				e.Cancel = true;
			}
		}

		private BlockType CheckChars(string str, string isAllow, Uri uri, bool popup, bool newTab)
		{
			if (isAllow.Contains(str))
			{
				int index = isAllow.IndexOf(str);
				int length = str.Length;
				string value = isAllow.Substring(index + length, isAllow.Length - index - length);
				if (uri.Host.Contains(value))
				{
					popup = true;
					if (newTab)
					{
						return BlockType.InTab;
					}
					return BlockType.Compact;
				}
				return BlockType.None;
			}
			else
			{
				return BlockType.None;
			}
		}

		/// <summary>
		/// If the current page's info bar has been permitted, the request goes through: Compact for
		/// the exact compact flag value, InTab for tab-style requests, Compact otherwise. It
		/// returns None when there is no bar or it is not permitted.
		/// </summary>
		private BlockType CheckTempPopup(bool isInTab, bool isInCompact)
		{
			BrowserTabPage browserTabPage = (BrowserTabPage)this._tabControlMgr.GetCurrentPage();
			if (browserTabPage.BlockInfoCtrlr != null && browserTabPage.BlockInfoCtrlr.IsPopupTemp)
			{
				if (isInCompact)
				{
					return BlockType.Compact;
				}
				if (isInTab)
				{
					return BlockType.InTab;
				}
				return BlockType.Compact;
			}
			else
			{
				return BlockType.None;
			}
		}

		private BlockType CheckString(bool newTab, ref bool popup, Uri uri)
		{
			BlockType blockType = BlockType.None;
			foreach (string current in this.AllowCollectionToStringList(this.AllowUrl))
			{
				blockType = this.CheckChars(PopupBlockerCtrlr.WildcardPrefix, current, uri, popup, newTab);
				if (blockType != BlockType.None)
				{
					return blockType;
				}
				blockType = this.CheckChars(PopupBlockerCtrlr.WwwPrefix, current, uri, popup, newTab);
				if (blockType != BlockType.None)
				{
					return blockType;
				}
				if (uri.Host.Contains(current))
				{
					// A plain match sets the caller's popup through ref and picks InTab or Compact
					// from newTab.
					popup = true;
					if (newTab)
					{
						blockType = BlockType.InTab;
					}
					else
					{
						blockType = BlockType.Compact;
					}
					return blockType;
				}
			}
			return blockType;
		}

		/// <summary>
		/// Acts only when the sender is the current page's own bar. It marks the bar permitted and
		/// reloads the page without cache, so the page's popups reach CheckTempPopup again. Errors
		/// are only logged.
		/// </summary>
		private void OnInfoBarPermitPopup(object sender, EventArgs e)
		{
			try
			{
				BrowserTabPage browserTabPage = (BrowserTabPage)this._tabControlMgr.GetCurrentPage();
				if (browserTabPage.BlockInfoCtrlr == sender)
				{
					if (browserTabPage.BlockInfoCtrlr != null)
					{
						browserTabPage.BlockInfoCtrlr.IsPopupTemp = true;
						browserTabPage.Refresh(RefreshType.NoCache, false);
					}
				}
			}
			catch (Exception ex)
			{
				BrinovikTrace.Error(ex.ToString());
			}
		}

		/// <summary>
		/// Detaches the bar's panel and drops its controller, but only for the current page's own
		/// bar.
		/// </summary>
		private void OnInfoBarClosing(object sender, EventArgs e)
		{
			try
			{
				BrowserTabPage browserTabPage = (BrowserTabPage)this._tabControlMgr.GetCurrentPage();
				if (browserTabPage.BlockInfoCtrlr == sender)
				{
					if (browserTabPage.BlockInfoCtrlr != null)
					{
						browserTabPage.BlockInfoCtrlr.CurrentWebBrowser.RemoveBlocker();
						browserTabPage.BlockInfoCtrlr = null;
					}
				}
			}
			catch (Exception ex)
			{
				BrinovikTrace.Error(ex.ToString());
			}
		}

		private void OnCurrentPageBeforeNavigate(object sender, AxWebBrowserBeforeNavigate2EventArgs e)
		{
		}

		/// <summary>
		/// With blocking off, every request with a URL opens InTab, and an allow-list InTab match
		/// is kept. None or Compact becomes BlockInTab at Low level. At other levels it becomes
		/// BlockInTab while the opener is still loading and InTab once its ReadyState is Complete.
		/// Example: Normal level, page Complete, host not listed gives InTab.
		/// </summary>
		private BlockType IsBlock2(Uri uri, IExtWebBrowser webBrowser)
		{
			if (uri == null)
			{
				return BlockType.None;
			}
			bool popup = true;
			if (!this.IsPopupBlock)
			{
				return BlockType.InTab;
			}
			BlockType blockType = this.CheckString(true, ref popup, uri);
			switch (blockType)
			{
			case BlockType.None:
			case BlockType.Compact:
			{
				if (this.PopupLevel != PopupBlockLevel.Low)
				{
					if (webBrowser.ReadyState != WebBrowserReadyState.Complete)
					{
						blockType = BlockType.BlockInTab;
					}
					else
					{
						blockType = BlockType.InTab;
					}
				}
				else
				{
					blockType = BlockType.BlockInTab;
				}
				break;
			}
			}
			return blockType;
		}

		/// <summary>
		/// With blocking off, the flags alone pick Compact or InTab. With blocking on, the ladder
		/// is: the allow list (absolute URLs only), then temporary permission from the info bar,
		/// then the level rules, which OverrideKey skips.
		/// </summary>
		private BlockType IsBlock3(BlockParameter parameter)
		{
			bool isPopupBlock = this.IsPopupBlock;
			Uri uri = CommonMethodsDefine.TryCreateUri(parameter.WebBrowser.Url, UriKind.RelativeOrAbsolute);
			// isInTab holds when there are no flags at all, or when both UserFirstInited and UserInited are set.
			// It then selects tab placement over a compact window.
			bool isInTab = parameter.Flag == 0uL || (((NewWindowFlag)parameter.Flag & NewWindowFlag.UserFirstInited) == NewWindowFlag.UserFirstInited && ((NewWindowFlag)parameter.Flag & NewWindowFlag.UserInited) == NewWindowFlag.UserInited);
			// Holds only when the whole flag value equals this exact constant; any other
			// combination leaves it false.
			bool isInCompact = parameter.Flag == 262150uL;
			// With OverrideKey set, popup starts true and the level switch below is skipped.
			bool popup = ((NewWindowFlag)parameter.Flag & NewWindowFlag.OverrideKey) == NewWindowFlag.OverrideKey;
			BlockType result;
			if (!isPopupBlock)
			{
				if (isInCompact)
				{
					result = BlockType.Compact;
				}
				else
				{
					if (isInTab)
					{
						result = BlockType.InTab;
					}
					else
					{
						result = BlockType.Compact;
					}
				}
			}
			else
			{
				BlockType blockType = (uri != null && uri.IsAbsoluteUri) ? this.CheckString(isInTab, ref popup, uri) : BlockType.None;
				if (blockType != BlockType.None)
				{
					result = blockType;
				}
				else
				{
					blockType = this.CheckTempPopup(isInTab, isInCompact);
					if (blockType != BlockType.None)
					{
						result = blockType;
					}
					else
					{
						if (!popup)
						{
							// Example at Normal with flags UserInited|UserFirstInited (6): isInTab
							// is true, so popup becomes true, and since the HtmlDialog bit is
							// absent the result is InTab. At Low, every request not allowed
							// earlier is blocked.
							switch (this.PopupLevel)
							{
							case PopupBlockLevel.High:
								// a page of a secure site (a plain page is Insecure)
								if (parameter.WebBrowser.EncryptionLevel != BrowserEncryption.Insecure)
								{
									popup = true;
								}
								else if (isInTab)
								{
									popup = true;
								}
								else
								{
									if (isInCompact)
									{
										return BlockType.Compact;
									}
									return BlockType.BlockCompact;
								}
								break;
							case PopupBlockLevel.Normal:
								if (isInCompact)
								{
									return BlockType.Compact;
								}
								if (isInTab)
								{
									popup = true;
								}
								else
								{
									return BlockType.BlockCompact;
								}
								break;
							case PopupBlockLevel.Low:
								if (isInTab)
								{
									return BlockType.BlockInTab;
								}
								return BlockType.BlockCompact;
							}
						}
						if (popup)
						{
							// Any request without the HtmlDialog bit goes to a tab. Only requests with
							// that bit that are not tab-style (isInTab false, or the exact isInCompact
							// value) open compact.
							if ((isInTab && !isInCompact) || ((NewWindowFlag)parameter.Flag & NewWindowFlag.HtmlDialog) != NewWindowFlag.HtmlDialog)
							{
								result = BlockType.InTab;
							}
							else
							{
								result = BlockType.Compact;
							}
						}
						else
						{
							// Reached only when popup is still false, that is when PopupLevel
							// matches none of the three cases.
							result = BlockType.BlockCompact;
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Creates a compact window, navigates it to the request's URL and returns its browser
		/// through ppDisp. Its own NewWindow3 event is routed back here, so popups opened from the
		/// popup follow the same rules.
		/// </summary>
		private CompactWindowCtrlr NewCompactWindow3(AxWebBrowserNewWindow3EventArgs e)
		{
			CompactWindowCtrlr compactWindowCtrlr = new CompactWindowCtrlr();
			compactWindowCtrlr.Initialize(this._mainWindowCtrlr, this._uIFactory, this);
			compactWindowCtrlr.ExtWebBrowser.Navigate(e.Url);
			compactWindowCtrlr.ExtWebBrowser.RegisterAsBrowser = true;
			e.ppDisp = compactWindowCtrlr.ExtWebBrowser.Application;
			compactWindowCtrlr.Manager = this;
			compactWindowCtrlr.ExtWebBrowser.AxNewWindow3 += new EventHandler<AxWebBrowserNewWindow3EventArgs>(this.OnNewWindow3);
			return compactWindowCtrlr;
		}

		/// <summary>
		/// Same as NewCompactWindow3 but without navigating, since the older event carries no URL.
		/// </summary>
		private CompactWindowCtrlr NewCompactWindow2(AxWebBrowserNewWindow2EventArgs e)
		{
			CompactWindowCtrlr compactWindowCtrlr = new CompactWindowCtrlr();
			compactWindowCtrlr.Initialize(this._mainWindowCtrlr, this._uIFactory, this);
			compactWindowCtrlr.ExtWebBrowser.RegisterAsBrowser = true;
			e.ppDisp = compactWindowCtrlr.ExtWebBrowser.Application;
			compactWindowCtrlr.Manager = this;
			compactWindowCtrlr.ExtWebBrowser.AxNewWindow3 += new EventHandler<AxWebBrowserNewWindow3EventArgs>(this.OnNewWindow3);
			return compactWindowCtrlr;
		}

		/// <summary>
		/// Copies each allow entry's Value in order; an empty collection gives an empty list.
		/// </summary>
		private List<string> AllowCollectionToStringList(ExtensionSetting.AllowCollection ac)
		{
			List<string> list = new List<string>();
			for (int i = 0; i < ac.Count; i++)
			{
				list.Add(ac[i].Value);
			}
			return list;
		}

		/// <summary>
		/// Loads the embedded sound resource and plays it with SoundPlayer.Play, which does not
		/// wait for playback to finish.
		/// </summary>
		private void PlaySound()
		{
			Stream stream = ResUtil.GetStream(ResEnum.KeyValueList, "PopupBlocked");
			System.Media.SoundPlayer soundPlayer = new System.Media.SoundPlayer(stream);
			soundPlayer.Play();
		}
	}
}
