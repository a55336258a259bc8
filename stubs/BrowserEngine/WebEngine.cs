// Stand-in for the IE WebBrowser ActiveX engine (the IWebBrowser2 control and its DWebBrowserEvents2
// events) that ExtWebBrowser of SolsaVio.DefaultEx hosts; the IE engine cannot run here.
//
// It loads file: pages and http pages of this computer (127.0.0.1, localhost) with the framework's
// own web client, on a worker thread, and raises its events on the thread that made it, in the IE
// engine's order: BeforeNavigate (cancellable), DownloadBegin, StatusTextChange, ProgressChange,
// CommandStateChange (back, forward), NavigateComplete, NewWindow for each window.open('...') in the
// page's scripts (a popup the page opens while loading), TitleChange, DownloadComplete,
// DocumentComplete. Any other address fails with NavigateError, as an unreachable site does; a
// reply that is not text raises FileDownload instead of being shown. A page is shown as its text in
// a read-only box, its links listed below it (a link with target=_blank raises NewWindow when
// clicked); its <title> is the title. It keeps the back/forward list and the visit history
// (VisitHistory). Script does not run, and nothing is printed.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

namespace BrowserEngine
{
    /// <summary>One entry of the back/forward list.</summary>
    public class TravelEntry
    {
        public string Url { get; private set; }
        public string Title { get; private set; }

        public TravelEntry(string url, string title)
        {
            Url = url;
            Title = title;
        }
    }

    public class WebEngine : UserControl
    {
        /// <summary>CSC_NAVIGATEFORWARD and CSC_NAVIGATEBACK of CommandStateChange.</summary>
        public const int CommandForward = 1, CommandBack = 2;
        /// <summary>NWMF_USERINITED (a click of the user) and NWMF_FIRST of NewWindow.</summary>
        public const uint NewWindowUserInited = 0x2, NewWindowFirst = 0x4;
        /// <summary>INET_E_CANNOT_CONNECT and INET_E_RESOURCE_NOT_FOUND of NavigateError.</summary>
        public const int ErrorCannotConnect = unchecked((int)0x800C0004), ErrorNotFound = unchecked((int)0x800C0005);
        public const string Blank = "about:blank";

        private static readonly float[] TextSizes = { 0.8f, 0.9f, 1f, 1.2f, 1.4f };
        private static readonly Dictionary<int, WebEngine> _engines = new Dictionary<int, WebEngine>();
        private static int _lastId;
        private static readonly CookieContainer _cookies = new CookieContainer();
        /// <summary>Working offline is the whole browser's state, as in IE.</summary>
        private static bool _offline;

        private readonly int _id;
        private readonly TextBox _view;
        private readonly LinkLabel _links;
        private readonly Font _baseFont = new Font(FontFamily.GenericSansSerif, 10f);
        private readonly List<TravelEntry> _travel = new List<TravelEntry>();
        private int _travelIndex = -1;
        /// <summary>Every navigation request gets the next number; only the results of _current are used.</summary>
        private int _requests, _current;
        private string _url = string.Empty, _title = string.Empty, _status = string.Empty;
        private byte[] _data;
        private string _contentType, _source = string.Empty, _charset, _encodingOverride;
        private HtmlPage _page;
        private bool _busy;
        private WebBrowserReadyState _readyState = WebBrowserReadyState.Uninitialized;
        private float _zoom = 1f;
        private int _textSize = 2;

        public event EventHandler<NavigatingEventArgs> BeforeNavigate;
        public event EventHandler<UrlEventArgs> NavigateComplete;
        public event EventHandler<UrlEventArgs> DocumentComplete;
        public event EventHandler<TextEventArgs> TitleChange;
        public event EventHandler<TextEventArgs> StatusTextChange;
        public event EventHandler<ProgressEventArgs> ProgressChange;
        public event EventHandler DownloadBegin;
        public event EventHandler DownloadComplete;
        public event EventHandler<CommandStateEventArgs> CommandStateChange;
        public event EventHandler<NewWindowEventArgs> NewWindow;
        public event EventHandler<NavigationErrorEventArgs> NavigateError;
        public event EventHandler<FileDownloadEventArgs> FileDownload;
        /// <summary>A key pressed in the page, before the engine acts on it; Handled keeps it from the engine.</summary>
        public event EventHandler<KeyEventArgs> TranslateAccelerator;

