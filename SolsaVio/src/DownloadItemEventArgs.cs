using System;
using System.Drawing;
using System.Windows.Forms;

namespace SolsaVio
{
    /// <summary>
    /// The selected download item changed (or was double-clicked); Index is -1 when none is
    /// selected.
    /// </summary>
    public class SelectedItemChangeEventArgs : EventArgs
    {
        private DownloadItem _item;
        private int _index;
        public DownloadItem Item { get { return _item; } }
        public int Index { get { return _index; } }

        public SelectedItemChangeEventArgs(DownloadItem item, int index)
        {
            _item = item;
            _index = index;
        }
    }

    /// <summary>
    /// A download item was clicked: the item, the mouse button and the point in the list.
    /// </summary>
    public class ItemClickedEventArgs : EventArgs
    {
        private DownloadItem _item;
        private Point _location;
        private MouseButtons _button;
        public DownloadItem Item { get { return _item; } }
        public Point Location { get { return _location; } }
        public MouseButtons Button { get { return _button; } }

        public ItemClickedEventArgs(DownloadItem item, int x, int y, MouseButtons button)
        {
            _item = item;
            _location = new Point(x, y);
            _button = button;
        }
    }
}
