/*
 * Connects the download UI to the client controller. Public methods pack each request into an
 * AppCommand with named arguments and send it through the client controller. Handle turns three
 * incoming download events into this class's C# events. Initialize must run first: it stores both
 * controllers and the side tab, and registers event ids with the client controller and one UI
 * command id with the main-window controller. Excute answers that command by asking the side tab
 * to open its operation-selection form when the URL's extension is listed in DownloadCommon, and
 * Dispose removes the event registration.
 */
using System;
using System.Collections.Generic;
using VelleRa.Base;
using SolsaVio;
using VelleRa.Common;

namespace SyneVex
{
    internal class DownloaderCmdProxy :  IEventHandler,ICommandHandler,IDisposable
    {
        #region 事件定义
        /// <summary>
        /// Raised from Handle for progress, status and list events, and from
        /// GetDownloadTaskInfoComplete for task descriptions.
        /// </summary>
        public delegate void ProcessInfo( object sender, Dictionary<string, long> dic );
        public event ProcessInfo DownLoadProcessChanged;
        public delegate void StateInfo( object sender, RemoteTaskInfo info );
        public event StateInfo DownloadStatusChanged;
        public delegate void ListInfo( object sender, Dictionary<string, RemoteTaskInfo> list );
        public event ListInfo DownloadListChanged;
        public delegate void GetDownloadTaskDescription( object ender, string url, RemoteTaskInfo info );
        public event GetDownloadTaskDescription GetDownloadTaskDescriptionComplete;
        #endregion

        /// <summary>
        /// Receives every outgoing command and the event registration; it stays null until
        /// Initialize runs.
        /// </summary>
        private IPrimaryController _clientCtrl;
        /// <summary>
        /// 主窗口的主控制器，主要用于窗口操作。
        /// </summary>
        private IPrimaryController _mainWindowCtrl;
        private DownloadSideTab _downloadSideTab;

        /// <summary>
        /// Must be called before any other member, because the send methods use _clientCtrl and
        /// only some of them catch the exception a null controller would cause.
        /// </summary>
        public void Initialize( IPrimaryController clientCtrl, IPrimaryController mainWindowCtrl, DownloadSideTab downloadTab )
        {
            _clientCtrl = clientCtrl;
            _mainWindowCtrl = mainWindowCtrl;
            _downloadSideTab = downloadTab;
            RegEve();
            RegCmd();
        }

        private void RegEve()
        {
            // Progress, status and list events are all routed to Handle.
            _clientCtrl.RegisterEventUIHandler(new uint[]{            
            VelleRaCommand.EventIds.EVT_DOWNLOAD_PROCESSINFO,
            VelleRaCommand.EventIds.EVT_DOWNLOAD_STATUSINFO,
            VelleRaCommand.EventIds.EVT_GET_DOWNLOAD_LIST
            }
            , this, ClientStaticDefine.UiControl
            );
        }

        private void RegCmd()
        {
            // This command id is routed to Excute.
            _mainWindowCtrl.RegisterCmdUIHandler(new uint[]{VelleRaCommand.UICommandIds.CMD_DOWNLOAD_GET_DOWNLOAD_INFORMATION},
                                             this,
                                             ClientStaticDefine.UiControl);
        }

        #region 发送命令

        /// <summary>
        /// 添加下载任务
        /// </summary>
        /// <param name="url"></param>
        /// <param name="path"></param>
        /// <param name="guid"></param>
        /// <param name="autoDel"></param>
        /// <param name="autoOpen"></param>
        /// <param name="cookie"></param>
        public void AddDownloadTask( string url, string path, string guid , bool autoDel, bool autoOpen, string cookie)
        {
            // Returns without sending when url, path or guid is empty; cookie is not checked and
            // is added even when null or empty.
            if ( string.IsNullOrEmpty( url ) || string.IsNullOrEmpty( path ) || string.IsNullOrEmpty( guid ) )
                return;
            AppCommandArgs args = new AppCommandArgs();
            args.AddData( "url", url );
            args.AddData( "path", path );
            args.AddData( "guid", guid );
            args.AddData("autodel",autoDel);
            args.AddData("autoopen",autoOpen);
            args.AddData("cookie",cookie );
            AppCommand appCmd = new AppCommand( this, VelleRaCommand.Plugin.CMD_CLIENT_ADD_DOWNLOAD_TASK, args );
            _clientCtrl.Send( appCmd );
        }

