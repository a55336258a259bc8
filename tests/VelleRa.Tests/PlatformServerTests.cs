using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;
using SysCfgReq = Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Request;
using SysCfgRes = Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response;

namespace VelleRa.Tests
{
    public class PlatformServerTests
    {
        /// <summary>The platform stand-in on a free port, serving the data folder beside the tests.</summary>
        internal static PlatformServer.PlatformServer StartPlatform()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            PlatformServer.PlatformServer server = new PlatformServer.PlatformServer(port,
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"));
            server.Start();
            return server;
        }

        // The config request as the client sends it, answered with every service on the stand-in,
        // leaving out the sections whose version the client already holds.
        [Fact]
        public void ConfigRequestIsAnsweredWithServicesOnTheStandIn()
        {
            using (PlatformServer.PlatformServer server = StartPlatform())
            {
                SysCfgReq.Request request = new SysCfgReq.Request();
                request.Client = new SysCfgReq.Client();
                request.SystemConfig = new SysCfgReq.SystemConfig();
                request.SystemConfig.UserIdentity = new SysCfgReq.UserIdentity();
                request.SystemConfig.UserIdentity.Version = string.Empty;
                request.SystemConfig.PayTypes = new SysCfgReq.PayTypes();
                request.SystemConfig.PayTypes.Version = "1";

                WebClient web = new WebClient();
                web.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=utf-8";
                SysCfgRes.Result result = new SysCfgRes.Result();
                result.LoadXml(web.UploadString(server.ConfigUrl, request.ToString()));

                Assert.Equal("200", result.Code);
                Assert.Equal(server.BaseUrl + "/account/keepalive", result.SystemConfig.UserIdentity.KeepAliveService.Url);
                Assert.Equal("30", result.SystemConfig.UserIdentity.KeepAliveService.Interval);
                Assert.Null(result.SystemConfig.PayTypes);
            }
        }
    }
}
