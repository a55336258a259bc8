using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

using VelleRa.Common;
using VelleRa.Common.CommonType;
using Xunit;

namespace VelleRa.Tests
{
    /// <summary>
    /// The download manager as the client joins it: commands on the bus, state events back.
    /// A local HTTP listener serves one file, with ranges, slowly enough to pause it midway.
    /// The task list is saved in an application-data folder of the test's own.
    /// </summary>
    [Collection("Application data")]
    public class DownloadTests : IDisposable, IEventHandler
    {
        private static readonly PrimaryController Bus = new PrimaryController();

        static DownloadTests()
        {
            DownloadManager.Instance.Initialize(Bus);
        }

        private readonly RangeFileServer _server;
        private readonly byte[] _file = new byte[300 * 1024];
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "dltests-" + Guid.NewGuid().ToString("N"));
        private readonly string _oldAppData = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly Dictionary<string, TaskState> _states = new Dictionary<string, TaskState>();

        public DownloadTests()
        {
            // Mono takes ApplicationData from XDG_CONFIG_HOME.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(_folder, "appdata"));
            new Random(7).NextBytes(_file);
            _server = new RangeFileServer(_file, 20);
            Bus.RegisterEventSyncHandler(new uint[] { CommandDefine.NotifyDownloadStatusChanged }, this);
        }

        public void Dispose()
        {
            Bus.UnregisterEventHandler(this);
            _server.Dispose();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldAppData);
            if (Directory.Exists(_folder))
            {
                Directory.Delete(_folder, true);
            }
        }

        [Fact]
        public void FileDownloadedInPiecesPausedAndResumed()
        {
            DownloadSetting setting = new DownloadSetting();
            setting.PieceSize = 64 * 1024;
            Bus.SendAndWait(CommandDefine.SetDownloadSetting, new AppCommandArgs().ThisAddPair("value", setting));
            string guid = Guid.NewGuid().ToString();
            string path = Path.Combine(_folder, "file.bin");

            AddTask(guid, _server.Prefix + "file.bin", path);
            Assert.True(SpinWait.SpinUntil(() => _server.RangeBytes >= 64 * 1024, 20000));
            Bus.SendAndWait(CommandDefine.PauseDownloadTask, new AppCommandArgs().ThisAddPair("guid", guid));
            Assert.True(WaitFor(guid, TaskState.Paused));
            Thread.Sleep(500);
            long servedWhilePaused = _server.RangeBytes;
            Assert.True(servedWhilePaused < _file.Length);

            Bus.SendAndWait(CommandDefine.ResumeDownloadTask, new AppCommandArgs().ThisAddPair("guid", guid));
            Assert.True(WaitFor(guid, TaskState.Finished));
            Assert.True(_server.Ranges > 1);
            Assert.Equal(_file, File.ReadAllBytes(path));
            Bus.SendAndWait(CommandDefine.RemoveDownloadTask, new AppCommandArgs().ThisAddPair("guid", guid).ThisAddPair("delfile", false));
        }

        [Fact]
        public void DownloadReplacesALargerFileAtItsPath()
        {
            string guid = Guid.NewGuid().ToString();
            string path = Path.Combine(_folder, "old.bin");
            Directory.CreateDirectory(_folder);
            File.WriteAllBytes(path, new byte[_file.Length + 1000]);

            AddTask(guid, _server.Prefix + "file.bin", path);
            Assert.True(WaitFor(guid, TaskState.Finished));
            Assert.Equal(_file, File.ReadAllBytes(path));
            Bus.SendAndWait(CommandDefine.RemoveDownloadTask, new AppCommandArgs().ThisAddPair("guid", guid).ThisAddPair("delfile", false));
        }

        [Fact]
        public void MissingUrlEndsInError()
        {
            string guid = Guid.NewGuid().ToString();
            AddTask(guid, _server.Prefix + "missing.bin", Path.Combine(_folder, "missing.bin"));
            Assert.True(WaitFor(guid, TaskState.Failure));
            Assert.False(File.Exists(Path.Combine(_folder, "missing.bin")));
            Bus.SendAndWait(CommandDefine.RemoveDownloadTask, new AppCommandArgs().ThisAddPair("guid", guid).ThisAddPair("delfile", true));
        }

        // An empty file from a server without ranges ends as an empty file, not running on.
        [Fact]
        public void EmptyFileFromAServerWithoutRangesFinishes()
        {
            using (RangeFileServer server = new RangeFileServer(new byte[0], 0) { NoRanges = true })
            {
                string guid = Guid.NewGuid().ToString();
                string path = Path.Combine(_folder, "empty.bin");
                AddTask(guid, server.Prefix + "file.bin", path);
                Assert.True(WaitFor(guid, TaskState.Finished));
                Assert.Empty(File.ReadAllBytes(path));
                Bus.SendAndWait(CommandDefine.RemoveDownloadTask, new AppCommandArgs().ThisAddPair("guid", guid).ThisAddPair("delfile", false));
            }
        }

        /// <summary>
        /// The browser asks for a link's name and size before it downloads: the name the server
        /// gives (quoted, as servers send it) and the size of the file at the very address, whose
        /// path has capitals.
        /// </summary>
        [Fact]
        public void TaskInfoGivesTheServersNameAndSize()
        {
            _server.FilePath = "/Files/Report.bin";
            _server.Disposition = "attachment; filename=\"report 1.bin\"";
            AppCommand cmd = Bus.SendAndWait(CommandDefine.GetDownloadTaskInfo, new AppCommandArgs().ThisAddPair("url", _server.Prefix + "Files/Report.bin")
                .ThisAddPair("guid", Guid.NewGuid().ToString()).ThisAddPair("cookie", string.Empty));

            RemoteTaskInfo info = (RemoteTaskInfo)cmd.GetData("value");
            Assert.Equal(_file.Length, info.Size);
            Assert.Equal("report 1.bin", info.Name);
        }

        private void AddTask(string guid, string url, string path)
        {
            AppCommandArgs args = new AppCommandArgs();
            args.AddData("url", url);
            args.AddData("path", path);
            args.AddData("guid", guid);
            args.AddData("autodel", false);
            args.AddData("autoopen", false);
            args.AddData("cookie", string.Empty);
            Bus.Send(new AppCommand(this, CommandDefine.NewDownloadTask, args));
        }

        private bool WaitFor(string guid, TaskState state)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            lock (_states)
            {
                TaskState now;
                while (!(_states.TryGetValue(guid, out now) && now == state))
                {
                    TimeSpan left = end - DateTime.Now;
                    if (left <= TimeSpan.Zero)
                    {
                        return false;
                    }
                    Monitor.Wait(_states, left);
                }
            }
            return true;
        }

        public void Handle(AppEvent appEvent)
        {
            RemoteTaskInfo info = (RemoteTaskInfo)appEvent.EventArgs.GetData("task");
            lock (_states)
            {
                _states[info.Guid] = info.State;
                Monitor.PulseAll(_states);
            }
        }
    }
}
