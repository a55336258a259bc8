using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Lifetime;
using System.Security.Principal;

using VelleRa.Common;
using VelleRa.Base;
using System.Diagnostics;

namespace VelleRa
{
    internal static class Program
    {
        private static ProcessMutex mutex = new ProcessMutex(true, "ZENNOMEXVelleRaV25");
        [STAThread]
        private static void Main(string[] args)
        {
            try
            {
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(OnCurrentDomainUnhandledException);
                Application.ThreadException += new ThreadExceptionEventHandler(OnApplicationThreadException);

                Application.ApplicationExit += new EventHandler(Application_ApplicationExit);

                bool isFound = ProcessCommunication.CustomizedFindWindow("VelleRaWindowName6F1A5029436B");
                if (isFound)
                {
                    if (args.Length == 0 || (args.Length == 1 && args[0].Trim().Length == 0))
                        args = new string[] { string.Empty };
                    ProcessCommunication.SendMessageEx("vellera " + args[0], "VelleRaWindowName6F1A5029436B");
                    return;
                }
               


                IDictionary props = new Hashtable();
                props["name"] = @"ipc";
                props["portName"] = @"ServiceChannel";
                props["authorizedGroup"] = WindowsIdentity.GetCurrent().Name;
                BinaryClientFormatterSinkProvider clientProvider = new BinaryClientFormatterSinkProvider();
                BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
                serverProvider.TypeFilterLevel = TypeFilterLevel.Full;
                IpcChannel ipcChannel = new IpcChannel(props, clientProvider, serverProvider);
                ChannelServices.RegisterChannel(ipcChannel, false);
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(VelleRaCtrlrFactory), @"RemoteMainControllerFactory", WellKnownObjectMode.Singleton);
                RemotingConfiguration.RegisterActivatedServiceType(typeof(AppCommand));
                // Objects handed to the browser live as long as the program: .NET reads a zero lease
                // as "never expires", Mono as "expired at once", so the lease is a long one instead.
                LifetimeServices.LeaseTime = TimeSpan.FromDays(365);
                LifetimeServices.RenewOnCallTime = TimeSpan.Zero;

                if (args.Length <= 0 || args[0] != @"-dialer")
                    VelleRaCtrlr.Instance.StartExplorer(args, true);

                ThreadPool.QueueUserWorkItem(DoSomeThing);
                VelleRaCtrlr.Instance.Start(args);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
            
            
        }

        private static void DoSomeThing(object o)
        {
            #region 系统初始化
            BrinovikTrace.Initial();
            #endregion
        }
        private static void OnCurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Trace.WriteLine("Client-OnCurrentDomainUnhandledException:" + e.ExceptionObject.ToString());
        }

        //system exceptions
        private static void OnApplicationThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Trace.WriteLine("Client-OnApplicationThreadException:" + e.Exception.ToString());
        }

        static void Application_ApplicationExit(object sender, EventArgs e)
        {
            if (mutex != null)
            {
                mutex.ReleaseMutex();
                mutex = null;
            }
        }
    }
}
