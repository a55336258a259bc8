using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SolsaVio;
using SyneVex;
using VelleRa.Common;
using Xunit;

namespace VelleRa.Tests
{
    /// <summary>
    /// The browser's pay dialogs (023, on a window bus as MainWindowCtrlr joins them) and single
    /// sign-on (013) over the client's bus with its platform stacks and user status manager, as
    /// VelleRaCtrlr joins them, against the platform stand-in at the config-server address of
    /// clientsetting.xml.
    /// </summary>
    [Collection("Application data")]
    public class PayTests : IClassFixture<PayTests.Client>
    {
        public class Client : IDisposable
        {
            public readonly PrimaryController Bus = new PrimaryController();
            public readonly PrimaryController Window = new PrimaryController();
            public readonly PlatformServer.PlatformServer Server;
            // The UI thread and its hidden window (as AccountTests).
            private readonly UiThread _ui = new UiThread();
            private readonly string _data = Path.Combine(Path.GetTempPath(), "pay-" + Guid.NewGuid().ToString("N"));
            private readonly string _oldAppData = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

            public Client()
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _data);
                InformationReceiveMgr.Instance.Initialize(Bus);
                ClientConfigrationMgr.Instance.Initialize(Bus);
                Server = new PlatformServer.PlatformServer(new Uri(ClientConfigrationMgr.Instance.ClientSettingMgr.ConfigServer).Port,
                    Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"));
                Server.Start();
                VelleRaStack.Instance.Initialize(Bus);
                SolsaVio.DefaultEx.UIFactory factory = new SolsaVio.DefaultEx.UIFactory("A8117C4F-1A97-4598-86E6-40D54932D37A", "1");
                UserStatusMgr.Instance.Initialize(Bus, factory);
                // Nobody logged on, whatever a class before this one did.
                UserStatusMgr.Instance.IsLogon = false;
                Bus.Send(new AppCommand(this, ClientCommandID.SYNC_SYSTEM_CONFIG, AppCommandArgs.Empty));
                new PayProcessMgr().Initialize(Bus, Window, factory);
            }

