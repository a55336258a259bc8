using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Windows.Forms;
using VelleRa.Common;

namespace VelleRa.Tests
{
    /// <summary>
    /// The one thread the tests make the browser's controls on. It makes the programs' hidden
    /// window (ClientStaticDefine.UiControl) as a program's main thread does, so what is marshalled
    /// to that window runs there while a test waits on it (WaitFor runs the thread's messages).
    /// </summary>
    internal static class UiThread
    {
        private static readonly BlockingCollection<Action> Work = Start();

        private static BlockingCollection<Action> Start()
        {
            BlockingCollection<Action> work = new BlockingCollection<Action>();
            Thread thread = new Thread(delegate()
            {
                GC.KeepAlive(ClientStaticDefine.UiControl);
                foreach (Action action in work.GetConsumingEnumerable())
                {
                    action();
                }
            });
            thread.IsBackground = true;
            thread.Start();
            return work;
        }

        /// <summary>Runs the action on the thread and waits for it; what it throws is thrown here.</summary>
        public static void Run(Action action)
        {
            Exception error = null;
            ManualResetEvent done = new ManualResetEvent(false);
            Work.Add(delegate()
            {
                try { action(); }
                catch (Exception ex) { error = ex; }
                done.Set();
            });
            done.WaitOne();
            if (error != null)
                throw new Exception(error.Message, error);
        }

        /// <summary>Runs the thread's messages until the condition holds, for up to 20 seconds.</summary>
        public static bool WaitFor(Func<bool> condition)
        {
            bool held = false;
            Run(delegate()
            {
                for (int i = 0; i < 2000 && !(held = condition()); i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
            });
            return held;
        }
    }
}
