using System;

using VelleRa.Common.CommonType;

namespace VelleRa.Common
{
    /// <summary>
    /// A download task as the download list sees it.
    /// </summary>
    [Serializable]
    public class RemoteTaskInfo
    {
        private string _guid;
        private string _name;
        private string _url;
        private string _localPath;
        private long _size;
        private long _progress;
        private TaskState _state;
        private DateTime _createTime;

        public string Guid { get { return _guid; } set { _guid = value; } }
        public string Name { get { return _name; } set { _name = value; } }
        public string Url { get { return _url; } set { _url = value; } }
        public string LocalPath { get { return _localPath; } set { _localPath = value; } }
        /// <summary>Size of the file in bytes.</summary>
        public long Size { get { return _size; } set { _size = value; } }
        /// <summary>Bytes downloaded so far.</summary>
        public long Progress { get { return _progress; } set { _progress = value; } }
        public TaskState State { get { return _state; } set { _state = value; } }
        public DateTime CreateTime { get { return _createTime; } set { _createTime = value; } }
    }

    /// <summary>
    /// Settings of the download engine. Default is a new copy of the defaults.
    /// </summary>
    [Serializable]
    public class DownloadSetting
    {
        private string _defaultFolder = System.IO.Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Downloads");
        private int _bufferSize = 1024 * 1000;
        private int _maxCocurrentTaskNum = 3;
        private int _maxThreadEachTask = 5;
        private int _maxRetryNum = 10;
        private int _retryDelay = 5;
        private int _maxSpeed = 0;
        private int _pieceSize = 1024 * 1024;

        public static DownloadSetting Default
        {
            get { return new DownloadSetting(); }
        }

        public string DefaultFolder { get { return _defaultFolder; } set { _defaultFolder = value; } }
        /// <summary>Bytes buffered per task before writing.</summary>
        public int BufferSize { get { return _bufferSize; } set { _bufferSize = value; } }
        public int MaxCocurrentTaskNum { get { return _maxCocurrentTaskNum; } set { _maxCocurrentTaskNum = value; } }
        public int MaxThreadEachTask { get { return _maxThreadEachTask; } set { _maxThreadEachTask = value; } }
        public int MaxRetryNum { get { return _maxRetryNum; } set { _maxRetryNum = value; } }
        /// <summary>Seconds between retries.</summary>
        public int RetryDelay { get { return _retryDelay; } set { _retryDelay = value; } }
        /// <summary>Bytes per second; 0 for no limit.</summary>
        public int MaxSpeed { get { return _maxSpeed; } set { _maxSpeed = value; } }
        /// <summary>Bytes of a file each download thread fetches as one piece.</summary>
        public int PieceSize { get { return _pieceSize; } set { _pieceSize = value; } }
    }
}
