using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using SolsaVio;
using SolsaVio.DefaultEx;
using SyneVex;
using VelleRa.Common;
using Xunit;

namespace VelleRa.Tests
{
    /// <summary>
    /// The tab area as the browser window makes it (MainTabControlMgr on a window bus, the
    /// settings managers as VelleRa starts them), driven by what its bars send: an address typed in
    /// the address box (an alias, a host, a local path; in a new tab when set), a closed page
    /// brought back by undo close, and the popup blocker's answer at each level and for a site of
    /// the allow list.
    /// </summary>
    [Collection("Application data")]
    public class TabsTests : IDisposable
    {
        private readonly string _appData = Path.Combine(Path.GetTempPath(), "tabs-" + Guid.NewGuid().ToString("N"));
        private readonly string _oldAppData = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly PrimaryController _client = new PrimaryController();
        private readonly PrimaryController _window = new PrimaryController();
        private static readonly IDictionary Engines = (IDictionary)typeof(BrowserEngine.WebEngine).GetField("_engines", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        private readonly UiThread _ui = new UiThread();

        public TabsTests()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _appData);
            _client.RegisterCmdSyncHandler(new uint[] { AppCmdID.CMD_GET_TABLIST, ClientCommandID.GETCLIENTSERVICEURL }, new Replies());
            ClientConfigrationMgr.Instance.Initialize(_client);
        }

