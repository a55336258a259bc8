/*
 * Implements IPrimaryController by forwarding every call to a controller in another process,
 * reached through .NET Remoting. Local command and event handlers are not passed across directly;
 * each is wrapped once in a CommandHandlerWrapper or an EventHandlerWrapper. Two dictionaries map
 * each handler to its wrapper, so later registrations reuse the wrapper and unregistration can
 * give the remote side the same object. Send, Raise and the unregister methods catch exceptions
 * and pass them to BrinovikTrace.Error, while the constructor and the register methods let them
 * propagate.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using VelleRa.Base;

namespace VelleRa.Common
{
    public class RemotePrimaryController : IPrimaryController
    {
        private IPrimaryController _remoteInstance;

        /// <summary>
        /// Holds one wrapper per local handler, shared across all command IDs that handler is
        /// registered for.
        /// </summary>
        private Dictionary<ICommandHandler, CommandHandlerWrapper> _cmdHandlers = null;

        private Dictionary<IEventHandler, EventHandlerWrapper> _eventHandlers = null;

        public RemotePrimaryController()
        {
            // Activator.GetObject returns a proxy for the factory published over the IPC channel.
            // The GetController call below is the first remote call, and a failure there
            // propagates out of the constructor.
            IControllerFactory ctrlFactory = (IControllerFactory)Activator.GetObject(
                typeof(IControllerFactory), "ipc://ServiceChannel/RemoteMainControllerFactory");
            _remoteInstance = ctrlFactory.GetController();

            _cmdHandlers = new Dictionary<ICommandHandler, CommandHandlerWrapper>();
            _eventHandlers = new Dictionary<IEventHandler, EventHandlerWrapper>();
        }

        #region IPrimaryController Members

        public virtual void Send(AppCommand appCmd)
        {
            try
            {
                _remoteInstance.Send(appCmd);
            }
            catch (Exception exc)
            {
                BrinovikTrace.Error(exc.ToString());
            }
        }

        public void RegisterCmdSyncHandler(uint[] cmdID, ICommandHandler handler)
        {
            CommandHandlerWrapper wrapper = null;
            // A handler that is already registered keeps its existing wrapper, including the
            // thread mode chosen when it was first wrapped. The map is written only after the
            // remote call succeeds, so a failed registration records nothing.
            if (!_cmdHandlers.TryGetValue(handler, out wrapper) || null == wrapper)
            {
                wrapper = new CommandHandlerWrapper(handler, ThreadMode.Current);
            }

            _remoteInstance.RegisterCmdSyncHandler(cmdID, wrapper);
            _cmdHandlers[handler] = wrapper;
        }

        public virtual void RegisterCmdAsyncHandler(uint[] cmdID, ICommandHandler handler)
        {
            CommandHandlerWrapper wrapper = null;
            if (!_cmdHandlers.TryGetValue(handler, out wrapper) || null == wrapper)
            {
                wrapper = new CommandHandlerWrapper(handler, ThreadMode.Async);
            }

            _remoteInstance.RegisterCmdAsyncHandler(cmdID, wrapper);
            _cmdHandlers[handler] = wrapper;
        }

        public virtual void RegisterCmdUIHandler(uint[] cmdID, ICommandHandler handler, Control uiObject)
        {
            CommandHandlerWrapper wrapper = null;
            if (!_cmdHandlers.TryGetValue(handler, out wrapper) || null == wrapper)
            {
                wrapper = new CommandHandlerWrapper(handler, uiObject);
            }

            _remoteInstance.RegisterCmdAsyncHandler(cmdID, wrapper);
            _cmdHandlers[handler] = wrapper;
        }

        public virtual void UnregisterCmdHandler(ICommandHandler handler)
        {
            try
            {
                CommandHandlerWrapper wrapper = null;
                _cmdHandlers.TryGetValue(handler, out wrapper);
                if (null == wrapper)
                {
                    return;
                }

                // The local entry is removed before the remote call, so it is gone even if
                // UnregisterCmdHandler then throws. An unknown handler returns without any remote
                // call.
                _cmdHandlers.Remove(handler);
                _remoteInstance.UnregisterCmdHandler(wrapper);
            }
            catch (Exception exc)
            {
                BrinovikTrace.Error(exc.ToString());
            }
        }

        public virtual void Raise(AppEvent appEvent)
        {
            try
            {
                IAppEventArgs eventArgs = appEvent.EventArgs;
                // Null args, args whose type carries SerializableAttribute, and args deriving from
                // MarshalByRefObject are forwarded with the event unchanged.
                if (null == eventArgs ||
                    eventArgs.GetType().GetCustomAttributes(typeof(SerializableAttribute), false).Length > 0 ||
                    eventArgs is MarshalByRefObject)
                {
                    _remoteInstance.Raise(appEvent);
                    return;
                }

                // All other args are wrapped in RemoteEventArgs and sent in a new event with the
                // same ID but a null sender.
                AppEvent remoteEvent = new AppEvent(null, appEvent.EventID, 
                    new RemoteEventArgs(appEvent.EventArgs));
                _remoteInstance.Raise(remoteEvent);
            }
            catch (Exception exc)
            {
                BrinovikTrace.Error(exc.ToString());
            }
        }

        public virtual void RegisterEventSyncHandler(uint[] events, IEventHandler handler)
        {
            EventHandlerWrapper wrapper = null;
            if (!_eventHandlers.TryGetValue(handler, out wrapper) || null == wrapper)
            {
                wrapper = new EventHandlerWrapper(handler, ThreadMode.Current);
            }

            _remoteInstance.RegisterEventSyncHandler(events, wrapper);
            _eventHandlers[handler] = wrapper;
        }

        public virtual void RegisterEventAsyncHandler(uint[] events, IEventHandler handler)
        {
            EventHandlerWrapper wrapper = null;
            if (!_eventHandlers.TryGetValue(handler, out wrapper) || null == wrapper)
            {
                wrapper = new EventHandlerWrapper(handler, ThreadMode.Async);
            }

            _remoteInstance.RegisterEventAsyncHandler(events, wrapper);
            _eventHandlers[handler] = wrapper;
        }

        public virtual void RegisterEventUIHandler(uint[] events, IEventHandler handler, Control uiObject)
        {
            EventHandlerWrapper wrapper = null;
            if (!_eventHandlers.TryGetValue(handler, out wrapper) || null == wrapper)
            {
                wrapper = new EventHandlerWrapper(handler, uiObject);
            }

            _remoteInstance.RegisterEventAsyncHandler(events, wrapper);
            _eventHandlers[handler] = wrapper;
        }

        public virtual void UnregisterEventHandler(IEventHandler handler)
        {
            try
            {
                EventHandlerWrapper wrapper = null;
                // As with commands, an unknown handler is ignored, and the local entry is dropped
                // before the remote call.
                _eventHandlers.TryGetValue(handler, out wrapper);
                if (null == wrapper)
                {
                    return;
                }

                _eventHandlers.Remove(handler);
                _remoteInstance.UnregisterEventHandler(wrapper);
            }
            catch (Exception exc)
            {
                BrinovikTrace.Error(exc.ToString());
            }
        }

        #endregion
    }
}
