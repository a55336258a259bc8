using System;
using System.Windows.Forms;

namespace VelleRa.Common
{
    /// <summary>
    /// Registered on a controller in another process in place of a local handler: the other
    /// process calls it by reference, and it runs the handler here in its own thread mode.
    /// </summary>
    public class CommandHandlerWrapper : MarshalByRefObject, ICommandHandler
    {
        private ICommandHandler _handler;

        private ThreadMode _mode;

        private Control _uiObject;

        public CommandHandlerWrapper(ICommandHandler handler, ThreadMode mode)
        {
            _handler = handler;
            _mode = mode;
        }

        public CommandHandlerWrapper(ICommandHandler handler, Control uiObject)
        {
            _handler = handler;
            _mode = ThreadMode.UI;
            _uiObject = uiObject;
        }

        public void Excute(AppCommand appCmd)
        {
            PrimaryController.Dispatch(_mode, _uiObject, delegate() { _handler.Excute(appCmd); });
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
