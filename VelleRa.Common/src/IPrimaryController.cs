using System.Windows.Forms;

namespace VelleRa.Common
{
    /// <summary>
    /// The command and event bus. Handlers register for lists of ids, each in the thread mode it
    /// needs; several handlers may take one id. Command ids and event ids are separate tables.
    /// </summary>
    public interface IPrimaryController
    {
        void Send(AppCommand appCmd);

        void RegisterCmdSyncHandler(uint[] cmdID, ICommandHandler handler);

        void RegisterCmdAsyncHandler(uint[] cmdID, ICommandHandler handler);

        void RegisterCmdUIHandler(uint[] cmdID, ICommandHandler handler, Control uiObject);

        void UnregisterCmdHandler(ICommandHandler handler);

        void Raise(AppEvent appEvent);

        void RegisterEventSyncHandler(uint[] events, IEventHandler handler);

        void RegisterEventAsyncHandler(uint[] events, IEventHandler handler);

        void RegisterEventUIHandler(uint[] events, IEventHandler handler, Control uiObject);

        void UnregisterEventHandler(IEventHandler handler);
    }
}
