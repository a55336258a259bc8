using System;
using System.Collections.Specialized;
using System.Web;

namespace VelleRa.Common
{
    /// <summary>
    /// Splits an absolute address into its parts; QueryString holds its decoded query parameters
    /// (names compared without case; a missing name gives null).
    /// </summary>
    public class UrlResolver
    {
        private Uri _uri;
        private NameValueCollection _queryString;

        public UrlResolver(string url)
        {
            if (!string.IsNullOrEmpty(url) && Uri.TryCreate(url, UriKind.Absolute, out _uri))
            {
                _queryString = HttpUtility.ParseQueryString(_uri.Query);
            }
            else
            {
                _uri = null;
                _queryString = new NameValueCollection(StringComparer.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// True when the address is a well-formed absolute address.
        /// </summary>
        public bool IsValid
        {
            get { return _uri != null; }
        }

        public NameValueCollection QueryString
        {
            get { return _queryString; }
        }
    }
}
