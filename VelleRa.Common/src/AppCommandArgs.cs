using System;
using System.Collections;

namespace VelleRa.Common
{
    /// <summary>
    /// Keyed arguments of a command. They are copied to handlers in another process, so the values
    /// must be serializable or marshal-by-reference.
    /// </summary>
    [Serializable]
    public class AppCommandArgs
    {
        public static readonly AppCommandArgs Empty = new AppCommandArgs();

        // A plain Hashtable under a lock: Mono cannot serialize a synchronized one.
        private Hashtable _data = new Hashtable();

        public void AddData(string key, object value)
        {
            lock (_data)
            {
                _data[key] = value;
            }
        }

        public AppCommandArgs ThisAddPair(string key, object value)
        {
            AddData(key, value);
            return this;
        }

        public object GetData(string key)
        {
            lock (_data)
            {
                return _data[key];
            }
        }

        internal bool TestData(string key)
        {
            lock (_data)
            {
                return _data.ContainsKey(key);
            }
        }
    }
}
