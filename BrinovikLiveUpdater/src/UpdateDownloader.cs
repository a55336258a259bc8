/*
 * Downloads one update file over HTTP into a local file and reports progress through the
 * DownloadPercentChange event. Connect must come first: it sends the request, keeps the open
 * response and records the server's content length, which DownloadFile uses both to judge whether
 * an existing local file already counts as complete and as the divisor for progress. DownloadFile
 * then copies the response stream in 1024-byte blocks, appending each to the local file and
 * raising an event whenever the whole-number percentage changes, and closes the response at the
 * end. A WebException in Connect and any exception in the copy loop are logged through
 * BrinovikTrace instead of reaching the caller.
 */
using System;
using System.Linq;
using System.Net;
using System.IO;
using VelleRa.Base;

namespace Brinovik.LiveUpdater
{
    /// <summary>
    /// 更新文件下载器
    /// </summary>
    internal class UpdateDownloader
    {
        #region 变量
        /// <summary>
        /// 下载块：1024（字节）(Default: 1024)
        /// </summary>
        private const int _downloadBlockSize = 1024;
        /// <summary>
        /// 本地文件流
        /// </summary>
        private FileStream _fileStream;
        /// <summary>
        /// 更新文件名称
        /// </summary>
        private string _fileName;
        /// <summary>
        /// 更新文件的URI地址
        /// </summary>
        private Uri _fileUri;
        /// <summary>
        /// 更新文件大小
        /// </summary>
        private long _fileSize;
        /// <summary>
        /// 本地文件路径
        /// </summary>
        private string _fileLocalPath;
        /// <summary>
        /// 更新文件描述
        /// </summary>
        private string _fileDescription;
        /// <summary>
        /// 网络请求
        /// </summary>
        private HttpWebRequest _request;
        /// <summary>
        /// 网络响应
        /// </summary>
        private HttpWebResponse _response;
        /// <summary>
        /// 数据流
        /// </summary>
        private Stream _stream;
        /// <summary>
        /// 文件是否存在
        /// </summary>
        private bool _isFileExist;
        /// <summary>
        /// 文件是否下载完成
        /// </summary>
        private bool _isFileComplete;
        /// <summary>
        /// 文件下载总量
        /// </summary>
        private long _totalDownloaded;
        /// <summary>
        /// 本地文件大小
        /// </summary>
        private long _localSize;
        /// <summary>
        /// 文件最后修改时间
        /// </summary>
        private DateTime _fileLastModify;
        /// <summary>
        /// 当前下载百分比
        /// </summary>
        private int _currentPercent;
        #endregion

        #region 属性
        /// <summary>
        /// 更新文件名称
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        /// <summary>
        /// 更新文件的URI地址
        /// </summary>
        public Uri FileURI
        {
            get { return _fileUri; }
            set { _fileUri = value; }
        }

        /// <summary>
        /// 更新文件描述
        /// </summary>
        public string FileDescription
        {
            get { return _fileDescription; }
            set { _fileDescription = value; }
        }

        /// <summary>
        /// 数据流
        /// </summary>
        public Stream Stream
        {
            // Opens the response stream on first access and caches it; before a successful Connect
            // it returns null, which DownloadFile treats as nothing to download.
            get
            {
                if (_stream == null && _response != null)
                {
                    _stream = _response.GetResponseStream();
                }
                return _stream;
            }
        }

        /// <summary>
        /// 文件下载总量
        /// </summary>
        public long TotalDownloaded
        {
            get { return _totalDownloaded; }
            set { _totalDownloaded = value; }
        }

        /// <summary>
        /// 本地文件路径
        /// </summary>
        public string FileLocalPath
        {
            get { return _fileLocalPath; }
            set { _fileLocalPath = value; }
        }

        /// <summary>
        /// 文件是否存在
        /// </summary>
        public bool IsFileExist
        {
            get { return _isFileExist; }
        }

        /// <summary>
        /// 文件是否下载完成
        /// </summary>
        public bool IsFileComplete
        {
            get { return _isFileComplete; }
            set 
            { 
                // Setting true raises a progress event carrying the current percentage and the
                // completed flag; setting false raises none.
                _isFileComplete = value;
                if (_isFileComplete)
                {
                    SendDownloadPercentChangeMessage();
                }
            }
        }

        /// <summary>
        /// 更新文件大小
        /// </summary>
        public long FileSize { get { return _fileSize; } }

        /// <summary>
        /// 本地文件大小
        /// </summary>
        public long LocalSize { get { return _localSize; } }
        #endregion

        #region Event
        /// <summary>
        /// 下载百分比改变事件
        /// </summary>
        public event EventHandler<DownloadPercentChangeEventArgs> DownloadPercentChange;
        #endregion

