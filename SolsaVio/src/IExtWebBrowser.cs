/*
 * Describes an embedded web browser that does not extend IControl. It is placed under an IControl
 * parent with Attach and carries its own position, visibility and focus members. Notifications
 * arrive as events, most prefixed Ax and many with their own argument classes. Commands cover
 * navigation, history, editing, printing, encoding, text size and dialogs. A panel can be laid
 * over it with AddBlocker and taken away with RemoveBlocker, with BlockerExist beside them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace SolsaVio
{
    public interface IExtWebBrowser
    {
        /// <summary>
        /// The AxWindowSet events report window geometry and resizability as separate int or bool
        /// value changes rather than one combined event.
        /// </summary>
        event EventHandler<AxWebBrowserWindowStateChangedEventArgs> AxWindowStateChanged;
        event EventHandler<AxWebBrowserIntValueChangedEventArgs> AxWindowSetWidth;
        event EventHandler<AxWebBrowserIntValueChangedEventArgs> AxWindowSetTop;
        event EventHandler<AxWebBrowserIntValueChangedEventArgs> AxWindowSetLeft;
        event EventHandler<AxWebBrowserIntValueChangedEventArgs> AxWindowSetHeight;
        event EventHandler<AxWebBrowserBoolValueChangedEventArgs> AxWindowSetResizable;
        event EventHandler<AxWebBrowserUpdatePageStatusEventArgs> AxUpdatePageStatus;
        event EventHandler<AxWebBrowserStringValueChangedEventArgs> StatusTextExtChanged;
        event EventHandler<AxWebBrowserStringValueChangedEventArgs> AxTitleChanged;
        event EventHandler<AxWebBrowserIntValueChangedEventArgs> AxSetSecureLockIcon;
        event EventHandler<AxWebBrowserIntValueChangedEventArgs> AxSetPhishingFilterStatus;
        event EventHandler<AxWebBrowserStringValueChangedEventArgs> AxPropertyChange;
        event EventHandler<AxWebBrowserBoolValueChangedEventArgs> AxPrivacyImpactedStateChange;
        event EventHandler<AxWebBrowserPDispValueChangedEventArgs> AxPrintTemplateTeardown;
        event EventHandler<AxWebBrowserPDispValueChangedEventArgs> AxPrintTemplateInstantiation;
        event EventHandler<AxWebBrowserBoolValueChangedEventArgs> AxOnVisible;
        event EventHandler<AxWebBrowserBoolValueChangedEventArgs> AxOnToolBar;
        event EventHandler<AxWebBrowserBoolValueChangedEventArgs> AxOnTheaterMode;
        event EventHandler<AxWebBrowserBoolValueChangedEventArgs> AxOnStatusBar;
        event EventHandler AxOnQuit;
        event EventHandler<AxWebBrowserBoolValueChangedEventArgs> AxOnMenuBar;
        event EventHandler<AxWebBrowserBoolValueChangedEventArgs> AxOnFullScreen;
        event EventHandler<AxWebBrowserNewWindow3EventArgs> AxNewWindow3;
        event EventHandler<AxWebBrowserNavigateComplete2EventArgs> AxNavigateComplete2;
        event EventHandler AxDownloadComplete;
        event EventHandler AxDownloadBegin;
        event EventHandler<AxWebBrowserCommandStateChangeEventArgs> AxCommandStateChange;
        event EventHandler<AxWebBrowserBeforeNavigate2EventArgs> AxBeforeNavigate2;
        /// <summary>
        /// BeforeNavigate and OpenDirectory share BrowserNavigateEventArgs, which is separate from
        /// AxBeforeNavigate2 and its own argument type.
        /// </summary>
        event EventHandler<BrowserNavigateEventArgs> BeforeNavigate;
        event EventHandler<WebBrowserNavigatedEventArgs> AxNavigated;
        event EventHandler<BrowserNavigateEventArgs> OpenDirectory;
        event EventHandler<ProgressChangedEventArgs> AxProgressChanged;
        event EventHandler WindowClosed;
        event EventHandler GotFocus;
        event EventHandler LostFocus;
        event EventHandler Refreash;
        /// <summary>
        /// Back and forward availability are pushed as events and can also be read through
        /// CanGoBack and CanGoForward.
        /// </summary>
        event EventHandler<CanGoBackStatusChangedEventArgs> CanGoBackStatusChanged;
        event EventHandler<CanGoForwardStatusChangedEventArgs> CanGoForwardStatusChanged;
        event EventHandler<NavigateErrorEventArgs> AxNavigateError;
        event EventHandler<ScriptErrorEventArgs> AxScriptError;
        event EventHandler<BrowserZoomChangingEventArgs> AxZoomChanging;
        event EventHandler AxZoomChanged;
        event EventHandler<System.Windows.Forms.KeyEventArgs> AxTranslateAccelerator;
        event EventHandler<AxWebBrowserDownloadNotifyEventArgs> AxDownloadNotify;
        event EventHandler AxPageLoadCompleted;

        /// <summary>
        /// Height, Width, Top and Left can be set, while Right and Bottom are get-only, so moving
        /// the browser means changing Top and Left and sizing it means changing Height and Width.
        /// </summary>
        bool Busy { get; }
        string Title { get; }
        string Cookie { get; set; }
        bool FullScreen { get; set; }
        int Height { get; set; }
        int Width { get; set; }
        int Top { get; set; }
        int Right { get; }
        int Bottom { get; }
        int Left { get; set; }
        int Application { get; }
        bool MenuBar { get; set; }
        bool Offline { get; set; }
        bool Silent { get; set; }
        bool StatusBar { get; set; }
        bool RegisterAsBrowser { get; set; }
        string StatusText { get; }
        bool ToolBar { get; set; }
        bool Visible { get; set; }
        bool CanGoBack { get; }
        bool CanGoForward { get; }
        bool CanCopy { get; }
        bool CanPaste { get; }
        bool CanSelectAll { get; }
        bool CanCut { get; }
        bool CanFind { get; }
        bool CustomizedDownload { get; set; }
        string Url { get; }
        bool ScrollBarsEnabled { get; set; }
        string DocumentInnerText { get; set; }
        WebBrowserEncryptionLevel EncryptionLevel { get; }
        /// <summary>
        /// Parent is a raw WinForms Control, even though Attach takes an IControl parent.
        /// </summary>
        Control Parent { get; }
        WebBrowserReadyState ReadyState { get; }
        float Zoom { get; set; }
        string SiteIconUri { get; }
        bool BlockerExist { get; }
        object ObjectForScripting { get; set; }

        /// <summary>
        /// Attach is the only member here that takes a parent, because Parent itself has no setter.
        /// </summary>
        void Attach(IControl parent);
        void Show();
        void Hide();
        void Focus();
        void BringToFront();
        void SendToBack();
        void Open();
        void Save();
        void SaveAs();
        void Close();
        void CreateShortCut();

        /// <summary>
        /// Text size is set and read as an AxWebBrowserTextSize value, while encoding is set and
        /// read as a plain string.
        /// </summary>
        void SetTextSize(AxWebBrowserTextSize size);
        AxWebBrowserTextSize GetTextSize();
        void SetEncoding(string encoding);
        void EmailUrl();
        string GetEncoding();

        void Cut();
        void Copy();
        void Paste();
        void Find();
        void Refresh();
        /// <summary>
        /// Refresh2 takes an int refresh level, unlike Refresh, which takes no argument.
        /// </summary>
        void Refresh2(int refreshLevel);
        void SelectAll();
        void ViewSource();
        void Navigate(string url);
        void GoBack();
        void GoForward();
        void GoHome();
        void Stop();
        void PrintPreview();
        void Print();
        void PageSetup();
        /// <summary>
        /// NavigateFromHistory takes an int index, and the three travel-log methods return lists of
        /// TravelItem for all, back and forward entries.
        /// </summary>
        void NavigateFromHistory(int index);
        void ShowPropertyDialog();
        void InternetSetttingDialog();

        List<TravelItem> GetAllTravelLogs();
        List<TravelItem> GetBackTravelLogs();
        List<TravelItem> GetForwardTravelLogs();

        /// <summary>
        /// RemoveBlocker takes no argument, so the caller does not name the panel to remove.
        /// </summary>
        void AddBlocker(IPanel blocker);
        void RemoveBlocker();

        /// <summary>
        /// Both lookups take a name and a default of the result type. GetThumb takes the wanted
        /// width and height as ints.
        /// </summary>
        Color GetAppColor(string name, Color defaultValue);
        Image GetAppImage(string name, Image defaultImage);
        Image GetThumb(int iWidth, int iHeight);

        void Update();
        void Destroy();
    }
}
