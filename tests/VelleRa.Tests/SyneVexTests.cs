using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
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
    /// KeyDown hands it on: Ctrl+J (the settings' default) shows the downloads side tab.
    /// </summary>
    [Collection("Application data")]
    public class ShortcutKeyTests : IDisposable, ICommandHandler
    {
        private readonly string _appData = Path.Combine(Path.GetTempPath(), "keys-" + Guid.NewGuid().ToString("N"));
        private readonly string _oldAppData = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private string _sideTab;

        public ShortcutKeyTests()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _appData);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldAppData);
            if (Directory.Exists(_appData))
                Directory.Delete(_appData, true);
        }

        // The client's side-tab list (empty), the window's focus query, and the side-tab switch.
        public void Excute(AppCommand appCmd)
        {
            if (appCmd.CommandID == AppCommands.SideBarTabInfomation)
                appCmd.AddData("tablist", new List<BaseSideTabInfo>());
            else if (appCmd.CommandID == Commands.GetIsBrowserFocused)
                appCmd.AddData("value", false);
            else
                _sideTab = (string)appCmd.Arguments.GetData("name");
            appCmd.Complete();
        }

        [Fact]
        public void CtrlJShowsDownloads()
        {
            PrimaryController client = new PrimaryController();
            client.RegisterCmdSyncHandler(new uint[] { AppCommands.SideBarTabInfomation }, this);
            ClientConfigrationMgr.Instance.Initialize(client);
            MainWindowCtrlr window = new MainWindowCtrlr();
            typeof(MainWindowCtrlr).GetField("_clientConfigrationMgr", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(window, ClientConfigrationMgr.Instance);
            window.InitShortCutKey();
            window.RegisterCmdSyncHandler(new uint[] { Commands.GetIsBrowserFocused, Commands.SwitchSideTabItemPosition }, this);

            window.OnMainWindowKeyDown(null, new KeyEventArgs(Keys.Control | Keys.J), true);

            Assert.Equal("sidepage-download", _sideTab);
        }
    }
}
