using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SolsaVio.DefaultEx;
using VelleRa.Base;
using VelleRa.Common;
using VelleRa.ExtensionSetting;
using Xunit;

namespace VelleRa.Tests
{
    /// <summary>
    /// The settings dialog (002) as VelleRa joins it: ClientConfigUIMgr on the client's bus, opened
    /// on one of its pages by ShowSettingDialog (what command 13001 runs), used through its
    /// controls: the rules a page checks before it saves, and a change reaching the saved settings.
    /// It runs on the tests' UI thread, through the client's UI control.
    /// </summary>
    [Collection("Application data")]
    public class SettingsDialogTests : IDisposable
    {
        private readonly UiThread _ui = new UiThread();
        private readonly string _appData = Path.Combine(Path.GetTempPath(), "dialog-" + Guid.NewGuid().ToString("N"));
        private readonly string _oldAppData = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private PrimaryController _bus;

        public SettingsDialogTests()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _appData);
            _bus = StartSettings();
            On(delegate() { ClientConfigUIMgr.Instance.Initialize(_bus, new UIFactory("A8117C4F-1A97-4598-86E6-40D54932D37A", "1")); return 0; });
        }

        public void Dispose()
        {
            if (Find("compact-settingdialog-miandialog") != null)
                Click("button-settingdialog-maindialog-cancel");
            _ui.Dispose();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldAppData);
            Directory.Delete(_appData, true);
        }

        [Fact]
        public void AliasPageRefusesARepeatedAliasAndSavesANewOne()
        {
            Open(ConfigSettingDialogPage.UrlPakeSetting);
            DataGridView grid = (DataGridView)Find("data-grid-view-url-pake");
            int rows = On(delegate() { return grid.Rows.Count; });
            Click("button-add-url-pake");
            EditLastRow(grid, 0, "help");

            Click("button-add-url-pake");
            Assert.Equal(ResUtil.GetString(ResEnum.Config, "UrlPakeSetting_MoreTimesDefine"), WaitForm("msgbox1").Text);
            Click("message-box-btn-ok");
            Assert.Equal(rows + 1, On(delegate() { return grid.Rows.Count; }));

            EditLastRow(grid, 0, "mysite");
            EditLastRow(grid, 1, "http://127.0.0.1/mysite");
            Click("button-settingdialog-maindialog-ok");

            StartSettings();
            Assert.Contains(ClientConfigrationMgr.Instance.ExtensionSettingMgr.UrlNickName,
                pake => pake.Name == "mysite" && pake.Value == "http://127.0.0.1/mysite");
        }

        [Fact]
        public void AliasPageRestoredToDefaultsShowsOnlyTheDefaults()
        {
            Open(ConfigSettingDialogPage.UrlPakeSetting);
            DataGridView grid = (DataGridView)Find("data-grid-view-url-pake");
            Click("button-settingdialog-maindialog-loaddefault");
            Click("message-box-btn-ok");

            Assert.Equal(ClientConfigrationMgr.Instance.DefaultSetting.UrlNickName.Count, On(delegate() { return grid.Rows.Count; }));
        }

        /// <summary>Reloads the open dialog as a change of signed-in user does, and confirms its notice.</summary>
        private void ReloadForAnotherUser()
        {
            ClientStaticDefine.UiControl.BeginInvoke(new MethodInvoker(delegate() { ClientConfigUIMgr.Instance.Handle(new AppEvent(null, TopBar.LogoutUpdate, AppEventArgs.Empty)); }));
            WaitForm("msgbox1");
            Click("message-box-btn-ok");
        }

        [Fact]
        public void AliasPageReloadedForAnotherUserShowsEachAliasOnce()
        {
            Open(ConfigSettingDialogPage.UrlPakeSetting);
            DataGridView grid = (DataGridView)Find("data-grid-view-url-pake");
            int rows = On(delegate() { return grid.Rows.Count; });
            ReloadForAnotherUser();

            Assert.Equal(rows, On(delegate() { return grid.Rows.Count; }));
        }

        [Fact]
        public void ShortcutKeyThatOnlyTypesACharacterIsRefused()
        {
            Open(ConfigSettingDialogPage.ShortCutKeySetting);
            Click("link-label-add-item");
            Form keys = WaitForm("compact-window-short-cut-key-listener");

            Press(keys, Keys.Shift | Keys.A);
            Assert.Equal(ResUtil.GetString(ResEnum.Default, "ShortCutKey_ShortCutKeyIllegal"), Find("label-key-function-shower").Text);
            Assert.False(Find("button-ok").Enabled);

            Press(keys, Keys.Control | Keys.Shift | Keys.K);
            Assert.True(Find("button-ok").Enabled);
            Click("button-ok");
            DataGridView grid = (DataGridView)Find("data-grid-url-pake");
            Assert.Equal("Ctrl + Shift + K", On(delegate() { return grid.Rows[grid.Rows.Count - 1].Cells[0].Value; }));
        }

        [Fact]
        public void ShortcutKeyIsNotTakenWhenTheKeyWindowIsClosed()
        {
            Open(ConfigSettingDialogPage.ShortCutKeySetting);
            Click("link-label-add-item");
            Form keys = WaitForm("compact-window-short-cut-key-listener");

            Press(keys, Keys.Control | Keys.Shift | Keys.K);
            On(delegate() { keys.Close(); return 0; });
            DataGridView grid = (DataGridView)Find("data-grid-url-pake");
            Assert.Equal("", On(delegate() { return grid.Rows[grid.Rows.Count - 1].Cells[0].Value; }));
        }

        [Fact]
        public void ToolKeepsItsIconAndNameWhenTheNewOnesAreEmpty()
        {
            ClientConfigrationMgr.Instance.ExtensionSettingMgr.AddOutSideTool("Notes", "/usr/bin/env", "/usr/bin/env");
            Open(ConfigSettingDialogPage.ToolsSetting);
            ListView tools = (ListView)Find("list-view-tools-list");
            On(delegate() { tools.Items[0].Selected = true; return 0; });

            Click("button-change-tools-image");
            WaitForm("compact-window-tools-setting-change-image");
            Click("button-cancel");
            Click("button-remane-tools");
            WaitForm("compact-window-tools-change-name");
            On(delegate() { Find("text-box-tools-name").Text = string.Empty; return 0; });
            Click("button-tools-ok");
            Click("button-settingdialog-maindialog-ok");

            StartSettings();
            OutSideTool tool = ClientConfigrationMgr.Instance.ExtensionSettingMgr.ClientToolsList[0];
            Assert.Equal("Notes", tool.Name);
            Assert.Equal("/usr/bin/env", tool.ImagePath);
        }

        [Fact]
        public void PictureSaveTypePickedInTheListIsSaved()
        {
            Open(ConfigSettingDialogPage.OtherSetting);
            ComboBox types = (ComboBox)Field(Field(ClientConfigUIMgr.Instance, "_otherSettingUIMgr"), "_cbxSaveType");
            On(delegate() { types.SelectedItem = "BMP"; return 0; });
            Click("button-settingdialog-maindialog-ok");

            StartSettings();
            Assert.Equal(PictureForm.BMP, ClientConfigrationMgr.Instance.CustomSettingMgr.PictureSaveForm);
        }

        /// <summary>Adds a theme named Plain with the given guid and one Blue scheme of the given id; returns its folder.</summary>
        private static string AddPlainTheme(string guid, string schemaId)
        {
            string theme = Path.Combine(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Themes"), "theme-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(theme);
            File.WriteAllText(Path.Combine(theme, "meta.fct"),
                "<fla-theme-meta><basic-info name='Plain' author='a' copy-right-short='c' created-at='2020-01-01' version='1' guid='" + guid + "'/>" +
                "<schemas><meta id='" + schemaId + "' name='Blue' main-color='-16776961' thumb-file='1.png'/></schemas></fla-theme-meta>");
            return theme;
        }

        /// <summary>Opens the dialog on its skin page and returns the theme list.</summary>
        private ListView OpenSkinPage()
        {
            Open(ConfigSettingDialogPage.GeneralSetting);
            Click("radio-button-skin-setting");
            return (ListView)Find("list-view-skin-list");
        }

        /// <summary>Creates the proxy page, which the dialog does not place, over the given settings.</summary>
        private object CreateProxyPage(ClientConfigrationMgr settings)
        {
            return On(delegate()
            {
                return Activator.CreateInstance(typeof(ClientConfigUIMgr).Assembly.GetType("VelleRa.ProxySettingUIMgr"),
                    new object[] { new UIFactory("A8117C4F-1A97-4598-86E6-40D54932D37A", "1"), settings.GenernalSettingMgr, settings.CustomSettingMgr, settings.ApplySettingMgr, settings.ExtensionSettingMgr });
            });
        }

        [Fact]
        public void SkinWhoseSchemesAreNotNumberedKeepsTheStoredScheme()
        {
            string theme = AddPlainTheme("T2", "blue");
            try
            {
                ListView skins = OpenSkinPage();
                On(delegate() { foreach (ListViewItem item in skins.Items) if (item.Text == "Plain") item.Checked = true; return 0; });
                Click("button-settingdialog-maindialog-ok");

                StartSettings();
                Assert.Equal("T2", ClientConfigrationMgr.Instance.GenernalSettingMgr.ThemeID);
                Assert.Equal("1", ClientConfigrationMgr.Instance.GenernalSettingMgr.SchemaID);
            }
            finally
            {
                Directory.Delete(theme, true);
            }
        }

        [Fact]
        public void SkinCheckedOnTheSelectedRowAfterApplyIsSaved()
        {
            string theme = AddPlainTheme("T3", "1");
            try
            {
                ListView skins = OpenSkinPage();
                On(delegate() { foreach (ListViewItem item in skins.Items) if (item.Text == "Plain") item.Selected = true; return 0; });
                Click("button-settingdialog-maindialog-apply");
                On(delegate() { foreach (ListViewItem item in skins.Items) if (item.Text == "Plain") item.Checked = true; return 0; });
                Click("button-settingdialog-maindialog-ok");

                StartSettings();
                Assert.Equal("T3", ClientConfigrationMgr.Instance.GenernalSettingMgr.ThemeID);
            }
            finally
            {
                Directory.Delete(theme, true);
            }
        }

        [Fact]
        public void SkinPageReloadedForAnotherUserStillListsTheThemes()
        {
            ListView skins = OpenSkinPage();
            int themes = On(delegate() { return skins.Items.Count; });
            ReloadForAnotherUser();

            Assert.Equal(themes, On(delegate() { return skins.Items.Count; }));
        }

        [Fact]
        public void ProxyPageCountsTheLocalBypassTickAsAChange()
        {
            ClientConfigrationMgr settings = ClientConfigrationMgr.Instance;
            object page = CreateProxyPage(settings);
            CheckBox local = (CheckBox)Field(page, "_chkLocalWithoutProxy");
            On(delegate() { local.Checked = !local.Checked; return 0; });
            Assert.True((bool)page.GetType().GetProperty("HasChanged").GetValue(page, null));
        }

        [Fact]
        public void ProxyPageListsTheStoredBypassSites()
        {
            ClientConfigrationMgr settings = ClientConfigrationMgr.Instance;
            ExcludeSites site = new ExcludeSites();
            site.Address = "intranet.example";
            settings.ExtensionSettingMgr.ProxyExcludeSideList.Add(site);
            object page = CreateProxyPage(settings);
            ListView sites = (ListView)Field(page, "_lsvSideWithoutProxy");
            Assert.Equal("intranet.example", On(delegate() { return sites.Items.Count == 1 ? sites.Items[0].Text : null; }));
        }

        /// <summary>
        /// The settings on a bus of their own, read from the tests' data folder; the pushed functions
        /// answer an empty side-bar tab list.
        /// </summary>
        private static PrimaryController StartSettings()
        {
            PrimaryController bus = new PrimaryController();
            bus.RegisterCmdSyncHandler(new uint[] { AppCommands.SideBarTabInfomation }, new TabListReply());
            ClientConfigrationMgr.Instance.Initialize(bus);
            return bus;
        }

        private class TabListReply : ICommandHandler
        {
            public void Excute(AppCommand appCmd)
            {
                appCmd.AddData("tablist", new List<BaseSideTabInfo>());
                appCmd.Complete();
            }
        }

        private static T On<T>(Func<T> call)
        {
            return (T)ClientStaticDefine.UiControl.Invoke(call);
        }

        /// <summary>
        /// A private field of a page manager, for controls the dialog holds but does not place.
        /// </summary>
        private static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        private static void Open(ConfigSettingDialogPage page)
        {
            On(delegate() { ClientConfigUIMgr.Instance.ShowSettingDialog(page); return 0; });
        }

        /// <summary>
        /// The named control of the topmost open window that has one.
        /// </summary>
        private static Control Find(string name)
        {
            return On(delegate()
            {
                for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                {
                    Form form = Application.OpenForms[i];
                    Control[] found = form.Visible ? form.Controls.Find(name, true) : new Control[0];
                    if (form.Visible && form.Name == name) return form;
                    if (found.Length > 0) return found[0];
                }
                return (Control)null;
            });
        }

        private static Form WaitForm(string name)
        {
            for (int i = 0; i < 100; i++)
            {
                Form form = Find(name) as Form;
                if (form != null) return form;
                Thread.Sleep(100);
            }
            throw new TimeoutException(name);
        }

        /// <summary>
        /// Clicks without waiting, as a click can open a modal window; the UI thread takes the next
        /// call only after the click has run (or while its window is up).
        /// </summary>
        private static void Click(string name)
        {
            Control control = Find(name);
            ClientStaticDefine.UiControl.BeginInvoke(new MethodInvoker(delegate()
            {
                if (control is Button) ((Button)control).PerformClick();
                else typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
            }));
            Thread.Sleep(300);
        }

        private static void Press(Form form, Keys keys)
        {
            On(delegate()
            {
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { new KeyEventArgs(keys) });
                return 0;
            });
        }

        /// <summary>
        /// Types into a cell of the grid's last row as a user does: edit, text, end of edit.
        /// </summary>
        private static void EditLastRow(DataGridView grid, int column, string text)
        {
            On(delegate()
            {
                grid.CurrentCell = grid.Rows[grid.Rows.Count - 1].Cells[column];
                grid.BeginEdit(true);
                grid.EditingControl.Text = text;
                return grid.EndEdit();
            });
        }
    }
}
