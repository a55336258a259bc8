/*
 * Builds the thumbnail overview of all open tabs and the two right-click menus, and routes their
 * clicks into the page operations of TabControlMgr. ShowMicroImage creates a fresh thumbnail
 * control, fills it with one item per page in tab order, and attaches it as the current page's
 * BlockControl. HideMicroImage tears it down again. Thumbnail and menu actions carry a page index,
 * either in their event args or in a menu item's Tag, and pass it to ClosePage, ShowPage, Refresh
 * or CloseAllPageExceptIndex. After a close, the overview is rebuilt so its items keep matching
 * the tab list, or hidden when the closed page was the only one.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using VelleRa.Base;
using VelleRa.Common;
using SolsaVio;

namespace SyneVex
{
    /// <summary>
    /// 微缩图显示相关方法封装
    /// </summary>
    public partial class TabControlMgr
    {

        /// <summary>
        /// Rebuilds the overview from scratch on each call instead of updating it. The close
        /// handlers therefore also call it to bring the items in line with a changed tab list.
        /// </summary>
        public void ShowMicroImage()
		{
            // An overview already attached to the current page is disposed first. At most one
            // thumbnail control stays alive, and a second call replaces the first rather than
            // stacking on it.
            if (this._tabHeaderCtrlr.CurrentPage.BlockControl != null)
                this.HideMicroImage(true);

			BrowserTabPage  tpExtWebBrowser = null;

			#region 创建游览器微缩图父控件
			// The control's lost-focus, menu, open and close events are wired before any item is
			// added. Each handler below reads back a page index equal to the item's position.
			_microImageControl = _uIFactory.CreateMicroimage("MicroImageControl");
			_microImageControl.LostAllFocus += new EventHandler(OnMicroImageControlLostFocus);
			_microImageControl.PopupContextMenu += new EventHandler<MainTabPageContextMenuEventArgs>(OnMicroImageControlPopupContextMenu);
			_microImageControl.OpenClicked += new EventHandler<WebPageMicroImageEventArgs>(OnMicroImageControlOpenClicked);
			_microImageControl.CloseClicked += new EventHandler<WebPageMicroImageEventArgs>(OnMicroImageControlCloseClicked);
			_microImageControl.Dock = DockStyle.Fill;
			// Layout is suspended while items are added one by one and resumed once at the end, so
			// the control lays out once rather than once per item.
			_microImageControl.SuspendLayout();
			#endregion //创建游览器微缩图父控件

			#region 创建游览器微缩图
			// Items are added in the tab control's page order. The index a thumbnail reports in
			// WebPageMicroImageEventArgs therefore equals the page index that ClosePage and
			// ShowPage expect. Example: with three pages, the second thumbnail reports 1.
			for (int i = 0; i < _tabHeaderCtrlr.TabPageCount; i++)
			{
				tpExtWebBrowser = _tabHeaderCtrlr.BrowserTabCtrl.GetPage(i) as BrowserTabPage;
				// A page that is not a BrowserTabPage ends the loop and the whole method at once,
				// before layout resumes and before the control is attached to the page.
				if (tpExtWebBrowser == null)
					return;	
				_microImageControl.AddWebPageItem(CreatePageItem(tpExtWebBrowser));
			}

			_microImageControl.ResumeLayout();

			// Attaching the control as the current page's BlockControl is how the rest of the
			// class tells whether the overview is showing. OnBrowserTabCtrlPageList, for example,
			// toggles on it.
			_tabHeaderCtrlr.CurrentPage.BlockControl = _microImageControl;
			_tabHeaderCtrlr.BrowserTabCtrl.ShowMicroImage(true);

			// The overview needs focus so that LostAllFocus can fire later, which is how clicking
			// elsewhere closes it.
			_microImageControl.Focus();
			#endregion //创建游览器微缩图
		}

		#region 窗口消息处理函数

		/// <summary>
		/// Closes the overview on focus loss, but only while _lostFocusDispose is true. The
		/// page-list button sets it false on mouse enter, so a focus loss caused by clicking that
		/// button leaves the toggling to OnBrowserTabCtrlPageList instead of closing and
		/// immediately reopening.
		/// </summary>
		private void OnMicroImageControlLostFocus(object sender, EventArgs e)
		{
            Trace.WriteLine("------MicroImageControlLostFocus");

            try
            {
                Trace.WriteLine("------MicroImageControlLostFocus" + _lostFocusDispose.ToString());

                if (_lostFocusDispose)
                {
                    HideMicroImage(true);
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
		}

		/// <summary>
		/// The menu item's Tag holds the page index stored when the menu was built. If the sender
		/// is not an IToolStripItem or the Tag is not an int, the cast throws and the error is only
		/// logged.
		/// </summary>
		private void OnMicroImageOpenTab(object sender, EventArgs e)
		{
            try
            {
                _tabHeaderCtrlr.BrowserTabCtrl.ShowPage((int)(sender as IToolStripItem).Tag);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
		}
		
		/// <summary>
		/// The page count is read before closing. With one page, the overview is hidden after the
		/// close; otherwise ShowMicroImage rebuilds it to match the shorter tab list. Example: with
		/// four pages, closing one rebuilds three thumbnails.
		/// </summary>
		private void OnMicroImageClostTab(object sender, EventArgs e)
		{
            try
            {
                if (this._tabHeaderCtrlr.TabPageCount == 1)
                {
                    OnClostTabClick(sender, e);
                    this.HideMicroImage(true);
                }
                else
                {
                    OnClostTabClick(sender, e);
                    this.ShowMicroImage();
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
		}

        /// <summary>
        /// After the other pages are closed, the overview is rebuilt with the remaining thumbnails.
        /// Locked pages stay, because RemovePage refuses them.
        /// </summary>
        private void OnMicroImageClostOtherTab(object sender, EventArgs e)
        {
            try
            {
                this.ClostOtherTabClick(sender, e);
                this.ShowMicroImage();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Refreshing does not change the page list, so these two handlers leave the overview as it
        /// is, unlike the close handlers.
        /// </summary>
        private void OnMicroImageRefreshTab(object sender, EventArgs e)
        {
            try
            {
                this.OnRefreshTabClick(sender, e);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnMicroImageRefreshAllTab(object sender, EventArgs e)
        {
            try
            {
                this.OnRefreshAllTabClick( sender, e );
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// The overview is disposed before the chosen page is shown, so the page appears without
        /// the thumbnail control over it. ShowPage clamps an out-of-range index.
        /// </summary>
        private void OnMicroImageControlOpenClicked(object sender, WebPageMicroImageEventArgs e)
        {
            try
            {
                this.HideMicroImage(true);
                ShowPage(e.Index);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Follows the pattern of OnMicroImageClostTab, but the index comes from the thumbnail's
        /// event args rather than a menu Tag. The overview is hidden after closing the only page
        /// and rebuilt otherwise.
        /// </summary>
        private void OnMicroImageControlCloseClicked(object sender, WebPageMicroImageEventArgs e)
        {
            try
            {
                try
                {
                    if (this._tabHeaderCtrlr.TabPageCount == 1)
                    {
                        ClosePage(e.Index);
                        this.HideMicroImage(true);
                    }
                    else
                    {
                        ClosePage(e.Index);
                        this.ShowMicroImage();
                    }
                }
                catch (Exception ex)
                {
                    BrinovikTrace.Error(ex.ToString());
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Builds a new menu on every right-click over the overview. Each item stores e.PageIndex
        /// in its Tag for its click handler. A negative index means no thumbnail is under the
        /// pointer, so every item is disabled.
        /// </summary>
        private void OnMicroImageControlPopupContextMenu(object sender, MainTabPageContextMenuEventArgs e)
        {
            try
            {
                IContextMenuStrip cms = _uIFactory.CreateContextMenuStrip("MicroImageContextMenuStrip");
                IToolStripMenuItem tsmi = _uIFactory.CreateToolStripMenuItem("MicroImageContextMenuStrip_OpenTab");
                if (e.PageIndex < 0)
                    tsmi.Enabled = false;
                tsmi.Tag = e.PageIndex;
                // This label is a literal string, while the other items read their text from the
                // COMMON resources.
                tsmi.Text = "打开";
                tsmi.Click += new EventHandler(OnMicroImageOpenTab);
                cms.Items.Add(tsmi.Item);

                tsmi = _uIFactory.CreateToolStripMenuItem("MicroImageContextMenuStrip_CloseTab");
                if (e.PageIndex < 0)
                    tsmi.Enabled = false;
                tsmi.Tag = e.PageIndex;
                tsmi.Text = ResUtil.GetString(ResEnum.COMMON, "ContextMenu_ClosePage");
                tsmi.Click += new EventHandler(OnMicroImageClostTab);
                cms.Items.Add(tsmi.Item);

                tsmi = _uIFactory.CreateToolStripMenuItem("MicroImageContextMenuStrip_ClostOtherTab");
                // Close-others and refresh-all also need at least two pages. Example: a PageCount
                // of 1 disables them even when the pointer is over a valid thumbnail.
                if (e.PageIndex < 0 || _tabHeaderCtrlr.BrowserTabCtrl.PageCount < 2)
                    tsmi.Enabled = false;
                tsmi.Tag = e.PageIndex;
                tsmi.Text = ResUtil.GetString(ResEnum.COMMON, "ContextMenu_CloseOtherPage");
                tsmi.Click += new EventHandler(OnMicroImageClostOtherTab);
                cms.Items.Add(tsmi.Item);

                tsmi = _uIFactory.CreateToolStripMenuItem("MicroImageContextMenuStrip_RefreshTab");
                if (e.PageIndex < 0)
                    tsmi.Enabled = false;
                tsmi.Tag = e.PageIndex;
                tsmi.Text = ResUtil.GetString(ResEnum.COMMON, "ContextMenu_RefreshPage");
                tsmi.Click += new EventHandler(OnMicroImageRefreshTab);
                cms.Items.Add(tsmi.Item);

                tsmi = _uIFactory.CreateToolStripMenuItem("MicroImageContextMenuStrip_RefreshAllTab");
                if (e.PageIndex < 0 || _tabHeaderCtrlr.BrowserTabCtrl.PageCount < 2)
                    tsmi.Enabled = false;
                tsmi.Tag = e.PageIndex;
                tsmi.Text = ResUtil.GetString(ResEnum.COMMON, "ContextMenu_RefreshAllPage");
                tsmi.Click += new EventHandler(OnMicroImageRefreshAllTab);
                cms.Items.Add(tsmi.Item);
                // UpdateSchema runs after all five items are added and before Show, so the menu
                // appears with its full item set.
                cms.UpdateSchema();

                // The menu is shown relative to the overview control that raised the event, at the
                // pointer position carried in the event args.
                cms.Show(sender as IControl, e.MouseLocation);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

		/// <summary>
		/// 关闭当前标签页（使用右键菜单操作）
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnClostTabClick(object sender, EventArgs e)
		{
			try
			{
				// Shared by both context menus; the page index travels in the clicked item's Tag.
				// ClosePage leaves a locked page where it is.
				ClosePage((int)((IToolStripItem)sender).Tag);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
		}

		/// <summary>
		/// 关闭其他页面(使用右键菜单操作)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ClostOtherTabClick(object sender, EventArgs e)
		{
			try
			{
				// Keeps the page whose index is in the Tag and hands the rest to
				// CloseAllPageExceptIndex.
				CloseAllPageExceptIndex((int)((IToolStripItem)sender).Tag);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
		}

        private void OnRefreshTabClick(object sender, EventArgs e)
        {
            try
            {
                // This handler casts the sender to IToolStripMenuItem, while the close handlers
                // accept any IToolStripItem.
                Refresh((int)(sender as IToolStripMenuItem).Tag);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnRefreshAllTabClick(object sender, EventArgs e)
        {
            try
            {
                // Refreshes every page, so the index in the sender's Tag plays no part here.
                RefreshAll();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnCreateNewTabClick(object sender, EventArgs e)
        {
            try
            {
                // Passing true forces a new tab instead of reusing a blank or error current page.
                CreateNewPage(true);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// “锁定”菜单项的单击事件，
        /// 选择此菜单项后标签处于锁定状态。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLockTabClick(object sender, EventArgs e)
        {
            try
            {
                // Toggles the lock rather than setting it, so choosing the item twice unlocks the
                // page again. RemovePage refuses a locked page, and OnCreateContextMenu disables
                // the close item for it.
                IToolStripMenuItem tsi = sender as IToolStripMenuItem;

                if (tsi == null)
                    return;

                int pageIndex = (int)tsi.Tag;
                BrowserTabPage page = (BrowserTabPage)_tabHeaderCtrlr.BrowserTabCtrl.GetPage(pageIndex);

                if (page != null)
                    page.IsLocked = !page.IsLocked;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 本窗体的右键上下文菜单创建方法
        /// 2006-6-16 关闭菜单简化实现
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCreateContextMenu(object sender, MainTabPageContextMenuEventArgs e)
        {
            // The tab strip's own right-click menu, rebuilt on each request. Separators group its
            // items: close and close others; refresh and refresh all; new tab and lock.
            IContextMenuStrip topContextMenuStrip = _uIFactory.CreateContextMenuStrip("TabControlcontextMenuStrip");

            try
            {

                #region 关闭标签
                IToolStripMenuItem tsmi = _uIFactory.CreateToolStripMenuItem("TabControlcontextMenuStrip_CloseTab");
                // The page is looked up only for a non-negative index. The condition below tests
                // the index first, so IsLocked is not read when the reference is null.
                BrowserTabPage btpExtWebBrowser = e.PageIndex < 0 ? null : (BrowserTabPage)_tabHeaderCtrlr.BrowserTabCtrl.GetPage(e.PageIndex);
                if (e.PageIndex < 0 || btpExtWebBrowser.IsLocked)
                    tsmi.Enabled = false;

                tsmi.Tag = e.PageIndex;
                tsmi.Text = ResUtil.GetString(ResEnum.COMMON, "ContextMenu_ClosePage");
                tsmi.Click += new EventHandler(this.OnClostTabClick);
                topContextMenuStrip.Items.Add(tsmi.Item);
                #endregion

                #region 关闭其他标签
                tsmi = _uIFactory.CreateToolStripMenuItem("TabControlcontextMenuStrip_ClostOtherTab");
                if (e.PageIndex < 0 || _tabHeaderCtrlr.BrowserTabCtrl.PageCount < 2)
                    tsmi.Enabled = false;
                tsmi.Tag = e.PageIndex;
                tsmi.Text = ResUtil.GetString(ResEnum.COMMON, "ContextMenu_CloseOtherPage");
                tsmi.Click += new EventHandler(this.ClostOtherTabClick);
                topContextMenuStrip.Items.Add(tsmi.Item);
                #endregion

                #region 分隔条
                IToolStripItem tssi = _uIFactory.CreateToolStripSeparator("FavSideTab_ToolStripSeperator1");
                topContextMenuStrip.Items.Add(tssi.Item);
                #endregion

                #region 刷新标签
                tsmi = _uIFactory.CreateToolStripMenuItem("TabControlcontextMenuStrip_RefreshTab");
                if (e.PageIndex < 0)
                    tsmi.Enabled = false;
                tsmi.Tag = e.PageIndex;
                tsmi.Text = ResUtil.GetString(ResEnum.COMMON, "ContextMenu_RefreshPage");
                tsmi.Click += new EventHandler(this.OnRefreshTabClick);
                topContextMenuStrip.Items.Add(tsmi.Item);
                #endregion

                #region 刷新全部标签
                tsmi = _uIFactory.CreateToolStripMenuItem("TabControlcontextMenuStrip_RefreshAllTab");
                if (e.PageIndex < 0 || _tabHeaderCtrlr.BrowserTabCtrl.PageCount < 2)
                    tsmi.Enabled = false;
                tsmi.Tag = e.PageIndex;
                tsmi.Text = ResUtil.GetString(ResEnum.COMMON, "ContextMenu_RefreshAllPage");
                tsmi.Click += new EventHandler(this.OnRefreshAllTabClick);
                topContextMenuStrip.Items.Add(tsmi.Item);
                #endregion

                #region 分隔条
                tssi = _uIFactory.CreateToolStripSeparator("FavSideTab_ToolStripSeperator2");
                topContextMenuStrip.Items.Add(tssi.Item);
                #endregion

                #region 新建标签
                tsmi = _uIFactory.CreateToolStripMenuItem("TabControlcontextMenuStrip_CreateNewTab");
                // New tab has no enabling condition, so it works even when no tab is under the
                // pointer.
                tsmi.Tag = e.PageIndex;

                tsmi.Text = ResUtil.GetString(ResEnum.COMMON, "ContextMenu_CreatNewPage");

                tsmi.Click += new EventHandler(this.OnCreateNewTabClick);
                topContextMenuStrip.Items.Add(tsmi.Item);
                #endregion

                #region 锁定标签
                tsmi = _uIFactory.CreateToolStripMenuItem("TabControlcontextMenuStrip_LockTab");

                tsmi.Tag = e.PageIndex;
                tsmi.Text = ResUtil.GetString(ResEnum.COMMON, "ContextMenu_LockTab");
                tsmi.Click += new EventHandler(this.OnLockTabClick);
                // The lock item is checked when the page under the pointer is locked. For a
                // negative index, the && short-circuits and GetPage is not called.
                tsmi.Checked = e.PageIndex >= 0 && _tabHeaderCtrlr.BrowserTabCtrl.GetPage(e.PageIndex).IsLocked;
                topContextMenuStrip.Items.Add(tsmi.Item);
                #endregion

                #region 设置菜单的属性以及显示
                topContextMenuStrip.UpdateSchema();
                // Unlike the overview menu, this one is shown relative to the tab control itself
                // at the pointer position.
                topContextMenuStrip.Show(this._tabHeaderCtrlr.BrowserTabCtrl, e.MouseLocation);
                #endregion

            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

		#endregion
    }
}