        public WebEngine()
        {
            lock (_engines)
            {
                _id = ++_lastId;
                _engines[_id] = this;
            }
            _view = new TextBox();
            _view.Multiline = true;
            _view.ReadOnly = true;
            _view.WordWrap = true;
            _view.ScrollBars = ScrollBars.Vertical;
            _view.BorderStyle = BorderStyle.None;
            _view.BackColor = SystemColors.Window;
            _view.Dock = DockStyle.Fill;
            _view.KeyDown += OnViewKeyDown;
            _links = new LinkLabel();
            _links.AutoSize = false;
            _links.Dock = DockStyle.Bottom;
            _links.Visible = false;
            _links.Padding = new Padding(0, 4, 4, 4);
            _links.LinkClicked += OnLinkClicked;
            Controls.Add(_view);
            Controls.Add(_links);
            BackColor = SystemColors.Window;
            Padding = new Padding(6, 4, 0, 0);
            ApplyFont();
            Resize += delegate { SizeLinks(); };
        }

        #region Properties

        /// <summary>The engine's automation handle, which a NewWindow handler hands back in ppDisp.</summary>
        public int Application { get { return _id; } }
        public string LocationUrl { get { return _url; } }
        public string LocationName { get { return _title; } }
        public string StatusText { get { return _status; } }
        public bool Busy { get { return _busy; } }
        public WebBrowserReadyState ReadyState { get { return _readyState; } }
        public bool CanGoBack { get { return _travelIndex > 0; } }
        public bool CanGoForward { get { return _travelIndex >= 0 && _travelIndex < _travel.Count - 1; } }
        public List<TravelEntry> TravelLog { get { return new List<TravelEntry>(_travel); } }
        public int TravelIndex { get { return _travelIndex; } }
        /// <summary>The page's source as loaded.</summary>
        public string DocumentText { get { return _source; } }
        /// <summary>The page's text as shown.</summary>
        public string BodyText { get { return _view.Text; } }
        /// <summary>The address of the page's &lt;link rel="icon"&gt; as written in the page, or null.</summary>
        public string SiteIconUri { get { return _page == null ? null : _page.IconHref; } }
        public bool HasDocument { get { return _page != null; } }
        /// <summary>While offline, http pages fail as unreachable.</summary>
        public bool Offline { get { return _offline; } set { _offline = value; } }
        public bool CanCopy { get { return _view.SelectionLength > 0; } }
        public bool CanSelectAll { get { return _view.TextLength > 0; } }

        public bool ScrollBarsEnabled
        {
            get { return _view.ScrollBars != ScrollBars.None; }
            set { _view.ScrollBars = value ? ScrollBars.Vertical : ScrollBars.None; }
        }

        /// <summary>Zoom factor of the page (1 is 100%).</summary>
        public float Zoom
        {
            get { return _zoom; }
            set { _zoom = value; ApplyFont(); }
        }

        /// <summary>0 (smallest) to 4 (largest); 2 is medium.</summary>
        public int TextSize
        {
            get { return _textSize; }
            set { _textSize = Math.Max(0, Math.Min(TextSizes.Length - 1, value)); ApplyFont(); }
        }

        /// <summary>The charset the page is read with; setting it reads the page again with that charset.</summary>
        public string Encoding
        {
            get { return _charset; }
            set
            {
                _encodingOverride = value;
                if (_data != null)
                {
                    Render();
                    Raise(TitleChange, new TextEventArgs(_title));
                }
            }
        }

