using System;
using System.Collections;

namespace VelleRa.Common
{
    /// <summary>
    /// Keyed event data. It is copied when the event crosses to another process, so the values
    /// must be serializable or marshal-by-reference.
    /// </summary>
    [Serializable]
    public class AppEventArgs : IAppEventArgs
    {
        public static readonly AppEventArgs Empty = new AppEventArgs();

        // A plain Hashtable under a lock: Mono cannot serialize a synchronized one.
        private Hashtable _data = new Hashtable();

        public void AddData(string key, object value)
        {
            lock (_data)
            {
                _data[key] = value;
            }
        }

        public object GetData(string key)
        {
            lock (_data)
            {
                return _data[key];
            }
        }
    }
}
