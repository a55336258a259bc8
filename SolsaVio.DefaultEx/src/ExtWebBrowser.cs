using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using BrowserEngine;

namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// The embedded browser behind IExtWebBrowser: hosts the browser engine and passes its events on
    /// as the Ax* events, with this wrapper as sender; adds its own events (BeforeNavigate,
    /// OpenDirectory, CanGoBack/ForwardStatusChanged, Refreash, zoom, focus, WindowClosed), the
    /// blocker panel over the page, and custom downloads (on unless switched off).
    /// </summary>
    public class ExtWebBrowser : UserControl, IExtWebBrowser
    {
        private WebEngine _engine;
        /// <summary>The panel laid over the top of the page by AddBlocker, or null.</summary>
        private Control _blocker;
        private bool _customizedDownload = true;
        private bool _fullScreen, _menuBar, _statusBar, _toolBar;
        private EventHandler _gotFocus, _lostFocus;

        public ExtWebBrowser(string name)
        {
            Name = name;
            _engine = new WebEngine();
            _engine.Dock = DockStyle.Fill;
            _engine.BeforeNavigate += OnEngineBeforeNavigate;
            _engine.NavigateComplete += OnEngineNavigateComplete;
            _engine.DocumentComplete += OnEngineDocumentComplete;
            _engine.TitleChange += OnEngineTitleChange;
            _engine.StatusTextChange += OnEngineStatusTextChange;
            _engine.ProgressChange += OnEngineProgressChange;
            _engine.DownloadBegin += OnEngineDownloadBegin;
            _engine.DownloadComplete += OnEngineDownloadComplete;
            _engine.CommandStateChange += OnEngineCommandStateChange;
            _engine.NewWindow += OnEngineNewWindow;
            _engine.NavigateError += OnEngineNavigateError;
            _engine.FileDownload += OnEngineFileDownload;
            _engine.TranslateAccelerator += OnEngineTranslateAccelerator;
            _engine.Enter += OnEngineEnter;
            _engine.Leave += OnEngineLeave;
            Controls.Add(_engine);
        }

        #region Events

        public event EventHandler<AxWebBrowserWindowStateChangedEventArgs> AxWindowStateChanged;
        public event EventHandler<AxWebBrowserIntValueChangedEventArgs> AxWindowSetWidth;
        public event EventHandler<AxWebBrowserIntValueChangedEventArgs> AxWindowSetTop;
        public event EventHandler<AxWebBrowserIntValueChangedEventArgs> AxWindowSetLeft;
        public event EventHandler<AxWebBrowserIntValueChangedEventArgs> AxWindowSetHeight;
        public event EventHandler<AxWebBrowserBoolValueChangedEventArgs> AxWindowSetResizable;
        public event EventHandler<AxWebBrowserUpdatePageStatusEventArgs> AxUpdatePageStatus;
        public event EventHandler<AxWebBrowserStringValueChangedEventArgs> StatusTextExtChanged;
        public event EventHandler<AxWebBrowserStringValueChangedEventArgs> AxTitleChanged;
        public event EventHandler<AxWebBrowserIntValueChangedEventArgs> AxSetSecureLockIcon;
        public event EventHandler<AxWebBrowserIntValueChangedEventArgs> AxSetPhishingFilterStatus;
        public event EventHandler<AxWebBrowserStringValueChangedEventArgs> AxPropertyChange;
        public event EventHandler<AxWebBrowserBoolValueChangedEventArgs> AxPrivacyImpactedStateChange;
        public event EventHandler<AxWebBrowserPDispValueChangedEventArgs> AxPrintTemplateTeardown;
        public event EventHandler<AxWebBrowserPDispValueChangedEventArgs> AxPrintTemplateInstantiation;
        public event EventHandler<AxWebBrowserBoolValueChangedEventArgs> AxOnVisible;
        public event EventHandler<AxWebBrowserBoolValueChangedEventArgs> AxOnToolBar;
        public event EventHandler<AxWebBrowserBoolValueChangedEventArgs> AxOnTheaterMode;
        public event EventHandler<AxWebBrowserBoolValueChangedEventArgs> AxOnStatusBar;
        public event EventHandler AxOnQuit;
        public event EventHandler<AxWebBrowserBoolValueChangedEventArgs> AxOnMenuBar;
        public event EventHandler<AxWebBrowserBoolValueChangedEventArgs> AxOnFullScreen;
        public event EventHandler<AxWebBrowserNewWindow3EventArgs> AxNewWindow3;
        public event EventHandler<AxWebBrowserNavigateComplete2EventArgs> AxNavigateComplete2;
        public event EventHandler AxDownloadComplete;
        public event EventHandler AxDownloadBegin;
        public event EventHandler<AxWebBrowserCommandStateChangeEventArgs> AxCommandStateChange;
        public event EventHandler<AxWebBrowserBeforeNavigate2EventArgs> AxBeforeNavigate2;
        public event EventHandler<BrowserNavigateEventArgs> BeforeNavigate;
        public event EventHandler<WebBrowserNavigatedEventArgs> AxNavigated;
        public event EventHandler<BrowserNavigateEventArgs> OpenDirectory;
        public event EventHandler<ProgressChangedEventArgs> AxProgressChanged;
        public event EventHandler WindowClosed;
        public event EventHandler Refreash;
        public event EventHandler<CanGoBackStatusChangedEventArgs> CanGoBackStatusChanged;
        public event EventHandler<CanGoForwardStatusChangedEventArgs> CanGoForwardStatusChanged;
        public event EventHandler<NavigateErrorEventArgs> AxNavigateError;
        public event EventHandler<ScriptErrorEventArgs> AxScriptError;
        public event EventHandler<BrowserZoomChangingEventArgs> AxZoomChanging;
        public event EventHandler AxZoomChanged;
        public event EventHandler<KeyEventArgs> AxTranslateAccelerator;
        public event EventHandler<AxWebBrowserDownloadNotifyEventArgs> AxDownloadNotify;
        public event EventHandler AxPageLoadCompleted;

        /// <summary>
        /// Focus entering or leaving the page (the engine's view), not this wrapper alone.
        /// </summary>
        event EventHandler IExtWebBrowser.GotFocus
        {
            add { _gotFocus += value; }
            remove { _gotFocus -= value; }
        }

        event EventHandler IExtWebBrowser.LostFocus
        {
            add { _lostFocus += value; }
            remove { _lostFocus -= value; }
        }

        #endregion

        #region Engine events

        /// <summary>
        /// The raw event first, then the wrapper's own form starting from its decision; what the
        /// last handler decides goes back to the engine. A local directory is not navigated to:
        /// OpenDirectory is raised in its place.
        /// </summary>
        private void OnEngineBeforeNavigate(object sender, NavigatingEventArgs e)
        {
            AxWebBrowserBeforeNavigate2EventArgs ax = new AxWebBrowserBeforeNavigate2EventArgs(e.Url, e.TargetFrameName);
            if (AxBeforeNavigate2 != null)
                AxBeforeNavigate2(this, ax);
            BrowserNavigateEventArgs args = new BrowserNavigateEventArgs(e.Url);
            args.Cancel = ax.Cancel;
            if (BeforeNavigate != null)
                BeforeNavigate(this, args);
            e.Cancel = args.Cancel;

            Uri uri;
            if (!e.Cancel && Uri.TryCreate(e.Url, UriKind.Absolute, out uri) && uri.IsFile && Directory.Exists(uri.LocalPath))
            {
                e.Cancel = true;
                if (OpenDirectory != null)
                    OpenDirectory(this, new BrowserNavigateEventArgs(e.Url));
            }
        }

        private void OnEngineNavigateComplete(object sender, UrlEventArgs e)
        {
            if (AxNavigateComplete2 != null)
                AxNavigateComplete2(this, new AxWebBrowserNavigateComplete2EventArgs(e.Url));
            if (AxNavigated != null)
                AxNavigated(this, new WebBrowserNavigatedEventArgs(new Uri(e.Url)));
        }

        private void OnEngineDocumentComplete(object sender, UrlEventArgs e)
        {
            if (AxPageLoadCompleted != null)
                AxPageLoadCompleted(this, EventArgs.Empty);
        }

        private void OnEngineTitleChange(object sender, TextEventArgs e)
        {
            if (AxTitleChanged != null)
                AxTitleChanged(this, new AxWebBrowserStringValueChangedEventArgs(e.Text));
        }

        private void OnEngineStatusTextChange(object sender, TextEventArgs e)
        {
            if (StatusTextExtChanged != null)
                StatusTextExtChanged(this, new AxWebBrowserStringValueChangedEventArgs(e.Text));
        }

        private void OnEngineProgressChange(object sender, ProgressEventArgs e)
        {
            if (AxProgressChanged != null)
                AxProgressChanged(this, new ProgressChangedEventArgs(e.Progress, e.ProgressMax));
        }

        private void OnEngineDownloadBegin(object sender, EventArgs e)
        {
            if (AxDownloadBegin != null)
                AxDownloadBegin(this, EventArgs.Empty);
        }

        private void OnEngineDownloadComplete(object sender, EventArgs e)
        {
            if (AxDownloadComplete != null)
                AxDownloadComplete(this, EventArgs.Empty);
        }

        private void OnEngineCommandStateChange(object sender, CommandStateEventArgs e)
        {
            if (AxCommandStateChange != null)
                AxCommandStateChange(this, new AxWebBrowserCommandStateChangeEventArgs(e.Command, e.Enable));
            if (e.Command == WebEngine.CommandBack && CanGoBackStatusChanged != null)
                CanGoBackStatusChanged(this, new CanGoBackStatusChangedEventArgs(e.Enable));
            if (e.Command == WebEngine.CommandForward && CanGoForwardStatusChanged != null)
                CanGoForwardStatusChanged(this, new CanGoForwardStatusChangedEventArgs(e.Enable));
        }

        /// <summary>
        /// The host cancels the new window or hands back in ppDisp the Application of the browser
        /// that is to show it; the engine loads the page there.
        /// </summary>
        private void OnEngineNewWindow(object sender, NewWindowEventArgs e)
        {
            AxWebBrowserNewWindow3EventArgs ax = new AxWebBrowserNewWindow3EventArgs(e.Flags, e.Url, e.UrlContext);
            if (AxNewWindow3 != null)
                AxNewWindow3(this, ax);
            e.Cancel = ax.Cancel;
            e.ppDisp = ax.ppDisp;
        }

        private void OnEngineNavigateError(object sender, NavigationErrorEventArgs e)
        {
            NavigateErrorEventArgs args = new NavigateErrorEventArgs(e.StatusCode.ToString(), e.Message, e.Url, e.TargetFrameName);
            if (AxNavigateError != null)
                AxNavigateError(this, args);
            e.Cancel = args.Cancel;
        }

        /// <summary>
        /// With CustomizedDownload the host is asked first; cancelling means it runs the download
        /// itself.
        /// </summary>
        private void OnEngineFileDownload(object sender, FileDownloadEventArgs e)
        {
            if (!_customizedDownload)
                return;
            AxWebBrowserDownloadNotifyEventArgs args = new AxWebBrowserDownloadNotifyEventArgs(e.Url, _engine.Cookie);
            if (AxDownloadNotify != null)
                AxDownloadNotify(this, args);
            e.Cancel = args.Cancel;
        }

        /// <summary>
        /// An F5 nobody took makes the engine reload the page itself: that is Refreash.
        /// </summary>
        private void OnEngineTranslateAccelerator(object sender, KeyEventArgs e)
        {
            if (AxTranslateAccelerator != null)
                AxTranslateAccelerator(this, e);
            if (!e.Handled && e.KeyCode == Keys.F5 && Refreash != null)
                Refreash(this, EventArgs.Empty);
        }

        private void OnEngineEnter(object sender, EventArgs e)
        {
            if (_gotFocus != null)
                _gotFocus(this, EventArgs.Empty);
        }

        private void OnEngineLeave(object sender, EventArgs e)
        {
            if (_lostFocus != null)
                _lostFocus(this, EventArgs.Empty);
        }

        #endregion

        #region Properties

        public bool Busy
        {
            get { return _engine.Busy; }
        }

        public string Title
        {
            get { return _engine.LocationName; }
        }

        public string Cookie
        {
            get { return _engine.Cookie; }
            set { _engine.Cookie = value; }
        }

        public bool FullScreen
        {
            get { return _fullScreen; }
            set
            {
                _fullScreen = value;
                if (AxOnFullScreen != null)
                    AxOnFullScreen(this, new AxWebBrowserBoolValueChangedEventArgs(value));
            }
        }

        /// <summary>
        /// The Application of the engine: hand it back in AxNewWindow3's ppDisp to have the new
        /// window shown in this browser.
        /// </summary>
        public int Application
        {
            get { return _engine.Application; }
        }

        public bool MenuBar
        {
            get { return _menuBar; }
            set
            {
                _menuBar = value;
                if (AxOnMenuBar != null)
                    AxOnMenuBar(this, new AxWebBrowserBoolValueChangedEventArgs(value));
            }
        }

        public bool Offline
        {
            get { return _engine.Offline; }
            set { _engine.Offline = value; }
        }

        /// <summary>
        /// Kept only: the engine shows no dialogs of its own to silence.
        /// </summary>
        public bool Silent { get; set; }

        public bool StatusBar
        {
            get { return _statusBar; }
            set
            {
                _statusBar = value;
                if (AxOnStatusBar != null)
                    AxOnStatusBar(this, new AxWebBrowserBoolValueChangedEventArgs(value));
            }
        }

        /// <summary>
        /// Kept only: every engine of this process can already be handed back in ppDisp.
        /// </summary>
        public bool RegisterAsBrowser { get; set; }

        public string StatusText
        {
            get { return _engine.StatusText; }
        }

        public bool ToolBar
        {
            get { return _toolBar; }
            set
            {
                _toolBar = value;
                if (AxOnToolBar != null)
                    AxOnToolBar(this, new AxWebBrowserBoolValueChangedEventArgs(value));
            }
        }

        public bool CanGoBack
        {
            get { return _engine.CanGoBack; }
        }

        public bool CanGoForward
        {
            get { return _engine.CanGoForward; }
        }

        public bool CanCopy
        {
            get { return _engine.CanCopy; }
        }

        /// <summary>
        /// The page is read-only, so nothing can be pasted into or cut from it.
        /// </summary>
        public bool CanPaste
        {
            get { return false; }
        }

        public bool CanSelectAll
        {
            get { return _engine.CanSelectAll; }
        }

        public bool CanCut
        {
            get { return false; }
        }

        /// <summary>
        /// The engine has no find dialog.
        /// </summary>
        public bool CanFind
        {
            get { return false; }
        }

        /// <summary>
        /// On unless switched off, so the host's download list gets every download.
        /// </summary>
        public bool CustomizedDownload
        {
            get { return _customizedDownload; }
            set { _customizedDownload = value; }
        }

        public string Url
        {
            get { return _engine.LocationUrl; }
        }

        public bool ScrollBarsEnabled
        {
            get { return _engine.ScrollBarsEnabled; }
            set { _engine.ScrollBarsEnabled = value; }
        }

        /// <summary>
        /// Reads the page's text; writing replaces the shown document with the given HTML, at the
        /// same address.
        /// </summary>
        public string DocumentInnerText
        {
            get { return _engine.BodyText; }
            set { _engine.WriteDocument(value); }
        }

        /// <summary>
        /// The engine loads file: and http pages only, none of them encrypted.
        /// </summary>
        public WebBrowserEncryptionLevel EncryptionLevel
        {
            get { return _engine.HasDocument ? WebBrowserEncryptionLevel.Insecure : WebBrowserEncryptionLevel.Unknown; }
        }

        public WebBrowserReadyState ReadyState
        {
            get { return _engine.ReadyState; }
        }

        /// <summary>
        /// A factor: 1 shows the page at 100%. AxZoomChanging may change the new value before it is
        /// applied.
        /// </summary>
        public float Zoom
        {
            get { return _engine.Zoom; }
            set
            {
                BrowserZoomChangingEventArgs e = new BrowserZoomChangingEventArgs(_engine.Zoom, value);
                if (AxZoomChanging != null)
                    AxZoomChanging(this, e);
                _engine.Zoom = e.NewZoom;
                if (AxZoomChanged != null)
                    AxZoomChanged(this, EventArgs.Empty);
            }
        }

        public string SiteIconUri
        {
            get { return _engine.SiteIconUri; }
        }

        public bool BlockerExist
        {
            get { return _blocker != null; }
        }

        /// <summary>
        /// Kept only: no script runs in the page to call it.
        /// </summary>
        public object ObjectForScripting { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Fills the given control; attaching again moves the browser to the new host.
        /// </summary>
        public void Attach(IControl parent)
        {
            Dock = DockStyle.Fill;
            parent.Controls.Add(this);
        }

        void IExtWebBrowser.Focus()
        {
            _engine.FocusPage();
        }

        public void Open()
        {
            _engine.OpenFile();
        }

        public void Save()
        {
            _engine.SaveAs();
        }

        public void SaveAs()
        {
            _engine.SaveAs();
        }

        /// <summary>
        /// Tells the host that the page's window is to close (window.close()); the host removes it.
        /// </summary>
        public void Close()
        {
            if (WindowClosed != null)
                WindowClosed(this, EventArgs.Empty);
        }

        public void CreateShortCut()
        {
            _engine.CreateShortcut();
        }

        public void SetTextSize(AxWebBrowserTextSize size)
        {
            _engine.TextSize = (int)size;
        }

        public AxWebBrowserTextSize GetTextSize()
        {
            return (AxWebBrowserTextSize)_engine.TextSize;
        }

        public void SetEncoding(string encoding)
        {
            _engine.Encoding = encoding;
        }

        /// <summary>
        /// Would hand the page to the mail program, which does not exist here.
        /// </summary>
        public void EmailUrl()
        {
        }

        public string GetEncoding()
        {
            return _engine.Encoding;
        }

        public void Cut()
        {
        }

        public void Copy()
        {
            _engine.Copy();
        }

        public void Paste()
        {
        }

        public void Find()
        {
        }

        void IExtWebBrowser.Refresh()
        {
            Refresh2(0);
        }

        /// <summary>
        /// The engine keeps no cache, so every level loads the page again. Asked by the host, it
        /// raises no Refreash: the host decides what goes with it (BrowserTabPage keeps the popup
        /// info bar when it reloads a page to let its popup through).
        /// </summary>
        public void Refresh2(int refreshLevel)
        {
            _engine.Reload();
        }

        public void SelectAll()
        {
            _engine.SelectAll();
        }

        public void ViewSource()
        {
            _engine.ShowSource();
        }

        public void Navigate(string url)
        {
            _engine.Navigate(url);
        }

        public void GoBack()
        {
            _engine.GoBack();
        }

        public void GoForward()
        {
            _engine.GoForward();
        }

        public void GoHome()
        {
            _engine.GoHome();
        }

        public void Stop()
        {
            _engine.Stop();
        }

        /// <summary>
        /// Printing is not part of the engine stand-in.
        /// </summary>
        public void PrintPreview()
        {
        }

        public void Print()
        {
        }

        public void PageSetup()
        {
        }

        public void NavigateFromHistory(int index)
        {
            _engine.GoToTravelEntry(index);
        }

        /// <summary>
        /// IE's page properties and internet settings dialogs have no counterpart here.
        /// </summary>
        public void ShowPropertyDialog()
        {
        }

        public void InternetSetttingDialog()
        {
        }

        /// <summary>
        /// Oldest first, the current page included.
        /// </summary>
        public List<TravelItem> GetAllTravelLogs()
        {
            List<TravelItem> items = new List<TravelItem>();
            foreach (TravelEntry entry in _engine.TravelLog)
                items.Add(new TravelItem(entry.Title, entry.Url));
            return items;
        }

        /// <summary>
        /// The pages behind the current one, the nearest first.
        /// </summary>
        public List<TravelItem> GetBackTravelLogs()
        {
            List<TravelItem> all = GetAllTravelLogs();
            List<TravelItem> items = new List<TravelItem>();
            for (int i = _engine.TravelIndex - 1; i >= 0; i--)
                items.Add(all[i]);
            return items;
        }

        /// <summary>
        /// The pages ahead of the current one, the nearest first.
        /// </summary>
        public List<TravelItem> GetForwardTravelLogs()
        {
            List<TravelItem> all = GetAllTravelLogs();
            return all.GetRange(_engine.TravelIndex + 1, all.Count - _engine.TravelIndex - 1);
        }

        /// <summary>
        /// The panel takes the top of the page, which shrinks below it; a blocker already there is
        /// taken away first.
        /// </summary>
        public void AddBlocker(IPanel blocker)
        {
            RemoveBlocker();
            _blocker = (Control)blocker;
            _blocker.Dock = DockStyle.Top;
            Controls.Add(_blocker);
            _engine.BringToFront();
        }

        /// <summary>
        /// The panel is only taken out; it belongs to whoever added it.
        /// </summary>
        public void RemoveBlocker()
        {
            if (_blocker == null)
                return;
            Controls.Remove(_blocker);
            _blocker = null;
        }

        /// <summary>
        /// The theme has no element of the browser's own, so every name falls back to the default.
        /// </summary>
        public Color GetAppColor(string name, Color defaultValue)
        {
            return defaultValue;
        }

        public Image GetAppImage(string name, Image defaultImage)
        {
            return defaultImage;
        }

        public Image GetThumb(int iWidth, int iHeight)
        {
            Bitmap thumb = new Bitmap(iWidth, iHeight);
            using (Bitmap page = _engine.Snapshot())
            using (Graphics g = Graphics.FromImage(thumb))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(page, 0, 0, iWidth, iHeight);
            }
            return thumb;
        }

        public void Destroy()
        {
            Dispose();
        }

        #endregion
    }
}
