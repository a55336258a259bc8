using System;
using System.IO;
using System.Net;
using System.Xml;

namespace VelleRa
{
    /// <summary>
    /// 一个Feed的请求 (http 或 file 地址)
    /// </summary>
    public class RssRequest
    {
        private WebRequest _request;

        public RssRequest(Uri uri)
        {
            _request = WebRequest.Create(uri);
        }

        /// <summary>
        /// 异步获取Feed; 回调中 AsyncState 是请求对象, 用它的 EndGetResponse 取得响应
        /// </summary>
        public IAsyncResult BeginGetRssFeed(AsyncCallback callback)
        {
            return _request.BeginGetResponse(callback, _request);
        }

        /// <summary>
        /// 同步获取Feed的内容
        /// </summary>
        public XmlDocument GetRssFeed()
        {
            using (WebResponse response = _request.GetResponse())
            using (Stream stream = response.GetResponseStream())
            {
                XmlDocument feedDoc = new XmlDocument();
                feedDoc.XmlResolver = null;
                feedDoc.Load(stream);
                return feedDoc;
            }
        }
    }
}
