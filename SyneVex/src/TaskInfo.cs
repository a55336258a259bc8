/*
 * Carries the data of one task: an identifier, a file name, a URL, a local path, a creation time,
 * size counters, progress, a state and two flags. Each property simply reads and writes its own
 * field, with no validation.
 */
using System;
using VelleRa.Common.CommonType;

namespace SyneVex
{
    internal class TaskInfo
    {
        private string _guid;
        private string _filename;
        private string _url;
        private string _localPath;
        private DateTime _createTime;
        /// <summary>
        /// Progress is stored on its own and is never computed here from FinishedSize and Size, so
        /// callers must update it themselves.
        /// </summary>
        private double _progress;
        private long _size;
        /// <summary>
        /// Nothing stops FinishedSize from going above Size or below zero.
        /// </summary>
        private long _finishedSize;
        private TaskState _state;
        private bool _autoOpen;
        private bool _autoDelete;

        public long FinishedSize
        {
            get { return _finishedSize; }
            set { _finishedSize = value; }
        }

        public bool AutoOpen
        {
            get { return _autoOpen; }
            set { _autoOpen = value; }
        }

        public bool AutoDelete
        {
            get { return _autoDelete; }
            set { _autoDelete = value; }
        }

        public TaskState State
        {
            get { return _state; }
            set { _state = value; }
        }

        public string Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        public string Filename
        {
            get { return _filename; }
            set { _filename = value; }
        }

        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        public string LocalPath
        {
            get { return _localPath; }
            set { _localPath = value; }
        }

        public DateTime CreateTime
        {
            get { return _createTime; }
            set { _createTime = value; }
        }

        public double Progress
        {
            get { return _progress; }
            set { _progress = value; }
        }

        public long Size
        {
            get { return _size; }
            set { _size = value; }
        }

        /// <summary>
        /// The empty constructor leaves strings null, numbers zero, flags false, CreateTime at
        /// DateTime.MinValue and State at its enum default.
        /// </summary>
        public TaskInfo()
        {

        }
    }
}
