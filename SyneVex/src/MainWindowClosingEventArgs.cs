using System;

namespace SyneVex
{
    /// <summary>
    /// Raised when a browser window closes; Index is the window's number in SyneVexCtrlr's list.
    /// </summary>
    public class MainWindowClosingEventArgs : EventArgs
    {
        private int _index;

        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }
    }
}