        /// <summary>The cookies of the current page (document.cookie).</summary>
        public string Cookie
        {
            get
            {
                Uri uri;
                return Uri.TryCreate(_url, UriKind.Absolute, out uri) && uri.Scheme == Uri.UriSchemeHttp ? _cookies.GetCookieHeader(uri) : string.Empty;
            }
            set
            {
                Uri uri;
                if (Uri.TryCreate(_url, UriKind.Absolute, out uri) && uri.Scheme == Uri.UriSchemeHttp)
                    _cookies.SetCookies(uri, value);
            }
        }

        #endregion

        #region Navigation

        public void Navigate(string url)
        {
            Go(url, -1);
        }

        public void GoBack()
        {
            if (CanGoBack)
                Go(_travel[_travelIndex - 1].Url, _travelIndex - 1);
        }

        public void GoForward()
        {
            if (CanGoForward)
                Go(_travel[_travelIndex + 1].Url, _travelIndex + 1);
        }

        /// <summary>Goes to an entry of TravelLog.</summary>
        public void GoToTravelEntry(int index)
        {
            if (index >= 0 && index < _travel.Count && index != _travelIndex)
                Go(_travel[index].Url, index);
        }

        /// <summary>
        /// IE's home page: the "Start Page" of the user's Internet Explorer settings, or the blank
        /// page when there is none.
        /// </summary>
        public void GoHome()
        {
            string home = null;
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Internet Explorer\Main"))
            {
                if (key != null)
                    home = key.GetValue("Start Page") as string;
            }
            Navigate(string.IsNullOrEmpty(home) ? Blank : home);
        }

        /// <summary>Loads the page again: no BeforeNavigate, NavigateComplete or DocumentComplete, as in IE.</summary>
        public void Reload()
        {
            Uri uri = ToUri(_url);
            if (uri != null)
                Load(uri, ++_requests, -1, true);
        }

        public void Stop()
        {
            _current = 0;
            if (_busy)
            {
                _busy = false;
                _readyState = _page == null ? WebBrowserReadyState.Uninitialized : WebBrowserReadyState.Complete;
                SetStatus(string.Empty);
            }
        }

        /// <summary>Replaces the shown document with the given HTML (document.write); the address stays.</summary>
        public void WriteDocument(string html)
        {
            Stop();
            string title = _title;
            if (_url.Length == 0)
                _url = Blank;
            _data = System.Text.Encoding.UTF8.GetBytes(html ?? string.Empty);
            _contentType = "text/html; charset=utf-8";
            _encodingOverride = null;
            Render();
            _readyState = WebBrowserReadyState.Complete;
            if (_page.Title.Length > 0)
                Raise(TitleChange, new TextEventArgs(_title));
            else
                _title = title;
        }

        private void Go(string url, int travelTarget)
        {
            Uri uri = ToUri(url);
            if (uri == null)
                return;
            int request = ++_requests;
            NavigatingEventArgs e = new NavigatingEventArgs(Address(uri), string.Empty);
            Raise(BeforeNavigate, e);
            // A handler that navigated elsewhere has the last word.
            if (e.Cancel || request != _requests)
                return;
            Load(uri, request, travelTarget, false);
        }

        private void Load(Uri uri, int request, int travelTarget, bool refresh)
        {
            _current = request;
            _busy = true;
            _readyState = WebBrowserReadyState.Loading;
            if (!Raise(request, DownloadBegin, EventArgs.Empty))
                return;
            SetStatus("Opening page " + Address(uri) + "...");
            if (!Raise(request, ProgressChange, new ProgressEventArgs(10, 100)))
                return;
            bool offline = Offline;
            if (!IsHandleCreated)
                CreateHandle();
            ThreadPool.QueueUserWorkItem(delegate
            {
                Fetched f = Fetch(uri, offline);
                try
                {
                    BeginInvoke((MethodInvoker)delegate { Finish(request, f, travelTarget, refresh); });
                }
                catch (InvalidOperationException)
                {
                    // The engine was destroyed meanwhile.
                }
            });
        }

