using System;
using System.ComponentModel;

namespace SolsaVio
{
    /// <summary>
    /// The wrapper's own navigation event: the address about to be opened; a handler may cancel.
    /// </summary>
    public class BrowserNavigateEventArgs : CancelEventArgs
    {
        private string _url;
        public string Url { get { return _url; } }

        public BrowserNavigateEventArgs(string url)
        {
            _url = url;
        }
    }

    /// <summary>
    /// Raised before the zoom changes; a handler may change the new zoom.
    /// </summary>
    public class BrowserZoomChangingEventArgs : EventArgs
    {
        private float _oldZoom;
        private float _newZoom;
        public float OldZoom { get { return _oldZoom; } }
        public float NewZoom { get { return _newZoom; } set { _newZoom = value; } }

        public BrowserZoomChangingEventArgs(float oldZoom, float newZoom)
        {
            _oldZoom = oldZoom;
            _newZoom = newZoom;
        }
    }

    public class CanGoBackStatusChangedEventArgs : EventArgs
    {
        private bool _canGoBack;
        public bool CanGoback { get { return _canGoBack; } }

        public CanGoBackStatusChangedEventArgs(bool canGoBack)
        {
            _canGoBack = canGoBack;
        }
    }

    public class CanGoForwardStatusChangedEventArgs : EventArgs
    {
        private bool _canGoForward;
        public bool CanGoForward { get { return _canGoForward; } }

        public CanGoForwardStatusChangedEventArgs(bool canGoForward)
        {
            _canGoForward = canGoForward;
        }
    }

    /// <summary>
    /// One entry of a browser's back/forward list.
    /// </summary>
    public class TravelItem
    {
        private string _title;
        private string _url;
        public string Title { get { return _title; } }
        public string Url { get { return _url; } }

        public TravelItem(string title, string url)
        {
            _title = title;
            _url = url;
        }
    }

    /// <summary>
    /// One address of the visit history.
    /// </summary>
    public class HistoryItem
    {
        private string _title = string.Empty;
        private string _url = string.Empty;
        private int _visitedTimes;
        private DateTime _dtExpires;
        private DateTime _dtLastUpdated;
        private DateTime _dtLastVisited;
        private DateTime _dtCreated;

        public string Title { get { return _title; } set { _title = value; } }
        public string Url { get { return _url; } set { _url = value; } }
        public int VisitedTimes { get { return _visitedTimes; } set { _visitedTimes = value; } }
        public DateTime dtExpires { get { return _dtExpires; } set { _dtExpires = value; } }
        public DateTime dtLastUpdated { get { return _dtLastUpdated; } set { _dtLastUpdated = value; } }
        public DateTime dtLastVisited { get { return _dtLastVisited; } set { _dtLastVisited = value; } }
        public DateTime dtCreated { get { return _dtCreated; } set { _dtCreated = value; } }
    }
}
