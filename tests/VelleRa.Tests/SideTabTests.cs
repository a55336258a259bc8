using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SolsaVio;
using SolsaVio.DefaultEx;
using SyneVex;
using VelleRa.Base;
using VelleRa.Common;
using Xunit;

namespace VelleRa.Tests
{
    /// <summary>
    /// The browser's side bar as its main window builds it (SideTabCtrlr, its control in the
    /// window's splitter), on a window bus and a client bus that carries the client's own back-ends
    /// (downloads, RSS) as VelleRa starts them: the history views over the engine's visit store,
    /// the download list following a task, the RSS tree after an OPML import.
    /// </summary>
    [Collection("Application data")]
    public class SideTabTests : IDisposable, ICommandHandler
    {
        private static readonly PrimaryController Client = new PrimaryController();
        private static readonly IUIFactory Factory = new UIFactory("A8117C4F-1A97-4598-86E6-40D54932D37A", "1");
        private static bool _started;

        private readonly UiThread _ui = new UiThread();
        private readonly PrimaryController _window = new PrimaryController();
        private SideTabCtrlr _sideBar;
        private List<SideWindowADInfo> _ads, _defaultAds;
        private IMainWindow _mainWindow;
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "sidetabs-" + Guid.NewGuid().ToString("N"));
        private readonly string _oldAppData = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public SideTabTests()
        {
            // Mono takes ApplicationData from XDG_CONFIG_HOME.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(_folder, "appdata"));
            Client.RegisterCmdSyncHandler(new uint[] { AppCmdID.CMD_GET_TABLIST }, this);
            ClientConfigrationMgr.Instance.Initialize(Client);
            if (!_started)
            {
                DownloadManager.Instance.Initialize(Client);
                // The download manager takes the commands of the first bus it is started on; when
                // another test started it first, its command handler is added on this bus too.
                AppCommand probe = new AppCommand(this, VelleRaCommand.Plugin.CMD_DOWNLOAD_GETTASKLIST, AppCommandArgs.Empty);
                Client.Send(probe);
                if (probe.GetData("list") == null)
                {
                    object proxy = Activator.CreateInstance(typeof(DownloadManager).Assembly.GetType("VelleRa.ManagerProxy"), true);
                    proxy.GetType().GetMethod("Initialize").Invoke(proxy, new object[] { Client });
                }
                RssSubscribeMgr.Instance.Initialize(Client);
                _started = true;
            }
        }

