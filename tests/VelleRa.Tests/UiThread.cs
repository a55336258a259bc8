using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using VelleRa.Common;

namespace VelleRa.Tests
{
    /// <summary>
    /// The one thread of the whole run that the tests make windows and controls on. It makes the
    /// programs' hidden window (ClientStaticDefine.UiControl) and runs its message loop, as a
    /// program's main thread does, so what is marshalled to that window runs there. Mono's Windows
    /// Forms has one X connection per process: a second loop can take the events the first waits
    /// for, so no test runs a loop of its own.
    /// </summary>
    internal sealed class UiThread : IDisposable
    {
        private static readonly FieldInfo UiControlField = typeof(ClientStaticDefine).GetField("_uiControl", BindingFlags.Static | BindingFlags.NonPublic);

        private static readonly Control Ui = Start();

        private static Control Start()
        {
            Control ui = null;
            ManualResetEvent ready = new ManualResetEvent(false);
            UiControlField.SetValue(null, null);
            Thread thread = new Thread(delegate()
            {
                ui = ClientStaticDefine.UiControl;
                ready.Set();
                Application.Run();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
            return ui;
        }

        /// <summary>The hidden window is the thread's, even where code run before made one of its own.</summary>
        public UiThread()
        {
            UiControlField.SetValue(null, Ui);
        }

        /// <summary>The thread and its window stay for the tests that follow.</summary>
        public void Dispose()
        {
        }

        /// <summary>Runs the action on the thread and waits for it; what it throws is thrown here.</summary>
        public void Run(Action action)
        {
            Exception error = null;
            Ui.Invoke(new MethodInvoker(delegate()
            {
                try { action(); }
                catch (Exception ex) { error = ex; }
            }));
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