        public void Dispose()
        {
            // The pages and popups end their loads first: a page loaded is recorded in the folder.
            _ui.WaitFor(delegate()
            {
                foreach (BrowserEngine.WebEngine engine in Engines.Values)
                    if (engine.Busy)
                        return false;
                return true;
            });
            _ui.Dispose();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldAppData);
            if (Directory.Exists(_appData))
            {
                Directory.Delete(_appData, true);
            }
        }

        /// <summary>No side tabs; no platform addresses to intercept.</summary>
        private class Replies : ICommandHandler
        {
            public void Excute(AppCommand appCmd)
            {
                if (appCmd.CommandID == AppCmdID.CMD_GET_TABLIST)
                    appCmd.AddData("tablist", new List<BaseSideTabInfo>());
                else
                    appCmd.AddData("ClientServiceUrl", new ClientServiceUrl("", "", "", "", "", "", "", "", "", "", ""));
                appCmd.Complete();
            }
        }

        /// <summary>The tab area with its first page, made on the UI thread.</summary>
        private TabControlMgr Start()
        {
            TabControlMgr first = null;
            _ui.Run(delegate() { first = Make(_window, _client, new UIFactory("A8117C4F-1A97-4598-86E6-40D54932D37A", "1")).LstTabControlMgr[0]; });
            return first;
        }

        /// <summary>The tab area on a window bus and a client bus, placed as the browser window places it.</summary>
        internal static MainTabControlMgr Make(PrimaryController windowBus, PrimaryController client, IUIFactory factory)
        {
            MainTabControlMgr tabs = new MainTabControlMgr();
            tabs.Initialize(windowBus, client, factory, ClientConfigrationMgr.Instance);
            // Where the browser window puts it, which the theme places.
            ISplitContainer split = factory.CreateSplitContainer("splitter-container1");
            split.AddPanel2Control(tabs.CreateMainTabControl());
            IPanel body = factory.CreatePanel("body");
            body.AddChild(split);
            IMainWindow window = factory.CreateMainWindow("main-win-1");
            window.AddChild(body);
            window.SetTheme();
            tabs.InitShowTabPage();
            return tabs;
        }

        private void Send(uint command, string key, object value)
        {
            AppCommandArgs args = new AppCommandArgs();
            if (key != null)
                args.AddData(key, value);
            _ui.Run(delegate() { _window.Send(new AppCommand(this, command, args)); });
        }

        private static List<string> Urls(TabControlMgr tabs)
        {
            List<string> urls = new List<string>();
            foreach (IMainTabPage page in tabs.TabHeaderCtrlr.BrowserTabCtrl.GetPages())
                urls.Add(((BrowserTabPage)page).Url);
            return urls;
        }

        [Theory]
        [InlineData("NEWS", null)]
        [InlineData("127.0.0.1:8642/a.html", "http://127.0.0.1:8642/a.html")]
        [InlineData("/tmp/a.html", "file:///tmp/a.html")]
        public void TypedAddressOpensInTheCurrentPage(string typed, string url)
        {
            if (url == null)
            {
                // An alias of clientsetting.xml, whatever its case.
                foreach (VelleRa.ExtensionSetting.Pake alias in ClientConfigrationMgr.Instance.ExtensionSettingMgr.UrlNickName)
                    if (alias.Name == typed.ToLower())
                        url = alias.Value;
            }
            TabControlMgr tabs = Start();

            // As the address box sends it.
            AppCommandArgs args = new AppCommandArgs();
            args.AddData("url", typed);
            args.AddData("savetitle", true);
            _ui.Run(delegate() { _window.Send(new AppCommand(this, ClientCommandIDs.CmdOpenFile, args)); });
            _ui.WaitFor(() => ((BrowserTabPage)tabs.GetCurrentPage()).Url == url);

            Assert.NotNull(url);
            Assert.Equal(new[] { url }, Urls(tabs));
        }

        /// <summary>
        /// An address typed in the browser toolbar's address box, with "open typed addresses in a
        /// new tab" set, opens beside the page shown.
        /// </summary>
        [Fact]
        public void TypedAddressOpensInANewTabWhenSet()
        {
            Directory.CreateDirectory(_appData);
            string one = Path.Combine(_appData, "one.html"), two = Path.Combine(_appData, "two.html");
            File.WriteAllText(one, "<title>one</title>");
            File.WriteAllText(two, "<title>two</title>");
            ClientConfigrationMgr.Instance.CustomSettingMgr.OpenInputAtNew = true;
            TabControlMgr tabs = Start();
            Send(ClientCommandIDs.CmdOpenFile, "url", one);
            _ui.WaitFor(() => ((BrowserTabPage)tabs.GetCurrentPage()).Url == "file://" + one);

            _ui.Run(delegate()
            {
                BrowserToolBarCtrlr toolBar = new BrowserToolBarCtrlr();
                toolBar.Initialize(_client, _window, new UIFactory("A8117C4F-1A97-4598-86E6-40D54932D37A", "1"), ClientConfigrationMgr.Instance);
                BrowserAddressBox box = (BrowserAddressBox)((ToolStrip)toolBar.CreateBrowserToolBar()).Items["addrbox"];
                ((IToolStripAddressBox)box).AddressText = two;
                // Enter in the box's text field, as typed.
                foreach (Control field in box.Control.Controls)
                    if (field is TextBox)
                        typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(field, new object[] { new KeyEventArgs(Keys.Enter) });
            });

            Assert.Equal(new[] { "file://" + one, "file://" + two }, Urls(tabs));
        }

        [Fact]
        public void UndoCloseBringsBackTheLastClosedPage()
        {
            TabControlMgr tabs = Start();
            // Pages that load: a page that fails to load is reused by the next page opened.
            Directory.CreateDirectory(_appData);
            foreach (string page in new[] { "one", "two", "three" })
            {
                File.WriteAllText(Path.Combine(_appData, page + ".html"), "<html><body>" + page + "</body></html>");
                Send(ClientCommandIDs.CmdNewPage, "url", Path.Combine(_appData, page + ".html"));
            }
            List<string> three = Urls(tabs);
            string two = new Uri(Path.Combine(_appData, "two.html")).AbsoluteUri;

            Send(ClientCommandIDs.CmdCloseIndexPage, "index", three.IndexOf(two));
            Assert.DoesNotContain(two, Urls(tabs));
            Send(ClientCommandIDs.CmdEdit_Undo, null, null);

            Assert.Equal(3, tabs.Count);
            Assert.Contains(two, Urls(tabs));
            Assert.Empty(tabs.GetUndoList());
        }

        // A closed page takes no pay command any more: one answer fewer, as one page fewer.
        [Fact]
        public void ClosedPageNoLongerTakesPayCommands()
        {
            TabControlMgr tabs = Start();
            Directory.CreateDirectory(_appData);
            foreach (string page in new[] { "one", "two" })
            {
                File.WriteAllText(Path.Combine(_appData, page + ".html"), "<html><body>" + page + "</body></html>");
                Send(ClientCommandIDs.CmdNewPage, "url", Path.Combine(_appData, page + ".html"));
            }
            int pages = tabs.Count, answers = PayAnswers();

            Send(ClientCommandIDs.CmdCloseIndexPage, "index", pages - 1);
            Assert.Equal(pages - 1, tabs.Count);
            Assert.Equal(answers - 1, PayAnswers());
        }

        /// <summary>How many handlers of the window answer a pay command.</summary>
        private int PayAnswers()
        {
            int answers = 0;
            AppCommand pay = new AppCommand(this, ClientCmdID.ClientCmd_ProcessPay, new AppCommandArgs());
            pay.SetCompleteSyncHandler(delegate { answers++; });
            _ui.Run(delegate() { _window.Send(pay); });
            return answers;
        }

        /// <summary>
        /// A page of the platform stand-in asks for a window: 4 is a popup its script opens, 6 a
        /// link clicked with target=_blank, 0x40006 such a link of a dialog. Every page here is a
        /// plain (not encrypted) one.
        /// </summary>
        [Theory]
        [InlineData(PopupBlockLevel.High, null, 4u, "blocked")]
        [InlineData(PopupBlockLevel.High, null, 6u, "tab")]
        [InlineData(PopupBlockLevel.High, null, 0x40006u, "tab")]
        [InlineData(PopupBlockLevel.Normal, null, 0x40006u, "window")]
        [InlineData(PopupBlockLevel.Normal, null, 6u, "tab")]
        [InlineData(PopupBlockLevel.Low, null, 6u, "blocked")]
        [InlineData(PopupBlockLevel.Low, "127.0.0.1", 4u, "window")]
        [InlineData(PopupBlockLevel.Low, "127.0.0.1", 6u, "tab")]
        public void PopupBlockerRules(PopupBlockLevel level, string allowedSite, uint flags, string expected)
        {
            using (PlatformServer.PlatformServer server = PlatformServerTests.StartPlatform())
            {
                ExtensionSettingMgr settings = ClientConfigrationMgr.Instance.ExtensionSettingMgr;
                settings.IsPopupBlock = true;
                settings.IsBlockPlaySound = false;
                settings.PopupLevel = level;
                if (allowedSite != null)
                    settings.AddPopupBlockerAllowUrl(allowedSite);
                TabControlMgr tabs = Start();
                Send(ClientCommandIDs.CmdOpenFile, "url", server.BaseUrl + "/files/tool.html");
                IExtWebBrowser opener = tabs.GetCurrentPage().BodyControl;
                _ui.WaitFor(() => opener.Url.StartsWith(server.BaseUrl) && opener.ReadyState == WebBrowserReadyState.Complete);

                AxWebBrowserNewWindow3EventArgs e = new AxWebBrowserNewWindow3EventArgs(flags, server.BaseUrl + "/files/advert.html", opener.Url);
                _ui.Run(delegate() { tabs.PopupBlockerCtrlr.OnNewWindow3(opener, e); });

                Assert.Equal(expected, e.Cancel ? "blocked" : tabs.Count > 1 ? "tab" : e.ppDisp != null ? "window" : "none");
            }
        }
    }
}
