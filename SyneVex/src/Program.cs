using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels.Ipc;
using VelleRa.Base;
using System.Threading;
using System.Runtime.Serialization.Formatters;
using System.Security.Principal;
namespace SyneVex
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
            AppDomain.CurrentDomain.UnhandledException += OnCurrentDomainUnhandledException;
            System.Windows.Forms.Application.ThreadException += OnApplicationThreadException;
             new System.Threading.Thread(MonitorClient) { IsBackground = true, Name = "MonitorWorker" }.Start();

            //跨进程调用

            string channelName = string.Format("RemClientChannel:{0}", Guid.NewGuid().ToString());
            System.Collections.IDictionary props = new System.Collections.Hashtable();
            props["name"] = "ipc";
            props["portName"] = channelName;
            using (WindowsIdentity currentIdentity = WindowsIdentity.GetCurrent())
            {
                props["authorizedGroup"] = currentIdentity.Name;
            }
            BinaryClientFormatterSinkProvider clientProvider = new BinaryClientFormatterSinkProvider();
            BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
            serverProvider.TypeFilterLevel = TypeFilterLevel.Full;
            IpcChannel ipcChannel = new IpcChannel(props, clientProvider, serverProvider);
            ChannelServices.RegisterChannel(ipcChannel, false);

            // Objects handed to the client live as long as the program: .NET reads a zero lease
            // as "never expires", Mono as "expired at once", so the lease is a long one instead.
            System.Runtime.Remoting.Lifetime.LifetimeServices.LeaseTime = TimeSpan.FromDays(365);
            System.Runtime.Remoting.Lifetime.LifetimeServices.RenewOnCallTime = TimeSpan.Zero;

            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
                SyneVexCtrlr.Instance.Start(args);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }

        }

        static void OnCurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            System.Diagnostics.Trace.WriteLine("Explorer-OnCurrentDomainUnhandledException:" + e.ExceptionObject.ToString());
        }

        static void OnApplicationThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            System.Diagnostics.Trace.WriteLine("Explorer-OnApplicationThreadException:" + e.Exception.ToString());
        }

        static void MonitorClient()
        {
            try
            {
                bool isNew;
                VelleRa.Common.ProcessMutex monitorMutex = new VelleRa.Common.ProcessMutex(false, "ZENNOMEXVelleRaV25", out isNew);
                if (isNew) { Application.Exit(); }

                monitorMutex.WaitOne();
                Application.Exit();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error("MonitorClient: " + ex.ToString());
            }
            finally { Application.Exit(); }
        }
    }
}
