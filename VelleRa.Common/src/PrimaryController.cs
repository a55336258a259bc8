using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using VelleRa.Base;

namespace VelleRa.Common
{
    /// <summary>
    /// The command and event bus of one process (or of one browser window). Sync handlers run
    /// before Send/Raise returns, async ones on the thread pool, UI ones on their control's thread
    /// through Invoke. Every handler registered for an id gets the command or event; a failing
    /// handler is logged and does not stop the others. Other processes reach it by reference.
    /// </summary>
    public class PrimaryController : MarshalByRefObject, IPrimaryController
    {
        private class HandlerEntry
        {
            public object Handler;
            public ThreadMode Mode;
            public Control UIObject;
        }

        private object _syncRoot = new object();

        private Dictionary<uint, List<HandlerEntry>> _cmdHandlers = new Dictionary<uint, List<HandlerEntry>>();

        private Dictionary<uint, List<HandlerEntry>> _eventHandlers = new Dictionary<uint, List<HandlerEntry>>();

        #region IPrimaryController Members

        public virtual void Send(AppCommand appCmd)
        {
            foreach (HandlerEntry entry in GetHandlers(_cmdHandlers, appCmd.CommandID))
            {
                ICommandHandler handler = (ICommandHandler)entry.Handler;
                Dispatch(entry.Mode, entry.UIObject, delegate() { handler.Excute(appCmd); });
            }
        }

        public virtual void RegisterCmdSyncHandler(uint[] cmdID, ICommandHandler handler)
        {
            Register(_cmdHandlers, cmdID, handler, ThreadMode.Current, null);
        }

        public virtual void RegisterCmdAsyncHandler(uint[] cmdID, ICommandHandler handler)
        {
            Register(_cmdHandlers, cmdID, handler, ThreadMode.Async, null);
        }

        public virtual void RegisterCmdUIHandler(uint[] cmdID, ICommandHandler handler, Control uiObject)
        {
            Register(_cmdHandlers, cmdID, handler, ThreadMode.UI, uiObject);
        }

        public virtual void UnregisterCmdHandler(ICommandHandler handler)
        {
            Unregister(_cmdHandlers, handler);
        }

        public virtual void Raise(AppEvent appEvent)
        {
            foreach (HandlerEntry entry in GetHandlers(_eventHandlers, appEvent.EventID))
            {
                IEventHandler handler = (IEventHandler)entry.Handler;
                Dispatch(entry.Mode, entry.UIObject, delegate() { handler.Handle(appEvent); });
            }
        }

        public virtual void RegisterEventSyncHandler(uint[] events, IEventHandler handler)
        {
            Register(_eventHandlers, events, handler, ThreadMode.Current, null);
        }

        public virtual void RegisterEventAsyncHandler(uint[] events, IEventHandler handler)
        {
            Register(_eventHandlers, events, handler, ThreadMode.Async, null);
        }

        public virtual void RegisterEventUIHandler(uint[] events, IEventHandler handler, Control uiObject)
        {
            Register(_eventHandlers, events, handler, ThreadMode.UI, uiObject);
        }

        public virtual void UnregisterEventHandler(IEventHandler handler)
        {
            Unregister(_eventHandlers, handler);
        }

        #endregion

        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Runs a call in the given thread mode, logging what it throws.
        /// </summary>
        internal static void Dispatch(ThreadMode mode, Control uiObject, MethodInvoker call)
        {
            switch (mode)
            {
                case ThreadMode.Async:
                    ThreadPool.QueueUserWorkItem(delegate(object state) { Run(call); });
                    break;
                case ThreadMode.UI:
                    try
                    {
                        if (uiObject.InvokeRequired)
                        {
                            uiObject.Invoke(new MethodInvoker(delegate() { Run(call); }));
                        }
                        else
                        {
                            Run(call);
                        }
                    }
                    catch (Exception ex)
                    {
                        BrinovikTrace.Error(ex.ToString());
                    }
                    break;
                default:
                    Run(call);
                    break;
            }
        }

        private static void Run(MethodInvoker call)
        {
            try
            {
                call();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private HandlerEntry[] GetHandlers(Dictionary<uint, List<HandlerEntry>> table, uint id)
        {
            lock (_syncRoot)
            {
                List<HandlerEntry> entries;
                if (!table.TryGetValue(id, out entries))
                {
                    return new HandlerEntry[0];
                }
                return entries.ToArray();
            }
        }

        /// <summary>
        /// A handler registered again for an id takes the new mode in place of the old one.
        /// </summary>
        private void Register(Dictionary<uint, List<HandlerEntry>> table, uint[] ids, object handler,
            ThreadMode mode, Control uiObject)
        {
            lock (_syncRoot)
            {
                foreach (uint id in ids)
                {
                    List<HandlerEntry> entries;
                    if (!table.TryGetValue(id, out entries))
                    {
                        entries = new List<HandlerEntry>();
                        table[id] = entries;
                    }
                    entries.RemoveAll(delegate(HandlerEntry e) { return ReferenceEquals(e.Handler, handler); });

                    HandlerEntry entry = new HandlerEntry();
                    entry.Handler = handler;
                    entry.Mode = mode;
                    entry.UIObject = uiObject;
                    entries.Add(entry);
                }
            }
        }

        private void Unregister(Dictionary<uint, List<HandlerEntry>> table, object handler)
        {
            lock (_syncRoot)
            {
                foreach (List<HandlerEntry> entries in table.Values)
                {
                    entries.RemoveAll(delegate(HandlerEntry e) { return ReferenceEquals(e.Handler, handler); });
                }
            }
        }
    }
}
