/*
 * Caches RSS and Atom feeds as XML files and stores each user's subscription document. CheckUpdate
 * refreshes a feed in the background only when its cached copy is older than _feedUpdateTimeSpan
 * minutes, and GetRssFeedCallback writes the response to the cache. GetRssFeedInfo reads the cache
 * first and fetches synchronously only on a miss. Both paths name the cache file through
 * GetFeedPath, so a feed fetched by either one is found by the other.
 */
using System;

using System.Xml;
using System.Threading;

using System.IO;
using System.Net;

using VelleRa.Common;
using VelleRa.Base;

namespace VelleRa
{
    /// <summary>
    /// Rss数据的IO辅助类，Flamme集成的Rss功能全部通过此类与底层实现进行交互
    /// </summary>
    public class RssIOAdapter
    {
        /// <summary>
        /// Age limit in minutes for a cached feed file. For example, a file last written 20 minutes
        /// ago is fresh (20 &lt;= 30), so CheckUpdate issues no request.
        /// </summary>
        private static int _feedUpdateTimeSpan = 30; // 缓存更新的周期时间

        /// <summary>
        /// Limits to 18 the number of callbacks that parse and save a response at the same time.
        /// Callbacks over the limit wait in WaitOne.
        /// </summary>
        private Semaphore _semaphore = new Semaphore(18, 18);

        private string _rssBaseFolder; // 最上层响应用户的Rss数据存放文件夹
        private string _userName; // 当前的登陆用户

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="userName"></param>
        public RssIOAdapter(string userName)
        {
            _userName = userName;
            // A null or empty user name selects the common data directory, and any other name
            // selects a subfolder of the user data directory named after the user.
            if (string.IsNullOrEmpty(userName))
            {
                _rssBaseFolder = ClientStaticDefine.CommonUserDataDirectory;
            }
            else
            {
                _rssBaseFolder = Path.Combine(ClientStaticDefine.UserDataDirectory, userName);
            }

            // The feed cache path does not depend on the user, so every adapter instance shares
            // one cache folder.
            if (!Directory.Exists(FeedCachePath))
            {
                Directory.CreateDirectory(FeedCachePath);
            }
        }

        /// <summary>
        /// 缓存文件存放的路径
        /// </summary>
        public string FeedCachePath
        {
            get
            {
                return ClientStaticDefine.CommonUserDataDirectory + "\\Rss";
            }
        }

        #region IRssIOAdapter 成员
        /// <summary>
        /// 异步检查Feed的更新
        /// </summary>
        /// <param name="url"></param>
        public void CheckUpdate(string url)
        {
            try
            {
                string feedPath = string.Empty;
                Uri uri = null;
                // Invalid URLs return without doing anything. A relative URI has no Host, so
                // GetFeedPath throws on it and the catch below logs the error.
                bool result = Uri.TryCreate(url, UriKind.RelativeOrAbsolute, out uri);
                if (!result)
                {
                    return;
                }
                feedPath = GetFeedPath(uri);
                DateTime modifyTime;
                // A missing cache file, or one older than the limit, falls through to an
                // asynchronous request. The callback later overwrites the file, which updates its
                // write time.
                if (File.Exists(feedPath))
                {
                    modifyTime = File.GetLastWriteTime(feedPath);
                    if (DateTime.Now.Subtract(modifyTime).TotalMinutes <= _feedUpdateTimeSpan)
                    {
                        return;
                    }
                }

                RssRequest rssReq = new RssRequest(uri);
                rssReq.BeginGetRssFeed(new AsyncCallback(this.GetRssFeedCallback));
            }
            catch (Exception e)
            {
                BrinovikTrace.Error(e.ToString());
            }
        }

        /// <summary>
        /// 根据Feed的URL获取Feed的内容
        /// </summary>
        /// <param name="url">Feed的URL</param>
        /// <returns>Feed消息实体</returns>
        public XmlDocument GetRssFeedInfo(string url)
        {
            XmlDocument rssDoc = null;
            string feedPath = string.Empty;
            try
            {
                Uri uri = null;
                bool result = Uri.TryCreate(url, UriKind.RelativeOrAbsolute, out uri);
                if (!result)
                {
                    return null;
                }
                // A cached file is returned whatever its age, because freshness is handled only by
                // CheckUpdate. The network is used only when no file exists yet.
                feedPath = GetFeedPath(uri);

                bool isExits = File.Exists(feedPath);
                if (isExits)
                {
                    rssDoc = GetFeedFromCache(feedPath);
                }
                else
                {
                    RssRequest rssReq = new RssRequest(uri);
                    rssDoc = rssReq.GetRssFeed();
                    // The fetched document is written to the cache before it is returned, so the
                    // next call for the same URL reads from disk.
                    rssDoc.Save(feedPath);
                }
            }
            catch (Exception e)
            {
                BrinovikTrace.Error(e.ToString());
                rssDoc = null;
            }

            return rssDoc;
        }