        /// <summary>
        /// 暂停下载任务
        /// </summary>
        /// <param name="guid"></param>
        public void PauseDownload( string guid )
        {
            // Pause, remove, resume and start all identify the task only by the "guid" argument
            // and read nothing back from the command.
            if ( string.IsNullOrEmpty( guid ) )
                return;
            AppCommandArgs args = new AppCommandArgs();
            args.AddData( "guid", guid );
            AppCommand appCmd = new AppCommand( this, VelleRaCommand.Plugin.CMD_CLIENT_PUASE_DOWNLOAD_TASK, args );
            _clientCtrl.Send( appCmd );
        }

        /// <summary>
        /// 删除下载任务
        /// </summary>
        /// <param name="guid"></param>
        public void RemoveDownload( string guid,bool delFile )
        {
            if ( string.IsNullOrEmpty( guid ) )
                return;
            AppCommandArgs args = new AppCommandArgs();
            args.AddData( "guid", guid );
            // delFile travels under the lower-case key "delfile".
            args.AddData("delfile", delFile);
            AppCommand appCmd = new AppCommand( this, VelleRaCommand.Plugin.CMD_CLIENT_REMOVE_DOWNLOAD_TASK, args );
            _clientCtrl.Send( appCmd );
        }

        /// <summary>
        /// 恢复下载任务
        /// </summary>
        /// <param name="guid"></param>
        public void ResumeDownload( string guid )
        {
            if ( string.IsNullOrEmpty( guid ) )
                return;
            AppCommandArgs args = new AppCommandArgs();
            args.AddData( "guid", guid );
            AppCommand appCmd = new AppCommand( this, VelleRaCommand.Plugin.CMD_CLIENT_RESUTE_DOWNLOAD_TASK, args );
            _clientCtrl.Send( appCmd );
        }

        /// <summary>
        /// 开始下载任务
        /// </summary>
        /// <param name="guid"></param>
        public void StartDownload(string guid)
        {
            if (string.IsNullOrEmpty(guid))
                return;
            AppCommandArgs args = new AppCommandArgs();
            args.AddData("guid", guid);
            AppCommand appCmd = new AppCommand(this, VelleRaCommand.Plugin.CMD_CLIENT_START_DOWNLOAD_TASK, args);
            _clientCtrl.Send(appCmd);
        }

        /// <summary>
        /// 获取下载任务信息
        /// </summary>
        /// <param name="url"></param>
        /// <param name="guid"></param>
        public void GetDownloadTaskInfo( string url, string guid, string cookie )
        {
            // The reply is not read here; the completion handler set below receives it and raises
            // GetDownloadTaskDescriptionComplete. Exceptions are logged and swallowed, so the
            // caller gets no error signal.
            try
            {
                if ( string.IsNullOrEmpty( url ) || string.IsNullOrEmpty( guid ) )
                    return;
                AppCommandArgs args = new AppCommandArgs();
                args.AddData( "url", url );
                args.AddData( "guid", guid );
                args.AddData("cookie", cookie);
                AppCommand appCmd = new AppCommand( this, VelleRaCommand.Plugin.CMD_CLIENT_GET_DOWNLOAD_TASK_INFO, args );
                appCmd.SetCompleteUIHandler( new AppCommandCompleteDelegate( GetDownloadTaskInfoComplete ), ClientStaticDefine.UiControl );
                _clientCtrl.Send( appCmd );
            }
            catch ( Exception exp )
            {
                BrinovikTrace.Error( exp.ToString() );
            }
        }

        /// <summary>
        /// 保存下载列表
        /// </summary>
        public void SaveTaskList()
        {
            try
            {
                // Sent with empty arguments, and any result on the command is ignored.
                AppCommand appCmd = new AppCommand( this, VelleRaCommand.Plugin.CMD_DOWNLOAD_SAVE_TASK_LIST, AppCommandArgs.Empty );
                _clientCtrl.Send( appCmd );
            }
            catch ( Exception exp )
            {
                BrinovikTrace.Error( exp.ToString() );
            }
        }

