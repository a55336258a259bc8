using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using VelleRa.Common;
using Xunit;

namespace VelleRa.Tests
{
    /// <summary>
    /// What the client does with a message its window is handed (a second start's "vellera
    /// &lt;argument&gt;", the updater's "liveupdater open &lt;url&gt;"), as VelleRaCtrlr reads it, while a
    /// browser window is up (a window of the browser's title in this process): the URL goes to the
    /// browser as the open or new-window command, or as the command of the switch (-slf, -k).
    /// </summary>
    public class CommandLineTests : ICommandHandler
    {
        private readonly List<string> _sent = new List<string>();

        [Theory]
        [InlineData("vellera www.example.com/a", CommandIDS.EXPLORER_OPEN_MAINWINDOW, "http://www.example.com/a")]
        [InlineData("vellera -new ftp://host/x", CommandIDS.EXPLORER_CREATE_MAINWINDOW, "ftp://host/x")]
        [InlineData("vellera -runafter 2147483647", CommandIDS.EXPLORER_OPEN_MAINWINDOW, "")]
        [InlineData("liveupdater open http://host/a", CommandIDS.EXPLORER_OPEN_MAINWINDOW, "http://host/a")]
        public void MessageOpensTheBrowser(string message, uint command, string url)
        {
            Receive(message);
            Assert.Equal(new[] { command + " " + url }, _sent);
        }

        [Theory]
        [InlineData("-slf", CommandIDS.BLOGGERACCESSED)]
        [InlineData("-k", CommandIDS.BLOGGERACCESSED_KEEP_INDEX)]
        public void SwitchHandsItsUrlToTheBrowser(string option, uint command)
        {
            Receive("vellera " + option + " http://host/a");
            Assert.Equal(new[] { CommandIDS.EXPLORER_OPEN_MAINWINDOW + " ", command + " http://host/a" }, _sent);
        }

        [Fact]
        public void RunAfterGoesOnOnceTheProcessHasEnded()
        {
            // A process that is not the test's child, running at the first look and ended a little later.
            using (Process shell = Process.Start(new ProcessStartInfo("sh", "-c \"sleep 2 & echo $!; wait\"") { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                string pid = shell.StandardOutput.ReadLine();
                Thread client = new Thread(delegate() { Receive("vellera -runafter " + pid); }) { IsBackground = true };
                client.Start();
                Assert.True(client.Join(30000));
            }
            Assert.Equal(new[] { CommandIDS.EXPLORER_OPEN_MAINWINDOW + " " }, _sent);
        }

        private void Receive(string message)
        {
            VelleRaCtrlr client = VelleRaCtrlr.Instance;
            using (ProcessCommunication browser = new ProcessCommunication())
            {
                browser.Text = "SyneVexWindow6F1A5029436B";
                client.RegisterCmdSyncHandler(new uint[] { CommandIDS.EXPLORER_OPEN_MAINWINDOW, CommandIDS.EXPLORER_CREATE_MAINWINDOW,
                    CommandIDS.BLOGGERACCESSED, CommandIDS.BLOGGERACCESSED_KEEP_INDEX }, this);
                try
                {
                    typeof(VelleRaCtrlr).GetMethod("OnProcessMessageReceived", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(client, new object[] { message });
                }
                finally
                {
                    client.UnregisterCmdHandler(this);
                }
            }
        }

        public void Excute(AppCommand appCmd)
        {
            _sent.Add(appCmd.CommandID + " " + appCmd.Arguments.GetData("url"));
        }
    }
}
