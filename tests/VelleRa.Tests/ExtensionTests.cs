using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using SolsaVio;
using VelleRa.Common;
using Xunit;

namespace VelleRa.Tests
{
    /// <summary>
    /// The plug-in manager as the browser starts it (LoadConfig over the program's PlugIns folder),
    /// with this assembly as the one plug-in there (in its own folder): a disabled plug-in stays disabled at the next
    /// start, an uninstalled one is not loaded again.
    /// </summary>
    [Collection("Application data")]
    public class ExtensionTests : IDisposable
    {
        private readonly string _appData = Path.Combine(Path.GetTempPath(), "extensions-" + Guid.NewGuid().ToString("N"));
        private readonly string _oldAppData = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly string _plugIns = Path.Combine(ClientStaticDefine.GetExeDirectory(), "PlugIns");
        // The manager registers its dialogs on the UI control, the one of the tests' UI thread.
        private readonly UiThread _ui = new UiThread();

        public ExtensionTests()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _appData);
            // In a folder of its own, as the live updater installs a plug-in.
            Directory.CreateDirectory(Path.Combine(_plugIns, "TestPlugIn"));
            File.Copy(typeof(ExtensionTests).Assembly.Location, Path.Combine(_plugIns, "TestPlugIn", "TestPlugIn.dll"), true);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldAppData);
            _ui.Dispose();
            Directory.Delete(_plugIns, true);
            if (Directory.Exists(_appData))
            {
                Directory.Delete(_appData, true);
            }
        }

        private static ExtensionManager Start()
        {
            PrimaryController client = new PrimaryController();
            ExtensionManager manager = new ExtensionManager(new ExtensionHost("2.5", null, null, null, null), client, null);
            manager.LoadConfig();
            return manager;
        }

        [Fact]
        public void StatesKeptAcrossStarts()
        {
            ExtensionManager manager = Start();
            Assert.True(manager.QueryExtension(TestExtension.Id).Enable);
            manager.QueryExtension(TestExtension.Id).Enable = false;
            manager.SaveConfig();

            manager = Start();
            Assert.False(manager.QueryExtension(TestExtension.Id).Enable);
            manager.UnloadExtension(TestExtension.Id);
            manager.SaveConfig();

            Assert.Null(Start().QueryExtension(TestExtension.Id));
        }
    }

    public class TestExtension : IExtension
    {
        public const string Id = "3f1c7a52-test-plug-in";
        private bool _enable = true;
        public bool Enable { get { return _enable; } set { _enable = value; } }
        public string Name { get { return "Test"; } }
        public string Guid { get { return Id; } }
        public string Company { get { return "Test"; } }
        public string AssemblyName { get { return "TestPlugIn.dll"; } }
        public string Description { get { return string.Empty; } }
        public List<IExtensionLabelItem> StatusLabels { get { return null; } }
        public List<IExtensionSideTabPage> SideTabPages { get { return null; } }
        public List<IExtensionMenuItem> ContextMenus { get { return null; } }
        public List<IExtensionMenuItem> MainMenus { get { return null; } }
        public List<IExtensionToolButton> ToolButtons { get { return null; } }
        public void Initialize(IExtensionHost host) { }
        public List<ISettingTabPage> GetSettingTabPage(IUIFactory uiFactory, IPanel parent) { return null; }
        public void SettingOk(object sender, CancelEventArgs e) { }
        public void SettingApply(object sender, CancelEventArgs e) { }
        public void SettingDefault(object sender, SettingDefaultEventArgs e) { }
    }
}
