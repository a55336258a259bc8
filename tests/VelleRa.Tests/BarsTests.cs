using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SolsaVio;
using SolsaVio.DefaultEx;
using SyneVex;
using VelleRa.Common;
using Xunit;

namespace VelleRa.Tests
{
    /// <summary>
    /// The browser window's bars as MainWindowCtrlr builds them, on a window bus and a client bus
    /// (the settings managers as VelleRa starts them): one item of each menu reaching the command
    /// its handler takes, the status bar's online time, the favourites bar after a favourite is
    /// added, the search bar's engine after a user change.
    /// </summary>
    [Collection("Application data")]
    public class BarsTests : IDisposable
    {
        /// <summary>The bars are made and used on the tests' UI thread.</summary>
        private readonly UiThread _ui = new UiThread();
        private readonly string _appData = Path.Combine(Path.GetTempPath(), "bars-" + Guid.NewGuid().ToString("N"));
        private readonly string _oldAppData = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly PrimaryController _client = new PrimaryController();
        private readonly PrimaryController _window = new PrimaryController();
        private readonly Replies _replies = new Replies();
        private readonly ClientConfigrationMgr _cfgMgr;
        private readonly IUIFactory _factory = new UIFactory("A8117C4F-1A97-4598-86E6-40D54932D37A", "1");

