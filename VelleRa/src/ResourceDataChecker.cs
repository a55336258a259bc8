/*
 * Keeps the res folder under the common user data directory in line with the function list held by
 * InformationReceiveMgr. On the CheckLocalResource command it queues Check on the thread pool.
 * Check waits five minutes and gathers the channel, tool and tab URIs. It then finds the URIs
 * without a local folder, downloads them per category, raises an event for each category whose
 * download returned true, and deletes subfolders whose name matches no URI. The steps share state
 * through the instance lists and a directory snapshot, so they must run in that order. Initialize
 * must be called first to store the controller and register for the command.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using VelleRa.Common;
using VelleRa.Base;

namespace VelleRa
{
    class ResourceDataChecker : ICommandHandler
    {
        private List<string> _toolsUris = new List<string>();
        private List<string> _channelUris = new List<string>();
        private List<string> _tabUris = new List<string>();


        private List<string> _scarcityToolsUri = new List<string>();
        private List<string> _scarcityChannelUri = new List<string>();
        private List<string> _scarcityTabUri = new List<string>();

        /// <summary>
        /// Snapshot of the res subfolders taken in CheckResorce before downloading, so folders
        /// fetched in the same run are not considered for deletion; it stays null when res does not
        /// exist, and then nothing is deleted.
        /// </summary>
        private string[] _CurDirectorys = null;

        private PrimaryController _clientCtrlr = null;
        /// <summary>
        /// Stores the controller and registers this handler; any failure is logged and not
        /// rethrown, which leaves the handler unregistered.
        /// </summary>
        public void Initialize(PrimaryController clientCtrlr)
        {
            try
            {
                _clientCtrlr = clientCtrlr;

                RegCmd();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void Check(Object o)
        {
            try
            {
                // 300000 ms is five minutes; this runs on a pool thread, so the command that
                // queued it has already been completed.
                System.Threading.Thread.Sleep(300000);

                GetAllUri();
                CheckResorce();
                DownloadScarcityResorce();
                // Runs after the downloads but works from the snapshot taken before them.
                DelSuperabundanceResorce();
            }
            catch (Exception ex)
            {
                // An exception in any step ends this run; it is logged and nothing is retried.
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void RegCmd()
        {
            _clientCtrlr.RegisterCmdSyncHandler(new uint[]{AppCommandID.CheckLocalResource}, this);
        }
		
        private void GetAllUri()
        {
            // A missing level of the function data ends collection early with the lists as they
            // are, and the later steps still run.
            if (InformationReceiveMgr.Instance.FncDataReceiver.FunctionData == null)
            {
                return;
            }

            if (InformationReceiveMgr.Instance.FncDataReceiver.FunctionData.Functions == null)
            {
                return;
            }


            if (InformationReceiveMgr.Instance.FncDataReceiver.FunctionData.Functions.Functions == null)
            {
                return;
            }
            for (int i = 0; i < InformationReceiveMgr.Instance.FncDataReceiver.FunctionData.Functions.Functions.Count; i++)
            {
                Brinovik.Platform.Share.GaldeVel.GetFunctions.Response.Function func = InformationReceiveMgr.Instance.FncDataReceiver.FunctionData.Functions.Functions[i];

                // Functions whose Type is not exactly "channel", "tool" or "tab" contribute no
                // URIs, so folders named after their URIs count as surplus and are deleted.
                if (func.Type == "channel")
                {
                    for (int j = 0; j < func.Items.Count; j++)
                    {
                        _channelUris.Add(func.Items[j].Uri);
                    }
                }
                else if (func.Type == "tool")
                {
                    for (int j = 0; j < func.Items.Count; j++)
                    {
                        _toolsUris.Add(func.Items[j].Uri);
                    }
                }
                else if (func.Type == "tab")
                {
                    for (int j = 0; j < func.Items.Count; j++)
                    {
                        _tabUris.Add(func.Items[j].Uri);
                    }
                }
            }
        }

        private void CheckResorce()
        {
            // Each URI is used directly as a folder name: URI abc maps to the folder abc under
            // res.
            string dir = ClientStaticDefine.CommonUserDataDirectory + "\\res\\";
            if (Directory.Exists(dir))
            {
                _CurDirectorys = Directory.GetDirectories(dir);
            }

            foreach (string uri in _channelUris)
            {
                // If res itself is missing, every URI counts as missing.
                if (!Directory.Exists(dir + uri))
                {
                    _scarcityChannelUri.Add(uri);                 
                }
            }

            foreach (string uri in _toolsUris)
            {
                if (!Directory.Exists(dir + uri))
                {
                    _scarcityToolsUri.Add(uri);
                }
            }

            foreach (string uri in _tabUris)
            {
                if (!Directory.Exists(dir + uri))
                {
                    _scarcityTabUri.Add(uri);
                }
            }
        }

        private void DownloadScarcityResorce()
        {
            bool bTool = false;
            bool bTab = false;
            bool bChannel = false;
            if (_scarcityChannelUri.Count > 0)
            {
                // Each non-empty category is downloaded with one DownloadResource call; a false
                // result, or an empty list, raises no event for that category.
                bChannel = InformationReceiveMgr.Instance.ResourceDataMgr.DownloadResource(_scarcityChannelUri);
            }
            if (_scarcityToolsUri.Count > 0)
            {
                bTool = InformationReceiveMgr.Instance.ResourceDataMgr.DownloadResource(_scarcityToolsUri);
            }
            if (_scarcityTabUri.Count > 0)
            {
                bTab = InformationReceiveMgr.Instance.ResourceDataMgr.DownloadResource(_scarcityTabUri);
            }

            // Events are raised in the order tool, tab, channel, which differs from the order of
            // the downloads.
            if (bTool == true)
            {
                AppEventArgs appEventArg = new AppEventArgs();
                AppEvent appEvent = new AppEvent(this, AppEventId.ToolLocalResourceExist, appEventArg);
                _clientCtrlr.Raise(appEvent);
            }

            if (bTab == true)
            {
                AppEventArgs appEventArg = new AppEventArgs();
                AppEvent appEvent = new AppEvent(this, AppEventId.TabLocalResourceExist, appEventArg);
                _clientCtrlr.Raise(appEvent);
            }

            if (bChannel == true)
            {
                AppEventArgs appEventArg = new AppEventArgs();
                AppEvent appEvent = new AppEvent(this, AppEventId.ChannelLocalResourceExist, appEventArg);
                _clientCtrlr.Raise(appEvent);
            }
        }

        private void DelSuperabundanceResorce()
        {
            if (_CurDirectorys == null)
            {
                return;
            }
            List<string> delDics = new List<string>();

            foreach (string dir in _CurDirectorys)
            {
                // GetFileName returns the last segment of the folder path, and that segment is
                // compared with the URIs; List.Contains compares case-sensitively, so a folder
                // named ABC does not match the URI abc.
                string uri = Path.GetFileName(dir);
                if (!_channelUris.Contains(uri) && !_toolsUris.Contains(uri) && !_tabUris.Contains(uri))
                {
                    // Folders are collected first and deleted afterwards, so the loop over the
                    // snapshot is not affected by the deletions.
                    delDics.Add(dir);
                }
            }

            foreach (string dir in delDics)
            {
                try
                {
                    // The delete is recursive; a failure for one folder is logged at Info level
                    // and the remaining folders are still tried.
                    Directory.Delete(dir, true);
                }
                catch (Exception e)
                {
                    BrinovikTrace.Info(e.ToString());
                }
            }
        }

        #region ICommandHandler 成员

        /// <summary>
        /// Only CheckLocalResource starts a check, but Complete is called for every command right
        /// after queuing, without waiting for the check. An exception thrown before Complete is
        /// logged, and that command is then left uncompleted.
        /// </summary>
        public void Excute(AppCommand appCmd)
        {
            try
            {
                uint cmd = appCmd.CommandID;

                if (cmd == AppCommandID.CheckLocalResource)
                {                    
                    ThreadPool.QueueUserWorkItem(new WaitCallback(Check));
                }

                appCmd.Complete();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        #endregion
    }
}