        /// <summary>
        /// 加载RSS文档
        /// </summary>
        public RssDocument LoadRssDocument()
        {
            RssDocument rssDoc = new RssDocument();
            try
            {
                // A null stream, meaning no saved data, or a load error leaves the freshly
                // constructed empty document, so callers always receive a non-null RssDocument.
                using (Stream serializationStream = FileUtil.GetDataFile("rss.date", _userName))
                {
                    try
                    {   
                        if (serializationStream != null)
                        {
                            rssDoc.LoadDocument(serializationStream);
                        }
                    }
                    catch (Exception e)
                    {
                        BrinovikTrace.Error(e.ToString());
                    }
                }
            }
            catch(Exception){}
            return rssDoc;
        }

        /// <summary>
        /// 保存Rss文档
        /// </summary>
        /// <param name="docText">Xml格式的Rss文档</param>
        public void SaveRssDocument(string docText)
        {
            try
            {
                XmlDocument rssDoc = new XmlDocument();
                // The text is parsed before the data file is opened, so malformed XML throws here
                // and the existing file is left as it was.
                rssDoc.LoadXml(docText);

                using (Stream serializationStream = FileUtil.SaveDataFile("rss.date", _userName))
                {
                    rssDoc.Save(serializationStream);
                }
            }
            catch (Exception e)
            {
                BrinovikTrace.Error(string.Format("保存Rss文档失败！错误信息:{0}", e.ToString()));
            }
        }

        /// <summary>
        /// 保存Rss文档
        /// </summary>
        /// <param name="doc">Rss文档</param>
        public void SaveRssDocument(RssDocument doc)
        {
            try
            {
                using (Stream serializationStream = FileUtil.SaveDataFile("rss.date", _userName))
                {
                    doc.Save(serializationStream);
                }
            }
            catch (Exception e)
            {
                BrinovikTrace.Error(string.Format("保存Rss文档失败！错误信息:{0}", e.ToString()));
            }
        }
        #endregion

        #region 帮助方法
        /// <summary>
        /// 根据Feed的URL产生缓存文件的路径
        /// </summary>
        /// <param name="uri">Feed的URL</param>
        /// <returns>用于存放Feed的文件路径</returns>
        private string GetFeedPath(Uri uri)
        {
            // Builds the file name from the host, the current four-digit year and the hash of the
            // original URL string. A new year therefore produces a new name, and the feed is
            // fetched again.
            return Path.Combine(this.FeedCachePath, uri.Host + DateTime.Now.ToString("yyyy") + uri.OriginalString.GetHashCode().ToString());
        }

        /// <summary>
        /// 保存Feed消息
        /// </summary>
        /// <param name="feedDoc">Feed消息实体</param>
        /// <param name="feedPath">缓存文件存放路径</param>
        private void SaveFeedDoc(XmlDocument feedDoc, string feedPath)
        {
            try
            {
                // Creates the cache folder again in case it was removed after the constructor ran.
                if (!Directory.Exists(this.FeedCachePath))
                {
                    Directory.CreateDirectory(this.FeedCachePath);
                }
                feedDoc.Save(feedPath);
            }
            catch (Exception e)
            {
                BrinovikTrace.Error(e.ToString());
            }
        }

        /// <summary>
        /// 根据缓存文件的路径从缓存位置提取Feed的消息
        /// </summary>
        /// <param name="feedPath">缓存文件的路径</param>
        /// <returns>Feed的消息实体</returns>
        private XmlDocument GetFeedFromCache(string feedPath)
        {
            XmlDocument feedDoc = null;
            if (File.Exists(feedPath))
            {
                try
                {
                    feedDoc = new XmlDocument();
                    // With no resolver, loading does not fetch external DTDs or entities
                    // referenced by the cached file.
                    feedDoc.XmlResolver = null;
                    feedDoc.Load(feedPath);
                }
                catch (Exception e)
                {
                    feedDoc = null;
                    BrinovikTrace.Error(e.ToString());
                }
            }
            return feedDoc;
        }

        /// <summary>
        /// Feed消息异步获取回调函数
        /// </summary>
        /// <param name="asynResult"></param>
        private void GetRssFeedCallback(IAsyncResult asynResult)
        {
            try
            {
                if (asynResult.IsCompleted)
                {
                    // Each exit path ends in exactly one Release, either after the save or in the
                    // catch, so the 18 slots are returned.
                    _semaphore.WaitOne();

                    // Relies on RssRequest passing the WebRequest (http or file) as the async state.
                    WebRequest httpReq = (WebRequest)asynResult.AsyncState;
                    Uri uri = httpReq.RequestUri;
                    // The path is built from the request URI, so the callback writes to the same
                    // file that CheckUpdate tested.
                    string feedPath = GetFeedPath(uri);
                    WebResponse httpResp = httpReq.EndGetResponse(asynResult);
                    Stream respStream = httpResp.GetResponseStream();
                    XmlDocument feedDoc = new XmlDocument();
                    feedDoc.XmlResolver = null;
                    try
                    {
                        feedDoc.Load(respStream);
                    }
                    finally
                    {
                        // The response is closed even when parsing fails, and the exception still
                        // reaches the outer catch.
                        httpResp.Close();
                    }
                    feedDoc.Save(feedPath);

                    _semaphore.Release();
                }
            }
            catch (Exception e)
            {
                _semaphore.Release();
                // An error reply (404, say) arrives as the exception's response: close it too.
                (e as WebException)?.Response?.Close();
                BrinovikTrace.Info(e.ToString());
            }
        }
        #endregion
    }
}