        /// <summary>
        /// 获取下载任务设置
        /// </summary>
        /// <returns></returns>
        public DownloadSetting GetDownloadSetting()
        {
            try
            {
                AppCommand appCmd = new AppCommand( this, VelleRaCommand.Plugin.CMD_DOWNLOAD_GET_DOWNLOAD_TASK_SETTING, AppCommandArgs.Empty );
                _clientCtrl.Send( appCmd );
                // The result is read from the same command object after Send returns. A missing
                // "value" gives a new DownloadSetting, and so does a value of another type,
                // because the failed cast is caught below.
                if ( null == appCmd.GetData( "value" ) )
                    return new DownloadSetting();
                return ( DownloadSetting )appCmd.GetData( "value" );
            }
            catch ( Exception exp )
            {
                BrinovikTrace.Error( exp.ToString() );
                return new DownloadSetting();
            }
        }

        /// <summary>
        /// 设置下载任务
        /// </summary>
        /// <param name="dsetting"></param>
        public void SetDownloadSetting( DownloadSetting dsetting )
        {
            try
            {
                AppCommandArgs args = new AppCommandArgs();
                // The setting object itself is passed under "value".
                args.AddData( "value", dsetting );
                AppCommand appCmd = new AppCommand( this, VelleRaCommand.Plugin.CMD_DOWNLOAD_SET_DOWNLOAD_TASK_SETTING, args );
                _clientCtrl.Send( appCmd );
            }
            catch ( Exception exp )
            {
                BrinovikTrace.Error( exp.ToString() );
            }
        }

        /// <summary>
        /// 获取下载任务列表
        /// </summary>
        /// <returns></returns>
        public List<RemoteTaskInfo> GetTaskList()
        {
            try
            {
                AppCommand appCmd = new AppCommand( this, VelleRaCommand.Plugin.CMD_DOWNLOAD_GETTASKLIST, AppCommandArgs.Empty );
                _clientCtrl.Send( appCmd );
                // A missing "list" makes this cast return null rather than an empty list; the
                // empty list at the end is returned only when an exception was caught.
                return ( List<RemoteTaskInfo> )appCmd.GetData( "list" );
            }
            catch ( Exception exp )
            {
                BrinovikTrace.Error( exp.ToString() );
            }
            return new List<RemoteTaskInfo>();
        }
        #endregion

        #region 完成事件处理
        /// <summary>
        /// Expects "key" and "value" entries. The key's string form is passed as the url argument
        /// of GetDownloadTaskDescriptionComplete, and a null table, an empty table or a missing
        /// entry raises nothing.
        /// </summary>
        private void GetDownloadTaskInfoComplete( System.Collections.Hashtable htRes )
        {
            try
            {
                if ( null == htRes || htRes.Count <= 0 )
                    return;


                if ( htRes[ "value" ] == null || htRes[ "key" ] == null )
                    return;
                RemoteTaskInfo info = ( RemoteTaskInfo )htRes[ "value" ];
                string key = htRes[ "key" ].ToString();
                if ( GetDownloadTaskDescriptionComplete != null )
                    GetDownloadTaskDescriptionComplete( this,key,info );
            }
            catch ( Exception exp )
            {
                BrinovikTrace.Error( exp.ToString() );
            }
        }
        #endregion

