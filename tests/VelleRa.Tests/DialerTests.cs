using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using SolsaVio.DefaultEx;
using VelleRa.Common;
using VelleRa.GeneralSetting;
using Xunit;

namespace VelleRa.Tests
{
    /// <summary>
    /// The dialer over the stand-in for Windows' dialer (librasapi32stub.so, mapped by
    /// VelleRa.exe.config): a PPPoE dial through its states to connected and back, and the dial
    /// dialog saving the account once a dial connects.
    /// </summary>
    [Collection("Application data")]
    public class DialerTests : IDisposable, ICommandHandler, IEventHandler
    {
        private static readonly PrimaryController Bus = new PrimaryController();
        private readonly string _appData = Path.Combine(Path.GetTempPath(), "dialer-" + Guid.NewGuid().ToString("N"));
        private readonly string _oldAppData = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public DialerTests()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _appData);
            Bus.RegisterCmdSyncHandler(new uint[] { AppCommands.SideBarTabInfomation }, this);
            ClientConfigrationMgr.Instance.Initialize(Bus);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldAppData);
            if (Directory.Exists(_appData))
            {
                Directory.Delete(_appData, true);
            }
        }

        public void Excute(AppCommand appCmd)
        {
            appCmd.AddData("tablist", new List<BaseSideTabInfo>());
            appCmd.Complete();
        }

        private readonly List<object> _dialAccounts = new List<object>();

        /// <summary>As the user status manager takes the dial account when told it changed.</summary>
        public void Handle(AppEvent appEvent)
        {
            AppCommand account = new AppCommand(this, Management.BanbanMgt, AppCommandArgs.Empty);
            Bus.Send(account);
            _dialAccounts.Add(account.GetData("username"));
        }

        [Fact]
        public void DialConnectsReportsAndHangsUp()
        {
            PppoeConnection conn = new PppoeConnection("Broadband Connection", "PPPoE Adapter");
            List<RasConnStatus> states = new List<RasConnStatus>();
            ManualResetEvent connected = new ManualResetEvent(false);
            conn.StateChanged += delegate(object s, RasDialNotifyEventArgs e) { states.Add(e.State); };
            conn.Connected += delegate(object s, RasDialNotifyEventArgs e) { connected.Set(); };
            conn.Account = "user1";
            conn.Password = "secret";

            Assert.Equal(0, conn.Connect());
            Assert.True(connected.WaitOne(10000));
            Thread.Sleep(1100);

            Assert.Equal(RasConnStatus.RASCS_OpenPort, states[0]);
            Assert.Contains(RasConnStatus.RASCS_Authenticated, states);
            Assert.Equal(DialConnectionState.Connected, conn.ConnStatus);
            ConncetionStatistics stats = conn.ConnStatistics;
            Assert.True(stats.ConnectDuration >= 1 && stats.BytesReceived > 0 && stats.BytesTransmitted > 0);
            Assert.NotEmpty(conn.Ip);

            conn.HangUp();
            Assert.Equal(DialConnectionState.Disconnected, conn.ConnStatus);
        }

        /// <summary>A dialer that listens only for Connected is told when the dial connects.</summary>
        [Fact]
        public void DialReportsConnectedWithOnlyConnectedSubscribed()
        {
            new PppoeConnection("Broadband Connection", "PPPoE Adapter").SetEntry();
            RasConnection conn = new RasConnection("Broadband Connection", "PPPoE Adapter", "PPPoE");
            ManualResetEvent connected = new ManualResetEvent(false);
            conn.Connected += delegate(object s, RasDialNotifyEventArgs e) { connected.Set(); };

            Assert.Equal(0, conn.Connect(" ", "user1", "secret"));
            bool reported = connected.WaitOne(10000);
            conn.HangUp();
            Assert.True(reported);
        }

        /// <summary>
        /// The dial dialog as the logon form's link opens it: an account and password typed, the
        /// ADSL type chosen, save password ticked, Connect clicked; the progress window closes on
        /// connecting and the account is in the saved settings. The dial account is announced as it
        /// connects and as it hangs up.
        /// </summary>
        [Fact]
        public void DialDialogSavesTheAccountOnceConnected()
        {
            using (UiThread ui = new UiThread())
            {
                ui.Run(delegate()
                {
                    Assert.False(ClientStaticDefine.UiControl.InvokeRequired, "the UI control lives on this thread");
                    NetworkMgr.Instance.Initialize(Bus, new UIFactory("A8117C4F-1A97-4598-86E6-40D54932D37A", "1"));
                    Bus.RegisterEventSyncHandler(new uint[] { TopBar.VariableChanged }, this);
                    Bus.Send(new AppCommand(this, NetDialUIManager.OpenDialForm, AppCommandArgs.Empty));
                    Form dialog = Application.OpenForms["DailClientDlg"];
                    Control[] account = dialog.Controls.Find("DailClientDlg_Account", true);
                    account[0].Text = "user1";
                    dialog.Controls.Find("DailClientDlg_UserPwd", true)[0].Text = "secret";
                    ((ComboBox)dialog.Controls.Find("DailClientDlg_CbDialType", true)[0]).SelectedItem = AdslType.ADSL.ToString();
                    ((CheckBox)dialog.Controls.Find("DailClientDlg_SavePwd", true)[0]).Checked = true;

                    ((Button)dialog.Controls.Find("DailClientDlg_ButtonDial", true)[0]).PerformClick();

                    Assert.True(NetworkMgr.Instance.DialConnectionMgr.IsConnected);
                    ClientConfigrationMgr.Instance.CustomSettingMgr.PromptWhenDisConnected = false;
                    NetworkMgr.Instance.DialConnectionMgr.Disconnect();
                });
            }
            Bus.UnregisterEventHandler(this);
            // The network manager checks the network in the background: its poll is stopped, and
            // the hang-up's one-off check (on a pool thread) is given the time to read the settings
            // before they are made anew.
            NetworkMgr.Instance.NetworkStatusMgr.IsExitCheckThread = true;
            Thread.Sleep(2000);
            Assert.Equal(new object[] { "user1", string.Empty }, _dialAccounts);

            ClientConfigrationMgr.Instance.Initialize(Bus);
            GenernalSettingMgr settings = ClientConfigrationMgr.Instance.GenernalSettingMgr;
            Assert.Equal("user1", settings.LastAdslDialAccount);
            Adsl saved = settings.AdslUsersInfo.Find(delegate(Adsl a) { return a.Account == "user1"; });
            Assert.Equal("secret", saved.Password);
            Assert.True(saved.SavePassword);

            // Dialled again with save password cleared, the saved account keeps no password.
            using (UiThread ui = new UiThread())
            {
                ui.Run(delegate()
                {
                    Bus.Send(new AppCommand(this, NetDialUIManager.OpenDialForm, AppCommandArgs.Empty));
                    Form dialog = Application.OpenForms["DailClientDlg"];
                    dialog.Controls.Find("DailClientDlg_Account", true)[0].Text = "user1";
                    dialog.Controls.Find("DailClientDlg_UserPwd", true)[0].Text = "secret";
                    ((CheckBox)dialog.Controls.Find("DailClientDlg_SavePwd", true)[0]).Checked = false;
                    ((Button)dialog.Controls.Find("DailClientDlg_ButtonDial", true)[0]).PerformClick();
                    Assert.True(NetworkMgr.Instance.DialConnectionMgr.IsConnected);
                    ClientConfigrationMgr.Instance.CustomSettingMgr.PromptWhenDisConnected = false;
                    NetworkMgr.Instance.DialConnectionMgr.Disconnect();
                });
            }
            Thread.Sleep(2000);
            ClientConfigrationMgr.Instance.Initialize(Bus);
            saved = ClientConfigrationMgr.Instance.GenernalSettingMgr.AdslUsersInfo.Find(delegate(Adsl a) { return a.Account == "user1"; });
            Assert.Equal(string.Empty, saved.Password);
            Assert.False(saved.SavePassword);
        }
    }
}
