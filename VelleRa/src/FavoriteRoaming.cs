/*
 * Keeps one user's favorites in step with a server copy through the controller's data-copy
 * commands. Start runs a timer that asks for the server's version at once and then at every
 * interval. The reply decides whether to download the server copy or upload the local one. While
 * started, the class also listens for kFavChanged and uploads the whole document after local
 * edits. Each step is skipped when data roaming or favorite roaming is switched off in the client
 * settings, and Stop cancels both the timer and the subscription.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Collections;

using VelleRa;
using VelleRa.Common;
using VelleRa.Base;



namespace VelleRa
{
    public class FavoriteRoaming : IEventHandler
    {
        private PrimaryController _clientCtrlr = null;
        private Timer _timer = null;
        private bool _started = false;
        private string _uName = string.Empty;
        /// <summary>
        /// Timer period in milliseconds; 60000 is one minute.
        /// </summary>
        private long _interval = 60000; //每1分钟

        public FavoriteRoaming(PrimaryController clientCtrlr, string userName)
            : this(clientCtrlr, userName,0)
        {
        }


        /// <summary>
        /// interval is in minutes, and zero or a negative value keeps the one-minute default. For
        /// example, 5 gives 5 * 60 * 1000 = 300000 ms, computed as long so large values do not
        /// overflow int.
        /// </summary>
        public FavoriteRoaming(PrimaryController clientCtrlr, string userName, int interval)
        {
            _clientCtrlr = clientCtrlr;
            _uName = userName;
            if (interval > 0)
            {
                _interval = interval * 60L * 1000L;
            }
        }

        //定时取回版本信息
        private void GetRoamingFavInfoVersion(object obj)
        {
            try
            {
                // The timer calls this on a thread-pool thread. The settings are read on every
                // tick, so switching roaming off takes effect without a restart.
                if ( !ClientConfigrationMgr.Instance.CustomSettingMgr.UseDataRoam ||
                    !ClientConfigrationMgr.Instance.CustomSettingMgr.IsFavoriteRoam)
                {
                    return;
                }

                // The version request is a single "fav" entry with no value and tag "2". Its reply
                // arrives in RssRoamingInfoGetVersionCompleted.
                List<UpdataData> argList = new List<UpdataData>();
                UpdataData updata = new UpdataData();
                updata.Type = "fav";
                updata.Value = null;
                argList.Add(updata);
                AppCommandArgs args = new AppCommandArgs();
                args.AddData("argList", argList);
                args.AddData("tag", "2");
                AppCommand cmd = new AppCommand(this, AppCommandID.kDataCopyReport, args);
                cmd.SetCompleteAsyncHandler(RssRoamingInfoGetVersionCompleted);
                _clientCtrlr.Send(cmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }


        //上传数据
        private void UploadRomingData(FavDocument favDocument)
        {            
            List<UpdataData> argList = new List<UpdataData>();
            UpdataData updata = new UpdataData();
            updata.Type = "fav";
            // The document's XML text is encoded as UTF-8 and then Base64;
            // FavRoamingInfoDownloadCompleted reverses both steps.
            updata.Value = Convert.ToBase64String(Encoding.UTF8.GetBytes(favDocument.OuterXml));
            argList.Add(updata);
            AppCommandArgs args = new AppCommandArgs();
            args.AddData("argList", argList);
            args.AddData("tag", "1");
            AppCommand cmd = new AppCommand(this, AppCommandID.kDataCopyReport, args);
            cmd.SetCompleteAsyncHandler(FavRoamingInfoUploadCompleted);
            _clientCtrlr.Send(cmd);
        }


        //下载数据
        private void DownloadRomaingData()
        {
            FavDocument downloadData = new FavDocument();
            List<SyncResult> syncResyltList = new List<SyncResult>();
            SyncResult syncResult = new SyncResult();
            syncResult.Type = "fav";
            // Requests the "fav" data with version "0" and tag "0". The reply is handled by
            // FavRoamingInfoDownloadCompleted.
            syncResult.Version = "0";
            syncResyltList.Add(syncResult);

            AppCommandArgs args = new AppCommandArgs();
            args.AddData("syncResyltList", syncResyltList);
            args.AddData("tag", "0");
            AppCommand cmd = new AppCommand(this, AppCommandID.kDataCopySyncRetValue, args);
            cmd.SetCompleteAsyncHandler(FavRoamingInfoDownloadCompleted);
            _clientCtrlr.Send(cmd);
        }



        #region CompleteAsync
        //版本
        private void RssRoamingInfoGetVersionCompleted(System.Collections.Hashtable htRes)
        {
            try
            {
                // The settings are checked again because roaming may have been switched off
                // between the request and this reply.
                if (!ClientConfigrationMgr.Instance.CustomSettingMgr.UseDataRoam ||
                    !ClientConfigrationMgr.Instance.CustomSettingMgr.IsFavoriteRoam)
                {
                    return;
                }

                if ("200" == ((string)htRes["code"]))
                {
                    List<SyncResult> syncResyltList = ((List<VelleRa.Common.SyncResult>)htRes["syncresyltlist"]);
                    string Version = syncResyltList[0].Version;
                    int serverVersion = int.Parse(Version);
                    int localVersion = FavoriteMgr.Instance.FavoriteData.Version;
                    // Server 7 with local 5 downloads, and server 3 with local 5 uploads. Server 0
                    // uploads whatever the local version is. Equal nonzero versions do nothing. A
                    // non-numeric version makes int.Parse throw, and that is logged.
                    if (serverVersion > localVersion)
                    {
                        DownloadRomaingData();
                    }
                    else if (serverVersion < localVersion || serverVersion == 0)//从来没同步到服务器，服务器版本号为0
                    {
                        UploadRomingData(FavoriteMgr.Instance.FavoriteData);
                    }
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        //上传
        private void FavRoamingInfoUploadCompleted(System.Collections.Hashtable htRes)
        {
            try
            {
                if ("200" == ((string)htRes["code"]))
                {
                    List<SyncResult> syncResyltList = ((List<VelleRa.Common.SyncResult>)htRes["syncresyltlist"]);
                    string Version = syncResyltList[0].Version;
                    // Adopts the server's version on the in-memory document only; no save or
                    // kFavChanged event follows here.
                    FavoriteMgr.Instance.FavoriteData.Version = int.Parse(Version);
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        //下载
        private void FavRoamingInfoDownloadCompleted(System.Collections.Hashtable htRes)
        {
            try
            {
                if ("200" == ((string)htRes["code"]))
                {
                    List<DownloadData> downloadDataList = ((List<DownloadData>)htRes["downloaddatalist"]);
                    // Only a reply with exactly one entry is applied. An empty Value loads empty
                    // text instead of being decoded.
                    if (1 == downloadDataList.Count)
                    {
                        string fav = string.IsNullOrEmpty(downloadDataList[0].Value) ? string.Empty : Encoding.UTF8.GetString(Convert.FromBase64String(downloadDataList[0].Value));

                        FavoriteIOMgr favIO = new FavoriteIOMgr(_uName);
                        FavDocument favDocument = new FavDocument();
                        favDocument.LoadDocumentText(fav);
                        favDocument.Version = int.Parse(downloadDataList[0].Version);
                        // The document is saved here through a new FavoriteIOMgr for _uName.
                        // Assigning it to FavoriteData then saves again and raises a kFavorite
                        // change, which Handle does not upload.
                        favIO.SaveFavDocument(favDocument);
                        FavoriteMgr.Instance.FavoriteData = favDocument;
                    }
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        /// <summary>
        /// Does nothing when already started. The due time of 0 fires the first version check at
        /// once.
        /// </summary>
        public void Start()
        {
            try
            {
                if (_started)
                {
                    return;
                }

                _clientCtrlr.RegisterEventAsyncHandler(new uint[] { AppEvents.kFavChanged }, this);
                TimerCallback tc = new TimerCallback(GetRoamingFavInfoVersion);
                _timer = new Timer(tc, null, 0, _interval);//每1分钟检查一次
                _started = true;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Disposes the timer to stop further ticks, then unregisters the event handler. Afterwards
        /// Start may be called again.
        /// </summary>
        public void Stop()
        {
            try
            {
                if (!_started)
                {
                    return;
                }
                if (_timer != null)
                {
                    _timer.Dispose();
                }
                _timer = null;
                _started = false;
                _clientCtrlr.UnregisterEventHandler(this);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }


        #region IEventHandler 成员

        /// <summary>
        /// Uploads the whole current document on any favorites change except type kFavorite. That
        /// type comes from replacing the document after a download or a logon reload.
        /// </summary>
        public void Handle(AppEvent appEvent)
        {
            switch (appEvent.EventID)
            {
                case AppEvents.kFavChanged:
                    {
                        if (_started && ClientConfigrationMgr.Instance.CustomSettingMgr.UseDataRoam &&
                            ClientConfigrationMgr.Instance.CustomSettingMgr.IsFavoriteRoam)
                        {
                            FavDataChangePkg dataPkg = appEvent.EventArgs.GetData("res") as FavDataChangePkg;
                            if (FavDataChangeCmdType.kFavorite == dataPkg.CommandType)
                            {
                                //只有在favDoc的内容发生了变化的的时候才会上传，如果是版本号同步造成的改变则不会上传
                                return;
                            }
                            UploadRomingData(FavoriteMgr.Instance.FavoriteData);
                        }
                    }
                    break;
            }
        }

        #endregion

    }
}
