/*
 * Bridges the application command bus and the DownloadManager singleton. Initialize must run
 * first: it stores the controller, registers this object for the download command IDs and
 * subscribes to the manager's progress and state events. Incoming commands arrive through Excute,
 * which routes each one by ID to a private handler; query handlers write their results back into
 * the command with AddData. Manager events come back the other way as AppEvents raised on the
 * controller: a per-task status event, a whole-list event, and a throttled progress event that
 * carries the finished bytes of each downloading task.
 */
using System;
using System.IO;
using System.Net;
using System.Timers;
using System.Collections.Generic;
using VelleRa.Base;
using VelleRa.Common;
using TaskState = VelleRa.Common.CommonType.TaskState;

namespace VelleRa
{
	class ManagerProxy : VelleRa.Common.ICommandHandler
	{
		public ManagerProxy()
		{
		}

		#region  - 私有变量 -
		/// <summary>
		/// Null until Initialize runs; every handler and notifier dereferences it, so no command or
		/// manager event may be processed before then.
		/// </summary>
		private PrimaryController _clientCtrl = null;
        /// <summary>
        /// Time of the last progress broadcast. DateTime.MinValue makes the next progress check
        /// pass at once.
        /// </summary>
        private DateTime _processChangedTime = DateTime.MinValue;
        /// <summary>
        /// Lock object that serializes OnProgressChange, so the timestamp check and update happen
        /// as one step when events arrive on several threads.
        /// </summary>
        private object _object = new object();
		#endregion

		#region ICommandHandler Members

		/// <summary>
		/// Registers the commands before subscribing to events, and both rely on _clientCtrl having
		/// been set first.
		/// </summary>
		public void Initialize( PrimaryController clientCtrl )
		{
			_clientCtrl = clientCtrl;
			this.RegCmd();

            DownloadManager.Instance.ProgressChange += new VelleRa.ProgressChangeEventHandler(this.OnProgressChange); ;
            DownloadManager.Instance.StateChange += new VelleRa.StateChangeEventHandler(this.OnStateChange);
		}

		/// <summary>
		/// The first set is registered as async handlers and the second as sync handlers; every ID
		/// listed must also appear in Excute's switch, or it reaches Complete without any work
		/// being done.
		/// </summary>
		private void RegCmd()
		{
			//注册异步消息
			_clientCtrl.RegisterCmdAsyncHandler (
						new uint[] {
							CommandDefine.NewDownloadTask , //创建、添加新任务
							CommandDefine.PauseDownloadTask,//暂停下载
							CommandDefine.RemoveDownloadTask,//删除下载
                            CommandDefine.RenameDownloadTask,//重命名
							CommandDefine.ResumeDownloadTask,//恢复暂停
							CommandDefine.StartDownloadTask,//开始
                            CommandDefine.GetDownloadTaskInfo,
                            CommandDefine.SetDownloadSetting,
                            CommandDefine.SaveTaskList
						},
						this
			);
            _clientCtrl.RegisterCmdSyncHandler(
                        new uint[] {
                            CommandDefine.GetDownloadTaskList ,
                            CommandDefine.GetDownloadSetting
                        },
                        this
            );
        }

		/// <summary>
		/// Requires all six arguments to be present. url, path and guid must also be non-empty
		/// strings, while cookie may be empty. Any exception, including a failed boolean
		/// conversion, is traced and swallowed here, so Excute still completes the command.
		/// </summary>
		private void AddDownloadTask( AppCommand cmd )
		{
			try
			{
				object url = cmd.Arguments.GetData( "url" );
				object path = cmd.Arguments.GetData( "path" );
				object guid = cmd.Arguments.GetData( "guid" );
                object autodel = cmd.Arguments.GetData("autodel");
                object autoopen = cmd.Arguments.GetData("autoopen");
                object cookie = cmd.Arguments.GetData("cookie");

				if( url == null ||
					path == null ||
                    guid == null ||
                    autodel == null ||
                    autoopen == null ||
                    cookie == null )
				{
					return;
				}

				string remoteFile = url.ToString();
				string localFile = path.ToString();
                string guidStr = guid.ToString();
                // Convert.ToBoolean accepts a bool or a string such as "True"; any other value
                // throws and the task is not created.
                bool auto_del = Convert.ToBoolean(autodel);
                bool auto_open = Convert.ToBoolean(autoopen);
                string cookeStr = cookie.ToString();

				if( string.IsNullOrEmpty( remoteFile ) || string.IsNullOrEmpty( localFile ) || string.IsNullOrEmpty( guidStr ) )
				{
					return;
				}
				
				// The list-changed event is raised right after the task is added, so listeners
				// already hold the new entry before StartTask begins producing state and progress
				// events.
				DownloadManager.Instance.CreateAndAddTask( guidStr, remoteFile, localFile, auto_del, auto_open ,cookeStr);
                DownLoadListChanged();
                //新建下载任务提示
                AppCommandArgs arg = new AppCommandArgs();
                arg.AddData("msg", "新建下载任务" + Path.GetFileName(localFile));
                arg.AddData("path", string.Empty);
                AppCommand nCmd = new AppCommand(this, CommandDefine.MsgBubbleWindowMsg, arg);
                _clientCtrl.Send(nCmd);
				// Starting comes last, after the new-task bubble message has been sent.
				DownloadManager.Instance.StartTask( guidStr );
			}
			catch( Exception exp )
			{
				BrinovikTrace.Error( exp.ToString() );
			}
		}

