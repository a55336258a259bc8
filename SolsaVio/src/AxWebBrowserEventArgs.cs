using System;
using System.ComponentModel;

namespace SolsaVio
{
    /// <summary>
    /// A browser value that changed to a text (title, status text, property name).
    /// </summary>
    public class AxWebBrowserStringValueChangedEventArgs : EventArgs
    {
        private string _value;
        public string Value { get { return _value; } }

        public AxWebBrowserStringValueChangedEventArgs(string value)
        {
            _value = value;
        }
    }

    /// <summary>
    /// A browser value that changed to a number (window size and position, lock icon state).
    /// </summary>
    public class AxWebBrowserIntValueChangedEventArgs : EventArgs
    {
        private int _value;
        public int Value { get { return _value; } }

        public AxWebBrowserIntValueChangedEventArgs(int value)
        {
            _value = value;
        }
    }

    /// <summary>
    /// A browser value that changed to on or off (bars shown, full screen, resizable).
    /// </summary>
    public class AxWebBrowserBoolValueChangedEventArgs : EventArgs
    {
        private bool _value;
        public bool Value { get { return _value; } }

        public AxWebBrowserBoolValueChangedEventArgs(bool value)
        {
            _value = value;
        }
    }

    /// <summary>
    /// A browser event that hands over an automation object (a print template).
    /// </summary>
    public class AxWebBrowserPDispValueChangedEventArgs : EventArgs
    {
        private object _pDisp;
        public object pDisp { get { return _pDisp; } }

        public AxWebBrowserPDispValueChangedEventArgs(object pDisp)
        {
            _pDisp = pDisp;
        }
    }

    /// <summary>
    /// The window state flags of the page's window and which of them are valid.
    /// </summary>
    public class AxWebBrowserWindowStateChangedEventArgs : EventArgs
    {
        private int _flags;
        private int _validFlagsMask;
        public int Flags { get { return _flags; } }
        public int ValidFlagsMask { get { return _validFlagsMask; } }

        public AxWebBrowserWindowStateChangedEventArgs(int flags, int validFlagsMask)
        {
            _flags = flags;
            _validFlagsMask = validFlagsMask;
        }
    }

    /// <summary>
    /// Printing progress: the page being printed and whether printing is done.
    /// </summary>
    public class AxWebBrowserUpdatePageStatusEventArgs : EventArgs
    {
        private int _page;
        private bool _done;
        public int Page { get { return _page; } }
        public bool Done { get { return _done; } }

        public AxWebBrowserUpdatePageStatusEventArgs(int page, bool done)
        {
            _page = page;
            _done = done;
        }
    }

    /// <summary>
    /// A browser command (such as back or forward) became enabled or disabled.
    /// </summary>
    public class AxWebBrowserCommandStateChangeEventArgs : EventArgs
    {
        private int _command;
        private bool _enable;
        public int Command { get { return _command; } }
        public bool Enable { get { return _enable; } }

        public AxWebBrowserCommandStateChangeEventArgs(int command, bool enable)
        {
            _command = command;
            _enable = enable;
        }
    }

    /// <summary>
    /// The page asks for a new window. A handler cancels it, or sets ppDisp to the Application of
    /// the browser that is to show it.
    /// </summary>
    public class AxWebBrowserNewWindow2EventArgs : CancelEventArgs
    {
        private object _ppDisp;
        public object ppDisp { get { return _ppDisp; } set { _ppDisp = value; } }

        public AxWebBrowserNewWindow2EventArgs()
        {
        }
    }

    /// <summary>
    /// A new-window request with its address and the browser's NWMF flags.
    /// </summary>
    public class AxWebBrowserNewWindow3EventArgs : AxWebBrowserNewWindow2EventArgs
    {
        private uint _flags;
        private string _url;
        private string _urlContext;
        public uint Flags { get { return _flags; } }
        public string Url { get { return _url; } }
        public string UrlContext { get { return _urlContext; } }

        public AxWebBrowserNewWindow3EventArgs(uint flags, string url, string urlContext)
        {
            _flags = flags;
            _url = url;
            _urlContext = urlContext;
        }
    }

    /// <summary>
    /// A navigation is about to start; a handler may cancel it.
    /// </summary>
    public class AxWebBrowserBeforeNavigate2EventArgs : CancelEventArgs
    {
        private object _url;
        private string _targetFrameName;
        public object Url { get { return _url; } }
        public string TargetFrameName { get { return _targetFrameName; } }

        public AxWebBrowserBeforeNavigate2EventArgs(object url, string targetFrameName)
        {
            _url = url;
            _targetFrameName = targetFrameName;
        }
    }

    /// <summary>
    /// A navigation finished loading its document.
    /// </summary>
    public class AxWebBrowserNavigateComplete2EventArgs : EventArgs
    {
        private object _url;
        public object Url { get { return _url; } }

        public AxWebBrowserNavigateComplete2EventArgs(object url)
        {
            _url = url;
        }
    }

    /// <summary>
    /// The browser is about to download a file; a handler that runs its own download cancels the
    /// browser's.
    /// </summary>
    public class AxWebBrowserDownloadNotifyEventArgs : CancelEventArgs
    {
        private string _dowloadUri;
        private string _cookie;
        public string DowloadUri { get { return _dowloadUri; } }
        public string Cookie { get { return _cookie; } }

        public AxWebBrowserDownloadNotifyEventArgs(string dowloadUri, string cookie)
        {
            _dowloadUri = dowloadUri;
            _cookie = cookie;
        }
    }
}
