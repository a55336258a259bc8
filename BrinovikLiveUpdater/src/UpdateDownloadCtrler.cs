/*
 * Downloads a list of update files one after another on a background thread and reports progress
 * through events. StartDownload stores the list and starts DownloadByThread, which for each entry
 * builds a cache path, connects an UpdateDownloader and downloads the file. The downloader's
 * progress events arrive in OnDownloadPercentChange, which marks finished entries, computes a
 * per-file and overall percentage and raises DownloadStatusChanged. After the loop,
 * AllDownloadComplete carries the same list with HasDownload and LocalPath filled in.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using VelleRa.Base;

namespace Brinovik.LiveUpdater
{
    class UpdateDownloadCtrler
    {
        /// <summary>
        /// These progress fields are written from the download thread while CurrentPercent and
        /// AllPercent may be read from another thread.
        /// </summary>
        private int _currentPercent;
        private List<UpdateDownloadInfo> _downloadInfo;
        private int _allPercent;

        public event EventHandler<DownloadPercentChangeEventArgs> DownloadStatusChanged;
        private Thread _downloadThread;
        private UpdateDownloader _downloader;
        // Mono has no internet cache folder (an empty path, which would be the root of the disk):
        // the temp folder stands in for it there.
        private string catchPatch = Environment.GetFolderPath(Environment.SpecialFolder.InternetCache) != string.Empty
            ? Environment.GetFolderPath(Environment.SpecialFolder.InternetCache) : Path.GetTempPath();
		//中文:  返回缓存的本地路径
        private string _currentName;
        private int _DownloadcompleteCount;

        public event EventHandler<DownloadUpdateEventArgs> AllDownloadComplete;

        public int CurrentPercent
        {
            get { return _currentPercent; }
        }

        public int AllPercent
        {
            get { return _allPercent; }
        }

        public void StartDownload(List<UpdateDownloadInfo> downloadInfo)
        {
            try
            {
                _downloadInfo = downloadInfo;
                // A background thread does not keep the process alive, so an exit during a
                // download ends it; the events below are raised on this thread, not the caller's.
                _downloadThread = new Thread(new ThreadStart(DownloadByThread));
                _downloadThread.IsBackground = true;
                _downloadThread.Name = "DownloadUpdate";
                _downloadThread.Start();
            }
            catch (Exception ex) { BrinovikTrace.Error(ex.ToString()); }
        }

        /// <summary>
        /// 下载时变化进度条
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDownloadPercentChange(object sender, DownloadPercentChangeEventArgs e)
        {
            try
            {
                if (e.CurrentComplete)
                {
                    // Entries are matched by Name, so with duplicate names only the first is
                    // marked as downloaded.
                    foreach (UpdateDownloadInfo z in _downloadInfo)
                    {
                        if (z.Name == e.CurrentName)
                        {
                            z.HasDownload = 1;
                            break;
                        }
                    }
                }
                _currentName = e.CurrentName;
                _currentPercent = e.CurrentPercent;
                // Integer division: with 3 files, the current one at 50% and 1 already counted,
                // this gives 50/3 + (100/3)*1 = 16 + 33 = 49; even with all files done the total
                // can stay below 100 (3 × 33 = 99).
                _allPercent = (e.CurrentPercent / _downloadInfo.Count) + (100 / _downloadInfo.Count) * _DownloadcompleteCount;
                if (DownloadStatusChanged != null)
                {
                    DownloadPercentChangeEventArgs arg = new DownloadPercentChangeEventArgs(_currentName, _currentPercent, _allPercent, e.CurrentComplete);
                    DownloadStatusChanged(this, arg);
                }
            }
            catch (Exception ex) { BrinovikTrace.Error(ex.ToString()); }
        }
        private string CheckLocalHost(string url, UpdateKinds kind)
        {
            //检测目标本地位置
            string[] s = (url ?? string.Empty).Split('/');
            string realname = s[s.Length - 1];

            if (!Directory.Exists(catchPatch + "\\Brinovik\\LiveUpdater\\" + kind.ToString() + "\\"))
                Directory.CreateDirectory(catchPatch + "\\Brinovik\\LiveUpdater\\" + kind.ToString() + "\\");

            // For kind K the result is the cache folder + "\Brinovik\LiveUpdater\K\" + file name;
            // the folder is created first if it does not exist.
            return catchPatch + "\\Brinovik\\LiveUpdater\\" + kind.ToString() + "\\" + realname;
        }

        /// <summary>
        /// 现场一个线程下载数组
        /// </summary>
        private void DownloadByThread()
        {
            try
            {
                foreach (UpdateDownloadInfo info in _downloadInfo)
                {
                    _downloader = new UpdateDownloader();
                    _downloader.DownloadPercentChange += OnDownloadPercentChange;
                    info.HasDownload = 0;
                    info.LocalPath = CheckLocalHost(info.Url, info.Kind);
                    _downloader.FileDescription = info.Description;
                    _downloader.FileLocalPath = info.LocalPath;
                    _downloader.FileName = info.Name;       //与远程更新的更新请求一样
                    // Connect is only tried for a non-empty URL; an empty URL is treated the same
                    // as a failed connection.
                    if (!string.IsNullOrEmpty(info.Url) && _downloader.Connect(new Uri(info.Url)))
                    {
                        _downloader.DownloadFile(info.LocalPath);
                    }
                    else//连接失败的情况     
                    {
                        if (DownloadStatusChanged != null)
                        {
                            // Progress for a failed entry is its position share: the 2nd of 3
                            // files gives 100/3 × 2 = 33 × 2 = 66.
                            int _currentPercent = 100 / _downloadInfo.Count * (_downloadInfo.IndexOf(info) + 1);
                            DownloadPercentChangeEventArgs arg = new DownloadPercentChangeEventArgs(_downloader.FileName, true, _currentPercent, false);
                            DownloadStatusChanged(this, arg);
                        }
                    }
                    // Counted even when the connection failed, so the overall percentage of later
                    // files still moves forward.
                    _DownloadcompleteCount++;
                }
            }
            catch (Exception ex) { BrinovikTrace.Error(ex.ToString()); }
            // Outside the try, so this event fires even when an exception cut the loop short;
            // handlers should check HasDownload on each entry rather than assume every file
            // arrived.
            if (AllDownloadComplete != null)
            {
                DownloadUpdateEventArgs arg = new DownloadUpdateEventArgs(_downloadInfo);
                AllDownloadComplete(this, arg);
            }
        }
    }
}
