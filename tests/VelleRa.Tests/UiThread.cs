using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using VelleRa.Common;

namespace VelleRa.Tests
{
    /// <summary>
    /// A thread a test makes the browser's controls on. It makes the programs' hidden window
    /// (ClientStaticDefine.UiControl) anew, as a program's main thread does, so what is marshalled
    /// to that window runs there while the test waits on it (WaitFor runs the thread's messages);
    /// the window is dropped again at the end, as other tests make it on threads of their own.
    /// </summary>
    internal sealed class UiThread : IDisposable
    {
        private static readonly FieldInfo UiControlField = typeof(ClientStaticDefine).GetField("_uiControl", BindingFlags.Static | BindingFlags.NonPublic);

        private readonly BlockingCollection<Action> _work = new BlockingCollection<Action>();

        public UiThread()
        {
            UiControlField.SetValue(null, null);
            Thread thread = new Thread(delegate()
            {
                GC.KeepAlive(ClientStaticDefine.UiControl);
                foreach (Action action in _work.GetConsumingEnumerable())
                {
                    action();
                }
            });
            thread.IsBackground = true;
            thread.Start();
            Run(delegate() { });
        }

        public void Dispose()
        {
            _work.CompleteAdding();
            UiControlField.SetValue(null, null);
        }

        /// <summary>Runs the action on the thread and waits for it; what it throws is thrown here.</summary>
        public void Run(Action action)
        {
            Exception error = null;
            ManualResetEvent done = new ManualResetEvent(false);
            _work.Add(delegate()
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
        public bool WaitFor(Func<bool> condition)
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
