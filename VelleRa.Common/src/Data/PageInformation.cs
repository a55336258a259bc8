using System;

namespace VelleRa.Common
{
    /// <summary>
    /// The address and title of a browser page.
    /// </summary>
    [Serializable]
    public class PageInformation
    {
        private string _pageUrl;
        private string _pageTitle;

        public PageInformation(string pageUrl, string pageTitle)
        {
            _pageUrl = pageUrl;
            _pageTitle = pageTitle;
        }

        public string PageUrl { get { return _pageUrl; } }
        public string PageTitle { get { return _pageTitle; } }
    }
}
