// Event arguments of the browser engine stand-in (see WebEngine.cs): the DWebBrowserEvents2 events
// the IE engine raises, in the plainest form the wrapper needs.
using System;
using System.ComponentModel;

namespace BrowserEngine
{
    /// <summary>A navigation about to start (BeforeNavigate2); a handler may cancel it.</summary>
    public class NavigatingEventArgs : CancelEventArgs
    {
        public string Url { get; private set; }
        public string TargetFrameName { get; private set; }

        public NavigatingEventArgs(string url, string targetFrameName)
        {
            Url = url;
            TargetFrameName = targetFrameName;
        }
    }

    /// <summary>An address (NavigateComplete2, DocumentComplete).</summary>
    public class UrlEventArgs : EventArgs
    {
        public string Url { get; private set; }

        public UrlEventArgs(string url)
        {
            Url = url;
        }
    }

    /// <summary>A text that changed (TitleChange, StatusTextChange).</summary>
    public class TextEventArgs : EventArgs
    {
        public string Text { get; private set; }

        public TextEventArgs(string text)
        {
            Text = text;
        }
    }

    /// <summary>Download progress of the page (ProgressChange).</summary>
    public class ProgressEventArgs : EventArgs
    {
        public int Progress { get; private set; }
        public int ProgressMax { get; private set; }

        public ProgressEventArgs(int progress, int progressMax)
        {
            Progress = progress;
            ProgressMax = progressMax;
        }
    }

    /// <summary>A command (back or forward) became enabled or disabled (CommandStateChange).</summary>
    public class CommandStateEventArgs : EventArgs
    {
        public int Command { get; private set; }
        public bool Enable { get; private set; }

        public CommandStateEventArgs(int command, bool enable)
        {
            Command = command;
            Enable = enable;
        }
    }

    /// <summary>
    /// The page asks for a new window (NewWindow3). A handler cancels it, or sets ppDisp to the
    /// Application of the engine that is to show it; left alone, the engine opens its own window.
    /// </summary>
    public class NewWindowEventArgs : CancelEventArgs
    {
        public uint Flags { get; private set; }
        public string Url { get; private set; }
        public string UrlContext { get; private set; }
        public object ppDisp { get; set; }

        public NewWindowEventArgs(uint flags, string url, string urlContext)
        {
            Flags = flags;
            Url = url;
            UrlContext = urlContext;
        }
    }

    /// <summary>A navigation failed (NavigateError); cancelling it keeps the engine's error page away.</summary>
    public class NavigationErrorEventArgs : CancelEventArgs
    {
        public string Url { get; private set; }
        public string TargetFrameName { get; private set; }
        public int StatusCode { get; private set; }
        public string Message { get; private set; }

        public NavigationErrorEventArgs(string url, string targetFrameName, int statusCode, string message)
        {
            Url = url;
            TargetFrameName = targetFrameName;
            StatusCode = statusCode;
            Message = message;
        }
    }

    /// <summary>The address is a file to download, not a page (FileDownload); a handler may take it over.</summary>
    public class FileDownloadEventArgs : CancelEventArgs
    {
        public string Url { get; private set; }

        public FileDownloadEventArgs(string url)
        {
            Url = url;
        }
    }
}