        #region 接收事件
        /// <summary>
        /// Maps each registered event id to one C# event. A missing payload, or an empty progress
        /// dictionary, returns without raising anything, ids not listed are ignored, and a payload
        /// of the wrong type is logged.
        /// </summary>
        public void Handle( AppEvent appEvent )
        {
            try
            {
                switch ( appEvent.EventID )
                {
                    case VelleRaCommand.EventIds.EVT_DOWNLOAD_PROCESSINFO:
                        {
                            object arg = appEvent.EventArgs.GetData( "dic" );
                            if ( null == arg )
                                return;
                            Dictionary<string, long> dic = ( Dictionary<string, long> )arg;

                            if ( dic.Count <= 0 )
                                return;
                            if ( DownLoadProcessChanged != null )
                                DownLoadProcessChanged( this,dic );
                        }
                        break;
                    case VelleRaCommand.EventIds.EVT_DOWNLOAD_STATUSINFO:
                        {
                            object arg = appEvent.EventArgs.GetData( "task" );
                            if ( arg == null )
                                return;
                             if (DownloadStatusChanged!= null)
                                 DownloadStatusChanged( this,( RemoteTaskInfo )arg );
                        }
                        break;
                    case VelleRaCommand.EventIds.EVT_GET_DOWNLOAD_LIST:
                        {
                            object arg = appEvent.EventArgs.GetData( "list" );
                            if ( arg == null )
                                return;
                            if ( DownloadListChanged != null )
                                DownloadListChanged( this, ( Dictionary<string, RemoteTaskInfo> )arg );
                        }
                        break;
                }
            }
            catch ( Exception exp )
            {
                BrinovikTrace.Error( exp.ToString() );
            }

        }
        #endregion

        #region ICommandHandler 成员 命令处理
        /// <summary>
        /// 打开操作选择窗口
        /// </summary>
        /// <param name="appCmd"></param>
        private void OpenOperationSelectForm( AppCommand appCmd )
        {
            try
            {
                // When the URL is missing or its extension is not allowed, no "value" is added to
                // the command; an exception adds false instead.
                if ( null == appCmd )
                    return;
                object data = appCmd.Arguments.GetData( "url" );
                if ( null == data || !AllowDownload( appCmd ) )
                    return;
                bool repInfo = _downloadSideTab.OpenOperationSelectForm( appCmd );
                appCmd.AddData( "value", repInfo );
            }
            catch ( Exception exp )
            {
                appCmd.AddData( "value", false );
                BrinovikTrace.Error( exp.ToString() );
            }
        }

        #endregion


        /// <summary>
        /// For example, if ParseFileName yields "setup.EXE", idx is 5 and ext is ".EXE", which is
        /// lowered to ".exe" before lookup. The dot is kept, so names without any dot are rejected
        /// and "a." gives just ".".
        /// </summary>
        private bool AllowDownload( AppCommand appCmd )
        {
            object data = appCmd.Arguments.GetData( "url" );
            if ( null == data )
                return false;
            string url = data.ToString();
            string filename = DownloadCommon.ParseFileName( url );
            if ( string.Empty == filename )
                return false;

            int idx = filename.LastIndexOf( '.' );//后缀名开始位置  

            if ( -1 == idx )
                return false;

            string ext = filename.Substring( idx );
            if ( IsScrutiny( ext.ToLower() ) )//根据文件后缀名过滤
                return true;
            else
                return false;
        }

        /// <summary>
        /// 后缀名是否在设置中
        /// </summary>
        /// <param name="ext"></param>
        /// <returns></returns>
        private bool IsScrutiny( string ext )
        {
            // The lookup receives the lower-cased extension including its leading dot.
            if ( DownloadCommon.ScrutinyExtNameList.Contains( ext ) )
                return true;
            else
                return false;
        }


        #region IDisposable 成员

        /// <summary>
        /// Removes this object as an event handler from the client controller only.
        /// </summary>
        public void Dispose()
        {
            _clientCtrl.UnregisterEventHandler( this );
        }

        #endregion

        #region ICommandHandler 成员


        /// <summary>
        /// Complete is called for every command, recognised or not, after OpenOperationSelectForm
        /// has added any "value", so the result is in place before completion is signalled.
        /// </summary>
        public void Excute( AppCommand appCmd )
        {
            try
            {
                uint cmdID = appCmd.CommandID;
                switch ( cmdID )
                {
                    case VelleRaCommand.UICommandIds.CMD_DOWNLOAD_GET_DOWNLOAD_INFORMATION:
                        {
                            OpenOperationSelectForm( appCmd );
                        }
                        break;
                }
                appCmd.Complete();
            }
            catch ( Exception exp )
            {
                BrinovikTrace.Error( exp.ToString() );
            }
        }

        #endregion
    }
}