		/// <summary>
		/// Missing or empty guid returns silently; the command is still completed by Excute.
		/// </summary>
		private void PauseDownload( AppCommand cmd )
		{
			object guid = cmd.Arguments.GetData( "guid" );

			if( guid == null )
			{
				return;
			}

			string guidStr = string.Empty;
		
			guidStr = guid.ToString();

			if( string.IsNullOrEmpty( guidStr ) )
			{
				return ;
			}
            DownloadManager.Instance.PauseTask( guidStr );
		}

		/// <summary>
		/// Unlike AddDownloadTask, this has no try/catch. A non-boolean delfile makes
		/// Convert.ToBoolean throw into Excute, which traces the error and skips appCmd.Complete.
		/// </summary>
		private void RemoveDownload( AppCommand cmd )
		{
			object guid = cmd.Arguments.GetData( "guid" );
            object isDel = cmd.Arguments.GetData("delfile"); 

			if( guid == null || isDel == null )
			{
				return;
			}

			string guidStr = string.Empty;
            bool isDelfile = false;
            
			guidStr = guid.ToString();
            isDelfile = Convert.ToBoolean(isDel);

			if( string.IsNullOrEmpty( guidStr ) )
			{
				return;
			}

            // The second argument is passed straight to DeleteTask; DownloadStatusChanged passes
            // false here when a finished task is auto-deleted.
            DownloadManager.Instance.DeleteTask( guidStr ,isDelfile);
            DownLoadListChanged();
		}

        private void RenameDownloadTask(AppCommand cmd)
        {
            object guid = cmd.Arguments.GetData("guid");
            object newname = cmd.Arguments.GetData("newname");

            if (guid == null || newname == null)
            {
                return;
            }

            string guidStr = string.Empty;
            string newNameStr = string.Empty;

            guidStr = guid.ToString();
            newNameStr = newname.ToString();

            if (string.IsNullOrEmpty(guidStr) || string.IsNullOrEmpty(newNameStr))
            {
                return;
            }
        }

		private void ResumeDownload( AppCommand cmd )
		{
			object guid = cmd.Arguments.GetData( "guid" );

			if( guid == null )
			{
				return;
			}

			string guidStr = string.Empty;
		
			guidStr = guid.ToString();

			if( string.IsNullOrEmpty( guidStr ) )
			{
				return ;
			}
            DownloadManager.Instance.ResumeTask( guidStr );
		}

		private void StartDownload( AppCommand cmd )
		{
			object guid = cmd.Arguments.GetData( "guid" );

			if( guid == null )
			{
				return;
			}

			string guidStr = string.Empty;
		
			guidStr = guid.ToString();

			if( string.IsNullOrEmpty( guidStr ) )
			{
				return ;
			}

			DownloadManager.Instance.StartTask( guidStr );
		}

        /// <summary>
        /// Probes the remote file with a throwaway Task that has an empty local path; nothing is
        /// added to the manager.
        /// </summary>
        private void GetDownloadTaskInfo(AppCommand cmd)
        {
            object url = cmd.Arguments.GetData("url");
            object guid = cmd.Arguments.GetData("guid");
            object cookie = cmd.Arguments.GetData("cookie");

            if (url == null || guid == null || cookie == null )
            {
                return;
            }

            string urlStr = url.ToString().ToLower();
            string guidStr = guid.ToString().ToLower();
            string cookeStr = cookie.ToString();
            
            Task task = new Task(url.ToString(), string.Empty, cookeStr);
            RemoteFileInfo info = task.Downloader.GetRemoteFileInfo(task.RemoteLocation,task.Cookie);
            RemoteTaskInfo taskinfo = new RemoteTaskInfo();
            taskinfo.Guid = guidStr;
            // A null probe result still produces a reply, with size 0 and an empty name, instead
            // of failing the command.
            taskinfo.Size = info == null ? 0 : info.Size;
            taskinfo.Name = info == null ? "" : info.Name;

            cmd.AddData("key", urlStr);
            cmd.AddData("value", taskinfo);
        }

