using System;

namespace VelleRa.Common
{
    /// <summary>
    /// Hands event data that cannot be copied to another process by reference.
    /// </summary>
    public class RemoteEventArgs : MarshalByRefObject, IAppEventArgs
    {
        private IAppEventArgs _eventArgs;

        public RemoteEventArgs(IAppEventArgs eventArgs)
        {
            _eventArgs = eventArgs;
        }

        public object GetData(string key)
        {
            return _eventArgs.GetData(key);
        }
    }
}