        public void Dispose()
        {
            if (_sideBar != null)
                _ui.Run(delegate() { _sideBar.Dispose(); _mainWindow.Close(); });
            _ui.Dispose();
            Client.UnregisterCmdHandler(this);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldAppData);
            Directory.Delete(_folder, true);
        }

        // The side tabs the client lists: the built-in ones, none pushed; and the adverts a test sets.
        public void Excute(AppCommand appCmd)
        {
            if (appCmd.CommandID == ClientAppCmdID.GetSideTabAdList)
            {
                appCmd.AddData("sidetabadlist", _ads);
                appCmd.AddData("defaultsidetabadlist", _defaultAds);
                appCmd.Complete();
                return;
            }
            List<BaseSideTabInfo> tabs = new List<BaseSideTabInfo>();
            foreach (string id in new string[] { "tab_favorite", "tab_history", "tab_rss", "tab_download" })
            {
                BaseSideTabInfo tab = new BaseSideTabInfo();
                tab.Id = id;
                tab.Text = id;
                tab.OrRoamImage = new RoamImage((byte[])null);
                tabs.Add(tab);
            }
            appCmd.AddData("tablist", tabs);
            appCmd.Complete();
        }

        /// <summary>The side bar in a shown main window, its built-in tabs made.</summary>
        private Control OpenSideBar()
        {
            _ui.Run(delegate()
            {
                _sideBar = new SideTabCtrlr();
                _sideBar.Initialize(_window, Client, Factory, ClientConfigrationMgr.Instance);
                ISplitContainer splitter = Factory.CreateSplitContainer("splitter-container1");
                splitter.AddPanel1Control(_sideBar.CreateSideTabControl());
                IPanel body = Factory.CreatePanel("body");
                body.AddChild(splitter);
                _mainWindow = Factory.CreateMainWindow("main-win-1");
                _mainWindow.AddChild(body);
                _mainWindow.SetTheme();
                ((Form)_mainWindow).Show();
                _sideBar.Initialize(_mainWindow);
            });
            Assert.True(_ui.WaitFor(() => _sideBar.VerticalTabCtrlr.SideBarTabList.Count == 4));
            return (Control)_mainWindow;
        }

        private static T Find<T>(Control parent, string name) where T : class
        {
            foreach (Control c in parent.Controls)
            {
                if (c.Name == name && c is T)
                    return c as T;
                T found = Find<T>(c, name);
                if (found != null)
                    return found;
            }
            return null;
        }

        private static ToolStripItem Item(ToolStripItemCollection items, string name)
        {
            foreach (ToolStripItem item in items)
            {
                if (item.Name == name)
                    return item;
                ToolStripDropDownItem dropDown = item as ToolStripDropDownItem;
                ToolStripItem found = dropDown == null ? null : Item(dropDown.DropDownItems, name);
                if (found != null)
                    return found;
            }
            return null;
        }

        private static string Tree(TreeNodeCollection nodes)
        {
            List<string> texts = new List<string>();
            foreach (TreeNode node in nodes)
                texts.Add(node.Nodes.Count == 0 ? node.Text : node.Text + "(" + Tree(node.Nodes) + ")");
            return string.Join(",", texts.ToArray());
        }

        private static string Group(string key)
        {
            return ResUtil.GetString(ResEnum.History, key);
        }

        [Fact]
        public void HistoryGroupedByDateSiteAndVisitsAndADeletedPageLeavesEveryView()
        {
            DateTime now = DateTime.Now;
            string store = Path.Combine(Path.Combine(Path.Combine(_folder, "appdata"), "BrowserEngine"), "history.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(store));
            StringBuilder lines = new StringBuilder();
            foreach (object[] visit in new object[][] {
                new object[] { "http://a.test/1", "A one", 1, now },
                new object[] { "http://b.test/1", "B one", 5, DateTime.Today.AddHours(-12) },
                new object[] { "http://a.test/2", "A two", 3, DateTime.Today.AddDays(-4).AddHours(-1) } })
            {
                long ticks = ((DateTime)visit[3]).Ticks;
                lines.AppendFormat(CultureInfo.InvariantCulture, "{0}\t{1}\t{2}\t{3}\t{3}\n", visit[0], visit[1], visit[2], ticks);
            }
            File.WriteAllText(store, lines.ToString());

            Control panel = OpenSideBar();
            _ui.Run(delegate() { _sideBar.ShowHistoryTabPage(); });
            TreeView tree = Find<TreeView>(panel, "history-tree");
            ToolStrip bar = Find<ToolStrip>(panel, "HisSideTab_ToolStrip");
            Assert.True(_ui.WaitFor(() => tree.Nodes.Count > 0 && tree.Nodes[0].Text == Group("History_Group_Today")));

            string byDate = Group("History_Group_Today") + "(a.test(A one))," + Group("History_Group_Yestoday") + "(b.test(B one)),"
                + Group("History_Group_Week") + "(a.test(A two))";
            _ui.Run(delegate() { Assert.Equal(byDate, Tree(tree.Nodes)); });
            _ui.Run(delegate() { Item(bar.Items, "HisSideTab_siteTaxis").PerformClick(); });
            _ui.Run(delegate() { Assert.Equal("a.test(A one,A two),b.test(B one)", Tree(tree.Nodes)); });
            _ui.Run(delegate() { Item(bar.Items, "HisSideTab_visitedTimesTaxis").PerformClick(); });
            _ui.Run(delegate() { Assert.Equal("B one,A two,A one", Tree(tree.Nodes)); });

            _ui.Run(delegate()
            {
                tree.SelectedNode = tree.Nodes[1];
                Item(tree.ContextMenuStrip.Items, "HisSideTab_ToolStripDel").PerformClick();
                Item(bar.Items, "HisSideTab_siteTaxis").PerformClick();
                Assert.Equal("a.test(A one),b.test(B one)", Tree(tree.Nodes));
            });
            Assert.DoesNotContain(Factory.CreateHistoryObject().GetAll(), h => h.Url == "http://a.test/2");
        }

        [Fact]
        public void ClearedHistoryLeavesTheTreeEmpty()
        {
            string store = Path.Combine(Path.Combine(Path.Combine(_folder, "appdata"), "BrowserEngine"), "history.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(store));
            long ticks = DateTime.Now.Ticks;
            File.WriteAllText(store, string.Format(CultureInfo.InvariantCulture, "http://a.test/1\tA one\t1\t{0}\t{0}\nhttp://b.test/1\tB one\t2\t{0}\t{0}\n", ticks));

            Control panel = OpenSideBar();
            _ui.Run(delegate() { _sideBar.ShowHistoryTabPage(); });
            TreeView tree = Find<TreeView>(panel, "history-tree");
            string today = Group("History_Group_Today");
            Assert.True(_ui.WaitFor(() => Tree(tree.Nodes) == today + "(a.test(A one),b.test(B one))"));

            // The menu's clear command reaches the tab on the window bus, off the UI thread.
            _window.Send(new AppCommand(this, CommandEnum.CmdClearHistory, AppCommandArgs.Empty));
            Assert.True(_ui.WaitFor(() => Tree(tree.Nodes) == "无历史数据"));
            Assert.Empty(Factory.CreateHistoryObject().GetAll());
        }

        [Fact]
        public void DownloadListFollowsATaskPausedAndStartedAgainToItsEnd()
        {
            byte[] file = new byte[768 * 1024];
            new Random(5).NextBytes(file);
            using (RangeFileServer server = new RangeFileServer(file, 30))
            {
                OpenSideBar();
                _ui.Run(delegate() { _sideBar.ShowTabPage("sidepage-download"); });
                Control panel = (Control)_sideBar.VerticalTabCtrlr.DownloadSideTab.DownloadPanel;
                IDownloadStateBoxList list = Find<IDownloadStateBoxList>(panel, "task-list");
                ToolStrip bar = Find<ToolStrip>(panel, "download-toolstrip");

                string path = Path.Combine(_folder, "file.bin");
                AppCommandArgs args = new AppCommandArgs();
                args.AddData("url", server.Prefix + "file.bin");
                args.AddData("path", path);
                string guid = Guid.NewGuid().ToString();
                args.AddData("guid", guid);
                args.AddData("autodel", false);
                args.AddData("autoopen", false);
                args.AddData("cookie", string.Empty);
                Client.Send(new AppCommand(this, VelleRaCommand.Plugin.CMD_CLIENT_ADD_DOWNLOAD_TASK, args));

                // The list holds every task of the manager, those of tests before this one too.
                Func<int> mine = delegate()
                {
                    for (int i = 0; i < list.ItemCount; i++)
                        if (list.GetItemAt(i).Guid == guid)
                            return i;
                    return -1;
                };
                Assert.True(_ui.WaitFor(() => mine() >= 0 && list.GetItemAt(mine()).DownloadItemState == DownloadItemState.Downloading));
                _ui.Run(delegate() { list.SelectedIndex = mine(); Item(bar.Items, "download-pause").PerformClick(); });
                Assert.True(_ui.WaitFor(() => list.GetItemAt(mine()).DownloadItemState == DownloadItemState.Pause));
                _ui.Run(delegate() { Assert.StartsWith("暂停", list.GetItemAt(mine()).DownloadDesc); });

                _ui.Run(delegate() { Item(bar.Items, "download-startTask").PerformClick(); });
                Assert.True(_ui.WaitFor(() => list.GetItemAt(mine()).DownloadItemState == DownloadItemState.Complete));
                _ui.Run(delegate() { Assert.StartsWith("下载完成", list.GetItemAt(mine()).DownloadDesc); });
                Assert.Equal(file, File.ReadAllBytes(path));
            }
        }

        // With auto-hide off in the settings, the first click on the side bar's pin turns it on
        // and the settings keep it.
        [Fact]
        public void FirstPinClickKeepsAutoHideInTheSettings()
        {
            ClientConfigrationMgr.Instance.GenernalSettingMgr.ActiveToHide = false;
            Control pin = Find<Control>(OpenSideBar(), "_pinClose");
            _ui.Run(delegate() { typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pin, new object[] { EventArgs.Empty }); });
            Assert.True(ClientConfigrationMgr.Instance.GenernalSettingMgr.ActiveToHide);
        }

        // An advert without an address shows the first default page; that page failing to load
        // is shown as failed once, not loaded again and again.
        [Fact]
        public void FailingDefaultAdvertIsNotReloadedOverAndOver()
        {
            string missing = new Uri(Path.Combine(_folder, "missing.html")).AbsoluteUri;
            _ads = new List<SideWindowADInfo> { new SideWindowADInfo { TargetUrl = "", LastTime = 100 } };
            _defaultAds = new List<SideWindowADInfo> { new SideWindowADInfo { TargetUrl = missing } };
            Client.RegisterCmdSyncHandler(new uint[] { ClientAppCmdID.GetSideTabAdList }, this);
            OpenSideBar();
            IExtWebBrowser browser = _sideBar.PopupAdCtrlr.PopupAdBrowser;
            Assert.True(_ui.WaitFor(() => browser.Url == missing && browser.ReadyState == WebBrowserReadyState.Complete));

            int errors = 0;
            _ui.Run(delegate() { browser.AxNavigateError += delegate { errors++; }; });
            DateTime until = DateTime.Now.AddSeconds(3);
            _ui.WaitFor(() => errors > 0 || DateTime.Now > until);
            Assert.Equal(0, errors);
        }

        [Fact]
        public void RssTreeShowsTheFoldersAndFeedsOfAnImport()
        {
            Control window = OpenSideBar();
            _ui.Run(delegate() { _sideBar.ShowTabPage("sidepage-rss"); });
            TreeView tree = Find<TreeView>(window, "RssSideTab_TreeViewRss");

            string opml = Path.Combine(_folder, "in.opml");
            File.WriteAllText(opml, "<opml version='1.0'><body><outline text='Tech'>"
                + "<outline text='Local' type='rss' xmlUrl='http://127.0.0.1/feed.xml'/></outline>"
                + "<outline text='News' type='rss' xmlUrl='http://127.0.0.1/news.xml'/></body></opml>");
            AppCommandArgs args = new AppCommandArgs();
            args.AddData("filePath", opml);
            args.AddData("key", string.Empty);
            Client.Send(new AppCommand(this, XmlDef.CMD_RssImport, args));

            Assert.True(_ui.WaitFor(() => tree.Nodes.Count >= 2));
            _ui.Run(delegate()
            {
                Assert.Equal("Tech(Local),News", Tree(tree.Nodes));
                Assert.Equal(RssItemType.Folder, ((RssItem)tree.Nodes[0].Tag).ItemType);
                Assert.Equal("http://127.0.0.1/feed.xml", ((RssItem)tree.Nodes[0].Nodes[0].Tag).Url);
            });
        }

        [Fact]
        public void RssTreeShowsAFeedWhoseAddressHasNoScheme()
        {
            Control window = OpenSideBar();
            _ui.Run(delegate() { _sideBar.ShowTabPage("sidepage-rss"); });
            TreeView tree = Find<TreeView>(window, "RssSideTab_TreeViewRss");

            string opml = Path.Combine(_folder, "in.opml");
            File.WriteAllText(opml, "<opml version='1.0'><body>"
                + "<outline text='Bare' type='rss' xmlUrl='127.0.0.1/bare.xml'/></body></opml>");
            AppCommandArgs args = new AppCommandArgs();
            args.AddData("filePath", opml);
            args.AddData("key", string.Empty);
            Client.Send(new AppCommand(this, XmlDef.CMD_RssImport, args));

            // The client's subscriptions stay loaded across tests: the feed is the last root node.
            Assert.True(_ui.WaitFor(() => tree.Nodes.Count > 0 && tree.Nodes[tree.Nodes.Count - 1].Text == "Bare"));
            _ui.Run(delegate() { Assert.Equal("app", tree.Nodes[tree.Nodes.Count - 1].ImageKey); });
        }
    }
}