        private void Finish(int request, Fetched f, int travelTarget, bool refresh)
        {
            if (request != _current || IsDisposed)
                return;
            if (f.Error != 0)
            {
                NavigationErrorEventArgs e = new NavigationErrorEventArgs(Address(f.Url), string.Empty, f.Error, f.Message);
                Raise(NavigateError, e);
                if (request != _current)
                    return;
                if (e.Cancel)
                {
                    EndLoad(request);
                    return;
                }
                // The engine's own error page, at the failed address; it is not a visit.
                string html = "<html><head><title>Cannot display the page</title></head><body><h3>Cannot display the page</h3><p>"
                    + WebUtility.HtmlEncode(Address(f.Url)) + "</p><p>" + WebUtility.HtmlEncode(f.Message) + "</p></body></html>";
                Commit(request, f.Url, System.Text.Encoding.UTF8.GetBytes(html), "text/html; charset=utf-8", travelTarget, refresh, false);
                return;
            }
            if (!IsPage(f))
            {
                Raise(FileDownload, new FileDownloadEventArgs(Address(f.Url)));
                // A download not taken over by a handler would get IE's own download dialog,
                // which this stand-in does not have: the file is left alone.
                if (request == _current)
                    EndLoad(request);
                return;
            }
            Commit(request, f.Url, f.Data, f.ContentType, travelTarget, refresh, true);
        }

        private void Commit(int request, Uri uri, byte[] data, string contentType, int travelTarget, bool refresh, bool visit)
        {
            string address = Address(uri);
            _url = address;
            _data = data;
            _contentType = contentType;
            _encodingOverride = null;
            Render();
            if (!refresh)
            {
                TravelEntry entry = new TravelEntry(address, _title);
                if (travelTarget >= 0 && travelTarget < _travel.Count)
                {
                    _travelIndex = travelTarget;
                    _travel[_travelIndex] = entry;
                }
                else if (address != Blank)
                {
                    _travel.RemoveRange(_travelIndex + 1, _travel.Count - _travelIndex - 1);
                    _travel.Add(entry);
                    _travelIndex = _travel.Count - 1;
                }
                _readyState = WebBrowserReadyState.Interactive;
                if (!Raise(request, CommandStateChange, new CommandStateEventArgs(CommandBack, CanGoBack))
                    || !Raise(request, CommandStateChange, new CommandStateEventArgs(CommandForward, CanGoForward))
                    || !Raise(request, NavigateComplete, new UrlEventArgs(address)))
                    return;
            }
            // The page's scripts run again on a reload, and so open their popups again.
            foreach (string popup in _page.Popups)
            {
                if (!OpenNewWindow(request, NewWindowFirst, popup))
                    return;
            }
            if (!Raise(request, TitleChange, new TextEventArgs(_title))
                || !Raise(request, ProgressChange, new ProgressEventArgs(100, 100)))
                return;
            _busy = false;
            _readyState = WebBrowserReadyState.Complete;
            if (visit && !refresh && address != Blank)
                VisitHistory.Record(address, _title);
            if (!Raise(request, DownloadComplete, EventArgs.Empty))
                return;
            if (!refresh && !Raise(request, DocumentComplete, new UrlEventArgs(address)))
                return;
            SetStatus("Done");
        }

        private void EndLoad(int request)
        {
            _busy = false;
            _readyState = _page == null ? WebBrowserReadyState.Uninitialized : WebBrowserReadyState.Complete;
            if (Raise(request, DownloadComplete, EventArgs.Empty))
                SetStatus("Done");
        }

