using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using VelleRa.Base;
using VelleRa.Common;
using Xunit;
using Info = Brinovik.Platform.Share.GaldeVel.GetAccountInfo.Response;
using Register = Brinovik.Platform.Share.GaldeVel.RegisterAccount.Request;

namespace VelleRa.Tests
{
    /// <summary>
    /// The platform account dialogs (026) on one bus with the platform stacks, as VelleRaCtrlr
    /// joins them, against the platform stand-in at the config-server address of
    /// clientsetting.xml. The dialogs are opened by the commands the menus send, and worked
    /// through their controls on the UI thread.
    /// </summary>
    [Collection("Application data")]
    public class AccountTests : IClassFixture<AccountTests.Client>
    {
        public class Client : IDisposable
        {
            public readonly PrimaryController Bus = new PrimaryController();
            public readonly PlatformServer.PlatformServer Server;
            // The hidden window the dialogs are created on, and its message loop.
            private readonly UiThread _ui = new UiThread();
            private readonly string _data = Path.Combine(Path.GetTempPath(), "accounts-" + Guid.NewGuid().ToString("N"));
            private readonly string _oldAppData = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

            public Client()
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _data);
                // In VelleRaCtrlr's order: the settings ask the receivers for the pushed lists.
                InformationReceiveMgr.Instance.Initialize(Bus);
                ClientConfigrationMgr.Instance.Initialize(Bus);
                Server = new PlatformServer.PlatformServer(new Uri(ClientConfigrationMgr.Instance.ClientSettingMgr.ConfigServer).Port,
                    Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"));
                Server.Start();
                VelleRaStack.Instance.Initialize(Bus);
                UserStatusMgr.Instance.Initialize(Bus, new SolsaVio.DefaultEx.UIFactory("A8117C4F-1A97-4598-86E6-40D54932D37A", "1"));
            }

