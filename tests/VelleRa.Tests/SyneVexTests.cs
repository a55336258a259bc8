using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using SolsaVio.DefaultEx;
using SyneVex;
using VelleRa.Common;
using Xunit;

namespace VelleRa.Tests
{
    /// <summary>
    /// The argument VelleRa starts the browser with: address + optional "pages" + fixed suffix.
    /// </summary>
    public class SyneVexTests
    {
        private const string Suffix = "722F6F4D-1FD5-43ba-8CFB-BD70BB7B5DB2";

        [Theory]
        [InlineData("http://a.example/" + "pages" + Suffix, "http://a.example/", true)]
        [InlineData("http://a.example/pages/index.html" + Suffix, "http://a.example/pages/index.html", false)]
        [InlineData("http://a.example/", "", false)]
        public void LaunchArgument(string arg, string url, bool pages)
        {
            bool openPages;
            Assert.Equal(url, SyneVexCtrlr.ParseLaunchArgument(new string[] { arg }, out openPages));
            Assert.Equal(pages, openPages);
        }
    }

    /// <summary>
    /// A shortcut with a modifier reaching its function in the browser window, as the window's
    /// KeyDown hands it on: Ctrl+J (the settings' default) shows the downloads side tab, Ctrl+L
    /// focuses the address box, and Ctrl+9 set anew in the settings opens its new address.
    /// </summary>
    [Collection("Application data")]
    public class ShortcutKeyTests : IDisposable, ICommandHandler
    {
        private readonly string _appData = Path.Combine(Path.GetTempPath(), "keys-" + Guid.NewGuid().ToString("N"));
        private readonly string _oldAppData = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly PrimaryController _client = new PrimaryController();
        private string _sideTab;
        private string _url;
        private uint _command;

        public ShortcutKeyTests()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _appData);
            _client.RegisterCmdSyncHandler(new uint[] { AppCommands.SideBarTabInfomation }, this);
            ClientConfigrationMgr.Instance.Initialize(_client);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldAppData);
            if (Directory.Exists(_appData))
                Directory.Delete(_appData, true);
        }

        // The client's side-tab list (empty), the window's focus query, and the command a key sends.
        public void Excute(AppCommand appCmd)
        {
            if (appCmd.CommandID == AppCommands.SideBarTabInfomation)
                appCmd.AddData("tablist", new List<BaseSideTabInfo>());
            else if (appCmd.CommandID == Commands.GetIsBrowserFocused)
                appCmd.AddData("value", false);
            else
            {
                _command = appCmd.CommandID;
                _sideTab = (string)appCmd.Arguments.GetData("name");
                _url = (string)appCmd.Arguments.GetData("url");
            }
            appCmd.Complete();
        }

        private MainWindowCtrlr Window()
        {
            MainWindowCtrlr window = new MainWindowCtrlr();
            typeof(MainWindowCtrlr).GetField("_clientConfigrationMgr", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(window, ClientConfigrationMgr.Instance);
            window.InitShortCutKey();
            window.RegisterCmdSyncHandler(new uint[] { Commands.GetIsBrowserFocused, Commands.SwitchSideTabItemPosition,
                (uint)ClientCommandCode.GET_ADDRESS_BOX_FOCUS }, this);
            return window;
        }

        [Fact]
        public void CtrlJShowsDownloads()
        {
            Window().OnMainWindowKeyDown(null, new KeyEventArgs(Keys.Control | Keys.J), true);

            Assert.Equal("sidepage-download", _sideTab);
        }

        [Fact]
        public void CtrlLFocusesTheAddressBox()
        {
            Window().OnMainWindowKeyDown(null, new KeyEventArgs(Keys.Control | Keys.L), true);

            Assert.Equal((uint)ClientCommandCode.GET_ADDRESS_BOX_FOCUS, _command);
        }

        /// <summary>
        /// The window SyneVex made before the keys changed: the settings dialog's new list raises
        /// event 13 on the client's bus.
        /// </summary>
        [Fact]
        public void ChangedBrowserKeyReachesTheWindow()
        {
            const string Mine = "file:///tmp/mine.html";
            MainWindowCtrlr window = new MainWindowCtrlr();
            using (UiThread ui = new UiThread())
            {
                ui.Run(delegate() { window.Initialize(_client, new UIFactory("A8117C4F-1A97-4598-86E6-40D54932D37A", "1"), ClientConfigrationMgr.Instance); });
                window.RegisterCmdSyncHandler(new uint[] { Commands.GetIsBrowserFocused, Commands.BrowserShortCutKey }, this);
                Dictionary<string, string> keys = new Dictionary<string, string>();
                keys.Add("1+0+0+57", Mine);
                ClientConfigrationMgr.Instance.ApplySettingMgr.BrowserShortCutKeyList = keys;

                // Ctrl+9 again until the event has come (a key repeated within 500 ms is dropped).
                ui.WaitFor(delegate()
                {
                    window.OnMainWindowKeyDown(null, new KeyEventArgs(Keys.Control | Keys.D9), true);
                    return _url == Mine;
                });
                window.Dispose();
            }

            Assert.Equal(Mine, _url);
        }
    }
}
