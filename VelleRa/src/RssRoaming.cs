/*
 * Keeps the user's RSS subscription document in step with a roaming server through the
 * PrimaryController. Start registers for RSS-data-changed events and starts a timer. On each tick
 * the timer asks the server for its stored rss version, and the reply handler then downloads the
 * server copy or uploads the local one. Local edits that arrive as events are uploaded at once.
 * Every network step is an asynchronous command whose completion handler carries the flow on. The
 * tick, the version reply and the event handler all return early when data roaming or RSS roaming
 * is switched off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Threading;

using VelleRa.Common;
using VelleRa.Base;

namespace VelleRa
{
    public class RssRoaming : IEventHandler
    {
        PrimaryController _clientCtrlr = null;
        Timer _timer = null;
        bool _started = false;
        string _uName = string.Empty;

        /// <summary>
        /// The default poll period is one minute in milliseconds.
        /// </summary>
        long _interval = 60 * 1000;

        public RssRoaming(PrimaryController clientCtrlr, string userName) : this(clientCtrlr, userName, 0) { }

        public RssRoaming(PrimaryController clientCtrlr, string userName, int interval)
        {
            _clientCtrlr = clientCtrlr;
            _uName = userName;

            // The interval is given in minutes: 5 becomes 5 * 60 * 1000 = 300000 ms, and the long
            // literals keep the product in 64-bit arithmetic. Zero or a negative value keeps the
            // one-minute default.
            if (0 < interval) _interval = interval * 60L * 1000L;
        }

        void GetRoamingRssInfoVersion(object obj)
        {
            try
            {
                // This runs as the timer callback, and the settings are read on every tick, so
                // turning roaming on or off takes effect without calling Start again.
                if (!ClientConfigrationMgr.Instance.CustomSettingMgr.UseDataRoam || !ClientConfigrationMgr.Instance.CustomSettingMgr.IsRssRoam) return;

                List<UpdataData> listUp = new List<UpdataData>();
                UpdataData udata = new UpdataData();
                udata.Type = "rss";
                // A null value with tag 2 sends no document. The reply goes to
                // RssRoamingInfoGetVersionCompleted, which reads the server version from it.
                udata.Value = null;
                listUp.Add(udata);

                AppCommandArgs cmdArgs = new AppCommandArgs();
                cmdArgs.AddData("argList", listUp);
                cmdArgs.AddData("tag", "2");

                AppCommand cmd = new AppCommand(this, AppCommandID.RoamingInfoUploadRequest, cmdArgs);
                cmd.SetCompleteAsyncHandler(this.RssRoamingInfoGetVersionCompleted);
                _clientCtrlr.Send(cmd);
            }
            catch (Exception e)
            {
                // Errors are logged and not rethrown, so a failed tick leaves the timer running
                // and the next tick tries again.
                BrinovikTrace.Error(e.ToString());
            }
        }

        void UploadRomingData(RssDocument rssDocment)
        {
            // An empty document is never sent, so an empty local list cannot overwrite the server
            // copy.
            if(rssDocment.ChildItems.Count == 0) return;

            List<UpdataData> listUp = new List<UpdataData>();
            UpdataData udata = new UpdataData();
            udata.Type = "rss";
            // The whole document XML is sent as UTF-8 bytes encoded in Base64.
            udata.Value = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(rssDocment.OuterXml));
            listUp.Add(udata);

            AppCommandArgs cmdArgs = new AppCommandArgs();
            cmdArgs.AddData("argList", listUp);

            cmdArgs.AddData("tag", "1");

            AppCommand cmd = new AppCommand(this, AppCommandID.RoamingInfoUploadRequest, cmdArgs);
            cmd.SetCompleteAsyncHandler(this.RssRoamingInfoUploadCompleted);
            _clientCtrlr.Send(cmd);
        }

        void DownloadRomaingData()
        {
            // Before the request goes out, a document holding one placeholder item is loaded on a
            // pool thread. It stays in the subscription manager until the download reply replaces
            // it.
            RssDocument rssDoc = new RssDocument();
            RssItem item = rssDoc.CreateRssItem();
            item.Name = "正在同步漫游数据...";
            rssDoc.AppendChild(item);

            WaitCallback cal = new WaitCallback(obj => { RssSubscribeMgr.Instance.ReloadRssDocument(obj as RssDocument); });
            ThreadPool.QueueUserWorkItem(cal, rssDoc);

            List<SyncResult> syncResultList = new List<SyncResult>();
            SyncResult syncR = new SyncResult();
            syncR.Type = "rss";
            // The request asks for rss with version 0, and its reply is handled by
            // RssRoamingInfoDownloadCompleted.
            syncR.Version = "0";
            syncResultList.Add(syncR);

            AppCommandArgs cmdArgs = new AppCommandArgs();
            cmdArgs.AddData("syncResyltList", syncResultList);

            cmdArgs.AddData("tag", "0");

            AppCommand cmd = new AppCommand(this, AppCommandID.RoamingInfoDownloadRequest, cmdArgs);
            cmd.SetCompleteAsyncHandler(this.RssRoamingInfoDownloadCompleted);
            _clientCtrlr.Send(cmd);
        }

        void RssRoamingInfoGetVersionCompleted(Hashtable htRes)
        {
            try
            {
                if (!ClientConfigrationMgr.Instance.CustomSettingMgr.UseDataRoam || !ClientConfigrationMgr.Instance.CustomSettingMgr.IsRssRoam) return;

                string retCode = (string)htRes["code"];
                if ("200" == retCode)
                {
                    List<SyncResult> syncResultList = (List<SyncResult>)htRes["syncresyltlist"];
                    // Only the first result is read; an empty list throws, and the error is
                    // logged. Server 5 with local 3 downloads, and server 3 with local 5 uploads.
                    // Server 0 uploads even when local is also 0, and equal non-zero versions do
                    // nothing.
                    string retVersion = syncResultList[0].Version;
                    int rversion = int.Parse(retVersion);
                    int lversion = RssSubscribeMgr.Instance.RssDocumentVersion;
                    if (rversion > lversion)
                    {
                        DownloadRomaingData();
                    }
                    else if (rversion < lversion || rversion == 0)
                    {
                        RssDocument rssDoc = RssSubscribeMgr.Instance.GetRssDocument();
                        if (0 < rssDoc.ChildItems.Count) UploadRomingData(rssDoc);
                    }
                }
            }
            catch (Exception e)
            {
                BrinovikTrace.Error(e.ToString());
            }
        }

        void RssRoamingInfoUploadCompleted(Hashtable htRes)
        {
            try
            {
                string retCode = (string)htRes["code"];
                if ("200" == retCode)
                {
                    List<SyncResult> syncResultList = (List<SyncResult>)htRes["syncresyltlist"];
                    string retVersion = syncResultList[0].Version;
                    // The server's new version is adopted after an upload, so the next poll sees
                    // equal versions and does nothing.
                    RssSubscribeMgr.Instance.RssDocumentVersion = int.Parse(retVersion);
                }
            }
            catch (Exception e)
            {
                BrinovikTrace.Error(e.ToString());
            }
        }

        void RssRoamingInfoDownloadCompleted(Hashtable htRes)
        {
            try
            {
                string retCode = (string)htRes["code"];
                if ("200" == retCode)
                {
                    List<DownloadData> downloadDataList = (List<DownloadData>)htRes["downloaddatalist"];
                    // Any count other than exactly one entry is ignored.
                    if (1 == downloadDataList.Count)
                    {
                        // This reverses the upload encoding, turning Base64 back into UTF-8 XML
                        // text.
                        string downLoadXmlStr = string.IsNullOrEmpty(downloadDataList[0].Value) ? string.Empty : UTF8Encoding.UTF8.GetString(Convert.FromBase64String(downloadDataList[0].Value));
                        RssIOAdapter rii = new RssIOAdapter(_uName);
                        RssDocument rd = new RssDocument();
                        rd.LoadDocumentText(downLoadXmlStr);
                        // The server version is attached before the document is saved for this
                        // user and loaded into the subscription manager.
                        rd.Version = int.Parse(downloadDataList[0].Version);
                        rii.SaveRssDocument(rd);

                        RssSubscribeMgr.Instance.ReloadRssDocument(rd);
                    }
                }
            }
            catch(Exception e)
            {
                BrinovikTrace.Error(e.ToString());
            }
        }

        public void Start()
        {
            try
            {
                // This guard stops a second Start from registering the handler twice and creating
                // a second timer.
                if (_started) return;

                _clientCtrlr.RegisterEventAsyncHandler(new uint[] { XmlDef.EVT_RssDataChanged }, this);
                TimerCallback tc = new TimerCallback(GetRoamingRssInfoVersion);
                // A due time of 0 runs the first version check at once, then again every _interval
                // milliseconds on a thread-pool thread.
                _timer = new Timer(tc, null, 0L, _interval);

                _started = true;
            }
            catch (Exception e)
            {
                BrinovikTrace.Error(e.ToString());
            }
        }

        public void Stop()
        {
            try
            {
                if (!_started) return;

                // Disposing the timer stops further ticks. A callback that is already running may
                // still finish.
                if (_timer != null) _timer.Dispose();
                _timer = null;
                _started = false;

                _clientCtrlr.UnregisterEventHandler(this);
            }
            catch (Exception e)
            {
                BrinovikTrace.Error(e.ToString());
            }
        }

        public void Handle(AppEvent appEvent)
        {
            switch (appEvent.EventID)
            {
                case XmlDef.EVT_RssDataChanged:
                    if (_started && ClientConfigrationMgr.Instance.CustomSettingMgr.UseDataRoam && ClientConfigrationMgr.Instance.CustomSettingMgr.IsRssRoam)
                    {
                        RssDataChangePkg pkg = appEvent.EventArgs.GetData("res") as RssDataChangePkg;
                        if (pkg.CommandType == RssDataChangeCmdType.Load || pkg.CommandType == RssDataChangeCmdType.Discover) return;// 重新加载和发现不上传

                        // Any other change type is uploaded at once instead of waiting for the
                        // next poll, and UploadRomingData still skips empty documents.
                        this.UploadRomingData(pkg.Document);
                    }
                    break;
            }
        }
    }
}
