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

        private Hashtable _data = Hashtable.Synchronized(new Hashtable());

        public void AddData(string key, object value)
        {
            _data[key] = value;
        }

        public object GetData(string key)
        {
            return _data[key];
        }
    }
}
