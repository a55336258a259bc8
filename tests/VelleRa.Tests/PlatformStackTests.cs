using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using VelleRa.Common;
using Xunit;
using SysCfgRes = Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response;
using FunRes = Brinovik.Platform.Share.GaldeVel.GetFunctions.Response;

namespace VelleRa.Tests
{
    /// <summary>
    /// The client's platform stacks (024) and information receivers (020) on one bus, as
    /// VelleRaCtrlr joins them, against the platform stand-in at the config-server address of
    /// clientsetting.xml, serving a copy of its data folder that the tests edit. The client's data
    /// goes to an application-data folder of the tests' own.
    /// </summary>
    [Collection("Application data")]
    public class PlatformStackTests : IClassFixture<PlatformStackTests.Client>
    {
        public class Client : IDisposable
        {
            public readonly PrimaryController Bus = new PrimaryController();
            public readonly PlatformServer.PlatformServer Server;
            public readonly string Data = Path.Combine(Path.GetTempPath(), "platform-" + Guid.NewGuid().ToString("N"));
            private readonly string _oldAppData = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

            public Client()
            {
                // Mono takes ApplicationData from XDG_CONFIG_HOME.
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Data, "appdata"));
                Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"), Data);
                // In VelleRaCtrlr's order: the settings ask the receivers for the pushed lists.
                InformationReceiveMgr.Instance.Initialize(Bus);
                ClientConfigrationMgr.Instance.Initialize(Bus);
                VelleRaStack.Instance.Initialize(Bus);
                Server = new PlatformServer.PlatformServer(new Uri(ClientConfigrationMgr.Instance.ClientSettingMgr.ConfigServer).Port, Data);
                Server.Start();
                AppCommandArgs logon = new AppCommandArgs();
                logon.AddData("id", string.Empty);
                logon.AddData("name", "Anonymous");
                logon.AddData("password", string.Empty);
                logon.AddData("adslAccount", string.Empty);
                Bus.Send(new AppCommand(this, (uint)AppCommandID.cmdLogon, logon));
            }

            private static void Copy(string from, string to)
            {
                Directory.CreateDirectory(to);
                foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
                foreach (string dir in Directory.GetDirectories(from)) Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
            }

            public void Dispose()
            {
                Server.Stop();
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldAppData);
                Directory.Delete(Data, true);
            }
        }

        private readonly Client _client;

        public PlatformStackTests(Client client)
        {
            _client = client;
        }

        /// <summary>Waits for one event id on the bus and keeps its arguments.</summary>
        private class Waiter : IEventHandler
        {
            public readonly ManualResetEvent Raised = new ManualResetEvent(false);
            public AppEvent Event;

            public Waiter(PrimaryController bus, uint eventId)
            {
                bus.RegisterEventSyncHandler(new uint[] { eventId }, this);
            }

            public void Handle(AppEvent appEvent)
            {
                Event = appEvent;
                Raised.Set();
            }
        }

        // A new config version on the platform: the sync writes systemconfig.date and tells the
        // service addresses.
        [Fact]
        public void ConfigSyncWritesTheCacheAndRaisesTheServiceUrls()
        {
            string cache = Path.Combine(ClientStaticDefine.CommonUserDataDirectory, "systemconfig.date");
            _client.Server.ConfigVersion = Guid.NewGuid().ToString("N");
            Waiter refreshed = new Waiter(_client.Bus, AppStaticDefine.EVENT_REFRESH_CLIENTSERVICEURL);

            AppCommand sync = new AppCommand(this, ClientCommandID.SYNC_SYSTEM_CONFIG, AppCommandArgs.Empty);
            _client.Bus.Send(sync);

            Assert.Equal("200", sync.GetData("code"));
            Assert.True(refreshed.Raised.WaitOne(5000));
            ClientServiceUrl urls = (ClientServiceUrl)refreshed.Event.EventArgs.GetData("clientserviceurl");
            Assert.Equal(_client.Server.BaseUrl + "/block/sso", urls.SsoBlockUrl);
            SysCfgRes.Result saved = new SysCfgRes.Result();
            saved.Load(cache);
            Assert.Equal(_client.Server.ConfigVersion, saved.SystemConfig.UserIdentity.Version);
        }

        // A keep-alive reply naming a new tool list version: the receiver fetches the list, saves
        // it and tells the toolbar.
        [Fact]
        public void KeepAliveWithANewToolVersionRefreshesTheTools()
        {
            string version = Guid.NewGuid().ToString("N");
            string file = Path.Combine(_client.Data, "functions.xml");
            File.WriteAllText(file, File.ReadAllText(file).Replace("type=\"tool\" version=\"1\"", "type=\"tool\" version=\"" + version + "\""));
            Waiter updated = new Waiter(_client.Bus, AppEventID.EVENT_TOOLFUNCTION_UPDATED);

            AppCommand keepAlive = new AppCommand(this, 12026u, AppCommandArgs.Empty);
            _client.Bus.Send(keepAlive);
            Assert.Equal("200", keepAlive.GetData("code"));
            AppCommandArgs reply = new AppCommandArgs();
            reply.AddData("keepalive", keepAlive.GetData("res"));
            _client.Bus.Send(new AppCommand(this, 4018u, reply));

            Assert.True(updated.Raised.WaitOne(10000));
            FunRes.Result saved = new FunRes.Result();
            saved.Load(Path.Combine(ClientStaticDefine.CommonUserDataDirectory, "functiondata.date"));
            Assert.Equal(version, saved.Functions.Functions.Find(f => f.Type == "tool").Version);
        }

        // A pushed status-bar advert is saved, and a receiver started afterwards reads it back.
        [Fact]
        public void PushedAdvertIsSavedAndReadBack()
        {
            string text = "Advert " + Guid.NewGuid().ToString("N");
            string file = Path.Combine(_client.Data, "informations.xml");
            File.WriteAllText(file, File.ReadAllText(file).Replace("status-bar-infos version=\"1\"", "status-bar-infos version=\"" + text + "\"").Replace("Platform news", text));
            PrimaryController bus = new PrimaryController();
            new InfoPushingStack().Initialize(bus);
            AdvertiseReceiver receiver = new AdvertiseReceiver();
            receiver.Initialize(bus);
            Waiter changed = new Waiter(bus, (uint)EventID.StatusBarInformationChange);

            receiver.GetAdvertise();
            Assert.True(changed.Raised.WaitOne(10000));

            AdvertiseReceiver again = new AdvertiseReceiver();
            PrimaryController other = new PrimaryController();
            again.Initialize(other);
            AppCommand list = new AppCommand(this, (uint)CommandID.GetStatusBarInformation, AppCommandArgs.Empty);
            other.Send(list);
            Assert.Equal(text, ((List<StatusBarAdInfo>)list.GetData("statusbarlist"))[0].Text);
        }
    }
}
