using System;
using System.Runtime.CompilerServices;

// The tests download and install through the updater's own downloader and installer.
[assembly: InternalsVisibleTo("VelleRa.Tests")]

namespace Brinovik.LiveUpdater
{
    static class Program
    {
        /// <summary>
        /// 升级程序入口：VelleRa 不带参数启动它。
        /// </summary>
        [STAThread]
        static void Main()
        {
            LiveUpdateMgr.Instance.Start();
        }
    }
}