        public BarsTests()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _appData);
            _client.RegisterCmdSyncHandler(new uint[] { AppCmdID.CMD_GET_TABLIST, AppCommandID.kFavorGetList,
                CommandID.GetStatusBarInformation, BWCC1000_Cmd.CmdDialStateType, ClientCommandIDs.GetOnlineTime }, _replies);
            ClientConfigrationMgr.Instance.Initialize(_client);
            _cfgMgr = ClientConfigrationMgr.Instance;
        }

        public void Dispose()
        {
            _ui.Dispose();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldAppData);
            if (Directory.Exists(_appData))
            {
                Directory.Delete(_appData, true);
            }
        }

        /// <summary>
        /// What the client's handlers answer: no side tabs, the favourites, no adverts, a dial-up
        /// connection up for an hour, two minutes and five seconds.
        /// </summary>
        private class Replies : ICommandHandler
        {
            public FavDocument Favorites = new FavDocument();

            public void Excute(AppCommand appCmd)
            {
                switch (appCmd.CommandID)
                {
                    case AppCmdID.CMD_GET_TABLIST: appCmd.AddData("tablist", new List<BaseSideTabInfo>()); break;
                    case AppCommandID.kFavorGetList: appCmd.AddData("res", Favorites); break;
                    case CommandID.GetStatusBarInformation: appCmd.AddData("statusbarlist", new List<StatusBarAdInfo>()); break;
                    case BWCC1000_Cmd.CmdDialStateType: appCmd.AddData("dialconnectionstate", DialConnectionState.Connected); break;
                    case ClientCommandIDs.GetOnlineTime: appCmd.AddData("onlineseconds", 3725); break;
                }
                appCmd.Complete();
            }
        }

        private class Recorder : ICommandHandler
        {
            public List<uint> Ids = new List<uint>();

            public void Excute(AppCommand appCmd)
            {
                Ids.Add(appCmd.CommandID);
            }
        }

        private static ToolStripItem Find(ToolStripItemCollection items, string name)
        {
            foreach (ToolStripItem item in items)
            {
                if (item.Name == name)
                    return item;
                ToolStripDropDownItem dropDown = item as ToolStripDropDownItem;
                ToolStripItem found = dropDown == null ? null : Find(dropDown.DropDownItems, name);
                if (found != null)
                    return found;
            }
            return null;
        }

        [Fact]
        public void AnItemOfEachMenuReachesItsHandlersCommand()
        {
            Recorder window = new Recorder();
            Recorder client = new Recorder();
            uint[] windowIds = { ClientCommandIDs.CmdCloseAllPage, ClientCommandIDs.CmdEdit_Copy,
                ClientCommandIDs.CmdRefreshCurrentPage, 2205u, Commands.ShowAbout };
            uint[] clientIds = { Commands.ShowSetting, UserMessageBox.RegisterManagement };
            _window.RegisterCmdSyncHandler(windowIds, window);
            _client.RegisterCmdSyncHandler(clientIds, client);

            // File, Edit, View, Favorites, Tools, User, Help, in the order of the menu bar.
            string[] items = { "file-close-alltabs", "edit-copy", "view-refresh", "fav-import",
                "_menuItemClientOptions", "_menuItemRegister", "help-abort" };
            _ui.Run(delegate()
            {
                MainMenuCtrlr menu = new MainMenuCtrlr();
                menu.Initialize(_client, _window, _factory, _cfgMgr);
                ToolStripItemCollection menus = ((ToolStrip)menu.CreateMainMenu()).Items;
                for (int i = 0; i < items.Length; i++)
                {
                    Find(((ToolStripDropDownItem)menus[i]).DropDownItems, items[i]).PerformClick();
                }
            });

            Assert.Equal(windowIds, window.Ids);
            Assert.Equal(clientIds, client.Ids);
        }

        [Fact]
        public void StatusBarShowsTheOnlineTimeOnceDialed()
        {
            ToolStripItem onlineTime = null;
            _ui.Run(delegate()
            {
                StatusBarCtrlr statusBar = new StatusBarCtrlr();
                statusBar.Initialize(_client, _window, _factory, _cfgMgr);
                ToolStrip strip = (ToolStrip)statusBar.CreateStatusBar();
                onlineTime = strip.Items[strip.Items.Count - 1];

                _client.Raise(new AppEvent(this, BWCC1000_Event.EvtNetStateChangeType, new AppEventArgs()));
                // The counter ticks once a second.
                for (int i = 0; i < 300 && onlineTime.Text == "00:00"; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                // The counter would tick on in the tests that follow.
                ((System.Windows.Forms.Timer)typeof(StatusBarCtrlr).GetField("_onlineTimer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(statusBar)).Stop();
            });

            Assert.True(onlineTime.Available);
            Assert.Equal("01:02", onlineTime.Text);
        }

        [Fact]
        public void FavoritesBarIsRebuiltWhenAFavoriteIsAdded()
        {
            ToolStrip bar = null;
            _ui.Run(delegate()
            {
                FavoriteBarCtrlr favoritesBar = new FavoriteBarCtrlr();
                favoritesBar.Initialize(_client, _window, _factory, _cfgMgr);
                bar = (ToolStrip)favoritesBar.CreateFavoritesBar();
            });
            Assert.Empty(bar.Items);

            FavItem favorite = _replies.Favorites.CreateFileItem("Local page");
            favorite.Url = "http://127.0.0.1/";
            _replies.Favorites.AppendChild(favorite);
            _ui.Run(delegate() { _client.Raise(new AppEvent(this, AppEvents.kFavChanged, new AppEventArgs())); });

            Assert.Equal("Local page", bar.Items[0].Text);
            Assert.Equal(favorite.Url, bar.Items[0].Tag);
        }

        /// <summary>
        /// Favourites kept without a scheme, at the top and in a folder, get their buttons, and so
        /// do the favourites after them.
        /// </summary>
        [Fact]
        public void FavoritesBarKeepsFavoritesWithoutAScheme()
        {
            ToolStrip bar = null;
            _ui.Run(delegate()
            {
                FavoriteBarCtrlr favoritesBar = new FavoriteBarCtrlr();
                favoritesBar.Initialize(_client, _window, _factory, _cfgMgr);
                bar = (ToolStrip)favoritesBar.CreateFavoritesBar();
            });

            FavItem bare = _replies.Favorites.CreateFileItem("Bare");
            bare.Url = "www.example.test/";
            _replies.Favorites.AppendChild(bare);
            FavItem folder = _replies.Favorites.CreateFolderitem("Folder");
            _replies.Favorites.AppendChild(folder);
            FavItem inner = _replies.Favorites.CreateFileItem("Inner");
            inner.Url = "www.example.test/inner";
            folder.AppendChild(inner);
            FavItem local = _replies.Favorites.CreateFileItem("Local page");
            local.Url = "http://127.0.0.1/";
            _replies.Favorites.AppendChild(local);
            _ui.Run(delegate() { _client.Raise(new AppEvent(this, AppEvents.kFavChanged, new AppEventArgs())); });

            Assert.Equal(new[] { "Bare", "Folder", "Local page" }, new[] { bar.Items[0].Text, bar.Items[1].Text, bar.Items[2].Text });
            Assert.Equal(inner.Url, Find(((ToolStripDropDownItem)bar.Items[1]).DropDownItems, inner.ID).Tag);
        }

        /// <summary>
        /// A user picks Google in the search bar; the next user's settings (the default user's,
        /// after the sign-out) hold Baidu, and the bar shows it once told the user changed.
        /// </summary>
        [Fact]
        public void SearchBarShowsTheEngineOfTheUserSignedIn()
        {
            ToolStripItem engine = null;
            _ui.Run(delegate()
            {
                BrowserToolBarCtrlr toolBar = new BrowserToolBarCtrlr();
                toolBar.Initialize(_client, _window, _factory, _cfgMgr);
                engine = Find(((ToolStrip)toolBar.CreateBrowserToolBar()).Items, "search-engine");
            });
            string user = _cfgMgr.CurrentUserName;
            _cfgMgr.CurrentUserName = "bars-user";
            _cfgMgr.CustomSettingMgr.CurrentSearchEngine = "Google";
            _ui.WaitFor(delegate() { return engine.Text == "Google"; });
            Assert.Equal("Google", engine.Text);

            _cfgMgr.CurrentUserName = user;
            _ui.Run(delegate() { _client.Raise(new AppEvent(this, AppEvents.kLogonUserChanged, new AppEventArgs())); });

            Assert.Equal("Baidu", engine.Text);
        }
    }
}
