/*
 * Shows browsing history as a tree in a side panel, grouped by date, by site, by visit count or by
 * frequency, and lets the user search it by link text. CreateHistorySideTab must run first to
 * build the controls. InitHistoryList then reads items from the history store, turns them into
 * site-ordered nodes and a per-site dictionary on a thread-pool thread, and sends the tree rebuild
 * back to the UI thread. Menu handlers and the search box all redraw from those two shared
 * collections, and one field holds the current grouping. Clearing arrives as an application
 * command, empties the store and the caches, and runs the load again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Brinovik;
using VelleRa;
using VelleRa.Base;
using VelleRa.Common;
using SolsaVio;

namespace SyneVex
{
    /// <summary>
    /// 历史记录视图
    /// </summary>
    public class HistorySideTab : ICommandHandler
    {
        #region 内部构造

        /// <summary>
        /// 显示按日期归类
        /// </summary>
        private enum HistoryDateGroup
        {
            Today,
            Yestoday,
            TheDayBeforeYestoday,
            Week,
            Month,
            ThreeMonth,
            HalfYear,
            Year,
            OutOfYear,            
        }

        /// <summary>
        /// 历史记录分组方式
        /// </summary>
        private enum HistoryGroupTypes
        {
            Date,
            Site,
            VisitedTimes,
            Frequence
        }

        private IPanel _historyPannel; //侧边栏中添加的历史记录视图Panel
        private IPanel _historySearchPannel; //侧边栏搜索框Panel
        /// <summary>
        /// Lock object for every read and write of _initialized in InitHistoryList and
        /// CleareHistory.
        /// </summary>
        private object _syncRoot = new object();

        private IUIFactory _uIFactory;

        private bool _initialized = false;//对历史记录数据是否已经初始化的标志
        private ClientConfigrationMgr _cfgMgr;

        /// <summary>
        /// AddImageList builds this on first use, with the fixed keys "app", "his" and "date" plus
        /// one entry per site host. Tree nodes use the site name as their image key to show that
        /// site's logo.
        /// </summary>
        private ImageList _imageList;

        /// <summary>
        /// InitHistoryData fills this with wrapped entries in site order. The visit-count and
        /// frequency sorts then reorder it in place, so its order depends on the last flat grouping
        /// shown. Search and the flat groupings read it.
        /// </summary>
        private List<HistoryNode> _historyList = new List<HistoryNode>();
        /// <summary>
        /// Raw items as returned by the history store's GetAll. InitHistoryData turns the ones that
        /// have a title into HistoryNode entries.
        /// </summary>
        private List<HistoryItem> _historyItemList = new List<HistoryItem>();

        /// <summary>
        /// 按站点排序的历史记录
        /// </summary>
        private Dictionary<string, List<HistoryNode>> _dicHisNode = new Dictionary<string, List<HistoryNode>>();        

        /// <summary>
        /// Only the four sort-menu handlers change this. Every InitTreeView call reads it, so a
        /// reload after clearing keeps the chosen grouping.
        /// </summary>
        private HistoryGroupTypes _curHisGroupType = HistoryGroupTypes.Date;//当前历史记录显示分组方式

        /// <summary>
        /// Command bus: CreateNewPage sends new-page and hide commands through it, and it delivers
        /// CmdClearHistory to Excute.
        /// </summary>
        private PrimaryController _mainWindowCtrlr;

        IToolStrip _toolStripHistory;

        VerticalTabCtrlr _verticalTabCtrlr;

        #endregion

        private IToolStripDropDownButton _historyView;
        private IToolStripButton _historySearch;

        /// <summary>
        /// The four sort items. InitTaxisItem leaves exactly one checked, the one matching
        /// _curHisGroupType.
        /// </summary>
        private IToolStripMenuItem _dateTaxis;
        private IToolStripMenuItem _siteTaxis;
        private IToolStripMenuItem _visitedTimesTaxis;
        private IToolStripMenuItem _frequencyTaxis;

        private IContextMenuStrip _contextMenuStripHistory;
        private IToolStripMenuItem _toolStripMenuItemOpen;
        private IToolStripMenuItem _toolStripMenuItemDel;
        private IToolStripMenuItem _toolStripMenuItemProperty;

        private ITreeView _historyTreeview;

        private ILabel _labelPanelSearch;
        private IComboBox _comboxSearch;
        private IButton _buttonSearch;

        /// <summary>
        /// Only stores the collaborators and registers for commands. No control exists until
        /// CreateHistorySideTab runs, and InitHistoryList uses the search panel, so it must be
        /// called after that.
        /// </summary>
        public HistorySideTab(IUIFactory uiFactory,
            PrimaryController mainWindowCtrlr,
            VerticalTabCtrlr ver,
            ClientConfigrationMgr cfgMgr)
        {
            _uIFactory = uiFactory;

            _mainWindowCtrlr = mainWindowCtrlr;
            _verticalTabCtrlr = ver;
            _cfgMgr = cfgMgr;

            RegCmd();
        }

        private void RegCmd()
        {
            // Registers this object as the asynchronous handler of CmdClearHistory, which then
            // reaches Excute.
            _mainWindowCtrlr.RegisterCmdAsyncHandler(new uint[]{
                 CommandEnum.CmdClearHistory
                }, this);
        }

        /// <summary>
        /// 创建历史记录视图
        /// </summary>
        /// <returns></returns>
        public IPanel CreateHistorySideTab()
        {
            // Builds the panel, tree, tool strip, sort drop-down, search row and context menu,
            // then binds events and checks the current sort item. The returned panel is what the
            // caller places in the side bar.
            _historyPannel = _uIFactory.CreateSettingDlgPanel("history-panel");
            _historyTreeview = _uIFactory.CreateTreeView("history-tree");
            _historySearchPannel = _uIFactory.CreateSettingDlgPanel("panel-his-search");
            _historyTreeview.ShowLines = false; //树形视图中节点之间不显示连线
            _historyTreeview.ShowPlusMinus = false; //在节点旁不显示 +/- 图标
            _historyTreeview.ShowNodeToolTips = true; //节点提示
            _historyTreeview.FullRowSelect = true;  //允许节点的选择宽度与树形视图节点的宽度一样
            _historyTreeview.HotTracking = true; //节点上移动鼠标是否显示选中外观与蓝色文本           
            _historyTreeview.AllowDrop = true;//允许拖拉拽

            _toolStripHistory = _uIFactory.CreateSideTabToolStrip("HisSideTab_ToolStrip");

            _historySearch = _uIFactory.CreateToolStripButton("HisSideTab_Search");
            _historySearch.Text = ResUtil.GetString(ResEnum.History, "History_Search");            

            _historyView = _uIFactory.CreateToolStripDropDownButton("HisSideTab_View");
            _historyView.Text = ResUtil.GetString(ResEnum.History, "History_Sort");            

            _dateTaxis = _uIFactory.CreateToolStripMenuItem("HisSideTab_dateTaxis");
            _dateTaxis.Text = ResUtil.GetString(ResEnum.History, "History_ByDate");
             
            _siteTaxis = _uIFactory.CreateToolStripMenuItem("HisSideTab_siteTaxis");
            _siteTaxis.Text = ResUtil.GetString(ResEnum.History, "History_BySite");
            
            _visitedTimesTaxis = _uIFactory.CreateToolStripMenuItem("HisSideTab_visitedTimesTaxis");
            _visitedTimesTaxis.Text = ResUtil.GetString(ResEnum.History, "History_ByVisitedTimes");
            
            _frequencyTaxis = _uIFactory.CreateToolStripMenuItem("HisSideTab_frequencyTaxis");
            _frequencyTaxis.Text = ResUtil.GetString(ResEnum.History, "History_ByFrequence");
            
            _labelPanelSearch = _uIFactory.CreateLabel("label-panel-search");
            _comboxSearch = _uIFactory.CreateComboBox("combobox-search");
            _buttonSearch = _uIFactory.CreateButton("button-search");

            _buttonSearch.UseDefaultStyle = true;//设置按钮控件为默认窗口部件,该部件会在适当时显示正常的纯黑色边框

            _labelPanelSearch.Text = ResUtil.GetString(ResEnum.History, "History_Search_Label");
            _buttonSearch.Text = ResUtil.GetString(ResEnum.History, "History_Search");
            _historySearchPannel.AddChild(_labelPanelSearch);
            _historySearchPannel.AddChild(_comboxSearch);
            _historySearchPannel.AddChild(_buttonSearch);

            // With AutoCompleteSource.HistoryList, WinForms takes suggestions from the system URL
            // history list, not from the Items that Enter adds.
            _comboxSearch.AutoCompleteMode = AutoCompleteMode.Suggest;
            _comboxSearch.AutoCompleteSource = AutoCompleteSource.HistoryList;

            // All four sort items get one width: the longest caption length in characters plus 80.
            // For example, captions of 4, 5, 6 and 3 characters give 6 + 80 = 86.
            int w = Math.Max(_dateTaxis.Text.Length, _siteTaxis.Text.Length);
            w = Math.Max(w, _visitedTimesTaxis.Text.Length);
            w = Math.Max(w, _frequencyTaxis.Text.Length);
            w += 80;
            _dateTaxis.Width = w;
            _siteTaxis.Width = w;
            _visitedTimesTaxis.Width = w;
            _frequencyTaxis.Width = w;
            _historyView.DropDownItems.Add(_dateTaxis.Item);
            _historyView.DropDownItems.Add(_siteTaxis.Item);
            _historyView.DropDownItems.Add(_visitedTimesTaxis.Item);
            _historyView.DropDownItems.Add(_frequencyTaxis.Item);

            _contextMenuStripHistory = _uIFactory.CreateContextMenuStrip("history-contentmenu");
            _toolStripMenuItemOpen = _uIFactory.CreateToolStripMenuItem("HisSideTab_ToolStripOpen");
            _toolStripMenuItemOpen.Text = ResUtil.GetString(ResEnum.History, "History_NewPageOpenLink");

            _toolStripMenuItemDel = _uIFactory.CreateToolStripMenuItem("HisSideTab_ToolStripDel");
            _toolStripMenuItemDel.Text = ResUtil.GetString(ResEnum.History, "History_Delete");

            // The separator sets the open and delete actions apart from the property item.
            IToolStripItem toolStripSeperator = _uIFactory.CreateToolStripSeparator("FavSideTab_ToolStripSeperator");

            _toolStripMenuItemProperty = _uIFactory.CreateToolStripMenuItem("HisSideTab_ToolStripProperty");
            _toolStripMenuItemProperty.Text = ResUtil.GetString(ResEnum.History, "Favorite_Property");

            _contextMenuStripHistory.Items.Add(_toolStripMenuItemOpen.Item);
            _contextMenuStripHistory.Items.Add(_toolStripMenuItemDel.Item);
            _contextMenuStripHistory.Items.Add(toolStripSeperator.Item);
            _contextMenuStripHistory.Items.Add(_toolStripMenuItemProperty.Item);

            _toolStripHistory.Items.Add(_historyView.Item);
            _toolStripHistory.Items.Add(_historySearch.Item);

            _historyPannel.AddChild(_historyTreeview);
            _historyPannel.AddChild(_historySearchPannel);
            _historyPannel.AddChild(_toolStripHistory);

            _historyTreeview.ContextMenuStrip = _contextMenuStripHistory;
            
            // Events are bound only after every control exists. InitTaxisItem then checks the item
            // that matches _curHisGroupType.
            BindEvent();
            InitTaxisItem();
            return _historyPannel;
        }
    
        /// <summary>
        /// 初始化历史记录排序方式菜单状态
        /// </summary>        
        private void InitTaxisItem()
        {
            try
            {
                // Clearing first means exactly one item ends up checked, since the switch covers
                // all four grouping values.
                ClearTaxisItem();

                switch (_curHisGroupType)
                {
                    case HistoryGroupTypes.Date:
                        _dateTaxis.Checked = true;
                        break;

                    case HistoryGroupTypes.Site:
                        _siteTaxis.Checked = true;
                        break;

                    case HistoryGroupTypes.VisitedTimes:
                        _visitedTimesTaxis.Checked = true;
                        break;

                    case HistoryGroupTypes.Frequence:
                        _frequencyTaxis.Checked = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 清除排序菜单勾选项目状态
        /// </summary>
        private void ClearTaxisItem()
        {
            _dateTaxis.Checked = false;
            _siteTaxis.Checked = false;
            _visitedTimesTaxis.Checked = false;
            _frequencyTaxis.Checked = false;
        }

        #region 事件
        /// <summary>
        /// 历史记录侧边栏按钮操作安装
        /// </summary>
        private void BindEvent()
        {
            // Sort items redraw the tree from the shared caches. Tree clicks and context-menu
            // items act on the selected node. The search button and Enter in the combo box both
            // lead to SearchHistory.
            _historySearch.Click += new EventHandler(OnHistorySearchClick);
            _dateTaxis.Click += new EventHandler(OnDateTaxisClick);
            _siteTaxis.Click += new EventHandler(OnSiteTaxisClick);
            _visitedTimesTaxis.Click += new EventHandler(OnVisitedTimesTaxisClick);
            _frequencyTaxis.Click += new EventHandler(OnFrequencyTaxisClick);
            _historyTreeview.NodeMouseClick += new TreeNodeMouseClickEventHandler(OnHistoryTreeviewNodeMouseClick);
            _contextMenuStripHistory.Opening += new CancelEventHandler(OnContextMenuStripHistoryOpening);
            _toolStripMenuItemOpen.Click += new EventHandler(OnToolStripMenuItemOpenClick);
            _toolStripMenuItemDel.Click += new EventHandler(OnToolStripMenuItemDelClick);
            _toolStripMenuItemProperty.Click += new EventHandler(OnToolStripMenuItemPropertyClick);

            _buttonSearch.Click += new EventHandler(OnButtonSearchClick);
            _comboxSearch.KeyDown += new KeyEventHandler(OnComboxSearchKeyDown);
        }

        /// <summary>
        /// 打开历史记录侧边栏搜索框
        /// </summary>
        private void OnHistorySearchClick(object sender, EventArgs e)
        {
            try
            {
                // This only shows the search row. InitTreeView hides it again whenever the tree is
                // rebuilt for a grouping.
                if (!_historySearchPannel.Visible)
                {
                    _historySearchPannel.Visible = true;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }


        #region 历史记录侧边栏历史记录排序菜单处理事件
        /// <summary>
        /// 按时间排序处理事件
        /// </summary>
        private void OnDateTaxisClick(object sender, EventArgs e)
        {
            try
            {
                // The field is set before the redraw so that InitTreeView builds the new grouping
                // and InitTaxisItem moves the check mark. Off the UI thread the redraw is queued
                // with BeginInvoke; on it, the redraw runs at once.
                _curHisGroupType = HistoryGroupTypes.Date;

                if (_historyTreeview.InvokeRequired)
                {
                    InitHisViewDelegate d = new InitHisViewDelegate(InitTreeView);
                    _historyTreeview.BeginInvoke(d, new object[0]);
                }
                else
                {
                    InitTreeView();
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 按网站排序处理事件
        /// </summary>
        private void OnSiteTaxisClick(object sender, EventArgs e)
        {
            try
            {
                // Same pattern as the date handler, switching to one untagged group node per site.
                _curHisGroupType = HistoryGroupTypes.Site;

                if (_historyTreeview.InvokeRequired)
                {
                    InitHisViewDelegate d = new InitHisViewDelegate(InitTreeView);
                    _historyTreeview.BeginInvoke(d, new object[0]);
                }
                else
                {
                    InitTreeView();
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 按访问次数排序处理事件
        /// </summary>
        private void OnVisitedTimesTaxisClick(object sender, EventArgs e)
        {
            try
            {
                // Same pattern, switching to a flat list with the most visited entries on top.
                _curHisGroupType = HistoryGroupTypes.VisitedTimes;
                if (_historyTreeview.InvokeRequired)
                {
                    InitHisViewDelegate d = new InitHisViewDelegate(InitTreeView);
                    _historyTreeview.BeginInvoke(d, new object[0]);
                }
                else
                {
                    InitTreeView();
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 按频率排序处理事件
        /// </summary>
        private void OnFrequencyTaxisClick(object sender, EventArgs e)
        {
            try
            {
                // Same pattern, switching to a flat list with the highest Frequency on top.
                _curHisGroupType = HistoryGroupTypes.Frequence;
                if (_historyTreeview.InvokeRequired)
                {
                    InitHisViewDelegate d = new InitHisViewDelegate(InitTreeView);
                    _historyTreeview.BeginInvoke(d, new object[0]);
                }
                else
                {
                    InitTreeView();
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion


        /// <summary>
        /// 鼠标点击历史记录树视图节点处理事件
        /// </summary>
        private void OnHistoryTreeviewNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                // Every mouse button selects the node, so a right-clicked node also becomes
                // SelectedNode, which the context-menu handlers read.
                _historyTreeview.SelectedNode = e.Node;
                // Only left clicks go on to expand or open; other buttons stop after the
                // selection.
                if ((e.Button & MouseButtons.Left) != MouseButtons.Left)
                {
                    return;
                }

                // Nodes without a Tag are date headers, site group nodes or placeholder texts such
                // as the loading node. A left click toggles them instead of opening a page.
                if (e.Node.Tag == null)   //展开“按时间排序”菜单中的日期节点
                {
                    if (e.Node.IsExpanded)
                    {
                        e.Node.Collapse();
                    }
                    else
                    {
                        e.Node.Expand();
                    }
                    return;
                }
                // Opens the absolute form of the entry's Uri, while the Open menu item uses the
                // Link string.
                string url = ((HistoryNode)e.Node.Tag).Uri.AbsoluteUri;
                CreateNewPage(url);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 历史记录菜单“打开”项处理方法
        /// </summary>
        private void OnToolStripMenuItemOpenClick(object sender, EventArgs e)
        {
            try
            {
                TreeNode tn = _historyTreeview.SelectedNode;
                if (tn.Tag == null)  //选中的是日期等分组的头结点不处理
                {
                    return;
                }
                // Uses the stored Link and goes through CreateNewPage, so the hide setting applies
                // here as well.
                string url = ((HistoryNode)tn.Tag).Link;
                CreateNewPage(url);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        
        /// <summary>
        /// 历史记录菜单“删除”项处理方法
        /// </summary>
        private void OnToolStripMenuItemDelClick(object sender, EventArgs e)
        {
            try
            {
                TreeNode tn = _historyTreeview.SelectedNode;

                if (tn.Tag == null) //选中的是日期等分组的头结点不处理
                {
                    return;
                }

                // The Link is the key both for deleting from the store and for finding the entry
                // in _historyList.
                string url = ((HistoryNode)tn.Tag).Link;

                if (string.IsNullOrEmpty(url))
                {
                    return;
                }

                // The store drops the URL and is read again, so _historyItemList matches the
                // store. The tree is not rebuilt; only the clicked node is removed.
                IHistoryObj historyObj = _uIFactory.CreateHistoryObject();
                historyObj.DeleteUrl(url);
                _historyItemList = historyObj.GetAll();

                int idx = -1;
                // This linear search removes only the first node with this link. Any later node
                // with the same link stays in _historyList.
                for (int i = 0; i < _historyList.Count; i++)
                {
                    if (_historyList[i].Link == url)
                    {
                        idx = i;
                        break;
                    }
                }

                if (idx >= 0)
                {
                    _historyList.RemoveAt(idx);
                }
                // The date and site views are built from the per-site lists, so the entry goes there too.
                _dicHisNode[((HistoryNode)tn.Tag).Site].Remove((HistoryNode)tn.Tag);

                // Only the clicked node leaves the tree. Other nodes and group headers stay as
                // they are until the next rebuild.
                tn.Remove();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// “属性”项处理方法
        /// </summary>
        private void OnToolStripMenuItemPropertyClick(object sender, EventArgs e)
        {
            try
            {
                TreeNode tn = _historyTreeview.SelectedNode;
                if (tn.Tag == null)  //选中的是日期等分组的头结点不处理
                {
                    return;
                }

                // Passes the entry's title, its creation, last-visited and last-updated times, and
                // its link to the property dialog, then shows the dialog.
                HistoryNode his = (HistoryNode)tn.Tag;

                HistoryProperty propertyDlg = new HistoryProperty(_uIFactory,
                    his.Title,
                    his.DtCreate,
                    his.DtLastVisited,
                    his.DtLastUpdated,
                    his.Link);                                                                                     
                propertyDlg.ShowDialog();            
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 历史记录菜单开启事件处理方法
        /// </summary>
        private void OnContextMenuStripHistoryOpening(object sender, CancelEventArgs e)
        {
            try
            {
                TreeNode tn = _historyTreeview.SelectedNode;
                if (tn.Tag == null) //选中的是日期等分组的头结点,则不进行弹出菜单
                {
                    // Cancelling keeps the menu closed for header and placeholder nodes, which
                    // carry no HistoryNode.
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }


        /// <summary>
        /// 搜索框回车处理
        /// </summary>
        private void OnComboxSearchKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Only Return starts a search; other keys pass through untouched.
                if (e.KeyCode != Keys.Return)
                {
                    return;
                }
                string key = _comboxSearch.Text.Trim();
                if (string.IsNullOrEmpty(key))
                {
                    return;
                }
                // The trimmed key is added to the drop-down list on every Enter, repeated keys
                // included, before the search runs.
                _comboxSearch.Items.Add(key);
                SearchHistory(key);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 搜索按钮处理
        /// </summary>
        private void OnButtonSearchClick(object sender, EventArgs e)
        {
            try
            {
                // Unlike Enter, the button does not add the key to the list. An empty key makes
                // SearchHistory return and leaves the tree as it was.
                SearchHistory(_comboxSearch.Text.Trim());
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }       
        #endregion

        /// <summary>
        /// 打开新页面（选则的历史记录项,或是新接收到命令）
        /// </summary>
        /// <param name="url"></param>
        private void CreateNewPage(string url)
        {
            // Sends CmdNewPage with the url under the "url" key. When the ActiveToHide general
            // setting is on, it then sends a second command, CmdHide. Both go through the main
            // controller's Send.
            AppCommandArgs cmdArgs = new AppCommandArgs();
            cmdArgs.AddData("url", url);
            AppCommand cmd = new AppCommand(this, CommandEnum.CmdNewPage, cmdArgs);
            _mainWindowCtrlr.Send(cmd);

            if (_cfgMgr.GenernalSettingMgr.ActiveToHide)
            {
                AppCommand cmdHide = new AppCommand(this, CommandEnum.CmdHide, AppCommandArgs.Empty);
                _mainWindowCtrlr.Send(cmdHide);
            }
        }

        #region 初始化历史记录列表,图片等

        /// <summary>
        /// 初始化历史记录列表数据
        /// </summary>
        public void InitHistoryList()
        {
            // The flag is tested and set under the lock, so repeated calls run the load only once,
            // until CleareHistory or a failed InitHistoryData resets it.
            lock (_syncRoot)
            {
                if (_initialized)
                {
                    return;
                }
                _initialized = true;
            }

            _historySearchPannel.Visible = false;//关闭搜索框
            if (_historyItemList == null)
            {
                _historyItemList = new List<HistoryItem>();
            }
            // If items are already cached, nodes are built from them first on this thread.
            // InitHistoryData skips rebuilding while _historyList already holds nodes.
            if (_historyItemList.Count > 0)
            {
                InitHistoryData(null);
            }
            // This loading placeholder stays until InitTreeView clears the tree for the chosen
            // grouping.
            _historyTreeview.Nodes.Add(ResUtil.GetString(ResEnum.History, "History_Loading"));

            // GetAll runs on the calling thread; only the node building and grouping run on the
            // thread pool.
            IHistoryObj historyObj = _uIFactory.CreateHistoryObject();
            _historyItemList = historyObj.GetAll();

            ThreadPool.QueueUserWorkItem(new WaitCallback(InitHistoryData));                       
        }

        /// <summary>
        /// 初始化历史记录数据
        /// </summary>
        private void InitHistoryData(object o)
        {
            try
            {
                if (_historyList == null)
                {
                    _historyList = new List<HistoryNode>();
                }

                #region 初始化 _historyList
                // Parallel arrays sized to the raw item count. Items without a title leave null
                // slots in both.
                string[] tmpSite = new string[_historyItemList.Count];
                HistoryNode[] tmpHistoryNode = new HistoryNode[_historyItemList.Count];
                // Nodes are built only while _historyList is empty, so a pass over a filled list
                // adds nothing.
                if (_historyList.Count <= 0)
                {
                    for (int i = 0; i < _historyItemList.Count; i++)
                    {                        
                        // Each item has its own try, so one bad item is logged as a warning and
                        // skipped instead of stopping the load.
                        try
                        {
                            HistoryItem item = _historyItemList[i];
                            if (string.IsNullOrEmpty(item.Title))
                            {
                                continue;
                            }

                            HistoryNode rn = new HistoryNode(item);

                            tmpHistoryNode[i] = rn;
                            tmpSite[i] = rn.Site;
                        }
                        catch (Exception ex)
                        {
                            BrinovikTrace.Warn(ex.ToString());
                        }
                    }
                }

                // Array.Sort orders the nodes by their site strings, moving each node with its
                // key. Null keys from skipped items sort first, and the next loop drops them. For
                // example, sites "b.com", null and "a.com" become null, "a.com", "b.com", leaving
                // the a.com node before the b.com node.
                Array.Sort(tmpSite, tmpHistoryNode);

                for (int i = 0; i < tmpHistoryNode.Length; i++)
                {
                    if (tmpHistoryNode[i] != null)
                    {
                        _historyList.Add(tmpHistoryNode[i]);
                    }
                }
                #endregion
                #region 初始化 按站点分组数据
                // The per-site dictionary is filled only when it is empty. Each list keeps the
                // site order of _historyList, and the first node of each site also registers that
                // site's image.
                if (_dicHisNode.Count <= 0)
                {
                    foreach (HistoryNode node in _historyList)
                    {
                        if (!_dicHisNode.ContainsKey(node.Site))
                        {
                            List<HistoryNode> list = new List<HistoryNode>();
                            list.Add(node);
                            _dicHisNode.Add(node.Site, list);

                            // The image list is changed on the UI control's thread. Invoke waits
                            // for AddImageList to finish before the loop goes on. InitImageList
                            // takes a string while AddImageList takes object, which C#
                            // method-group conversion allows.
                            if (ClientStaticDefine.UiControl.InvokeRequired)
                            {
                                InitImageList ci = new InitImageList(AddImageList);
                                ClientStaticDefine.UiControl.Invoke(ci, new object[] { node.Site });
                            }
                            else
                            {
                                AddImageList(node.Site);
                            }
                        }
                        else
                        {
                            _dicHisNode[node.Site].Add(node);
                        }
                    }
                }
                #endregion                

                //将 historyNodeList 数据显示到树形视图中
                if (_historyTreeview.InvokeRequired)
                {
                    // BeginInvoke queues the redraw without waiting, so the worker thread finishes
                    // while the UI thread rebuilds the tree.
                    InitHisViewDelegate d = new InitHisViewDelegate(InitTreeView);
                    _historyTreeview.BeginInvoke(d, new object[0]);
                }
                else
                {
                    InitTreeView();
                }
            }
            catch (Exception ex)
            {
                // Resetting the flag lets a later InitHistoryList call try again after a failure.
                // Collections filled before the exception keep their content.
                _initialized = false;
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void AddImageList(object o)
        {
            try
            {
                // The three fixed images are added once, the first time any site is registered.
                if (_imageList == null)
                {
                    _imageList = new ImageList();
                    _imageList.Images.Add("app", ResUtil.GetImage(ResEnum.Application, "app"));
                    _imageList.Images.Add("his", ResUtil.GetImage(ResEnum.History, "his_page"));
                    _imageList.Images.Add("date", ResUtil.GetImage(ResEnum.History, "date"));
                }

                // A null argument gives an empty host key.
                string host = string.Empty;
                if (o != null)
                {
                    host = o.ToString();
                }

                // The image that GetWebSiteLogoImage returns is stored under the host key right
                // away. GetSiteLogoImageCallback may later replace it.
                _imageList.Images.Add(host, ResUtil.GetWebSiteLogoImage(host, GetSiteLogoImageCallback));                
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void GetSiteLogoImageCallback(string host, Image image)
        {
            try
            {
                // A null image or an unknown host leaves the list unchanged. Otherwise the entry
                // at the host's index is overwritten, so nodes using that key show the new logo.
                if (image == null)
                {
                    return;
                }

                if (_imageList.Images.ContainsKey(host))
                {
                    int keyIndex = _imageList.Images.IndexOfKey(host);
                    _imageList.Images[keyIndex] = image;
                }                
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region 根据选择的历史记录方式排序显示到树形视图中
        /// <summary>
        /// 显示历史记录到树形视图
        /// </summary>
        private void InitTreeView()
        {
            try
            {
                // Every rebuild, including the first one after loading, closes the search row so
                // the tree shows the full grouping again.
                if (_historySearchPannel.Visible)
                {
                    _historySearchPannel.Visible = false;
                }
                InitTaxisItem();

                // The image list is attached only once. Later additions to the same ImageList
                // object still reach the tree.
                if (_historyTreeview.ImageList == null)
                {
                    _historyTreeview.ImageList = _imageList;
                }

                // BeginUpdate stops repainting during the rebuild. EndUpdate sits in finally so
                // painting resumes even when a grouping method throws.
                _historyTreeview.BeginUpdate();
                try
                {
                switch (_curHisGroupType)
                {
                    case HistoryGroupTypes.Date:
                        InitTreeViewByDate();
                        break;

                    case HistoryGroupTypes.Site:
                        InitTreeViewBySite();
                        break;

                    case HistoryGroupTypes.VisitedTimes:
                        InitTreeViewByVisitedTimes();
                        break;

                    case HistoryGroupTypes.Frequence:
                        InitTreeViewByFrequency();
                        break;
                }

                // If the grouping left no nodes, one untagged placeholder node is shown. Clicks
                // and the context menu treat it like a header.
                if (_historyTreeview.Nodes.Count <= 0)
                {
                    _historyTreeview.Nodes.Add("无历史数据");
                }

                }
                finally
                {
                    _historyTreeview.EndUpdate();
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 按时间归类
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private HistoryDateGroup GetDateSpan(DateTime dt)
        {
            // The span is measured from midnight today. A visit at 10:00 today gives a negative
            // span and Today. A visit at 15:00 yesterday gives 9 hours, Days 0, Yestoday. A visit
            // at 15:00 two days back gives 1 day 9 hours and TheDayBeforeYestoday. A future
            // timestamp also gives a negative span and lands in Today.
            TimeSpan ts = DateTime.Today - dt;

            //小于0为今天（含明天，容错许可）
            if (ts.Ticks < 0)
            {
                return HistoryDateGroup.Today;
            }
            // Days counts whole days and drops the hours. The checks below then give 2 to 7 days
            // Week, 8 to 30 Month, 31 to 90 ThreeMonth, 91 to 180 HalfYear, 181 to 365 Year, and
            // anything longer OutOfYear.
            int days = ts.Days;
             
            if (days == 0)
            {
                return HistoryDateGroup.Yestoday;
            }
            else if (days <= 1)
            {
                return HistoryDateGroup.TheDayBeforeYestoday;
            }
            else if (days <= 7)
            {
                return HistoryDateGroup.Week;
            }
            else if (days <= 30)
            {
                return HistoryDateGroup.Month;
            }
            else if (days <= 90)
            {
                return HistoryDateGroup.ThreeMonth;
            }
            else if (days <= 180)
            {
                return HistoryDateGroup.HalfYear;
            }
            else if (days <= 365)
            {
                return HistoryDateGroup.Year;
            }
            else
            {
                return HistoryDateGroup.OutOfYear;
            }
        }        

        /// <summary>
        /// 按时间排序显示
        /// </summary>
        private void InitTreeViewByDate()
        {
            // All nine headers are added first so they keep a fixed order from newest to oldest.
            // The ones left without children are removed at the end.
            _historyTreeview.Nodes.Clear();
            TreeNode todayNode = _historyTreeview.Nodes.Add(ResUtil.GetString(ResEnum.History, "History_Group_Today"));
            TreeNode yestodayNode = _historyTreeview.Nodes.Add(ResUtil.GetString(ResEnum.History, "History_Group_Yestoday"));
            TreeNode theDayBeforeYestodayNode = _historyTreeview.Nodes.Add(ResUtil.GetString(ResEnum.History, "History_Group_TheDayBeforeYestoday"));
            TreeNode weekNode = _historyTreeview.Nodes.Add(ResUtil.GetString(ResEnum.History, "History_Group_Week"));
            TreeNode monthNode = _historyTreeview.Nodes.Add(ResUtil.GetString(ResEnum.History, "History_Group_Month"));
            TreeNode threeMonthNode = _historyTreeview.Nodes.Add(ResUtil.GetString(ResEnum.History, "History_Group_ThreeMonth"));
            TreeNode halfYearNode = _historyTreeview.Nodes.Add(ResUtil.GetString(ResEnum.History, "History_Group_HalfYear"));
            TreeNode yearNode = _historyTreeview.Nodes.Add(ResUtil.GetString(ResEnum.History, "History_Group_Year"));
            TreeNode outOfYearNode = _historyTreeview.Nodes.Add(ResUtil.GetString(ResEnum.History, "History_Group_OutOfYear"));

            foreach (KeyValuePair<string, List<HistoryNode>> kv in _dicHisNode)
            {
                // Entries with an empty site are left out of this view, as the site view leaves
                // them out too.
                if (string.IsNullOrEmpty(kv.Key))
                {
                    continue;
                }

                foreach (HistoryNode node in kv.Value)
                {
                    // Untitled nodes are skipped here, as in the other views.
                    if (node.Title.Length <= 0)
                    {
                        continue;
                    }
                    TreeNode tn = new TreeNode(node.Title);
                    tn.Tag = node;
                    // The site name is the image key, which picks the logo AddImageList stored for
                    // that host.
                    tn.ImageKey = kv.Key;
                    tn.SelectedImageKey = kv.Key;
                    tn.StateImageKey = kv.Key;
                    tn.ToolTipText = node.ToolTipText;
                    // Entries are bucketed by last visit time, not by creation time.
                    switch (GetDateSpan(node.DtLastVisited))
                    {
                        case HistoryDateGroup.Today:
                            AddDateNode(todayNode, kv.Key, tn);                            
                            break;

                        case HistoryDateGroup.Yestoday:
                            AddDateNode(yestodayNode, kv.Key, tn);
                            break;

                        case HistoryDateGroup.TheDayBeforeYestoday:
                            AddDateNode(theDayBeforeYestodayNode, kv.Key, tn);
                            break;

                        case HistoryDateGroup.Week:
                            AddDateNode(weekNode, kv.Key, tn);
                            break;

                        case HistoryDateGroup.Month:
                            AddDateNode(monthNode, kv.Key, tn);
                            break;

                        case HistoryDateGroup.ThreeMonth:
                            AddDateNode(threeMonthNode, kv.Key, tn);
                            break;

                        case HistoryDateGroup.HalfYear:
                            AddDateNode(halfYearNode, kv.Key, tn);
                            break;

                        case HistoryDateGroup.Year:
                            AddDateNode(yearNode, kv.Key, tn);
                            break;

                        case HistoryDateGroup.OutOfYear:
                            AddDateNode(outOfYearNode, kv.Key, tn);
                            break;
                    }
                }
            }

            // An empty header would be a node with nothing inside. Removing the empty ones leaves
            // only buckets that hold entries.
            if (todayNode.Nodes.Count <= 0)
            {
                todayNode.Remove();
            }
            if (yestodayNode.Nodes.Count <= 0)
            {
                yestodayNode.Remove();
            }
            if (theDayBeforeYestodayNode.Nodes.Count <= 0)
            {
                theDayBeforeYestodayNode.Remove();
            }
            if (weekNode.Nodes.Count <= 0)
            {
                weekNode.Remove();
            }
            if (monthNode.Nodes.Count <= 0)
            {
                monthNode.Remove();
            }
            if (threeMonthNode.Nodes.Count <= 0)
            {
                threeMonthNode.Remove();
            }
            if (halfYearNode.Nodes.Count <= 0)
            {
                halfYearNode.Remove();
            }
            if (yearNode.Nodes.Count <= 0)
            {
                yearNode.Remove();
            }
            if (outOfYearNode.Nodes.Count <= 0)
            {
                outOfYearNode.Remove();
            }
        }

        /// <summary>
        /// Groups entries under a child node per site below the date header. The child's Name and
        /// Text are both the site, so ContainsKey finds it on later calls. Site children carry no
        /// Tag and use the "his" image. For example, two entries from one site visited today end up
        /// under a single site node below the Today header.
        /// </summary>
        private void AddDateNode(TreeNode dateNode, string key, TreeNode node)
        {
            TreeNode dn = null;
            if(dateNode.Nodes.ContainsKey(key))
            {
                dn = dateNode.Nodes[key];
                dn.Nodes.Add(node);
            }
            else
            {
                dn = dateNode.Nodes.Add(key, key);
                dn.ImageKey = "his";
                dn.SelectedImageKey = "his";
                dn.StateImageKey = "his";
                dn.Nodes.Add(node);                
            }
        }        

        /// <summary>
        /// 按访问次数排序
        /// </summary>
        private void InitTreeViewByVisitedTimes()
        {
            try
            {                
                _historyTreeview.Nodes.Clear();
                // SortByVisitedCount sorts in ascending order, so the loop walks backwards to list
                // the most visited entries first.
                SortByVisitedCount();
                for (int i = _historyList.Count - 1; i >= 0; i--)
                {
                    if (_historyList[i].Title.Length > 0)
                    {
                        TreeNode tn = new TreeNode(_historyList[i].Title);
                        tn.Tag = _historyList[i];
                        tn.ImageKey = _historyList[i].Site;
                        tn.SelectedImageKey = _historyList[i].Site;
                        tn.StateImageKey = _historyList[i].Site;
                        tn.ToolTipText = _historyList[i].ToolTipText;
                        _historyTreeview.Nodes.Add(tn);
                    }
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 按访问频率排序
        /// </summary>
        private void InitTreeViewByFrequency()
        {
            _historyTreeview.Nodes.Clear();
            // Same ascending in-place sort, this time by Frequency. Walking from the end puts the
            // highest frequency on top.
            SortByFrequency();
            for (int i = _historyList.Count - 1; i >= 0; i--)
            {
                if (_historyList[i].Title.Length > 0)
                {
                    TreeNode tn = new TreeNode(_historyList[i].Title);
                    tn.Tag = _historyList[i];     
                    tn.ImageKey = _historyList[i].Site;
                    tn.SelectedImageKey = _historyList[i].Site;
                    tn.StateImageKey = tn.SelectedImageKey;
                    tn.ToolTipText = _historyList[i].ToolTipText;
                    _historyTreeview.Nodes.Add(tn);
                }
            }
        }

        /// <summary>
        /// 按站点排序
        /// </summary>
        private void InitTreeViewBySite()
        {
            // One untagged top-level node per site, named after the site and drawn with "his". It
            // holds that site's titled entries, each with the site logo.
            _historyTreeview.Nodes.Clear();
            foreach (KeyValuePair<string, List<HistoryNode>> kv in _dicHisNode)
            {
                if (string.IsNullOrEmpty(kv.Key))
                {
                    continue;
                }

                TreeNode tn = _historyTreeview.Nodes.Add(kv.Key);                
                tn.ImageKey = "his";
                tn.SelectedImageKey = "his";
                tn.StateImageKey = tn.SelectedImageKey;                
                foreach (HistoryNode node in kv.Value)
                {
                    if (node.Title.Length <= 0)
                    {
                        continue;
                    }
                    TreeNode tn1 = tn.Nodes.Add(node.Title);
                    tn1.Tag = node;                    
                    tn1.ImageKey = kv.Key;
                    tn1.SelectedImageKey = kv.Key;
                    tn1.StateImageKey = tn1.SelectedImageKey;
                    tn1.ToolTipText = node.ToolTipText;
                }
            }
        }

        /// <summary>
        /// 查找历史记录
        /// </summary>
        /// <param name="key"></param>
        private void SearchHistory(string key)
        {
            // An empty key returns before the tree is cleared, so the current view stays.
            if (string.IsNullOrEmpty(key))
            {
                return;
            }
            _historyTreeview.Nodes.Clear();
            // Results come from _historyList in its current order and are shown as a flat list
            // without grouping.
            foreach (HistoryNode node in _historyList)
            {
                if (string.IsNullOrEmpty(node.Title))
                {
                    continue;
                }
                // Matching is against the link, not the title, and string.IndexOf compares with
                // culture and case. The key "News" misses a link that contains only "news".
                if (node.Link.IndexOf(key) >= 0)
                {
                    TreeNode tn = new TreeNode(node.Title);
                    tn.Tag = node;
                    tn.ImageKey = node.Site;
                    tn.SelectedImageKey = node.Site;
                    tn.StateImageKey = tn.SelectedImageKey;
                    tn.ToolTipText = node.ToolTipText;
                    _historyTreeview.Nodes.Add(tn);
                }
            }
        }

        private void SortByVisitedCount()
        {
            // Ascending bubble sort by VisitedCount. The flag is set true at the start of each
            // pass and false on any swap, so the outer loop stops after the first pass with no
            // swaps, or after n-1 passes. Only strictly greater neighbours swap, so ties keep
            // their order. For example, counts 3, 1, 2 become 1, 2, 3 in the first pass; the
            // second pass makes no swap and ends the sort.
            int i, j;
            bool exchange = false;
            for (j = 1; j < _historyList.Count && !exchange; j++) // 最多做 n-1 趟排序
            {
                exchange = true;
                for (i = 0; i < _historyList.Count - j; i++)
                {
                    // 对当前无序区 R[1..n-j-1] 自上向下扫描
                    if (_historyList[i].VisitedCount > _historyList[i + 1].VisitedCount)
                    {
                        // 交换记录
                        exchange = false;
                        HistoryNode temnode = new HistoryNode();
                        temnode = _historyList[i];
                        _historyList[i] = _historyList[i + 1];
                        _historyList[i + 1] = temnode;
                    }
                }
            }
        }

        void SortByFrequency()
        {
            // Same bubble sort, keyed on Frequency. It reorders _historyList in place, which also
            // changes the order that search results and later views use.
            int i, j;
            bool exchange = false;
            for (j = 1; j < _historyList.Count && !exchange; j++) // 最多做 n-1 趟排序
            {
                exchange = true;
                for (i = 0; i < (_historyList.Count - j); i++)
                {
                    // 对当前无序区 R[1..n-j-1] 自上向下扫描
                    if (_historyList[i].Frequency > _historyList[i + 1].Frequency)
                    {
                        // 交换记录
                        exchange = false;
                        HistoryNode temnode = new HistoryNode();
                        temnode = _historyList[i];
                        _historyList[i] = _historyList[i + 1];
                        _historyList[i + 1] = temnode;
                    }
                }
            }
        }
        #endregion

        #region 历史记录清除
        /// <summary>
        /// 清空按钮处理
        /// </summary>		
        private void CleareHistory()
        {
            try
            {
                // The store is cleared first. Then the flag is reset so InitHistoryList will run
                // again, and the reload follows on the UI thread.
                IHistoryObj historyObj = _uIFactory.CreateHistoryObject();
                historyObj.ClearAll();

                //重新初始化
                lock (_syncRoot)
                {
                    _initialized = false;
                }
                // ReloadHistory touches controls and caches, so it goes through BeginInvoke when
                // the command arrives off the UI thread.
                if (_historyTreeview.InvokeRequired)
                {
                    _historyTreeview.BeginInvoke(new InitHisViewDelegate(ReloadHistory), new object[0]);
                }
                else
                {
                    ReloadHistory();
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 清空内存中的历史记录并重新加载
        /// </summary>
        private void ReloadHistory()
        {
            // The cached items, nodes and per-site groups are dropped before InitHistoryList,
            // because InitHistoryData rebuilds only collections that are empty. The image list is
            // kept.
            _historyItemList = new List<HistoryItem>();
            _historyList.Clear();
            _dicHisNode.Clear();
            InitHistoryList();
        }
        #endregion        

        /// <summary>
        /// 命令处理入口
        /// </summary>        
        public void Excute(AppCommand appCmd)
        {
            try
            {
                // Only CmdClearHistory has an action here. Complete is called for every command
                // that gets this far, handled or not, but not when an exception is thrown first.
                uint id = appCmd.CommandID;

                if(id == CommandEnum.CmdClearHistory)   
                {
                    //清空历史记录
                    CleareHistory();
                }

                appCmd.Complete();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }      

        #region Delegate
        /// <summary>
        /// Parameterless delegate used to send InitTreeView and ReloadHistory to the tree's UI
        /// thread.
        /// </summary>
        private delegate void InitHisViewDelegate();

        /// <summary>
        /// Delegate taking a site name, used with Invoke so AddImageList runs on the UI control's
        /// thread.
        /// </summary>
        private delegate void InitImageList(string str);
        #endregion
    }
}
