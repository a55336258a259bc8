using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;

using VelleRa.Common;
using Xunit;

namespace VelleRa.Tests
{
    public class BusTests
    {
        [Fact]
        public void CommandReachesHandlersRegisteredEachWay()
        {
            PrimaryController bus = new PrimaryController();
            Recorder sync = new Recorder("sync"), ui = new Recorder("ui"), async = new Recorder("async");
            using (UiThread uiThread = new UiThread())
            {
                Thread thread = null;
                uiThread.Run(delegate() { thread = Thread.CurrentThread; });
                bus.RegisterCmdSyncHandler(new uint[] { 1 }, sync);
                bus.RegisterCmdUIHandler(new uint[] { 1 }, ui, ClientStaticDefine.UiControl);
                bus.RegisterCmdAsyncHandler(new uint[] { 2 }, async);

                // Sync and UI handlers reply before Send returns, the UI one on its control's thread;
                // a completion handler set after Send (as VelleRaCtrlr.CheckForceUpdate does) still runs.
                AppCommand cmd = new AppCommand(this, 1, new AppCommandArgs().ThisAddPair("value", 41));
                bus.Send(cmd);
                Hashtable completed = null;
                cmd.SetCompleteSyncHandler(delegate(Hashtable htRes) { completed = htRes; });
                Assert.Equal(42, cmd.GetData("sync"));
                Assert.Equal(42, cmd.GetData("ui"));
                Assert.Same(Thread.CurrentThread, sync.Thread);
                Assert.Same(thread, ui.Thread);
                Assert.Equal(42, completed["ui"]);

                ManualResetEvent done = new ManualResetEvent(false);
                AppCommand asyncCmd = new AppCommand(this, 2, new AppCommandArgs().ThisAddPair("value", 1));
                asyncCmd.SetCompleteAsyncHandler(delegate(Hashtable htRes) { done.Set(); });
                bus.Send(asyncCmd);
                Assert.True(done.WaitOne(5000));
                Assert.Equal(2, asyncCmd.GetData("async"));
                Assert.NotSame(Thread.CurrentThread, async.Thread);
            }
        }

        [Fact]
        public void EventReachesItsHandlers()
        {
            PrimaryController bus = new PrimaryController();
            Recorder sync = new Recorder("sync"), async = new Recorder("async"), gone = new Recorder("gone");
            bus.RegisterEventSyncHandler(new uint[] { 5 }, sync);
            bus.RegisterEventAsyncHandler(new uint[] { 5 }, async);
            bus.RegisterEventSyncHandler(new uint[] { 5 }, gone);
            bus.RegisterCmdSyncHandler(new uint[] { 5 }, gone);
            bus.UnregisterEventHandler(gone);

            AppEventArgs args = new AppEventArgs();
            args.AddData("value", "changed");
            bus.Raise(new AppEvent(this, 5, args));

            Assert.Equal("changed", sync.EventValue);
            Assert.True(async.Handled.WaitOne(5000));
            Assert.Equal("changed", async.EventValue);
            Assert.Null(gone.EventValue);
            Assert.Null(gone.Thread);
        }

        [Fact]
        public void CommandCrossesProcesses()
        {
            // Both ends are child processes sharing a private temp folder, where the channels live
            // (Unix sockets under Mono, whose path is short: so is the folder's name).
            string peer = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath), "BusPeer.exe");
            string tempDir = Path.Combine(Path.GetTempPath(), "bus-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(tempDir);
            using (Process server = StartPeer(peer, "server", tempDir))
            {
                Assert.Equal("ready", server.StandardOutput.ReadLine());
                using (Process client = StartPeer(peer, "client", tempDir))
                {
                    Assert.Equal("hello world", client.StandardOutput.ReadLine());
                    client.WaitForExit(5000);
                }
                server.StandardInput.Close();
                server.WaitForExit(5000);
            }
            Directory.Delete(tempDir, true);
        }

        private static Process StartPeer(string peer, string role, string tempDir)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + peer + "\" " + role);
            info.UseShellExecute = false;
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            info.EnvironmentVariables["TMPDIR"] = tempDir;
            return Process.Start(info);
        }

        private class Recorder : ICommandHandler, IEventHandler
        {
            private string _key;
            public Thread Thread;
            public object EventValue;
            public ManualResetEvent Handled = new ManualResetEvent(false);

            public Recorder(string key)
            {
                _key = key;
            }

            public void Excute(AppCommand appCmd)
            {
                Thread = Thread.CurrentThread;
                appCmd.AddData(_key, (int)appCmd.Arguments.GetData("value") + 1);
                appCmd.Complete();
            }

            public void Handle(AppEvent appEvent)
            {
                EventValue = appEvent.EventArgs.GetData("value");
                Handled.Set();
            }
        }
    }
}