		/// <summary>
		/// Sync query. It reports every task in any state and takes the name from the local path's
		/// file name, not from RemoteFile.Name.
		/// </summary>
		private void GetTaskList(AppCommand cmd)
		{
            List<RemoteTaskInfo> tasklist = new List<RemoteTaskInfo>();
            IList<Task> list = DownloadManager.Instance.GetAllTask(TaskState.ANY);
			
            RemoteTaskInfo info = null;
            foreach(Task task in list)
            {
                 info = new RemoteTaskInfo();
                 info.Guid = task.Guid;
                 info.LocalPath = task.LocalPath;
                 info.Name = Path.GetFileName(task.LocalPath);
                 info.Progress = task.FinishedSize;
                 info.Size = task.RemoteFile.Size;
                 info.State = task.State;
                 info.Url = task.RemoteLocation.Url;
                 info.CreateTime = task.CreateDate;
                 tasklist.Add(info);
            }
			cmd.AddData( "list", tasklist );
		}

        /// <summary>
        /// Persists through DownloadManager.Save; failures are only traced.
        /// </summary>
        private void SaveTaskList()
        {
            try
            {
                DownloadManager.Instance.Save();
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }

        #endregion

        #region ITaskMgr Members

        /// <summary>
        /// Builds a snapshot of one task and raises NotifyDownloadStatusChanged. An unknown guid
        /// returns quietly, and every exception is traced rather than thrown back into the
        /// manager's event.
        /// </summary>
        private void DownloadStatusChanged(string guid)
        {
            try
            {
                Task task = DownloadManager.Instance.GetTask(guid);
                if(task == null)
                {
                    return;
                }

                RemoteTaskInfo info = new RemoteTaskInfo();
                info.Guid = guid;
                info.LocalPath = task.LocalPath;
                // Without a RemoteFile, the name, progress and size keep their defaults, but the
                // status event is still raised.
                if (task.RemoteFile != null)
                {
                    info.Name = task.RemoteFile.Name;
                    info.Progress = task.FinishedSize;
                    info.Size = task.RemoteFile.Size;
                }
                info.State = task.State;

                AppEventArgs arg = new AppEventArgs();
                arg.AddData("task", info);

                AppEvent nEvent = new AppEvent(this, CommandDefine.NotifyDownloadStatusChanged, arg);
                _clientCtrl.Raise(nEvent);
                // Completion sends a bubble message that carries the local path, then optionally
                // opens the file, then optionally drops the task.
                if( task.State == TaskState.COMPLETE)
                {
                    //下载完成任务提示
                    AppCommandArgs commandarg = new AppCommandArgs();
                    commandarg.AddData("msg", "任务" + info.Name + "下载完成");
                    commandarg.AddData("path", task.LocalPath);
                    AppCommand nCmd = new AppCommand(this, CommandDefine.MsgBubbleWindowMsg, commandarg);
                    _clientCtrl.Send(nCmd);

                    if(task.AutoOpen)
                    {
                        CommonMethodsDefine.OpenFile(task.LocalPath);
                    }
                    // Auto-delete passes false, so only the task entry is removed and the
                    // downloaded file is kept; the list event follows so listeners see it gone.
                    if (task.AutoDelete)
                    {
                        DownloadManager.Instance.DeleteTask(guid, false);
                        DownLoadListChanged();
                    }
                }
            }
            catch(Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
            
        }

        /// <summary>
        /// Rebuilds the full task map keyed by guid and raises NotifyDownloadListChanged.
        /// </summary>
        private void DownLoadListChanged()
        {
            try
            {
                IList<Task> list = DownloadManager.Instance.GetAllTask(TaskState.ANY);
                Dictionary<string, RemoteTaskInfo> dic = new Dictionary<string, RemoteTaskInfo>();

                RemoteTaskInfo info = null;
                for (int i = 0; i < list.Count; i++)
                {
                    info = new RemoteTaskInfo();
                    Task task = list[i];
                    info.Guid = task.Guid;
                    info.LocalPath = task.LocalPath;
                    // RemoteFile is dereferenced with no null check; if any task lacks one, the
                    // exception lands in the catch and no list event is raised at all.
                    info.Name = task.RemoteFile.Name;
                    info.Progress = task.FinishedSize;
                    info.Size = task.RemoteFile.Size;
                    info.State = task.State;
                    info.Url = task.RemoteLocation.Url;
                    info.CreateTime = task.CreateDate;
                    // With duplicate guids, the first task in the manager's order wins and later
                    // ones are dropped.
                    if (!dic.ContainsKey(info.Guid))
                    {
                        dic.Add(info.Guid, info);
                    }
                }

                AppEventArgs arg = new AppEventArgs();
                arg.AddData("list", dic);

                AppEvent nEvent = new AppEvent(this, CommandDefine.NotifyDownloadListChanged, arg);
                _clientCtrl.Raise(nEvent);
            }
            catch(Exception exp)
            {
                // Failures here are logged as warnings, unlike the other handlers, which log
                // errors.
                BrinovikTrace.Warn( exp.ToString() );
            }
        }

        /// <summary>
        /// Wraps the guid→finished-bytes map in a NotifyDownloadProgressChanged event.
        /// </summary>
        private void DownProgressChanged(Dictionary<string, long> dic)
        {
            try
            {
                AppEventArgs arg = new AppEventArgs();
                arg.AddData("dic", dic);

                AppEvent nEvent = new AppEvent(this, CommandDefine.NotifyDownloadProgressChanged, arg);
                _clientCtrl.Raise(nEvent);
            }
            catch(Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }
        #endregion

        private void GetDownloadSetting(AppCommand cmd)
        {
            try
            {
                cmd.AddData("value",DownloadManager.Instance.Setting);
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }

        /// <summary>
        /// Needs a non-null "value" that is a DownloadSetting. Any other type throws
        /// InvalidCastException, which is traced, and the setting stays unchanged.
        /// </summary>
        private void SetDownloadSetting(AppCommand cmd)
        {
            try
            {
                object setting = cmd.Arguments.GetData("value");
                if (setting != null)
                {
                    DownloadManager.Instance.Setting = (DownloadSetting)setting;
                    // Saving straight after assignment persists the new setting together with the
                    // rest of the manager's state.
                    DownloadManager.Instance.Save();
                }
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }

        /// <summary>
        /// Ignores the reported state and reads the task's current state in DownloadStatusChanged
        /// instead.
        /// </summary>
        private void OnStateChange(string guid, TaskState state)
        {
            this.DownloadStatusChanged(guid);
        }

        /// <summary>
        /// Throttles progress broadcasts to at most one per second across all tasks; increment is
        /// not used, since totals are read from the tasks themselves.
        /// </summary>
        private void OnProgressChange(string guid, long increment, bool finished)
        {
            lock (_object)
            {
                if(finished)
                {
                    // A finished signal clears the timestamp, so that call always passes the
                    // one-second check.
                    _processChangedTime = DateTime.MinValue;
                }
                // Example: calls at 0.0 s, 0.4 s and 1.1 s. The first passes because the span from
                // MinValue is huge, 0.4 s is dropped because the span is under 1, and 1.1 s
                // passes.
                TimeSpan span = DateTime.Now - _processChangedTime;
                if(span.TotalSeconds < 1)
                {
                    return;
                }
                // The timestamp is set before the task list is checked, so a call that finds no
                // downloading tasks still uses up the one-second window.
                this._processChangedTime = DateTime.Now;
                // Only tasks in the DOWNLOADING state are reported; when there are none, no event
                // is raised.
                IList<Task> tasklist = DownloadManager.Instance.GetAllTask(TaskState.DOWNLOADING);
                if (tasklist.Count <= 0)
                {
                    return;
                }
                Dictionary<string, long> dic = new Dictionary<string, long>();
                for (int i = 0; i < tasklist.Count; i++)
                {
                    dic.Add(tasklist[i].Guid, tasklist[i].FinishedSize);
                }
                this.DownProgressChanged(dic);
            }
        }

        #region ICommandHandler Members


        /// <summary>
        /// Entry point for both async and sync registrations. IDs that are not listed fall through
        /// and are still completed.
        /// </summary>
        public void Excute(AppCommand appCmd)
        {
            try
            {
                switch (appCmd.CommandID)
                {
                    case CommandDefine.NewDownloadTask:
                        this.AddDownloadTask(appCmd);
                        break;
                    case CommandDefine.PauseDownloadTask:
                        this.PauseDownload(appCmd);
                        break;
                    case CommandDefine.RemoveDownloadTask:
                        this.RemoveDownload(appCmd);
                        break;
                    case CommandDefine.RenameDownloadTask:
                        this.RenameDownloadTask(appCmd);
                        break;
                    case CommandDefine.ResumeDownloadTask:
                        this.ResumeDownload(appCmd);
                        break;
                    case CommandDefine.StartDownloadTask:
                        this.StartDownload(appCmd);
                        break;
                    case CommandDefine.GetDownloadTaskInfo:
                        this.GetDownloadTaskInfo(appCmd);
                        break;
                    case CommandDefine.SetDownloadSetting:
                        this.SetDownloadSetting(appCmd);
                        break;
                    case CommandDefine.GetDownloadSetting:
                        this.GetDownloadSetting(appCmd);
                        break;
                    case CommandDefine.SaveTaskList:
                         this.SaveTaskList();
                        break;
                    case CommandDefine.GetDownloadTaskList:
                        this.GetTaskList(appCmd);
                        break;
                }
                // Reached only if the handler did not throw. Handlers that catch their own errors
                // always reach it; an exception escaping from a handler skips Complete.
                appCmd.Complete();
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }
        #endregion
    }
}
