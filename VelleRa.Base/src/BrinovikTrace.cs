/*
 * Routes level-tagged log items from the application's processes into trace output, sending them
 * to the main process's log where a proxy is available. The static constructor checks the process
 * name, and any other process obtains an IPC proxy to the singleton that the main process
 * publishes in Initial. Error, Info and Warn build five fields with GenerateArgs: level, time,
 * process ID, message and caller stack. They then either pass these through the proxy to the
 * instance methods, which run in the main process, or write them to the local Trace listeners.
 * Initial and SwtichToNewFile install a FlameTraceListener, which filters by TraceLevel and writes
 * each item as XML-like text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using System.Security.Permissions;

namespace VelleRa.Base
{
    /// <summary>
    /// 为各进程的统一Trace服务提供的工具类
    /// 使用其可以方便的将各个程序中的消息统一记录到各自的log文件中
    /// </summary>
    /// <remarks><para>使用它非常简单，例如要报告一个错误消息的话</para>
    /// <para>只要放心的调用FlammeTrace类的Error函数就可以了</para></remarks>
    public class BrinovikTrace : MarshalByRefObject
    {
        #region Tracing日志函数

        /// <summary>
        /// 报告Tracing错误消息日志
        /// </summary>
        /// <param name="msg">消息内容</param>
        public static void Error(string msg)
        {
            try
            {
                // The arguments are built here, in the calling process, so ProcessID and Stack
                // describe the process that logged, even when the main process writes the item.
                object[] args = GenerateArgs(ERROR, msg);
                // This is non-null only in a non-main process whose static constructor obtained
                // the proxy.
                if (_remoteTrace != null)
                {
                    // This call crosses into the main process, and the receiving method formats
                    // args with FORMAT_STR on that side.
                    _remoteTrace.Error(FORMAT_STR, args);
                }
                else
                {
                    // Trace.TraceError hands format and args to each registered listener's
                    // TraceEvent, where FlameTraceListener filters by level and formats the text.
                    Trace.TraceError(FORMAT_STR, args);
                }
            }
            catch (Exception ex)
            {
                // Any failure here, including a remote call that cannot reach the main process,
                // goes to the listeners as plain text and does not propagate to the caller.
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// 报告Tracing普通消息日志
        /// </summary>
        /// <param name="msg">消息内容</param>
        public static void Info(string msg)
        {
            try
            {
                object[] args = GenerateArgs(INFO, msg);
                if (_remoteTrace != null)
                {
                    _remoteTrace.Info(FORMAT_STR, args);
                }
                else
                {
                    Trace.TraceInformation(FORMAT_STR, args);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// 报告Tracing警告消息日志
        /// </summary>
        /// <param name="msg">消息内容</param>
        public static void Warn(string msg)
        {
            try
            {
                object[] args = GenerateArgs(WARN, msg);
                if (_remoteTrace != null)
                {
                    _remoteTrace.Warn(FORMAT_STR, args);
                }
                else
                {
                    Trace.TraceWarning(FORMAT_STR, args);
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        /// <summary>
        /// 给其他进程调用的临时方法
        /// </summary>
        /// <param name="format"></param>
        /// <param name="args"></param>
        public void Error(string format, object[] args)
        {
            // When invoked through the proxy this runs in the main process, so the item reaches
            // that process's listeners and log file.
            Trace.TraceError(FORMAT_STR, args);
        }

        /// <summary>
        /// 给其他进程调用的临时方法
        /// </summary>
        /// <param name="format"></param>
        /// <param name="args"></param>
        public void Warn(string format, object[] args)
        {
            Trace.TraceWarning(FORMAT_STR, args);
        }

        /// <summary>
        /// 给其他进程调用的临时方法
        /// </summary>
        /// <param name="format"></param>
        /// <param name="args"></param>
        public void Info(string format, object[] args)
        {
            Trace.TraceInformation(FORMAT_STR, args);
        }

        /// <summary>
        /// 跨进程对象的租约设置为永不过期
        /// </summary>
        /// <returns></returns>
        public override object InitializeLifetimeService()
        {
            // The base implementation supplies the lease object, whose settings are adjusted
            // below.
            ILease lease = (ILease)base.InitializeLifetimeService();
            if (lease.CurrentState == LeaseState.Initial)
            {
                // In .NET Remoting a zero lease time means the lease never expires, so the
                // published singleton is not disconnected while idle. Lease properties can only be
                // set while the lease is in the Initial state, which is why the state is checked
                // first.
                lease.RenewOnCallTime = TimeSpan.Zero;
                lease.InitialLeaseTime = TimeSpan.Zero;
            }
            return lease;
        }

        #region 各种生成消息的function

        private static object[] GenerateArgs(string level, string msg)
        {
            // The element order must match placeholders {0} to {4} in FORMAT_STR.
            object[] args = {
					level,
					DateTime.Now.ToString(),
					Process.GetCurrentProcess().Id.ToString(),
					msg,
					GetStackTrace()
			};

            return args;
        }

        private static string GetStackTrace()
        {
            // Passing true asks for file names and line numbers where symbols are available.
            StackTrace st = new StackTrace(true);
            StackFrame[] sfs = st.GetFrames();
            StringBuilder sb = new StringBuilder();

            // Starting at index 3 skips GetStackTrace, GenerateArgs and the static Error, Info or
            // Warn, so the first frame kept is the code that asked for logging.
            for (int i = 3; i < sfs.Length; i++)
            {
                sb.Append(sfs[i].ToString());
            }

            return sb.ToString();
        }

        #endregion

        /// <summary>
        /// 初始化，调用RemotingConfiguration.RegisterWellKnownServiceType和添加FlameTraceListener等
        /// </summary>
        public static void Initial()
        {
            // This publishes one shared instance under the URI "BrinovikTrace", which matches the
            // path other processes use in the static constructor. It has to run in the main
            // process before other processes log remotely.
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(BrinovikTrace), "BrinovikTrace", WellKnownObjectMode.Singleton);

            // 添加FlameTraceListener
            FlameTraceListener fileListener = new FlameTraceListener(logPath);
            CurrentLogFilename = fileListener.LogFileName;
            // The file listener is added beside any listeners already registered.
            Trace.Listeners.Add(fileListener);
        }

        /// <summary>
        /// 切换到一个新的日志文件中
        /// </summary>
        /// <returns>返回新的日志文件名</returns>
        /// <remarks><para>它的实现过程是首先使用当前所在路径，</para>
        /// <para>然后以当前的时间创建一个命名方式一致的日志文件名。</para>
        /// <para>然后它会自动切换到新的日志文件中去，并且关闭原来的日志文件</para></remarks>
        public static string SwtichToNewFile()
        {
            // The new file goes under a "log" folder of the current working directory, while
            // Initial uses logPath.
            string path = Environment.CurrentDirectory + "\\log";
            FlameTraceListener fileListener = null;
            FlameTraceListener oldFileListener = null;

            try
            {
                fileListener = new FlameTraceListener(path);
                _curLogfileName = fileListener.LogFileName;

                // Only the first listener is kept for closing; the as cast yields null if that
                // listener is not a FlameTraceListener.
                oldFileListener = Trace.Listeners[0] as FlameTraceListener;

                // Clear removes every listener, including any default one, so afterwards only the
                // new file receives trace output.
                Trace.Listeners.Clear();
                Trace.Listeners.Add(fileListener);

                return _curLogfileName;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                // Callers get null when the switch fails.
                return null;
            }
            finally
            {
                // The old listener is closed after it has been detached. If the failure happened
                // before it was captured, the variable is still null and nothing is closed.
                if (oldFileListener != null)
                {
                    oldFileListener.Close();
                }
            }
        }

        /// <summary>
        /// 定制等级，用来标记哪些级别的信息被记录
        /// </summary>
        public static TraceEventType TraceLevel
        {
            get
            {
                // FlameTraceListener.CheckLevel reads this on every event. It starts at Error, so
                // Info and Warn items are dropped until the level is changed.
                return _traceLevel;
            }
            set
            {
                _traceLevel = value;
            }
        }

        /// <summary>
        /// 获取当前的日志文件名
        /// </summary>
        public static string CurrentLogFilename
        {
            get
            {
                return _curLogfileName;
            }
            set
            {
                _curLogfileName = value;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        static BrinovikTrace()
        {
            bool isMainProcess = false;

            // Both the normal process name and the Visual Studio hosting-process name count as the
            // main process.
            if (Process.GetCurrentProcess().ProcessName.Equals(MAIN_PROCESS_NAME)
                || Process.GetCurrentProcess().ProcessName.Equals(MAIN_PROCESS_DEBUG_NAME))
            {
                isMainProcess = true;
            }

            if (!isMainProcess)
            {
                // In a non-main process, failures reaching the main process surface later, in the
                // catch blocks of Error, Info and Warn.
                try
                {
                    // 如果不是主进程, 应该获得主进程的对跨进程对象
                    _remoteTrace = Activator.GetObject(typeof(BrinovikTrace), "ipc://ServiceChannel/BrinovikTrace") as BrinovikTrace;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.ToString());
                }
            }
        }

        #region member variables

        // FORMAT
        private const string ERROR = "Error";
        private const string WARN = "Warn";
        private const string INFO = "Info";
        private const string MAIN_PROCESS_NAME = "VelleRa";
        private const string MAIN_PROCESS_DEBUG_NAME = "VelleRa.vshost";
        /// <summary>
        /// The placeholders run level, time, process ID, message and stack, and the message and
        /// stack are inserted as given.
        /// </summary>
        private const string FORMAT_STR = "<LogItem>\n\t<Level>{0}</Level>\n\t<Time>{1}</Time>\n\t<ProcessID>{2}</ProcessID>\n\t<Message>{3}</Message>\n\t<Stack>{4}</Stack>\n</LogItem>";

        // 写日志的路径
        private static readonly string logPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
            + "\\Brinovik\\Data\\Default";

        // 当前哪个日志被记录
        private static TraceEventType _traceLevel = TraceEventType.Error;

        // 当前的日志文件名
        private static string _curLogfileName;

        // 跨进程使用的
        private static BrinovikTrace _remoteTrace = null;

        #endregion

    }
}
