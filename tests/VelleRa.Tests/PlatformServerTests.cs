using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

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
    }
}
