using System;

namespace VelleRa.Common
{
    /// <summary>
    /// An event raised on a controller. It is copied to handlers in another process; the sender
    /// stays behind.
    /// </summary>
    [Serializable]
    public class AppEvent
    {
        [NonSerialized]
        private object _sender;

        private uint _eventID;

        private IAppEventArgs _eventArgs;

        public AppEvent(object sender, uint eventId, IAppEventArgs args)
        {
            _sender = sender;
            _eventID = eventId;
            _eventArgs = args;
        }

        public uint EventID
        {
            get { return _eventID; }
        }

        public IAppEventArgs EventArgs
        {
            get { return _eventArgs; }
        }
    }
}