            public void Dispose()
            {
                // The tests that follow start from the shared settings, as with nobody logged on,
                // and the keep-alive of the user logged on here stops.
                ClientConfigrationMgr.Instance.CurrentUserName = string.Empty;
                UserStatusMgr.Instance.IsFirstLogon = false;
                _ui.Dispose();
                Server.Stop();
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldAppData);
                Directory.Delete(_data, true);
            }
        }

        private readonly Client _client;

        public AccountTests(Client client)
        {
            _client = client;
        }

        private static T OnUi<T>(Func<T> f)
        {
            return (T)ClientStaticDefine.UiControl.Invoke(f);
        }

        /// <summary>Sends a dialog's command and returns the dialog's window.</summary>
        private Form Open(uint command, string window)
        {
            _client.Bus.Send(new AppCommand(this, command, AppCommandArgs.Empty));
            return OnUi(() => Application.OpenForms[window]);
        }

        private static Control Find(Form form, string name)
        {
            return OnUi(() => form.Controls.Find(name, true)[0]);
        }

        private static void Fill(Form form, string name, string text)
        {
            Control c = Find(form, name);
            OnUi(() => c.Text = text);
        }

        private static void Click(Form form, string name)
        {
            Button b = (Button)Find(form, name);
            OnUi(() => { b.PerformClick(); return 0; });
        }

        /// <summary>As the user moving on from a box.</summary>
        private static void Leave(Form form, string name)
        {
            Control c = Find(form, name);
            MethodInfo onLeave = typeof(Control).GetMethod("OnLeave", BindingFlags.Instance | BindingFlags.NonPublic);
            OnUi(() => onLeave.Invoke(c, new object[] { EventArgs.Empty }));
        }

        private static string WaitText(Form form, string name, Predicate<string> done)
        {
            Control c = Find(form, name);
            string text = null;
            for (int i = 0; i < 100 && !done(text = OnUi(() => c.Text)); i++) Thread.Sleep(100);
            return text;
        }

        /// <summary>
        /// Registers a new account on the platform as another client would, logs on with it from
        /// the logon dialog, which saves the user without details, and opens its info-modify
        /// dialog, loaded.
        /// </summary>
        private Form OpenInfoModifyOfNewLogon(string name, string gender = null)
        {
            _client.Bus.SendAndWait(AppCommandId.CreateVCode, AppCommandArgs.Empty);
            Register.Request request = new Register.Request();
            request.UserAccount = new Register.UserAccount { Name = name, Password = "secret01", PhoneNo = "-", Topic = "生活", Gender = gender };
            request.ValidateCode = new Register.ValidateCode { Value = _client.Server.LastValidateCode };
            Assert.Equal("200", _client.Bus.SendAndWait(AppCommandID.cmdRegisterAccount, new AppCommandArgs().ThisAddPair("request", request)).GetData("code"));
            Form logon = Open(UserMessageBox.LogonManagement, "compact-win-logform");
            Fill(logon, "combox-name", name);
            Fill(logon, "textbox-password", "secret01");
            Click(logon, "button-logon");
            for (int i = 0; i < 100 && OnUi(() => Application.OpenForms["compact-win-logform"]) != null; i++) Thread.Sleep(100);
            // A logon queued by an earlier dialog's cancel may have closed the dialog first.
            for (int i = 0; i < 100 && UserStatusMgr.Instance.CurrentUserName != name; i++) Thread.Sleep(100);
            Form modify = Open(UserMessageBox.InfoModifyManagement, "compact-win-modify");
            Control ok = Find(modify, "button-ok");
            for (int i = 0; i < 100 && !OnUi(() => ok.Enabled); i++) Thread.Sleep(100);
            return modify;
        }

        /// <summary>Applies the dialog's changes and presses the box that tells they were made.</summary>
        private static void Apply(Form modify)
        {
            Click(modify, "button-apply");
            Form box = null;
            for (int i = 0; i < 100 && (box = OnUi(() => Application.OpenForms["msgbox1"])) == null; i++) Thread.Sleep(100);
            Assert.NotNull(box);
            OnUi(() => box.DialogResult = DialogResult.OK);
            for (int i = 0; i < 100 && OnUi(() => Application.OpenForms["msgbox1"]) != null; i++) Thread.Sleep(100);
            Click(modify, "button-cancel");
        }

        // A topic moved to the followed ones in the info-modify dialog is sent by Apply.
        [Fact]
        public void TopicMovedInInfoModifyDialogIsApplied()
        {
            Form modify = OpenInfoModifyOfNewLogon("user" + Guid.NewGuid().ToString("N").Substring(0, 8));
            OnUi(() => { ((RadioButton)Find(modify, "radiobutton-topic")).PerformClick(); return 0; });
            ListView all = (ListView)Find(modify, "listview-all");
            string topic = OnUi(() => { all.Items[0].Selected = true; return all.Items[0].Text; });
            Click(modify, "button-add");
            Apply(modify);
            Info.Result info = (Info.Result)_client.Bus.SendAndWait(AppCommandID.cmdGetAccountInfo, new AppCommandArgs().ThisAddPair("version", "")).GetData("res");
            Assert.Contains(topic, info.UserAccount.Topic.Split('#'));
        }

        // Details applied in the info-modify dialog are saved for a user saved without them.
        [Fact]
        public void DetailsAppliedAreSavedForAUserSavedWithoutThem()
        {
            string name = "user" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Form modify = OpenInfoModifyOfNewLogon(name);
            Fill(modify, "textbox-10", "nick-" + name);
            Apply(modify);
            string saved = File.ReadAllText(Path.Combine(Environment.GetEnvironmentVariable("XDG_CONFIG_HOME"), "Brinovik", "Config", "Default", "UserStatusConfig.date"));
            Assert.Contains("\"nick-" + name + "\"", saved);
        }

        // A female user's gender is loaded into the info-modify dialog, so applying another detail
        // keeps it.
        [Fact]
        public void GenderIsKeptWhenAnotherDetailIsApplied()
        {
            Form modify = OpenInfoModifyOfNewLogon("user" + Guid.NewGuid().ToString("N").Substring(0, 8), "女");
            Fill(modify, "textbox-10", "nick");
            Apply(modify);
            Info.Result info = (Info.Result)_client.Bus.SendAndWait(AppCommandID.cmdGetAccountInfo, new AppCommandArgs().ThisAddPair("version", "")).GetData("res");
            Assert.Equal("女", info.UserAccount.Gender);
        }

        // An empty name is refused with the dialog's own message, and the platform's refusal of a
        // wrong password is shown in the dialog.
        [Fact]
        public void LogonDialogRefusesAnEmptyNameAndShowsThePlatformsRefusal()
        {
            Form logon = Open(UserMessageBox.LogonManagement, "compact-win-logform");
            Fill(logon, "combox-name", string.Empty);
            Click(logon, "button-logon");
            Assert.Equal("请您输入用户名", Find(logon, "label-msg").Text);

            Fill(logon, "combox-name", "nobody" + Environment.TickCount);
            Fill(logon, "textbox-password", "wrong");
            Click(logon, "button-logon");
            Assert.Equal(ResUtil.GetErrorMessage("401"), WaitText(logon, "label-msg", t => t.Length > 0));
            Click(logon, "button-cancel");
        }

        private class Closed : IEventHandler
        {
            public object Value;
            public void Handle(AppEvent appEvent) { Value = appEvent.EventArgs.GetData("value"); }
        }

        // Single sign-on asking for logon while the logon dialog is already open is told when
        // that dialog closes.
        [Fact]
        public void SingleSignOnIsToldWhenTheOpenLogonDialogCloses()
        {
            Closed closed = new Closed();
            _client.Bus.RegisterEventSyncHandler(new uint[] { DataEvent.NotToDo }, closed);
            Form logon = Open(UserMessageBox.LogonManagement, "compact-win-logform");
            AppCommandArgs sso = new AppCommandArgs();
            sso.AddData("type", LogonType.Brinovik);
            _client.Bus.Send(new AppCommand(this, UserMessageBox.LogonManagement, sso));
            Click(logon, "button-cancel");
            _client.Bus.UnregisterEventHandler(closed);
            Assert.Equal(false, closed.Value);
        }

        /// <summary>Answers the network check once without a code.</summary>
        private class NoCode : ICommandHandler
        {
            public volatile bool Asked;
            public void Excute(AppCommand cmd) { cmd.AddData("code", null); Asked = true; }
        }

        // A logon whose network check comes back without a code does not stop later logons.
        [Fact]
        public void LogonRunsAfterOneWhoseNetworkCheckHadNoCode()
        {
            NoCode noCode = new NoCode();
            _client.Bus.RegisterCmdSyncHandler(new uint[] { Network.IsAvailable }, noCode);
            UserStatusMgr.Instance.Logon();
            for (int i = 0; i < 100 && !noCode.Asked; i++) Thread.Sleep(100);
            _client.Bus.UnregisterCmdHandler(noCode);
            UserStatusMgr.Instance.IsFirstLogon = false;
            UserStatusMgr.Instance.Logon();
            for (int i = 0; i < 100 && !UserStatusMgr.Instance.IsFirstLogon; i++) Thread.Sleep(100);
            Assert.True(UserStatusMgr.Instance.IsFirstLogon);
        }

        // The register dialog flags a confirmation that differs from the password.
        [Fact]
        public void RegisterDialogFlagsPasswordsThatDiffer()
        {
            Form register = Open(UserMessageBox.RegisterManagement, "compact-win-registerForm");
            Fill(register, "textbox-password", "secret01");
            Fill(register, "textbox-confirm", "secret02");
            Leave(register, "textbox-confirm");
            Assert.Equal("您两次输入的密码不一致", Find(register, "label-prmpassword").Text);
            Click(register, "button-cancel");
        }

        // A Chinese character typed into an accepted password turns the Register button off.
        [Fact]
        public void RegisterDialogDisablesRegisterForAChineseCharacterInThePassword()
        {
            string name = "user" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Form register = Open(UserMessageBox.RegisterManagement, "compact-win-registerForm");
            Fill(register, "textbox-name", name);
            Leave(register, "textbox-name");
            WaitText(register, "label-prmname", t => t.Length == 0);
            Fill(register, "textbox-email", name + "@example.com");
            Leave(register, "textbox-email");
            Fill(register, "textbox-password", "secret01");
            Fill(register, "textbox-confirm", "secret01");
            Control button = Find(register, "button-register");
            Assert.True(OnUi(() => button.Enabled));
            Fill(register, "textbox-password", "secret01中");
            Assert.False(OnUi(() => button.Enabled));
            Click(register, "button-cancel");
        }

        // A user registered on the platform from the logon dialog logs on with it, is saved once,
        // and becomes the current user of the client and of its per-user settings.
        [Fact]
        public void RegisteredUserLogsOnAndBecomesTheCurrentUser()
        {
            string name = "user" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Form logon = Open(UserMessageBox.LogonManagement, "compact-win-logform");
            Form register = Open(UserMessageBox.RegisterManagement, "compact-win-registerForm");
            Fill(register, "textbox-name", name);
            Leave(register, "textbox-name");
            WaitText(register, "label-prmname", t => t.Length == 0);
            Fill(register, "textbox-email", name + "@example.com");
            Leave(register, "textbox-email");
            Fill(register, "textbox-password", "secret01");
            Fill(register, "textbox-confirm", "secret01");
            Leave(register, "textbox-confirm");
            ComboBox question = (ComboBox)Find(register, "textbox-question");
            OnUi(() => question.SelectedIndex = 1);
            OnUi(() => typeof(ComboBox).GetMethod("OnDropDownClosed", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(question, new object[] { EventArgs.Empty }));
            Fill(register, "textbox-anwser", "blue");
            OnUi(() => ((CheckBox)Find(register, "checkbox-agree")).Checked = true);
            Fill(register, "textbox-validater", _client.Server.LastValidateCode);
            // The success box is modal: press it from its own loop.
            OnUi(() => register.BeginInvoke(new MethodInvoker(delegate() { ((Button)register.Controls.Find("button-register", true)[0]).PerformClick(); })));
            Form box = null;
            for (int i = 0; i < 100 && (box = OnUi(() => Application.OpenForms["msgbox1"])) == null; i++) Thread.Sleep(100);
            OnUi(() => box.DialogResult = DialogResult.OK);

            Fill(logon, "combox-name", name);
            Fill(logon, "textbox-password", "secret01");
            Click(logon, "button-logon");
            for (int i = 0; i < 100 && OnUi(() => Application.OpenForms["compact-win-logform"]) != null; i++) Thread.Sleep(100);

            AppCommand current = new AppCommand(this, Management.GetName, AppCommandArgs.Empty);
            _client.Bus.Send(current);
            Assert.Equal(name, current.GetData("name"));
            Assert.Equal(name, ClientConfigrationMgr.Instance.CurrentUserName);
            string saved = File.ReadAllText(Path.Combine(Environment.GetEnvironmentVariable("XDG_CONFIG_HOME"), "Brinovik", "Config", "Default", "UserStatusConfig.date"));
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(saved, "<user-basic name=\"" + name + "\""));
        }
    }
}
