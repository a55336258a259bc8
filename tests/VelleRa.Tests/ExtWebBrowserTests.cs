using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using SolsaVio;
using SolsaVio.DefaultEx;
using Xunit;

namespace VelleRa.Tests
{
    /// <summary>
    /// The browser made by the default factory, on local pages: the navigation events in their
    /// order, the back/forward state, a navigation its handler cancels.
    /// </summary>
    public class ExtWebBrowserTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "extwebbrowser-" + Guid.NewGuid().ToString("N"));
        private readonly IUIFactory _factory = new UIFactory("A8117C4F-1A97-4598-86E6-40D54932D37A", "1");
        private readonly UiThread _ui = new UiThread();

        public ExtWebBrowserTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            _ui.Dispose();
            Directory.Delete(_dir, true);
        }

        private string Page(string name, string title)
        {
            string path = Path.Combine(_dir, name);
            File.WriteAllText(path, "<html><head><title>" + title + "</title></head><body><p>" + title + "</p></body></html>");
            return new Uri(path).AbsoluteUri;
        }

        /// <summary>A browser made on the UI thread.</summary>
        private IExtWebBrowser Create()
        {
            IExtWebBrowser browser = null;
            _ui.Run(delegate() { browser = _factory.CreateExtWebBrowser("browser"); });
            return browser;
        }

        /// <summary>Navigates on the UI thread and runs its messages until the page has loaded.</summary>
        private void Load(IExtWebBrowser browser, Action navigate)
        {
            bool loaded = false;
            EventHandler done = delegate { loaded = true; };
            browser.AxPageLoadCompleted += done;
            _ui.Run(navigate);
            _ui.WaitFor(() => loaded);
            browser.AxPageLoadCompleted -= done;
            Assert.True(loaded, "page not loaded: " + browser.Url);
        }

        [Fact]
        public void NavigationRaisesBeforeNavigateCompleteAndTitleInOrder()
        {
            string url = Page("a.html", "Page A");
            IExtWebBrowser browser = Create();
            List<string> events = new List<string>();
            browser.AxBeforeNavigate2 += delegate(object s, AxWebBrowserBeforeNavigate2EventArgs e) { events.Add("before " + e.Url); };
            browser.AxNavigateComplete2 += delegate(object s, AxWebBrowserNavigateComplete2EventArgs e) { events.Add("complete " + e.Url); };
            browser.AxTitleChanged += delegate(object s, AxWebBrowserStringValueChangedEventArgs e) { events.Add("title " + e.Value); };
            browser.AxPageLoadCompleted += delegate { events.Add("loaded"); };

            Load(browser, delegate { browser.Navigate(url); });

            Assert.Equal(new[] { "before " + url, "complete " + url, "title Page A", "loaded" }, events);
            Assert.Equal("Page A", browser.Title);
            Assert.Equal(WebBrowserReadyState.Complete, browser.ReadyState);
            Assert.Contains(_factory.CreateHistoryObject().GetAll(), h => h.Url == url && h.Title == "Page A");
            _ui.Run(browser.Destroy);
        }

        [Fact]
        public void BackAndForwardFollowTheVisitedPages()
        {
            string a = Page("a.html", "Page A"), b = Page("b.html", "Page B");
            IExtWebBrowser browser = Create();
            bool canGoForward = false;
            browser.CanGoForwardStatusChanged += delegate(object s, CanGoForwardStatusChangedEventArgs e) { canGoForward = e.CanGoForward; };

            Load(browser, delegate { browser.Navigate(a); });
            Assert.False(browser.CanGoBack);
            Load(browser, delegate { browser.Navigate(b); });
            Assert.True(browser.CanGoBack);
            Assert.False(browser.CanGoForward);

            Load(browser, browser.GoBack);
            Assert.Equal(a, browser.Url);
            Assert.True(browser.CanGoForward && canGoForward);
            Assert.Equal("Page B", browser.GetForwardTravelLogs()[0].Title);

            Load(browser, browser.GoForward);
            Assert.Equal(b, browser.Url);
            Assert.False(browser.CanGoForward || canGoForward);
            _ui.Run(browser.Destroy);
        }

        [Fact]
        public void NavigationCancelledByItsHandlerLeavesThePage()
        {
            string a = Page("a.html", "Page A"), b = Page("b.html", "Page B");
            IExtWebBrowser browser = Create();
            Load(browser, delegate { browser.Navigate(a); });
            bool completed = false;
            browser.AxNavigateComplete2 += delegate { completed = true; };
            browser.BeforeNavigate += delegate(object s, BrowserNavigateEventArgs e) { e.Cancel = e.Url == b; };

            _ui.Run(delegate()
            {
                browser.Navigate(b);
                for (int i = 0; i < 20; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
            });

            Assert.False(completed || browser.Busy);
            Assert.Equal(a, browser.Url);
            Assert.Equal("Page A", browser.Title);
            Assert.False(browser.CanGoBack);
            _ui.Run(browser.Destroy);
        }
    }
}
