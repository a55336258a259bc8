/*
 * Holds the data carriers for the update download flow. UpdateDownloadInfo describes one
 * downloadable item, and three EventArgs types carry a chosen download list, download progress and
 * a failure message. Apart from HasDownload and LocalPath on UpdateDownloadInfo and the list on
 * DownloadUpdateEventArgs, every value is fixed by a constructor and exposed read-only.
 */
using System;
using System.Collections.Generic;
using SolsaVio;
using System.Windows.Forms;
using VelleRa.Base;
using System.Drawing;

namespace Brinovik.LiveUpdater
{
    public class UpdateDownloadInfo
    {
        private string _name;
        private string _url;
        private string _size;
        /// <summary>
        /// LocalPath is not set by the constructor and stays null until assigned.
        /// </summary>
        private string _localPath;
        private bool _force;
        private  UpdateKinds _kind;
        private Image _perviewImage;
        private string _description;
        /// <summary>
        /// Starts at -1 and keeps that value until a caller assigns HasDownload; nothing in this
        /// type reads it.
        /// </summary>
        private int _hasDownload = -1;

        public string Description
        {
            get
            {
                return _description;
            }
        }

        public Image PerviewImage
        {
            get
            {
                return _perviewImage;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }

        public string Url
        {
            get
            {
                return _url;
            }
        }

        public string Size
        {
            get
            {
                return _size;
            }
        }

        public UpdateKinds Kind
        {
            get
            {
                return _kind;
            }
        }

        public int HasDownload
        {
            get
            {
                return _hasDownload;
            }
            set
            {
                _hasDownload = value;
            }
        }

        public string LocalPath
        {
            get
            {
                return _localPath;
            }
            set
            {
                _localPath = value;
            }
        }

        public bool Force
        {
            get 
            {
                return _force;
            }
        }

        /// <summary>
        /// Size is kept as text exactly as passed, and the preview image may be null, which is what
        /// patch entries pass.
        /// </summary>
        public UpdateDownloadInfo(string name, string url, string size, UpdateKinds kind, string description, Image perviewImage, bool force)
        {
            _name = name;
            _url = url;
            _kind = kind;
            _perviewImage = perviewImage;
            _description = description;
            _size = size;
            _force = force;
        }
    }


    public class DownloadUpdateEventArgs : EventArgs
    {
        private List<UpdateDownloadInfo> _updateDownloadList;
        public List<UpdateDownloadInfo> UpdateDownloadList
        {
            get 
            {
                return _updateDownloadList;
            }
            set
            {
                _updateDownloadList = value;
            }
        }

        /// <summary>
        /// Stores the list reference as given, not a copy, so later changes to that list show
        /// through UpdateDownloadList.
        /// </summary>
        public DownloadUpdateEventArgs(List<UpdateDownloadInfo> UpdateDownloadList)
        {
            _updateDownloadList = UpdateDownloadList;
        }
    }

    public class DownloadPercentChangeEventArgs : EventArgs
    {
        private string _currentname;
        private int _currentPercent;
        private int _allPercent;
        private bool _currentComplete;
        /// <summary>
        /// FileSuccess stays true unless the constructor that takes isSuccess sets it.
        /// </summary>
        bool _fileSuccess = true;

        public bool FileSuccess
        {
            get
            {
                return _fileSuccess;
            }
        }

        public bool CurrentComplete
        {
            get
            {
                return _currentComplete;
            }
        }

        public int AllPercent
        {
            get
            {
                return _allPercent;
            }
        }

        public string CurrentName
        {
            get
            {
                return _currentname;
            }
        }

        public int CurrentPercent
        {
            get
            {
                return _currentPercent;
            }
        }

        /// <summary>
        /// Reports per-file progress only: AllPercent is 0 and FileSuccess is true.
        /// </summary>
        public DownloadPercentChangeEventArgs(string name,int currentPercent,bool currentComplete)
        {
            _currentname = name;
            _currentPercent = currentPercent;
            _allPercent = 0;
            _currentComplete = currentComplete;
        }

        /// <summary>
        /// Carries both the per-file and the overall percentage; FileSuccess stays true.
        /// </summary>
        public DownloadPercentChangeEventArgs(string name,int currentPercent,int allPercent,bool currentComplete)
        {
            _currentname = name;
            _currentPercent = currentPercent ;
            _allPercent = allPercent;
            _currentComplete = currentComplete;
        }

        /// <summary>
        /// Reports a finished or stopped file, with CurrentPercent fixed at 100 whatever the
        /// outcome. It differs from the overload above only in its second parameter's type, so a
        /// bool there picks this one; for example, (name, true, 40, false) gives CurrentPercent
        /// 100, AllPercent 40 and FileSuccess false.
        /// </summary>
        public DownloadPercentChangeEventArgs(string name, bool isComplete, int allPercent,bool isSuccess)
        {
            _currentname = name;
            _currentComplete = isComplete;
            _fileSuccess = isSuccess;
            _currentPercent = 100;
            _allPercent = allPercent;
        }
    }

    public class DownloadFailEventArgs:EventArgs
    {
        private string _downloadTaskName;
        private string _failInfo;

        public string DownloadTaskName
        {
            get
            {
                return _downloadTaskName;
            }
        }

        public string FailInfo
        {
            get
            {
                return _failInfo;
            }
        }

        /// <summary>
        /// Pairs the name of the download task with a text describing its failure.
        /// </summary>
        public DownloadFailEventArgs(string taskName,string failInfo)
        {         
            _downloadTaskName = taskName;
            _failInfo = failInfo;
        }

    }
}
