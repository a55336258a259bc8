using System.Threading;

using VelleRa.Common;
using Xunit;

namespace VelleRa.Tests
{
    internal static class BusCommands
    {
        /// <summary>Sends a command on the bus and waits, up to 10 s, until its handler completes it.</summary>
        public static AppCommand SendAndWait(this PrimaryController bus, uint id, AppCommandArgs args)
        {
            ManualResetEvent done = new ManualResetEvent(false);
            AppCommand cmd = new AppCommand(null, id, args);
            cmd.SetCompleteSyncHandler(delegate { done.Set(); });
            bus.Send(cmd);
            Assert.True(done.WaitOne(10000));
            return cmd;
        }
    }
}
