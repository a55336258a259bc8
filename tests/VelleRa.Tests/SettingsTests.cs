using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using VelleRa.Common;
using VelleRa.ConfigReader;
using Xunit;

namespace VelleRa.Tests
{
    /// <summary>
    /// The settings managers as VelleRa starts them (ClientConfigrationMgr.Initialize), over an
    /// application-data folder of their own: defaults on a first start, values saved and read
    /// back, and the migration (Translate) of an older client's store made here; with no older
    /// store the migration, which runs at every start, leaves the defaults alone.
    /// </summary>
    [Collection("Application data")]
    public class SettingsTests : IDisposable
    {
        private const string RegistryKeyName = @"SOFTWARE\ElveFen\Brinovik";
        private readonly string _appData = Path.Combine(Path.GetTempPath(), "settings-" + Guid.NewGuid().ToString("N"));
        private readonly string _oldAppData = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public SettingsTests()
        {
            // Mono takes ApplicationData from XDG_CONFIG_HOME, and the machine registry from
            // MONO_REGISTRY_PATH (read at its first use in the process).
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _appData);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "settings-registry"));
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldAppData);
            if (Directory.Exists(_appData))
            {
                Directory.Delete(_appData, true);
            }
        }

        /// <summary>
        /// As VelleRa starts: the migration first, then the managers, on a bus where the pushed
        /// functions answer the side-bar tab list (empty here).
        /// </summary>
        private static ClientConfigrationMgr Start()
        {
            new Translate().BeginTranslate();
            PrimaryController controller = new PrimaryController();
            controller.RegisterCmdSyncHandler(new uint[] { AppCommands.SideBarTabInfomation }, new TabListReply());
            ClientConfigrationMgr.Instance.Initialize(controller);
            return ClientConfigrationMgr.Instance;
        }

        private class TabListReply : ICommandHandler
        {
            public void Excute(AppCommand appCmd)
            {
                appCmd.AddData("tablist", new List<BaseSideTabInfo>());
                appCmd.Complete();
            }
        }

        [Fact]
        public void FirstStartTakesTheDefaults()
        {
            ClientConfigrationMgr mgr = Start();

            Assert.Equal("A8117C4F-1A97-4598-86E6-40D54932D37A", mgr.GenernalSettingMgr.ThemeID);
            Assert.Equal("Baidu", mgr.CustomSettingMgr.CurrentSearchEngine);
            Assert.Equal(14, mgr.ApplySettingMgr.ShortCutKeyList.Count);
            Assert.Contains(mgr.ExtensionSettingMgr.UrlNickName, pake => pake.Name == "local");
        }

        [Fact]
        public void SavedSettingsAreReadBack()
        {
            ClientConfigrationMgr mgr = Start();
            mgr.GenernalSettingMgr.OverTime = TimeSpan.FromHours(2);
            mgr.GenernalSettingMgr.ClearCookiesWhenExit = true;
            mgr.CustomSettingMgr.CurrentSearchEngine = "Google";
            mgr.ExtensionSettingMgr.AddPopupBlockerAllowUrl("http://127.0.0.1/allowed");
            mgr.ApplySettingMgr.AddSearchHistroy("weather");
            mgr.Save();

            mgr = Start();

            Assert.Equal(TimeSpan.FromHours(2), mgr.GenernalSettingMgr.OverTime);
            Assert.True(mgr.GenernalSettingMgr.ClearCookiesWhenExit);
            Assert.Equal("Google", mgr.CustomSettingMgr.CurrentSearchEngine);
            Assert.Contains(mgr.ExtensionSettingMgr.AllowUrlList, allow => allow.Value == "http://127.0.0.1/allowed");
            Assert.Contains(mgr.ApplySettingMgr.SearchHistroyList, item => item.SearchKey == "weather");
        }

        [Fact]
        public void MigrationReadsTheSavedHistory()
        {
            ClientConfigrationMgr mgr = Start();
            mgr.ApplySettingMgr.AddSearchHistroy("weather");
            mgr.Save();

            VelleRa.ConfigReader.ApplySetting.ApplySettingMgr migration = new VelleRa.ConfigReader.ApplySetting.ApplySettingMgr();
            migration.Initialize(string.Empty);

            Assert.Contains(migration.SearchHistroyList, item => item.SearchKey == "weather");
        }

        [Fact]
        public void MigrationKeepsTheSavedOutsideTools()
        {
            ClientConfigrationMgr mgr = Start();
            mgr.ExtensionSettingMgr.AddOutSideTool("Notes", "/usr/bin/env", "/usr/bin/env");
            mgr.Save();
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(RegistryKeyName))
            {
                key.SetValue("UpdatedFromV2.2Completed", 0, RegistryValueKind.DWord);
            }
            try
            {
                Assert.Contains(Start().ExtensionSettingMgr.ClientToolsList, tool => tool.Name == "Notes");
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(RegistryKeyName, false);
            }
        }

        [Fact]
        public void ScriptErrorDialogChoiceIsReadBack()
        {
            ClientConfigrationMgr mgr = Start();
            mgr.GenernalSettingMgr.ShowScriptErrorDialog = true;
            mgr.Save();

            Assert.True(Start().GenernalSettingMgr.ShowScriptErrorDialog);
        }

        [Fact]
        public void TranslateCarriesTheOldSettingsOver()
        {
            string oldConfig = Path.Combine(Path.Combine(Path.Combine(_appData, "CncExplorer"), "Default"), "Config");
            Directory.CreateDirectory(oldConfig);
            File.WriteAllText(Path.Combine(oldConfig, "UserSettings.xml"),
                "<configuration><AccountSetting value='default'><Account>adsl-user</Account><AutoSave>False</AutoSave>" +
                "<AccessType>PPPoE</AccessType></AccountSetting><SearchEngines><DefaultEngine>Google</DefaultEngine>" +
                "</SearchEngines></configuration>");
            File.WriteAllText(Path.Combine(oldConfig, "PopupBlockerSettings.xml"),
                "<configuration><AllowUrl><Allow>http://127.0.0.1/old</Allow></AllowUrl></configuration>");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(RegistryKeyName))
            {
                key.SetValue("UpdatedFromV2.2Completed", 0, RegistryValueKind.DWord);
            }
            try
            {
                ClientConfigrationMgr mgr = Start();

                Assert.Contains(mgr.GenernalSettingMgr.AdslUsersInfo, adsl => adsl.Account == "adsl-user");
                Assert.Equal("Google", mgr.CustomSettingMgr.CurrentSearchEngine);
                Assert.Contains(mgr.ExtensionSettingMgr.AllowUrlList, allow => allow.Value == "http://127.0.0.1/old");
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(RegistryKeyName))
                {
                    Assert.Equal(1, key.GetValue("UpdatedFromV2.2Completed"));
                }
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(RegistryKeyName, false);
            }
        }
    }
}
