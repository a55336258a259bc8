using System;
using System.Windows.Forms;

namespace VelleRa.Common
{
    /// <summary>
    /// Registered on a controller in another process in place of a local event handler: the
    /// other process calls it by reference, and it runs the handler here in its own thread mode.
    /// </summary>
    public class EventHandlerWrapper : MarshalByRefObject, IEventHandler
    {
        private IEventHandler _handler;

        private ThreadMode _mode;

        private Control _uiObject;

        public EventHandlerWrapper(IEventHandler handler, ThreadMode mode)
        {
            _handler = handler;
            _mode = mode;
        }

        public EventHandlerWrapper(IEventHandler handler, Control uiObject)
        {
            _handler = handler;
            _mode = ThreadMode.UI;
            _uiObject = uiObject;
        }

        public void Handle(AppEvent appEvent)
        {
            PrimaryController.Dispatch(_mode, _uiObject, delegate() { _handler.Handle(appEvent); });
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