        /// <summary>
        /// Raises NewWindow. Unless cancelled, the address goes to the engine handed back in
        /// ppDisp when that one is still empty (a handler that navigated it already keeps its own
        /// navigation), or to a window of the engine's own when nothing was handed back.
        /// </summary>
        private bool OpenNewWindow(int request, uint flags, string url)
        {
            NewWindowEventArgs e = new NewWindowEventArgs(flags, url, _url);
            Raise(NewWindow, e);
            if (!e.Cancel)
            {
                WebEngine target = null;
                if (e.ppDisp is int)
                {
                    lock (_engines)
                        _engines.TryGetValue((int)e.ppDisp, out target);
                }
                else if (e.ppDisp == null)
                {
                    target = OpenOwnWindow();
                }
                if (target != null && !target.Busy && target.ReadyState == WebBrowserReadyState.Uninitialized)
                    target.Navigate(url);
            }
            return request == _current;
        }

        private static WebEngine OpenOwnWindow()
        {
            Form form = new Form();
            form.Size = new Size(800, 600);
            WebEngine engine = new WebEngine();
            engine.Dock = DockStyle.Fill;
            engine.TitleChange += delegate(object s, TextEventArgs t) { form.Text = t.Text; };
            form.Controls.Add(engine);
            form.Show();
            return engine;
        }

        #endregion

        #region Loading

        private class Fetched
        {
            public Uri Url;
            public byte[] Data;
            public string ContentType;
            public bool Attachment;
            public int Error;
            public string Message;

            public Fetched Fail(int error, string message)
            {
                Error = error;
                Message = message;
                return this;
            }
        }

        /// <summary>A page address as typed: absolute, a local path, or a host name taken as http.</summary>
        private static Uri ToUri(string url)
        {
            if (string.IsNullOrEmpty(url))
                return null;
            Uri uri;
            if (Uri.TryCreate(url, UriKind.Absolute, out uri))
                return uri;
            if (Path.IsPathRooted(url))
                return new Uri(Path.GetFullPath(url));
            return Uri.TryCreate("http://" + url, UriKind.Absolute, out uri) ? uri : null;
        }

        private static string Address(Uri uri)
        {
            return uri.Scheme == "about" ? uri.OriginalString : uri.AbsoluteUri;
        }

        /// <summary>Runs on a worker thread.</summary>
        private static Fetched Fetch(Uri uri, bool offline)
        {
            Fetched f = new Fetched();
            f.Url = uri;
            try
            {
                if (uri.Scheme == "about")
                {
                    f.Data = new byte[0];
                    f.ContentType = "text/html";
                    return f;
                }
                if (uri.IsFile)
                {
                    string path = uri.LocalPath;
                    if (!File.Exists(path))
                        return f.Fail(ErrorNotFound, "The file was not found: " + path);
                    f.Data = File.ReadAllBytes(path);
                    f.ContentType = TypeOfFile(path);
                    return f;
                }
                for (int hops = 0; ; hops++)
                {
                    if (uri.Scheme != Uri.UriSchemeHttp || !uri.IsLoopback)
                        return f.Fail(ErrorCannotConnect, "This browser opens file: pages and http pages of this computer (127.0.0.1, localhost) only.");
                    if (offline)
                        return f.Fail(ErrorCannotConnect, "The browser is working offline.");
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
                    request.AllowAutoRedirect = false;
                    request.CookieContainer = _cookies;
                    request.Proxy = null;
                    request.Timeout = 15000;
                    using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    {
                        int code = (int)response.StatusCode;
                        string location = response.Headers["Location"];
                        // Each redirect is checked against the same rule as the first address.
                        if (code >= 300 && code < 400 && !string.IsNullOrEmpty(location) && hops < 10)
                        {
                            uri = new Uri(uri, location);
                            continue;
                        }
                        f.Url = uri;
                        f.ContentType = response.ContentType;
                        string disposition = response.Headers["Content-Disposition"];
                        f.Attachment = disposition != null && disposition.IndexOf("attachment", StringComparison.OrdinalIgnoreCase) >= 0;
                        using (Stream s = response.GetResponseStream())
                        using (MemoryStream m = new MemoryStream())
                        {
                            s.CopyTo(m);
                            f.Data = m.ToArray();
                        }
                        return f;
                    }
                }
            }
            catch (WebException ex)
            {
                HttpWebResponse response = ex.Response as HttpWebResponse;
                if (response == null)
                    return f.Fail(ErrorCannotConnect, ex.Message);
                int code = (int)response.StatusCode;
                string message = "The server answered " + code + " " + response.StatusDescription + ".";
                response.Close();
                return f.Fail(code, message);
            }
            catch (Exception ex)
            {
                return f.Fail(ErrorNotFound, ex.Message);
            }
        }

