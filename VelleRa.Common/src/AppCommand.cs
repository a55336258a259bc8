using System;
using System.Collections;
using System.Windows.Forms;

namespace VelleRa.Common
{
    /// <summary>
    /// A command sent on a controller. Handlers read its arguments and add their results to it;
    /// the sender reads the results after Send, or in the completion handler it sets. It is
    /// passed by reference to handlers in another process, so results and completion come back to
    /// the sender's process.
    /// </summary>
    public class AppCommand : MarshalByRefObject
    {
        private object _sender;

        private uint _commandID;

        private AppCommandArgs _arguments;

        private Hashtable _data = new Hashtable();

        private object _syncRoot = new object();

        private bool _completed = false;

        private AppCommandCompleteDelegate _completeHandler = null;

        private ThreadMode _completeMode = ThreadMode.Current;

        private Control _completeUIObject = null;

        public AppCommand(object sender, uint commandId, AppCommandArgs args)
        {
            _sender = sender;
            _commandID = commandId;
            _arguments = args;
        }

        public uint CommandID
        {
            get { return _commandID; }
        }

        public AppCommandArgs Arguments
        {
            get { return _arguments; }
        }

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

        public bool TestData(string key)
        {
            lock (_data)
            {
                return _data.ContainsKey(key);
            }
        }

        public bool TestArgumentsData(string key)
        {
            return null != _arguments && _arguments.TestData(key);
        }

        /// <summary>
        /// Called by the handler when it is done: runs the completion handler in its mode with the
        /// results. A completion handler set afterwards runs as soon as it is set.
        /// </summary>
        public void Complete()
        {
            lock (_syncRoot)
            {
                _completed = true;
            }
            RunCompleteHandler();
        }

        public void SetCompleteSyncHandler(AppCommandCompleteDelegate d)
        {
            SetCompleteHandler(d, ThreadMode.Current, null);
        }

        public void SetCompleteAsyncHandler(AppCommandCompleteDelegate d)
        {
            SetCompleteHandler(d, ThreadMode.Async, null);
        }

        public void SetCompleteUIHandler(AppCommandCompleteDelegate d, Control uiObject)
        {
            SetCompleteHandler(d, ThreadMode.UI, uiObject);
        }

        private void SetCompleteHandler(AppCommandCompleteDelegate d, ThreadMode mode, Control uiObject)
        {
            bool completed;
            lock (_syncRoot)
            {
                _completeHandler = d;
                _completeMode = mode;
                _completeUIObject = uiObject;
                completed = _completed;
            }
            if (completed)
            {
                RunCompleteHandler();
            }
        }

        private void RunCompleteHandler()
        {
            AppCommandCompleteDelegate handler;
            ThreadMode mode;
            Control uiObject;
            lock (_syncRoot)
            {
                handler = _completeHandler;
                mode = _completeMode;
                uiObject = _completeUIObject;
            }
            if (null == handler)
            {
                return;
            }
            PrimaryController.Dispatch(mode, uiObject, delegate() { handler(_data); });
        }
    }
}