        #region Method
        /// <summary>
        /// 连接指定URI的更新文件
        /// </summary>
        /// <param name="uri"></param>
        public bool Connect(Uri uri)
        {
            // Timeout is in milliseconds, so getting the response may take up to 10 seconds.
            _request = (HttpWebRequest)HttpWebRequest.Create(uri);
            _request.Timeout = 10000;
            try
            {
                // Connection failures, timeouts and error statuses that HttpWebRequest raises as
                // WebException are logged and give false.
                _response = (HttpWebResponse)_request.GetResponse();
            }
            catch (WebException e)
            {
                BrinovikTrace.Error(e.ToString());
                return false;
            }
            if (_response.StatusCode == HttpStatusCode.NotFound)
            {
                _isFileExist = false;
                return false;
            }
            // Only 200 and 206 count as success; ContentLength becomes FileSize and is -1 when the
            // server sends no length.
            if (_response.StatusCode == HttpStatusCode.OK || _response.StatusCode == HttpStatusCode.PartialContent)
            {
                _fileSize = _response.ContentLength;
                _fileLastModify = _response.LastModified;
                _isFileExist = true;

                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="localPath">保存到本地的路径(绝对路径)</param>
        public void DownloadFile(string localPath)
        {
            //判断需下载的文件是否在本地已存在（路径、文件名、大小）
            if (IsLocalFileExisted(localPath))
            {
                // The local file already has the expected length, so the response is closed unread
                // and progress is forced to 100 before completion is reported.
                if (_fileStream != null)
                {
                    _fileStream.Close();
                }
                if (_response != null)
                {
                    _response.Close();
                }
                _currentPercent = 100;
                IsFileComplete = true;
                SendDownloadPercentChangeMessage();
                return;
            }

            // With no path, or no response stream because Connect was not called or failed,
            // nothing is downloaded and no event is raised.
            if (localPath == null || Stream == null)
            {
                if (_fileStream != null)
                {
                    _fileStream.Close();
                }
                return;
            }

            // The count restarts at zero; a local file of another length was deleted above, so
            // appending starts on a new file.
            TotalDownloaded = 0;
            bool completed = false;
            try
            {
                byte[] buffer = new byte[_downloadBlockSize];
                int count;
                // Read may return fewer than 1024 bytes; only count bytes are written, and 0 marks
                // the end of the stream.
                while ((count = Stream.Read(buffer, 0, _downloadBlockSize)) > 0)
                {
                    SaveToFile(buffer, count, localPath);
                    TotalDownloaded += count;
                }
                // Set only when the stream ends without an exception, so a failure in reading or
                // saving leaves the download reported as incomplete.
                completed = true;
            }
            catch (Exception e)
            {
                BrinovikTrace.Error(e.ToString());
            }
            finally
            {
                // The response and stream are closed on both the success and failure paths;
                // IsFileComplete then raises the final event only when completed is true.
                if (_response != null)
                {
                    _response.Close();
                }
                Stream.Close();
                IsFileComplete = completed;
            }
        }

        /// <summary>
        /// 将更新问文件流写入本地文件
        /// </summary>
        /// <param name="buffer">数据缓冲区</param>
        /// <param name="count">写入的字节数</param>
        private void SaveToFile(byte[] buffer, int count, string fileName)
        {
            try
            {
                // The file is reopened in Append mode for every block and closed in the finally,
                // so each block lands after the previous one and no handle stays open between
                // blocks.
                _fileStream = File.Open(fileName, FileMode.Append, FileAccess.Write);
                _fileStream.Write(buffer, 0, count);
                // Runs before DownloadFile adds count to TotalDownloaded, so the check sees the
                // total without the block just written.
                CheckDownloadPercent();
            }
            catch (Exception e)
            {
                BrinovikTrace.Error(e.ToString());
                // Rethrown after logging so DownloadFile's catch ends the loop and leaves
                // completed false.
                throw;
            }
            finally
            {
                if (_fileStream != null)
                {
                    _fileStream.Close();
                }
            }
        }

        /// <summary>
        /// 判断本地文件是否存在
        /// </summary>
        /// <param name="localFileName">本地文件的磁盘路径</param>
        private bool IsLocalFileExisted(string localFileName)
        {
            // Only the length is compared with FileSize from Connect, not the content; a file of
            // any other length is deleted so the append-based download starts from empty.
            if (File.Exists(localFileName))
            {
                _fileStream = File.OpenWrite(localFileName);
                DateTime lastModify = File.GetCreationTime(localFileName);
                long fileSize = _fileStream.Length;
                _fileStream.Close();

                if (fileSize == _fileSize)
                {
                    return true;
                }
                else
                {
                    File.Delete(localFileName);
                }
            }
            return false;
        }

        /// <summary>
        /// 检查当前下载文件百分比
        /// </summary>
        private void CheckDownloadPercent()
        {
            // Integer division truncates: 3072 of 4096 bytes gives 307200 / 4096 = 75, and 1000 of
            // 3000 gives 33.
            long tempPercent = TotalDownloaded * 100 / FileSize;
            // An event is raised only when the truncated percentage differs from the last one
            // reported and is at most 100.
            if (tempPercent != _currentPercent && tempPercent <= 100)
            {
                _currentPercent = (int)tempPercent;
                SendDownloadPercentChangeMessage();
            }
            // Reaching exactly FileSize forces 100 and raises an event even when 100 was already
            // reported by the check above.
            if (TotalDownloaded == _fileSize)
            {
                _currentPercent = 100;
                SendDownloadPercentChangeMessage();
            }
        }

        /// <summary>
        /// 发送下载百分比改变消息
        /// </summary>
        private void SendDownloadPercentChangeMessage()
        {
            // Without subscribers no arguments are built; each event carries the file name, the
            // current percentage and the completion flag.
            if (DownloadPercentChange != null)
            {
                DownloadPercentChangeEventArgs args = new DownloadPercentChangeEventArgs(_fileName, _currentPercent, _isFileComplete);
                DownloadPercentChange(this, args);
            }
        }
        #endregion
    }
}
