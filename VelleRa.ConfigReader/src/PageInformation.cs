/*
 * Pairs a page URL with a page title; the constructor sets both once and the properties only read
 * them, so the values stay fixed after construction.
 */
namespace VelleRa.ConfigReader
{
    public class PageInformation
    {
        private string _pageUrl = null;
        private string _pageTitle = null;

        #region Props
        public string PageUrl
        {
            get
            {
                return _pageUrl;
            }
        } // PageUrl()
        public string PageTitle
        {
            get
            {
                return _pageTitle;
            }
        } // PageTitle()
        #endregion

        /// <summary>
        /// Accepts null or empty strings for either value without checking.
        /// </summary>
        public PageInformation(string pageUrl, string pageTitle)
        {
            _pageUrl = pageUrl;
            _pageTitle = pageTitle;
        }
    }
} // namespace VelleRa.ConfigReader
