using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

using Kumaraji.Xml.Stxd;
using VelleRa.Base;

namespace VelleRa.Common
{
    /// <summary>
    /// The reply of a request sent with GetCookieAndXmlStream: its body and the cookies it set.
    /// </summary>
    public class RequestResult
    {
        private CookieCollection _responseCookie;
        private Stream _responseStream;

        public RequestResult(CookieCollection responseCookie, Stream responseStream)
        {
            _responseCookie = responseCookie;
            _responseStream = responseStream;
        }

        public CookieCollection ResponseCookie
        {
            get { return _responseCookie; }
        }

        public Stream ResponseStream
        {
            get { return _responseStream; }
        }
    }

    /// <summary>
    /// Talks to the platform's services over HTTP. A request with an XML document is POSTed
    /// with the document as its UTF-8 body; one without is a GET. The cookies given are sent
    /// with it. On any failure (no connection, an HTTP error) the error is logged and the result
    /// is null.
    /// </summary>
    public static class HttpClient
    {
        private const string XmlContentType = "text/xml; charset=utf-8";

        public static Stream GetXmlStream(string url, IXmlDocument document)
        {
            return GetXmlStream(url, null, document);
        }

        public static Stream GetXmlStream(string url, CookieCollection cookie)
        {
            return GetXmlStream(url, cookie, null);
        }

        /// <summary>
        /// The reply body, read whole into memory.
        /// </summary>
        public static Stream GetXmlStream(string url, CookieCollection cookie, IXmlDocument document)
        {
            RequestResult result = GetCookieAndXmlStream(url, cookie, document);
            return result == null ? null : result.ResponseStream;
        }

        /// <summary>
        /// The reply body with the cookies of the reply.
        /// </summary>
        public static RequestResult GetCookieAndXmlStream(string url, CookieCollection cookie, IXmlDocument document)
        {
            try
            {
                string contentType;
                CookieCollection responseCookie;
                byte[] body = Send(url, cookie, document, out contentType, out responseCookie);
                return new RequestResult(responseCookie, new MemoryStream(body));
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(string.Format("{0}: {1}", url, ex));
                return null;
            }
        }

        /// <summary>
        /// Fetches pushed resources: the reply is a multipart body, one part per resource.
        /// </summary>
        public static HttpMultiPartBody GetResource(string url, IXmlDocument document)
        {
            try
            {
                string contentType;
                CookieCollection responseCookie;
                byte[] body = Send(url, null, document, out contentType, out responseCookie);
                return new HttpMultiPartBody(body, contentType);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(string.Format("{0}: {1}", url, ex));
                return null;
            }
        }

        private static byte[] Send(string url, CookieCollection cookie, IXmlDocument document,
            out string contentType, out CookieCollection responseCookie)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.CookieContainer = new CookieContainer();
            if (cookie != null)
            {
                foreach (Cookie item in cookie)
                {
                    request.CookieContainer.Add(request.RequestUri, new Cookie(item.Name, item.Value));
                }
            }

            if (document != null)
            {
                byte[] data = ToBytes(document.ToXmlDocument());
                request.Method = "POST";
                request.ContentType = XmlContentType;
                request.ContentLength = data.Length;
                using (Stream requestStream = request.GetRequestStream())
                {
                    requestStream.Write(data, 0, data.Length);
                }
            }

            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (Stream responseStream = response.GetResponseStream())
            using (MemoryStream buffer = new MemoryStream())
            {
                responseStream.CopyTo(buffer);
                contentType = response.ContentType;
                responseCookie = response.Cookies;
                return buffer.ToArray();
            }
        }

        private static byte[] ToBytes(XmlDocument doc)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Encoding = new UTF8Encoding(false);
                using (XmlWriter writer = XmlWriter.Create(stream, settings))
                {
                    doc.Save(writer);
                }
                return stream.ToArray();
            }
        }
    }
}
