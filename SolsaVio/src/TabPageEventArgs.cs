/*
 * Event data that names a tab page by index, with a subclass that adds a mouse location for a
 * context menu on that page; both values are fixed at construction.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SolsaVio
{
    public class TabPageEventArgs : EventArgs
    {
        private int _pageIndex;
        public int PageIndex
        {
            get { return _pageIndex; }
        }

        public TabPageEventArgs(int pageIndex)
        {
            this._pageIndex = pageIndex;
        }
    }

    public class MainTabPageContextMenuEventArgs : TabPageEventArgs
    {
        private Point _mouseLocation;
        public Point MouseLocation
        {
            get { return _mouseLocation; }
        }

        public MainTabPageContextMenuEventArgs(int pageIndex, Point mouseLocation)
            : base(pageIndex)
        {
            this._mouseLocation = mouseLocation;
        }
    }
}