        private static string TypeOfFile(string path)
        {
            switch (Path.GetExtension(path).ToLowerInvariant())
            {
                case ".htm":
                case ".html":
                case ".xhtml":
                case ".shtml":
                    return "text/html";
                case ".txt":
                case ".xml":
                case ".log":
                case ".css":
                case ".js":
                    return "text/plain";
                default:
                    return "application/octet-stream";
            }
        }

        private static bool IsPage(Fetched f)
        {
            string type = (f.ContentType ?? string.Empty).ToLowerInvariant();
            return !f.Attachment && (type.Length == 0 || type.StartsWith("text/") || type.Contains("html") || type.Contains("xml"));
        }

        #endregion

        #region Showing

        /// <summary>Decodes _data and shows it.</summary>
        private void Render()
        {
            bool isHtml = (_contentType ?? string.Empty).IndexOf("html", StringComparison.OrdinalIgnoreCase) >= 0;
            string charset = _encodingOverride ?? CharsetOf(_contentType) ?? (isHtml ? HtmlPage.DeclaredCharset(_data) : null);
            System.Text.Encoding encoding = System.Text.Encoding.UTF8;
            if (!string.IsNullOrEmpty(charset))
            {
                try { encoding = System.Text.Encoding.GetEncoding(charset); }
                catch (ArgumentException) { }
            }
            using (StreamReader reader = new StreamReader(new MemoryStream(_data), encoding, true))
            {
                _source = reader.ReadToEnd();
                _charset = reader.CurrentEncoding.WebName;
            }
            Uri baseUri;
            Uri.TryCreate(_url, UriKind.Absolute, out baseUri);
            _page = HtmlPage.Parse(_source, baseUri, isHtml);
            _title = _page.Title.Length > 0 ? _page.Title : _url;
            _view.Text = _page.Text;
            _view.Select(0, 0);

            _links.Links.Clear();
            StringBuilder text = new StringBuilder();
            List<LinkLabel.Link> links = new List<LinkLabel.Link>();
            foreach (PageLink link in _page.Links)
            {
                text.Append("   ");
                links.Add(new LinkLabel.Link(text.Length, link.Text.Length, link));
                text.Append(link.Text);
            }
            _links.Text = text.ToString();
            foreach (LinkLabel.Link link in links)
                _links.Links.Add(link);
            _links.Visible = links.Count > 0;
            SizeLinks();
        }

        private static string CharsetOf(string contentType)
        {
            int i = contentType == null ? -1 : contentType.IndexOf("charset=", StringComparison.OrdinalIgnoreCase);
            return i < 0 ? null : contentType.Substring(i + 8).Trim(' ', '"', '\'', ';');
        }

        private void SizeLinks()
        {
            if (!_links.Visible || ClientSize.Width <= 0)
                return;
            int height = _links.GetPreferredSize(new Size(ClientSize.Width, 0)).Height;
            _links.Height = Math.Min(height, Math.Max(ClientSize.Height / 3, 24));
        }

        private void ApplyFont()
        {
            _view.Font = new Font(_baseFont.FontFamily, _baseFont.Size * _zoom * TextSizes[_textSize], _baseFont.Style);
        }

        private void SetStatus(string text)
        {
            _status = text;
            Raise(StatusTextChange, new TextEventArgs(text));
        }

        private void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            PageLink link = (PageLink)e.Link.LinkData;
            if (link.NewWindow)
                OpenNewWindow(_current, NewWindowUserInited | NewWindowFirst, link.Url);
            else
                Navigate(link.Url);
        }

