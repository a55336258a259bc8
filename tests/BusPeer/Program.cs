using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Serialization.Formatters;
using System.Security.Principal;
using System.Threading;

using VelleRa.Common;

namespace BusPeer
{
    /// <summary>
    /// "server" plays VelleRa: its bus is published on the ServiceChannel, where command 1 is
    /// handled async by asking the sender's process back (command 2) and replying. "client" plays
    /// SyneVex: it reaches that bus through RemotePrimaryController, handles command 2, sends
    /// command 1 and prints the reply its completion handler got.
    /// </summary>
    internal static class Program
    {
        internal static PrimaryController Bus = new PrimaryController();

        private static void Main(string[] args)
        {
            IDictionary props = new Hashtable();
            props["name"] = "ipc";
            props["portName"] = args[0] == "server" ? "ServiceChannel" : "RemClientChannel:" + Guid.NewGuid();
            props["authorizedGroup"] = WindowsIdentity.GetCurrent().Name;
            BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
            serverProvider.TypeFilterLevel = TypeFilterLevel.Full;
            ChannelServices.RegisterChannel(new IpcChannel(props, new BinaryClientFormatterSinkProvider(), serverProvider), false);
            LifetimeServices.LeaseTime = TimeSpan.Zero;
            LifetimeServices.RenewOnCallTime = TimeSpan.Zero;

            if (args[0] == "server")
            {
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(Factory), "RemoteMainControllerFactory", WellKnownObjectMode.Singleton);
                RemotingConfiguration.RegisterActivatedServiceType(typeof(AppCommand));
                Bus.RegisterCmdAsyncHandler(new uint[] { 1 }, new Handler());
                Console.WriteLine("ready");
                Console.ReadLine();
                return;
            }

            IPrimaryController remote = new RemotePrimaryController();
            remote.RegisterCmdSyncHandler(new uint[] { 2 }, new Handler());
            AppCommand cmd = new AppCommand(null, 1, new AppCommandArgs().ThisAddPair("value", "hello"));
            ManualResetEvent done = new ManualResetEvent(false);
            Hashtable result = null;
            cmd.SetCompleteAsyncHandler(delegate(Hashtable htRes) { result = htRes; done.Set(); });
            remote.Send(cmd);
            Console.WriteLine(done.WaitOne(10000) ? result["value"] : "no completion");
        }

        private class Factory : MarshalByRefObject, IControllerFactory
        {
            public IPrimaryController GetController()
            {
                return Bus;
            }
        }

        private class Handler : ICommandHandler
        {
            public void Excute(AppCommand appCmd)
            {
                if (appCmd.CommandID == 2)
                {
                    appCmd.AddData("value", " world");
                    return;
                }
                AppCommand back = new AppCommand(null, 2, AppCommandArgs.Empty);
                Bus.Send(back);
                appCmd.AddData("value", (string)appCmd.Arguments.GetData("value") + back.GetData("value"));
                appCmd.Complete();
            }
        }
    }
}
