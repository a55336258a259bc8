/*
 * Implements the page lifecycle and the commands that act on the browser pages held by the tab
 * header controller. Page creation funnels into CreateNewPage(index, url, show, forceCreate,
 * saveTitle). That method can reuse a blank or error current page; otherwise it builds a wired
 * page with CreateDetachedEmptyPage and inserts it through AddPage. Closing goes through
 * ClosePage, which lets RemovePage decide whether the page actually leaves and disposes it only if
 * it did. UndoClose reopens the entries that RemovePage records. Most remaining members forward
 * one call to the current page's BodyControl, so they act on whichever tab is in front.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using VelleRa.Base;
using VelleRa.Common;
using SolsaVio;

using Microsoft.Win32;

namespace SyneVex
{
	/// <summary>
	/// TabControlMgr 的摘要说明。
	/// </summary>
	public partial class TabControlMgr
	{
        #region 功能相关函数
        /// <summary>
        /// 创建一个页面
        /// </summary>
        /// <param name="index"></param>
        /// <param name="url"></param>
        /// <param name="show"></param>
        /// <param name="forceCreate"></param>
        /// <param name="saveTitle"></param>
        /// <returns></returns>
        public IMainTabPage CreateNewPage(int index, string url, bool show, bool forceCreate, bool saveTitle)
        {
            // A null or empty URL becomes about:blank. Once the page count reaches the configured
            // MaxPageCount, the method returns null, so callers must expect a null page.
            if (string.IsNullOrEmpty(url))
                url = "about:blank";

            // A blank page is always shown, so a new empty tab never opens in the background.
            if (url.Length == 0 || string.Compare(url, "about:blank", true) == 0)
                show = true;

            //如果当前页面数等于主配置文件中规定最大页面数，则返回
            if (_tabHeaderCtrlr.BrowserTabCtrl.PageCount >= this._cfgMgr.CustomSettingMgr.MaxPageCount)
                return null;

            // validUrl is what gets navigated and stored in Url. The raw url is what goes into
            // UserUrl when saveTitle is set.
            string validUrl = CommonMethodsDefine.Validater(url);


            // Without forceCreate, a current page that is blank or showing an error is reused. It
            // gets the placeholder title, navigates in place, and is returned instead of a new
            // page.
            if (forceCreate == false)
            {
                BrowserTabPage firstPage = (BrowserTabPage)_tabHeaderCtrlr.CurrentPage;

                if (firstPage != null)
                {
                    if (firstPage.Url == "about:blank" || firstPage.IsErrorPage == true)
                    {
                        firstPage.Title = ResUtil.GetString(ResEnum.COMMON, "BrowserTabPage_Linking");
                        firstPage.Url = validUrl;
                        CurrentPageNavigate(validUrl, saveTitle);
                        return firstPage;
                    }
                }
            }
            BrowserTabPage tabPage = null;

            // The page comes back with all its event handlers wired but is not yet in the tab
            // control. AddPage inserts it at the requested index.
            tabPage = (BrowserTabPage)CreateDetachedEmptyPage();

            //update user url
            tabPage.UserUrl = string.Empty;

            AddPage(index, tabPage, show);

            // The split container's theme is reapplied after each insertion.
            _split.SetTheme();

            if (saveTitle)
            {
                //创建新窗口载入状态赋值和设置连接字符串
                tabPage.UserUrl = url;
            }

            // A URL starting with "feed" first loads about:blank before the real navigation below.
            if (validUrl.Substring(0, 4) == "feed")
            {
                tabPage.WebBrowser.Navigate("about:blank");
            }

            tabPage.Title = ResUtil.GetString(ResEnum.COMMON, "BrowserTabPage_Linking");
            tabPage.Url = validUrl;

            // The configured percentage becomes a factor. Example: a NewPageZoomPercent of 125
            // sets Zoom to 1.25.
            float newWindowZoomPercent = this._cfgMgr.CustomSettingMgr.NewPageZoomPercent;
            tabPage.Zoom = newWindowZoomPercent / 100;

            tabPage.WebBrowser.Navigate(validUrl);

            // A blank page sends AddressBarActivationCommand through the main window controller.
            // Other pages get focus only when shown, because SetFocus focuses the current page,
            // which would be another tab for a page opened in the background.
            if (string.Compare("about:blank", url, true) == 0)
            {
                AppCommand command = new AppCommand(this, AddressBarActivationCommand, AppCommandArgs.Empty);
                _mainWindowCtrlr.Send(command);
            }
            else
            {
                if (show == true)
                {
                    SetFocus();
                }
            }

            return tabPage;
        }

        /// <summary>
        /// The new page goes directly after the front page, and its activation follows the
        /// ActivationNew setting. Example: with the front page at index 2, it is inserted at 3.
        /// </summary>
        public IMainTabPage CreateNewPage(string url, bool forceCreate, bool saveTitle)
        {
            bool show = this._cfgMgr.CustomSettingMgr.ActivationNew;
            return CreateNewPage(this._tabHeaderCtrlr.BrowserTabCtrl.GetFrontPageIndex() + 1, url, show, forceCreate, saveTitle);
        }

        /// <summary>
        /// 创建一个新页面
        /// </summary>
        /// <param name="url">新页面对应的资源地址</param>
        /// <param name="forceCreate"></param>
        /// <returns>新创建的页面</returns>
        public IMainTabPage CreateNewPage(string url, bool forceCreate)
        {
            return CreateNewPage(url, forceCreate, false);
        }

        /// <summary>
        /// Neither forces a new tab nor stores the user URL, so a blank or error current page is
        /// reused when there is one.
        /// </summary>
        public IMainTabPage CreateNewPage(string url)
        {
            return CreateNewPage(url, false);
        }

        public IMainTabPage CreateNewPage(int index, string url)
        {
            bool show = this._cfgMgr.CustomSettingMgr.ActivationNew;
            return this.CreateNewPage(index, url, show, false, false);
        }

        /// <summary>
        /// CreateNewPage-创建一个新页面的重载，使用用户设置中心页面激活方式为默认值
        /// （主页面选项卡激活时如何操作游览器中默认网址和后退项的处理）
        /// </summary>
        /// <returns></returns>
        public IMainTabPage CreateNewPage(bool forceCreate)
        {
            // With about:blank as the URL, the page is always shown and the address bar is
            // activated.
            return CreateNewPage("about:blank", forceCreate);
        }

        public IMainTabPage CreateNewPage()
        {
            return CreateNewPage(false);
        }

        /// <summary>
        /// RssReader创建新页函数
        /// 使rss资源以Html形式展现于页面
        /// </summary>
        /// <param name="title">新建页的形式</param>
        /// <param name="url">StreamReader的url</param>
        /// <param name="rssHtmlDoc">Html形式StreamReader</param>
        public IMainTabPage CreateRssPage(string title, string url, string rssHtmlDoc)
        {
            // Returns null when either the URL or the HTML is empty, without creating or changing
            // any page.
            if (string.IsNullOrEmpty(url) || string.IsNullOrEmpty(rssHtmlDoc))
                return null;

            IMainTabPage tabPageExtWebBrowser;

            // As in CreateNewPage, a blank current page (compared case-insensitively here) or an
            // error page is reused. Its Url and Title are replaced and the HTML is written into
            // its document instead of navigating.
            if (((BrowserTabPage)GetCurrentPage()).Url.Equals("about:blank", StringComparison.OrdinalIgnoreCase) ||
                ((BrowserTabPage)GetCurrentPage()).IsErrorPage)
            {
                tabPageExtWebBrowser = GetCurrentPage();
                ((BrowserTabPage)GetCurrentPage()).Url = url;
                ((BrowserTabPage)GetCurrentPage()).Title = title;
                tabPageExtWebBrowser.BodyControl.DocumentInnerText = rssHtmlDoc;

            }
            else
            {
                // Otherwise a new page is inserted after the front page, following ActivationNew.
                // The HTML is written only after AddPage has placed it.
                tabPageExtWebBrowser = CreateDetachedEmptyPage();
                (tabPageExtWebBrowser as BrowserTabPage).Url = url;
                (tabPageExtWebBrowser as BrowserTabPage).Title = title;

                bool show = this._cfgMgr.CustomSettingMgr.ActivationNew;
                int index = this._tabHeaderCtrlr.BrowserTabCtrl.GetFrontPageIndex() + 1;

                AddPage(index, tabPageExtWebBrowser, show);

                tabPageExtWebBrowser.BodyControl.DocumentInnerText = rssHtmlDoc;
            }
            return tabPageExtWebBrowser;
        }

        /// <summary>
        /// 在指定索引位置添加一个Page
        /// </summary>
        /// <param name="index">添加的位置</param>
        /// <param name="page">添加的页面</param>
        /// <param name="show">true 则立即显示</param>
        /// <history>
        /// 2006-4-29  旧TabControl与现TabControl不一样，添加相应的处理部分
        /// </history>
        public void AddPage(int index, IMainTabPage page, bool show)
        {
            // An index equal to PageCount appends; a larger index is ignored without notice.
            // Example: with 4 pages, index 4 appends and index 5 does nothing.
            if (page == null || index > _tabHeaderCtrlr.BrowserTabCtrl.PageCount)
                return;

            _tabHeaderCtrlr.BrowserTabCtrl.AddPage(index, page, show);
        }

        /// <summary>
        /// 在最后位置添加一个Page(主要用于改变PageLayout为拆分态时的新增功能)
        /// </summary>
        /// <param name="page">添加的页面</param>
        public void AddPage(IMainTabPage page)
        {
            if (page == null)
                return;

            // Appends at the end, without a show flag.
            _tabHeaderCtrlr.BrowserTabCtrl.AddPage(page);
        }

        /// <summary>
        /// Unlike CreateNewPage, this inserts a page after the front page without navigating it
        /// anywhere.
        /// </summary>
        public IMainTabPage CreateEmptyPage()
        {
            IMainTabPage tabPageExtWebBrowser = CreateDetachedEmptyPage();

            bool show = this._cfgMgr.CustomSettingMgr.ActivationNew;
            int index = this._tabHeaderCtrlr.BrowserTabCtrl.GetFrontPageIndex() + 1;

            AddPage(index, tabPageExtWebBrowser, show);

            return tabPageExtWebBrowser;
        }

        /// <summary>
        /// 打开主页
        /// </summary>
        public void CreateHomePage()
        {
            // GetHomePageUrl falls back to about:blank, so this can open an empty tab.
            CreateNewPage(GetHomePageUrl());
        }

		public void CreatePasteBoradPage()
		{

			// Clipboard text that is null, empty or only whitespace is ignored. Anything else goes
			// to CreateNewPage as a URL, which may reuse a blank current page.
			string url = Clipboard.GetText(TextDataFormat.Text);

			if (url == null || url.Trim().Length <= 0)
				return;

			CreateNewPage(url);
		}

        /// <summary>
        /// 重载游览器跳转
        /// </summary>
        /// <param name="url"></param>
        /// <param name="saveTitle"></param>
        public void CurrentPageNavigate(string url, bool saveTitle)
        {
            // Always acts on the current page. UserUrl is cleared and refilled only when saveTitle
            // is set, so a navigation without saveTitle drops the previous value.
            if (string.IsNullOrEmpty(url))
                url = "about:blank";

            string validUrl = CommonMethodsDefine.Validater(url);

            BrowserTabPage tpExtWebBrowser = (BrowserTabPage)_tabHeaderCtrlr.CurrentPage;

            tpExtWebBrowser.UserUrl = string.Empty;

            if (saveTitle)
            {
                tpExtWebBrowser.UserUrl = url;
            }


            // The error flag is cleared before navigating, so CreateNewPage and CreateRssPage
            // judge this page by its Url alone when deciding whether to reuse it.
            if (tpExtWebBrowser.IsErrorPage)
            {
                tpExtWebBrowser.IsErrorPage = false;
            }

            // The info bar is removed, and Url and the placeholder title are set before Navigate,
            // so the tab shows the target while it loads.
            tpExtWebBrowser.RemoveInfoBar();
            tpExtWebBrowser.Url = validUrl;
            tpExtWebBrowser.Title = ResUtil.GetString(ResEnum.COMMON, "BrowserTabPage_Linking");
            tpExtWebBrowser.WebBrowser.Navigate(validUrl);

            //激活当前页框架显示
            SetFocus();
        }

        /// <summary>
        /// 关闭所有Page
        /// </summary>
        public void CloseAllPage()
        {
            try
            {
                // Pages are closed from the last index down, so each removal only shifts pages
                // already visited. Locked pages stay, and RemovePage may keep or replace a final
                // blank page.
                for (int i = _tabHeaderCtrlr.BrowserTabCtrl.PageCount - 1; i >= 0; i--)
                    ClosePage(i);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 拆分所有Page
        /// </summary>
        public void DetachAllPage()
        {
            try
            {
                // Uses the same backward walk as CloseAllPage. When the last page is detached,
                // DetachPage creates a fresh blank page.
                for (int i = _tabHeaderCtrlr.BrowserTabCtrl.PageCount - 1; i >= 0; i--)
                    DetachPage(i);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 关闭所有Page(除了指定的页)
        /// </summary>
        /// <param name="index"></param>
        public void CloseAllPageExceptIndex(int index)
        {
            //删除当前页面以外的页面
            IMainTabPage currentPage = _tabHeaderCtrlr.BrowserTabCtrl.GetPage(index);

            // The kept page is compared by reference, and the walk runs from the end so that
            // indices still to be visited do not shift. Locked pages also survive because
            // RemovePage refuses them.
            for (int i = _tabHeaderCtrlr.BrowserTabCtrl.PageCount - 1; i >= 0; i--)
            {
                if (_tabHeaderCtrlr.BrowserTabCtrl.GetPage(i) != currentPage)
                    ClosePage(i);
            }
        }

        /// <summary>
        /// 关闭所有页(除了当前页)
        /// </summary>
        public void CloseAllPageExceptIndex()
        {
            // Keeps the current page and closes every other one that RemovePage allows.
            int index = _tabHeaderCtrlr.CurrentPageIndex;
            CloseAllPageExceptIndex(index);
        }

        /// <summary>
        /// 关闭当前页
        /// </summary>
        public void ClosePage()
        {
            // Closes the front page.
            ClosePage(_tabHeaderCtrlr.BrowserTabCtrl.GetFrontPageIndex());
        }

        /// <summary>
        /// 关闭索引指定的Page
        /// </summary>
        /// <param name="index"></param>
		public void ClosePage(int index)
        {
            #region 关闭页面

            // The page is fetched before removal because RemovePage may refuse it: a locked page,
            // or a single blank page without history. The page is disposed only when it no longer
            // sits at index, so a page that stays in place is not disposed.
            BrowserTabPage closingPage = (BrowserTabPage)_tabHeaderCtrlr.BrowserTabCtrl.GetPage(index);

            RemovePage(index, false);

            if (index >= _tabHeaderCtrlr.BrowserTabCtrl.PageCount ||
                _tabHeaderCtrlr.BrowserTabCtrl.GetPage(index) != closingPage)
            {
                closingPage.Dispose();
            }

            //内存优化
            MemoryManager.MemoryOptimize();

            #endregion
        }

        /// <summary>
        /// 拆分索引指定的Page
        /// </summary>
        /// <param name="index"></param>
        public void DetachPage(int index)
        {
			// If no page is left afterwards, a blank one is created so the tab control always has
			// a page.
			_tabHeaderCtrlr.BrowserTabCtrl.DetachPage(index, false);

            if (_tabHeaderCtrlr.BrowserTabCtrl.PageCount == 0)
            {
                CreateNewPage();
            }
        }

		/// <summary>
		/// 拆分指定页
		/// </summary>
		/// <param name="page"></param>
		public void DetachPage(IMainTabPage page)
		{
			// Same as DetachPage(int), for a page given by reference.
			_tabHeaderCtrlr.BrowserTabCtrl.DetachPage(page);

			if (_tabHeaderCtrlr.BrowserTabCtrl.PageCount == 0)
			{
				CreateNewPage();
			}
		}

        /// <summary>
        /// 显示索引指定的页
        /// </summary>
        /// <param name="index"></param>
		public void ShowPage(int index)
        {
            // Clamps the index. Past the end goes to the last page, -1 also means the last page,
            // and any other negative goes to the first. Example: with 5 pages, 7 and -1 both show
            // index 4, and -3 shows index 0.
            if (index >= _tabHeaderCtrlr.BrowserTabCtrl.PageCount)
            {
                index = _tabHeaderCtrlr.BrowserTabCtrl.PageCount - 1;
            }

            if (index < 0)
            {
                if (index == -1)
                {
                    index = _tabHeaderCtrlr.BrowserTabCtrl.PageCount - 1;
                }
                else
                {
                    index = 0;
                }
            }
            _tabHeaderCtrlr.BrowserTabCtrl.ShowPage(index);
        }

        /// <summary>
        /// 根据向量显示相邻项
        /// </summary>
        /// <param name="offset"></param>
        public void ShowOffsetPage(int offset)
        {
            // Moves by offset from the front page and wraps at the ends. A step past either end
            // lands on the opposite end rather than wrapping by the remainder. Example: with 5
            // pages, -1 from index 0 gives 4, and +3 from index 3 gives 0.
            int index = _tabHeaderCtrlr.BrowserTabCtrl.GetFrontPageIndex();
            index += offset;

            if (index < 0)
            {
                index = _tabHeaderCtrlr.BrowserTabCtrl.PageCount - 1;
            }
            else if (index >= _tabHeaderCtrlr.BrowserTabCtrl.PageCount)
            {
                index = 0;
            }

            ShowPage(index);
        }

        /// <summary>
        /// 显示向右一项
        /// </summary>
        public void ShowRightPage()
        {
            ShowOffsetPage(1);
        }

        /// <summary>
        /// 显示左边一项
        /// </summary>
        public void ShowLeftPage()
        {
            ShowOffsetPage(-1);
        }

        /// <summary>
        /// 获取当前页面
        /// </summary>
        /// <returns></returns>
        public IMainTabPage GetCurrentPage()
        {
            return _tabHeaderCtrlr.BrowserTabCtrl.GetFrontPage();
        }

        /// <summary>
        /// 创建快捷键
        /// </summary>
		public void CreateShortCut()
		{
			// This and the following commands forward to the current page's BodyControl, so they
			// act on the front tab only.
			_tabHeaderCtrlr.CurrentPage.BodyControl.CreateShortCut();
		}

        /// <summary>
        /// 获取脱机状态
        /// </summary>
        /// <returns></returns>
		public bool GetOfflineStatus()
		{
			return _tabHeaderCtrlr.CurrentPage.BodyControl.Offline;
		}

        /// <summary>
        /// 撤消关闭指定项
        /// </summary>
        /// <param name="index"></param>
		public void UndoClose(int index)
		{
			// Out-of-range indexes are ignored. Entry 0 is the most recently closed page, because
			// RemovePage inserts at the front.
			if (index < _undoHistory.Count && index >= 0)
			{
				// Reopens only the URL; the entry's title and image are not used here. The entry
				// is removed after reopening, and when the list becomes empty, listeners get
				// UndoListEventArgs(false).
				CreateNewPage(_undoHistory[index].Url);
				_undoHistory.RemoveAt(index);
				if (_undoHistory.Count == 0)
				{
					UndoListEventArgs e = new UndoListEventArgs(false);
					if (UndoHistroyStatusChanged != null)
					{
						UndoHistroyStatusChanged(this, e);
					}
				}
			}
		}

        /// <summary>
        /// 撤消关闭
        /// </summary>
		public void UndoClose()
		{
			// Reopens the most recently closed page.
			UndoClose(0);
		}
        #endregion


        #region Input Command,in fact, we can use binding technology to do this.
        /// <summary>
		/// 拷贝
		/// </summary>
		public void Copy()
		{
			_tabHeaderCtrlr.CurrentPage.BodyControl.Copy();
		}

        /// <summary>
        /// 剪切
        /// </summary>
		public void Cut()
		{
			_tabHeaderCtrlr.CurrentPage.BodyControl.Cut();
		}

        /// <summary>
        /// 粘贴
        /// </summary>
		public void Paste()
		{
			_tabHeaderCtrlr.CurrentPage.BodyControl.Paste();
		}

        /// <summary>
        /// 查找
        /// </summary>
		public void Find()
		{
			_tabHeaderCtrlr.CurrentPage.BodyControl.Find();
		}
        #endregion

        #region 获取信息
        /// <summary>
        /// 获取当前文档的标题
        /// </summary>
        /// <returns>当前文档的标题</returns>
		public string GetCurrentDocumentTitle()
		{
			return _tabHeaderCtrlr.CurrentPage.BodyControl.Title;
		}

        /// <summary>
        /// 获取当前字符编码
        /// </summary>
        /// <returns>字符编码</returns>
		public string GetEncoding()
		{
			return _tabHeaderCtrlr.CurrentPage.BodyControl.GetEncoding();
		}

        /// <summary>
        /// 获取当前页面字体大小
        /// </summary>
        /// <returns></returns>
        public AxWebBrowserTextSize GetFontSize()
		{
            return _tabHeaderCtrlr.CurrentPage.BodyControl.GetTextSize();
		}

        /// <summary>
        /// 获取撤消栈列表
        /// </summary>
        /// <returns></returns>
		public List<UndoHistoryItem> GetUndoList()
		{
			// Returns the live list itself, so the caller sees later changes, and any change the
			// caller makes alters the undo stack.
			return _undoHistory;
		}

        /// <summary>
        /// 获取所有 游览器历史链接
        /// </summary>
        /// <returns></returns>
		public List<TravelItem> GetAllTravelLogs()
		{
			return _tabHeaderCtrlr.CurrentPage.BodyControl.GetAllTravelLogs();
		}
        #endregion
		
        #region 导航操作
        /// <summary>
        /// 后退
        /// </summary>
		public void GoBack()
		{
			_tabHeaderCtrlr.CurrentPage.BodyControl.GoBack();
		}
		
        /// <summary>
        /// 前进
        /// </summary>
		public void GoForward()
		{
			_tabHeaderCtrlr.CurrentPage.BodyControl.GoForward();
		}

		public void MailSendUrl()
		{
			_tabHeaderCtrlr.CurrentPage.BodyControl.EmailUrl();
		}

        /// <summary>
        /// 从历史记录列表项加载项
        /// </summary>
        /// <param name="index">历史记录列表项索引</param>
		public void NavigateFromHistory(int index)
		{
			_tabHeaderCtrlr.CurrentPage.BodyControl.NavigateFromHistory(index);
		}

		public void PageSetup()
		{
			_tabHeaderCtrlr.CurrentPage.BodyControl.PageSetup();
		}

		/// <summary>
		/// 打印
		/// </summary>
		public void Print()
		{
			_tabHeaderCtrlr.CurrentPage.BodyControl.Print();
		}

		public void PrintPreview()
		{
			_tabHeaderCtrlr.CurrentPage.BodyControl.PrintPreview();
		}

        /// <summary>
        /// 获取页面地址列表
        /// </summary>
        /// <returns>对象列表</returns>
		public List<string> GetAllUrls()
		{
            // Collects the body URL of every page in tab order, skipping empty ones and
            // about:blank in any letter case.
            List<string> urlList = new List<string>();
			for (int i = 0; i < _tabHeaderCtrlr.BrowserTabCtrl.PageCount; i++)
			{
				// Reads the body control's Url, while GetCurrentPageInfo reads the Url stored on
				// the page object.
				IExtWebBrowser page = _tabHeaderCtrlr.BrowserTabCtrl.GetPage(i).BodyControl;
				string s = page.Url;
                if (!string.IsNullOrEmpty(s) && string.Compare("about:blank", s, true) != 0)
				{
                    urlList.Add(s);
				}
			}
			return urlList;
		}

		#endregion
		
        #region 页面操作
        /// <summary>
        /// 刷新当前页面
        /// </summary>
        public void CurrentPageRefresh(RefreshType type)
        {
            // The cast assumes the front page is a BrowserTabPage. Every call to Refresh in this
            // file passes true as the second argument.
            BrowserTabPage tabPageExtWebBrowser = (BrowserTabPage)GetCurrentPage();
            tabPageExtWebBrowser.Refresh(type, true);
        }

        /// <summary>
        /// 刷新
        /// </summary>
        public void Refresh()
        {
            CurrentPageRefresh(RefreshType.Normal);
        }

        /// <summary>
        /// 刷新指定页
        /// </summary>
        /// <param name="i"></param>
        public void Refresh(int i)
        {
            // The page at the given index is refreshed whether or not it is the front tab.
            BrowserTabPage tpExtWebBrowser = (BrowserTabPage)_tabHeaderCtrlr.BrowserTabCtrl.GetPage(i);
            tpExtWebBrowser.Refresh(RefreshType.Normal, true);
        }

        /// <summary>
        /// 刷新全部页
        /// </summary>
        public void RefreshAll()
        {
            // Refreshes the pages one by one by index.
            for (int i = 0; i < _tabHeaderCtrlr.BrowserTabCtrl.PageCount; i++)
                Refresh(i);
        }

        /// <summary>
        /// 另存为
        /// </summary>
		public void SaveAs()
		{
			_tabHeaderCtrlr.CurrentPage.BodyControl.SaveAs();
		}

        /// <summary>
        /// 全选
        /// </summary>
		public void SelectAll()
		{
			_tabHeaderCtrlr.CurrentPage.BodyControl.SelectAll();
		}

        /// <summary>
        /// 设置编码格式
        /// </summary>
        /// <param name="str"></param>
		public void SetEncoding(string str)
		{
			_tabHeaderCtrlr.CurrentPage.BodyControl.SetEncoding(str);
		}

        /// <summary>
        /// 设置字体大小
        /// </summary>
        /// <param name="size"></param>
		public void SetFontSize(AxWebBrowserTextSize size)
		{
			_tabHeaderCtrlr.CurrentPage.BodyControl.SetTextSize(size);
		}

        /// <summary>
        /// 设置脱机状态
        /// </summary>
		public void SetOfflineStatus()
		{
			// Toggles the current page's offline mode rather than setting a given state.
			_tabHeaderCtrlr.CurrentPage.BodyControl.Offline = !(_tabHeaderCtrlr.CurrentPage.BodyControl.Offline);
		}

        /// <summary>
        /// 停止
        /// </summary>
		public void Stop()
		{
			_tabHeaderCtrlr.CurrentPage.BodyControl.Stop();
		}

        /// <summary>
		/// 停止所有页
		/// </summary>
		public void StopAll()
		{
			// Stops loading in every page, not just the current one.
			for (int i = 0; i < _tabHeaderCtrlr.BrowserTabCtrl.PageCount; i++)
			{
				_tabHeaderCtrlr.BrowserTabCtrl.GetPage(i).BodyControl.Stop();
			}
		}

        /// <summary>
        /// 查看文档属性
        /// </summary>
		public void ViewPageProperty()
		{
			_tabHeaderCtrlr.CurrentPage.BodyControl.ShowPropertyDialog();
		}

        /// <summary>
        /// 查看源文档
        /// </summary>
		public void ViewSource()
		{
			_tabHeaderCtrlr.CurrentPage.BodyControl.ViewSource();
		}

        /// <summary>
        /// 显示 Internet 设置窗口
        /// </summary>
		public void ShowInterneOption()
		{
			_tabHeaderCtrlr.CurrentPage.BodyControl.InternetSetttingDialog();
		}
        #endregion

        /// <summary>
        /// 获取当前页信息
        /// </summary>
        /// <returns></returns>
		public PageInformation GetCurrentPageInfo()
		{
			// Takes Url and Title from the page object, not from its body control as
			// GetCurrentDocumentTitle does.
			BrowserTabPage pagei = (BrowserTabPage)_tabHeaderCtrlr.CurrentPage;

			PageInformation info = new PageInformation(pagei.Url, pagei.Title);

			return info;
		}

        /// <summary>
        /// 获取当前页在页面历史纪录缓存中的位置
        /// </summary>
        /// <returns></returns>
		public int GetCurrentPageHistroyIndex()
		{
			return 0;
		}

        /// <summary>
        /// 激活游览器控件
        /// </summary>
        public void SetFocus()
        {
            try
            {
                // Focus goes to the current page's body only while the manager is active, and
                // setting IsActive to true calls this method again. A missing current page returns
                // quietly, and any exception is logged.
                if (this._isActive)
                {
                    if (_tabHeaderCtrlr.CurrentPage == null)
                        return;

                    _tabHeaderCtrlr.CurrentPage.BodyControl.Focus();
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

		/// <summary>
		/// 更改当前游览器弹出网页阻止器状态
		/// 在主窗口的主菜单和右键菜单中的操作均调用此函数
		/// 弹出窗口屏蔽关闭时，移除当前页WebBrowser中已存在的PopupBlocker
		/// </summary>
		public void ChangePopupBlockerUsedStatus()
		{
            // Acts only when popup blocking is switched off in the settings. In that case, a
            // blocker already attached to the current page's browser is removed. With blocking on,
            // nothing happens.
            if (!_cfgMgr.ExtensionSettingMgr.IsPopupBlock)
			{
				IExtWebBrowser wb = _tabHeaderCtrlr.CurrentPage.BodyControl;	
				if (wb.BlockerExist)									//判断 ExtWebBrowser 中的Blocker是否已存在
				{
					wb.RemoveBlocker();									//若已存在，则删出
				}
			}
		}
    }
}