        private void OnViewKeyDown(object sender, KeyEventArgs e)
        {
            Raise(TranslateAccelerator, e);
            if (e.Handled)
            {
                e.SuppressKeyPress = true;
                return;
            }
            if (e.Alt && e.KeyCode == Keys.Left)
                GoBack();
            else if (e.Alt && e.KeyCode == Keys.Right)
                GoForward();
            else if (e.KeyCode == Keys.F5)
                Reload();
            else if (e.KeyCode == Keys.Escape)
                Stop();
            else
                return;
            e.Handled = true;
        }

        public void Copy()
        {
            if (CanCopy)
                _view.Copy();
        }

        public void SelectAll()
        {
            _view.SelectAll();
        }

        public void FocusPage()
        {
            _view.Focus();
        }

        /// <summary>The page drawn at the engine's size (800 by 600 while it has none): its title and text.</summary>
        public Bitmap Snapshot()
        {
            Size size = ClientSize.Width > 0 && ClientSize.Height > 0 ? ClientSize : new Size(800, 600);
            Bitmap bitmap = new Bitmap(size.Width, size.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Font bold = new Font(_view.Font, FontStyle.Bold))
            {
                g.Clear(Color.White);
                g.DrawString(_title, bold, Brushes.Black, new RectangleF(8, 8, size.Width - 16, bold.Height + 4));
                g.DrawString(_view.Text, _view.Font, Brushes.Black, new RectangleF(8, 16 + bold.Height, size.Width - 16, size.Height - 24 - bold.Height));
            }
            return bitmap;
        }

        #endregion

        #region The engine's own dialogs

        /// <summary>The page's source in a window of its own.</summary>
        public void ShowSource()
        {
            Form form = new Form();
            form.Text = _url;
            form.Size = new Size(700, 500);
            TextBox box = new TextBox();
            box.Multiline = true;
            box.ReadOnly = true;
            box.ScrollBars = ScrollBars.Both;
            box.Dock = DockStyle.Fill;
            box.Text = _source.Replace("\r\n", "\n").Replace("\n", "\r\n");
            form.Controls.Add(box);
            form.Show();
        }

        /// <summary>Asks for a file and writes the page as loaded into it.</summary>
        public void SaveAs()
        {
            if (_data == null)
                return;
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "Web page (*.htm;*.html)|*.htm;*.html|All files (*.*)|*.*";
                dialog.FileName = Path.GetFileName(ToUri(_url).LocalPath);
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    File.WriteAllBytes(dialog.FileName, _data);
            }
        }

        /// <summary>Asks for a local page and opens it.</summary>
        public void OpenFile()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Web page (*.htm;*.html)|*.htm;*.html|All files (*.*)|*.*";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    Navigate(new Uri(dialog.FileName).AbsoluteUri);
            }
        }

        /// <summary>An internet shortcut to the page on the desktop.</summary>
        public void CreateShortcut()
        {
            if (_url.Length == 0 || _url == Blank)
                return;
            string name = _title;
            foreach (char c in Path.GetInvalidFileNameChars())
                name = name.Replace(c, '_');
            string desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            Directory.CreateDirectory(desktop);
            File.WriteAllText(Path.Combine(desktop, name + ".url"), "[InternetShortcut]\r\nURL=" + _url + "\r\n");
        }

        #endregion

        private bool Raise<T>(int request, EventHandler<T> handler, T e) where T : EventArgs
        {
            if (handler != null)
                handler(this, e);
            return request == _current;
        }

        private bool Raise(int request, EventHandler handler, EventArgs e)
        {
            if (handler != null)
                handler(this, e);
            return request == _current;
        }

        private void Raise<T>(EventHandler<T> handler, T e) where T : EventArgs
        {
            if (handler != null)
                handler(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            _current = 0;
            lock (_engines)
                _engines.Remove(_id);
            base.Dispose(disposing);
        }
    }
}
