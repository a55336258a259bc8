// Part of the browser engine stand-in (see WebEngine.cs): what the engine takes from a page's
// HTML in place of rendering it: its title, its text, its links, its icon, and the window.open
// calls of its scripts.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace BrowserEngine
{
    /// <summary>A link of a page: its text, its absolute address, whether it opens a new window.</summary>
    public class PageLink
    {
        public string Text { get; private set; }
        public string Url { get; private set; }
        public bool NewWindow { get; private set; }

        public PageLink(string text, string url, bool newWindow)
        {
            Text = text;
            Url = url;
            NewWindow = newWindow;
        }
    }

    internal class HtmlPage
    {
        private const RegexOptions Opts = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        private static readonly Regex TitleRx = new Regex(@"<title[^>]*>(.*?)</title>", Opts);
        private static readonly Regex AnchorRx = new Regex(@"<a\s([^>]*?)href\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+))([^>]*)>(.*?)</a>", Opts);
        private static readonly Regex TargetRx = new Regex(@"target\s*=\s*[""']?_(blank|new)", Opts);
        private static readonly Regex IconRx = new Regex(@"<link[^>]*rel\s*=\s*[""']?(?:shortcut\s+)?icon[^>]*>", Opts);
        private static readonly Regex HrefRx = new Regex(@"href\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+))", Opts);
        private static readonly Regex ScriptRx = new Regex(@"<script[^>]*>(.*?)</script>", Opts);
        private static readonly Regex WindowOpenRx = new Regex(@"window\.open\s*\(\s*(['""])([^'""]*)\1", Opts);
        private static readonly Regex DropRx = new Regex(@"<!--.*?-->|<script[^>]*>.*?</script>|<style[^>]*>.*?</style>|<head[^>]*>.*?</head>|<title[^>]*>.*?</title>", Opts);
        private static readonly Regex BreakRx = new Regex(@"<br[^>]*>|</?(p|div|h[1-6]|tr|table|ul|ol|pre|blockquote|hr|dl|dt|dd|form|center)(\s[^>]*)?/?>", Opts);
        private static readonly Regex ItemRx = new Regex(@"<li(\s[^>]*)?>", Opts);
        private static readonly Regex CellRx = new Regex(@"<t[dh](\s[^>]*)?>", Opts);
        private static readonly Regex TagRx = new Regex(@"<[^>]*>", Opts);
        private static readonly Regex CharsetRx = new Regex(@"<meta[^>]+charset\s*=\s*[""']?([\w-]+)", Opts);
        private static readonly Regex SpacesRx = new Regex(@"[ \t\f\v\u00a0]+");

        public string Title = string.Empty;
        public string Text = string.Empty;
        public string IconHref;
        public List<PageLink> Links = new List<PageLink>();
        public List<string> Popups = new List<string>();

        /// <summary>The charset a page declares in a meta element, or null.</summary>
        public static string DeclaredCharset(byte[] data)
        {
            string head = Encoding.ASCII.GetString(data, 0, Math.Min(data.Length, 4096));
            Match m = CharsetRx.Match(head);
            return m.Success ? m.Groups[1].Value : null;
        }

        public static HtmlPage Parse(string html, Uri baseUri, bool isHtml)
        {
            HtmlPage page = new HtmlPage();
            if (!isHtml)
            {
                page.Text = html.Replace("\r\n", "\n").Replace("\n", "\r\n");
                return page;
            }

            Match m = TitleRx.Match(html);
            if (m.Success)
                page.Title = Clean(m.Groups[1].Value);

            m = IconRx.Match(html);
            if (m.Success)
            {
                Match href = HrefRx.Match(m.Value);
                if (href.Success)
                    page.IconHref = WebUtility.HtmlDecode(href.Groups[1].Value + href.Groups[2].Value + href.Groups[3].Value);
            }

            foreach (Match a in AnchorRx.Matches(html))
            {
                string href = WebUtility.HtmlDecode(a.Groups[2].Value + a.Groups[3].Value + a.Groups[4].Value).Trim();
                string url = Resolve(baseUri, href);
                if (url == null)
                    continue;
                string text = Clean(a.Groups[6].Value);
                bool newWindow = TargetRx.IsMatch(a.Groups[1].Value + a.Groups[5].Value);
                page.Links.Add(new PageLink(text.Length > 0 ? text : url, url, newWindow));
            }

            foreach (Match s in ScriptRx.Matches(html))
            {
                foreach (Match w in WindowOpenRx.Matches(s.Groups[1].Value))
                {
                    string url = Resolve(baseUri, WebUtility.HtmlDecode(w.Groups[2].Value));
                    if (url != null)
                        page.Popups.Add(url);
                }
            }

            string body = DropRx.Replace(html, " ");
            body = BreakRx.Replace(body, "\n");
            body = ItemRx.Replace(body, "\n\u2022 ");
            body = CellRx.Replace(body, " ");
            body = WebUtility.HtmlDecode(TagRx.Replace(body, string.Empty));
            StringBuilder sb = new StringBuilder();
            bool blank = true;
            foreach (string raw in body.Replace("\r", string.Empty).Split('\n'))
            {
                string line = SpacesRx.Replace(raw, " ").Trim();
                if (line.Length == 0)
                {
                    // Runs of empty lines become one.
                    if (!blank)
                        sb.Append("\r\n");
                    blank = true;
                    continue;
                }
                sb.Append(line).Append("\r\n");
                blank = false;
            }
            page.Text = sb.ToString().TrimEnd();
            return page;
        }

        /// <summary>The absolute address of a link, or null for script, mail and same-page links.</summary>
        private static string Resolve(Uri baseUri, string href)
        {
            if (href.Length == 0 || href.StartsWith("#") || href.StartsWith("javascript:", StringComparison.OrdinalIgnoreCase)
                || href.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase))
                return null;
            Uri uri;
            if (baseUri != null && baseUri.Scheme != "about" ? Uri.TryCreate(baseUri, href, out uri) : Uri.TryCreate(href, UriKind.Absolute, out uri))
                return uri.AbsoluteUri;
            return null;
        }

        private static string Clean(string fragment)
        {
            return SpacesRx.Replace(WebUtility.HtmlDecode(TagRx.Replace(fragment, string.Empty)).Replace('\r', ' ').Replace('\n', ' '), " ").Trim();
        }
    }
}