            public void Dispose()
            {
                _ui.Dispose();
                Server.Stop();
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldAppData);
                Directory.Delete(_data, true);
            }
        }

        /// <summary>Takes the pages the pay dialogs open (as a browser tab does).</summary>
        private class Opened : ICommandHandler
        {
            public string Url;
            public readonly ManualResetEvent Done = new ManualResetEvent(false);

            public void Excute(AppCommand appCmd)
            {
                Url = (string)appCmd.Arguments.GetData("url");
                Done.Set();
            }
        }

        private readonly Client _client;

        public PayTests(Client client)
        {
            _client = client;
        }

        private static Form WaitForm(string name)
        {
            Form form = null;
            for (int i = 0; i < 100 && (form = Application.OpenForms[name]) == null; i++) Thread.Sleep(100);
            return form;
        }

        /// <summary>Clicks a control of a dialog on the dialog's thread, without waiting.</summary>
        private static void Click(Form dialog, Control control)
        {
            dialog.BeginInvoke(new MethodInvoker(delegate()
            {
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
            }));
        }

        // The pay type chosen on a pay page's dialog: an amount that is not a number, or above
        // the pay type's max-amount of the system config (IVR: 100), is refused with a message;
        // an amount within it gets the platform's pay page (which answers unpaid).
        [Fact]
        public void PayTypeDialogChecksTheAmountAgainstThePayTypesLimit()
        {
            Opened opened = new Opened();
            _client.Window.RegisterCmdSyncHandler(new uint[] { UourExplorer.OpenUIControlUrl }, opened);
            foreach (string amount in new string[] { "ten", "150", "50" })
            {
                AppCommandArgs args = new AppCommandArgs();
                args.AddData("url", "http://127.0.0.1/pay?_payType=IVR&_seqno=7&_ed=0&_cpru=http%3A%2F%2Fpartner.example%2F&_payamount=" + amount);
                args.AddData("type", "0");
                _client.Window.Send(new AppCommand(this, UourExplorer.OpenPaytypeUrl, args));
                Form dialog = WaitForm("compact-win-payType");
                Click(dialog, dialog.Controls.Find("panel-payType-1", true)[0]);
                if (amount == "50")
                {
                    Assert.True(opened.Done.WaitOne(10000));
                    Assert.Equal(_client.Server.BaseUrl + "/pay/page?seqNo=7", opened.Url);
                    break;
                }
                Form box = WaitForm("msgbox1");
                Assert.NotNull(box);
                string text = (string)box.Invoke(new Func<string>(() => box.Controls.Find("message-box-lbl-msg", true)[0].Text));
                Assert.Equal(amount == "ten" ? "支付金额不合法！支付请求被取消。" : "支付金额大于IVR允许的最大金额！支付请求被取消。", text);
                box.Invoke(new MethodInvoker(delegate() { box.DialogResult = DialogResult.OK; }));
                dialog.Invoke(new MethodInvoker(dialog.Close));
                for (int i = 0; i < 100 && Application.OpenForms["compact-win-payType"] != null; i++) Thread.Sleep(100);
                Assert.Null(opened.Url);
            }
        }

        /// <summary>The client as the tab area asks it: the platform's addresses.</summary>
        private class ServiceUrls : ICommandHandler
        {
            public object Urls;

            public void Excute(AppCommand appCmd)
            {
                appCmd.AddData("ClientServiceUrl", Urls);
                appCmd.Complete();
            }
        }

        // Pay and subscribe addresses open in pages of a window; the dialogs of all but the last
        // are closed unpaid, the last one is paid by IVR: its page opens in its own page only.
        [Theory]
        [InlineData("subscribe pay")]
        [InlineData("pay subscribe subscribe")]
        public void OnePaymentOpensItsPageInOnePage(string addresses)
        {
            string[] kinds = addresses.Split(' ');
            AppCommand ask = new AppCommand(this, ClientCommandID.GETCLIENTSERVICEURL, AppCommandArgs.Empty);
            _client.Bus.Send(ask);
            PrimaryController client = new PrimaryController();
            client.RegisterCmdSyncHandler(new uint[] { ClientCommandID.GETCLIENTSERVICEURL }, new ServiceUrls { Urls = ask.GetData("ClientServiceUrl") });
            PrimaryController window = new PrimaryController();
            SolsaVio.DefaultEx.UIFactory factory = new SolsaVio.DefaultEx.UIFactory("A8117C4F-1A97-4598-86E6-40D54932D37A", "1");
            new PayProcessMgr().Initialize(_client.Bus, window, factory);
            // The tab area reads the addresses once per process: from this client here, anew after.
            FieldInfo urls = typeof(MainTabControlMgr).GetField("_urlDictionary", BindingFlags.Static | BindingFlags.NonPublic);
            urls.SetValue(null, null);
            UiThread ui = new UiThread();
            int opened = 0;
            string seqNo = null;
            try
            {
                MainTabControlMgr tabs = null;
                ui.Run(delegate() { tabs = TabsTests.Make(window, client, factory); });
                Form dialog = null;
                for (int n = 0; n < kinds.Length; n++)
                {
                    if (dialog != null)
                        dialog.Invoke(new MethodInvoker(dialog.Close));
                    for (int i = 0; i < 100 && (Application.OpenForms["compact-win-payType"] != null || Application.OpenForms["compact-win-subscribe"] != null); i++) Thread.Sleep(100);
                    seqNo = (8 + n).ToString();
                    AppCommandArgs args = new AppCommandArgs();
                    args.AddData("url", _client.Server.BaseUrl + "/block/" + kinds[n] + "?_payType=IVR&_payamount=50&_ed=0&_prodcode=MUSIC01&_prodcount=1&_cpru=http%3A%2F%2Fpartner.example%2F&_seqno=" + seqNo);
                    ui.Run(delegate() { window.Send(new AppCommand(this, ClientCommandIDs.CmdNewPage, args)); });
                    dialog = WaitForm(kinds[n] == "pay" ? "compact-win-payType" : "compact-win-subscribe");
                }
                if (kinds[kinds.Length - 1] == "subscribe")
                {
                    Control pay = dialog.Controls.Find("button-pay", true)[0];
                    ui.WaitFor(delegate() { return pay.Enabled; });
                    Click(dialog, pay);
                    dialog = WaitForm("compact-win-payType");
                }
                Click(dialog, dialog.Controls.Find("panel-payType-1", true)[0]);
                ui.WaitFor(delegate()
                {
                    opened = 0;
                    foreach (IMainTabPage page in tabs.LstTabControlMgr[0].TabHeaderCtrlr.BrowserTabCtrl.GetPages())
                    {
                        if (page.BodyControl.ReadyState == WebBrowserReadyState.Loading) return false;
                        if (page.BodyControl.Url == _client.Server.BaseUrl + "/pay/page?seqNo=" + seqNo) opened++;
                    }
                    return opened > 0;
                });
            }
            finally
            {
                ui.Dispose();
                urls.SetValue(null, null);
            }
            Assert.Equal(1, opened);
        }

        // A page asking for a partner site while logged off: with logon required the logon
        // dialog is asked for and no credential is fetched; without it, the platform refuses the
        // credential, so the answer carries no code 200 to redirect on.
        [Fact]
        public void SingleSignOnIsRefusedWithoutLogonAndWithoutACredential()
        {
            string query = "?_aru=" + Uri.EscapeDataString("http://partner.example/page");
            SsoLogonCtrlr sso = new SsoLogonCtrlr(_client.Bus, null);
            Assert.True(sso.DoLogon("http://127.0.0.1/sso" + query));
            Form logon = WaitForm("compact-win-logform");
            Assert.NotNull(logon);
            logon.Invoke(new MethodInvoker(logon.Close));

            sso = new SsoLogonCtrlr(_client.Bus, null);
            Assert.False(sso.DoLogon("http://127.0.0.1/sso" + query + "&_sld=0"));
            Hashtable answer = null;
            ManualResetEvent done = new ManualResetEvent(false);
            sso.GetRedirectUrl(delegate(Hashtable htRes) { answer = htRes; done.Set(); });
            Assert.True(done.WaitOne(10000));
            Assert.Equal("401", answer["code"]);
            Assert.Equal(string.Empty, answer["sharecredential"]);
        }
    }
}
