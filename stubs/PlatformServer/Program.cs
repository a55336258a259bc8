// Part of the platform stand-in (see PlatformServer.cs): the program. Serves on 127.0.0.1 at the
// port given as its argument, else in the PLATFORM_PORT environment variable, else 8642, from the
// data folder beside it; runs until stopped.
using System;
using System.IO;
using System.Threading;

namespace PlatformServer
{
    public static class Program
    {
        public const int DefaultPort = 8642;

        public static int Main(string[] args)
        {
            string setting = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("PLATFORM_PORT");
            int port = DefaultPort;
            if (!string.IsNullOrEmpty(setting) && !int.TryParse(setting, out port))
            {
                Console.Error.WriteLine("usage: PlatformServer.exe [port]");
                return 2;
            }
            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            using (PlatformServer server = new PlatformServer(port, data))
            {
                server.Start();
                Console.WriteLine("Platform stand-in: config service at {0}, data from {1}", server.ConfigUrl, data);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
