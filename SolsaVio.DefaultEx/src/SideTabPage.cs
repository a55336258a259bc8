using System;
using System.ComponentModel;
using System.Drawing;

namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// One page of a SideTabControl: the tab's text, tooltip and image, and the control shown as
    /// the page body. SideTabControl raises the page's events through the On* methods; the
    /// cancelable ones return true when a handler cancelled.
    /// </summary>
    internal class SideTabPage : ISideTabPage
    {
        private string _name;
        private string _toolTipText = string.Empty;
        private string _tabText = string.Empty;
        private Image _imageNormal;
        private bool _customedTabImage;
        private IControl _pageControl;
        private string _bizID = string.Empty;

        public event EventHandler<EventArgs> Refresh;
        public event EventHandler<CancelEventArgs> Closing;
        public event EventHandler<EventArgs> Closed;
        public event EventHandler<CancelEventArgs> Selecting;
        public event EventHandler<EventArgs> Selected;
        public event EventHandler<CancelEventArgs> Deselecting;
        public event EventHandler<EventArgs> Deselected;

        /// <summary>
        /// The page id is the page's Name, which also names its tab image in the side tab theme.
        /// </summary>
        public SideTabPage(string pageID)
        {
            _name = pageID;
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string ToolTipText
        {
            get { return _toolTipText; }
            set { _toolTipText = value; }
        }

        public string TabText
        {
            get { return _tabText; }
            set { _tabText = value; }
        }

        public Image ImageNormal
        {
            get { return _imageNormal; }
            set { _imageNormal = value; }
        }

        /// <summary>
        /// True when the caller set the tab image, so the theme does not replace it.
        /// </summary>
        public bool CustomedTabImage
        {
            get { return _customedTabImage; }
            set { _customedTabImage = value; }
        }

        public IControl PageControl
        {
            get { return _pageControl; }
            set { _pageControl = value; }
        }

        public string BizID
        {
            get { return _bizID; }
            set { _bizID = value; }
        }

        /// <summary>
        /// The page keeps no data of its own; its body control loads what it shows.
        /// </summary>
        public void InitializeData()
        {
        }

        /// <summary>
        /// A themed page body is themed as a child of the side tab's theme object.
        /// </summary>
        internal void UpdateTheme(Theme theme, ThemeObject parent)
        {
            IThemedControl themed = _pageControl as IThemedControl;
            if (themed != null)
                themed.UpdateTheme(theme, parent);
        }

        internal void UpdateSchema()
        {
            IThemedControl themed = _pageControl as IThemedControl;
            if (themed != null)
                themed.UpdateSchema();
        }

        internal void OnRefresh()
        {
            if (Refresh != null)
                Refresh(this, EventArgs.Empty);
        }

        internal bool OnClosing()
        {
            return RaiseCancel(Closing);
        }

        internal void OnClosed()
        {
            if (Closed != null)
                Closed(this, EventArgs.Empty);
        }

        internal bool OnSelecting()
        {
            return RaiseCancel(Selecting);
        }

        internal void OnSelected()
        {
            if (Selected != null)
                Selected(this, EventArgs.Empty);
        }

        internal bool OnDeselecting()
        {
            return RaiseCancel(Deselecting);
        }

        internal void OnDeselected()
        {
            if (Deselected != null)
                Deselected(this, EventArgs.Empty);
        }

        private bool RaiseCancel(EventHandler<CancelEventArgs> handler)
        {
            if (handler == null)
                return false;
            CancelEventArgs args = new CancelEventArgs(false);
            handler(this, args);
            return args.Cancel;
        }
    }
}
