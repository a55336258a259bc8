using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml;
using VelleRa.Base;
using VelleRa.Common;
using VelleRa.XmlObject;
using TaskState = VelleRa.Common.CommonType.TaskState;

namespace VelleRa
{
	/// <summary>
	/// 下载任务管理器: 任务列表和下载设置, 保存在公共数据目录的 download.date (DownloadConfig)。
	/// 同时运行的任务不超过 MaxCocurrentTaskNum, 多出的任务等待前面的任务结束。
	/// </summary>
	public class DownloadManager
	{
		private const string ConfigFileName = "download.date";

		private static readonly DownloadManager _instance = new DownloadManager();

		private List<Task>		_tasks		= new List<Task>();
		private List<string>	_waiting	= new List<string>();	//等待开始的任务
		private DownloadSetting	_setting	= DownloadSetting.Default;
		private object			_fileLock	= new object();
		private bool			_initialized;

		private DownloadManager()
		{
		}

		public event ProgressChangeEventHandler	ProgressChange;
		public event StateChangeEventHandler	StateChange;

		public static DownloadManager Instance
		{
			get { return _instance; }
		}

		public DownloadSetting Setting
		{
			get { return _setting; }
			set { _setting = value; }
		}

		/// <summary>
		/// 读取任务列表, 注册下载命令; 退出时暂停下载中的任务并保存列表
		/// </summary>
		public void Initialize(PrimaryController clientCtrl)
		{
			if (_initialized)
			{
				return;
			}
			_initialized = true;

			Load();
			new ManagerProxy().Initialize(clientCtrl);
			AppDomain.CurrentDomain.ProcessExit += delegate
			{
				foreach (Task task in GetAllTask(TaskState.Running))
				{
					task.Pause();
				}
				Save();
			};
		}

		public void CreateAndAddTask(string guid, string url, string localPath, bool autoDel, bool autoOpen, string cookie)
		{
			AddTask(new Task(url, localPath, guid, autoDel, autoOpen, cookie));
			Save();
		}

		public Task GetTask(string guid)
		{
			lock (_tasks)
			{
				foreach (Task task in _tasks)
				{
					if (task.Guid == guid)
					{
						return task;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// state 为 ANY 时返回全部任务
		/// </summary>
		public IList<Task> GetAllTask(TaskState state)
		{
			List<Task> list = new List<Task>();
			lock (_tasks)
			{
				foreach (Task task in _tasks)
				{
					if (state == TaskState.ANY || task.State == state)
					{
						list.Add(task);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// 开始任务; 出错的任务重新下载
		/// </summary>
		public void StartTask(string guid)
		{
			Task task = GetTask(guid);
			if (task == null)
			{
				return;
			}
			if (task.State == TaskState.Failure)
			{
				task = RenewTask(task);
			}
			if (task.State != TaskState.Created)
			{
				return;
			}
			lock (_tasks)
			{
				if (GetAllTask(TaskState.Running).Count >= _setting.MaxCocurrentTaskNum)
				{
					if (!_waiting.Contains(guid))
					{
						_waiting.Add(guid);
					}
					return;
				}
				_waiting.Remove(guid);
			}
			task.Start();
		}

		public void PauseTask(string guid)
		{
			lock (_tasks)
			{
				_waiting.Remove(guid);
			}
			Task task = GetTask(guid);
			if (task != null)
			{
				task.Pause();
			}
		}

		public void ResumeTask(string guid)
		{
			Task task = GetTask(guid);
			if (task != null)
			{
				task.Resume();
			}
		}

		public void DeleteTask(string guid, bool deleteFile)
		{
			Task task = GetTask(guid);
			if (task == null)
			{
				return;
			}
			lock (_tasks)
			{
				_waiting.Remove(guid);
				_tasks.Remove(task);
			}
			task.Delete(deleteFile);
			task.ProgressChange -= new ProgressChangeEventHandler(OnProgressChange);
			task.StateChange -= new StateChangeEventHandler(OnStateChange);
			Save();
		}

		/// <summary>
		/// 保存任务列表和设置; 失败只记录日志
		/// </summary>
		public void Save()
		{
			DownloadConfig config = new DownloadConfig();
			config.TaskList = new TaskList(config, config);
			foreach (Task task in GetAllTask(TaskState.ANY))
			{
				config.TaskList.TaskItems.Add(ToTaskItem(task, config));
			}

			Settings settings = new Settings(config, config);
			settings.DefaultFolder		= _setting.DefaultFolder;
			settings.PieceSize			= _setting.PieceSize;
			settings.BufferSize			= _setting.BufferSize;
			settings.MaxCoCurrentTaskNum	= _setting.MaxCocurrentTaskNum;
			settings.MaxSpeed			= _setting.MaxSpeed;
			settings.RetryDelay			= _setting.RetryDelay;
			settings.MaxThreadEachTask	= _setting.MaxThreadEachTask;
			settings.MaxRetryNum		= _setting.MaxRetryNum;
			config.Settings = settings;

			try
			{
				lock (_fileLock)
				{
					using (Stream stream = FileUtil.SaveDataFile(ConfigFileName))
					using (XmlWriter writer = XmlWriter.Create(stream))
					{
						config.WriteTo(writer, null);
					}
				}
			}
			catch (Exception ex)
			{
				BrinovikTrace.Error(ex.ToString());
			}
		}

		private void Load()
		{
			DownloadConfig config = new DownloadConfig();
			try
			{
				lock (_fileLock)
				{
					using (Stream stream = FileUtil.GetDataFile(ConfigFileName))
					{
						if (stream == null)
						{
							return;
						}
						config.Load(stream);
					}
				}
			}
			catch (Exception ex)
			{
				BrinovikTrace.Error(ex.ToString());
				return;
			}

			if (config.Settings != null)
			{
				DownloadSetting setting		= new DownloadSetting();
				setting.DefaultFolder		= config.Settings.DefaultFolder;
				setting.PieceSize			= config.Settings.PieceSize;
				setting.BufferSize			= config.Settings.BufferSize;
				setting.MaxCocurrentTaskNum	= config.Settings.MaxCoCurrentTaskNum;
				setting.MaxSpeed			= config.Settings.MaxSpeed;
				setting.RetryDelay			= config.Settings.RetryDelay;
				setting.MaxThreadEachTask	= config.Settings.MaxThreadEachTask;
				setting.MaxRetryNum			= config.Settings.MaxRetryNum;
				_setting = setting;
			}

			if (config.TaskList != null)
			{
				foreach (TaskItem item in config.TaskList.TaskItems)
				{
					try
					{
						AddTask(FromTaskItem(item));
					}
					catch (Exception ex)
					{
						BrinovikTrace.Error(ex.ToString());
					}
				}
			}
		}

		private void AddTask(Task task)
		{
			task.ProgressChange += new ProgressChangeEventHandler(OnProgressChange);
			task.StateChange += new StateChangeEventHandler(OnStateChange);
			lock (_tasks)
			{
				_tasks.Add(task);
			}
		}

		/// <summary>
		/// 出错的任务换成一个新建的同名任务 (同样的 Guid、地址和文件)
		/// </summary>
		private Task RenewTask(Task task)
		{
			Task newTask = new Task(task.RemoteLocation.Url, task.LocalPath, task.Guid, task.AutoDelete, task.AutoOpen, task.Cookie);
			newTask.RemoteLocation	= task.RemoteLocation;
			newTask.CreateDate		= task.CreateDate;
			task.ProgressChange -= new ProgressChangeEventHandler(OnProgressChange);
			task.StateChange -= new StateChangeEventHandler(OnStateChange);
			newTask.ProgressChange += new ProgressChangeEventHandler(OnProgressChange);
			newTask.StateChange += new StateChangeEventHandler(OnStateChange);
			lock (_tasks)
			{
				_tasks[_tasks.IndexOf(task)] = newTask;
			}
			return newTask;
		}

		private void OnProgressChange(string guid, long increment, bool finished)
		{
			ProgressChangeEventHandler handler = ProgressChange;
			if (handler != null)
			{
				handler(guid, increment, finished);
			}
		}

		private void OnStateChange(string guid, TaskState state)
		{
			StateChangeEventHandler handler = StateChange;
			if (handler != null)
			{
				handler(guid, state);
			}

			if (state != TaskState.Running)
			{
				//	有任务停下, 开始一个等待中的任务 (不在下载线程里开始)
				string next = null;
				lock (_tasks)
				{
					if (_waiting.Count > 0)
					{
						next = _waiting[0];
						_waiting.RemoveAt(0);
					}
				}
				if (next != null)
				{
					ThreadPool.QueueUserWorkItem(delegate(object o) { StartTask(next); });
				}
			}
		}

		#region 任务和 TaskItem 的转换
		//	文件中的任务状态: 1启动，4正在下载，8停止，16完成，128错误，1024回收站
		private static int ToItemState(TaskState state)
		{
			switch (state)
			{
				case TaskState.Running:		return 4;
				case TaskState.Paused:		return 8;
				case TaskState.Finished:	return 16;
				case TaskState.Failure:		return 128;
				case TaskState.Deleted:		return 1024;
				default:					return 1;
			}
		}

		private static TaskState FromItemState(int state)
		{
			switch (state)
			{
				case 4:		return TaskState.Paused;	//	上次退出时正在下载, 可以继续
				case 8:		return TaskState.Paused;
				case 16:	return TaskState.Finished;
				case 128:	return TaskState.Failure;
				case 1024:	return TaskState.Deleted;
				default:	return TaskState.Created;
			}
		}

		private static TaskItem ToTaskItem(Task task, DownloadConfig config)
		{
			TaskItem item		= new TaskItem(config, config.TaskList);
			item.Guid			= task.Guid;
			item.LocalPath		= task.LocalPath;
			item.Url			= task.RemoteLocation.Url;
			item.Authenticate	= task.RemoteLocation.Authenticate;
			item.UserName		= task.RemoteLocation.UserName;
			item.Password		= task.RemoteLocation.Password;
			if (task.RemoteFile != null)
			{
				item.RemoteName		= task.RemoteFile.Name;
				item.Size			= task.RemoteFile.Size;
				item.MimeType		= task.RemoteFile.MimeType;
				item.AcceptRange	= task.RemoteFile.AcceptRange;
			}
			item.CreateDate		= task.CreateDate;
			item.FinishedSize	= task.FinishedSize;
			item.State			= ToItemState(task.State);
			item.AutoOpen		= task.AutoOpen;
			item.AutoDel		= task.AutoDelete;
			item.Cookie			= task.Cookie;

			item.AtomicTaskList = new AtomicTaskList(config, item);
			lock (task.AtomicTasks)
			{
				foreach (AtomicTask atomicTask in task.AtomicTasks)
				{
					AtomicTaskItem atomicItem	= new AtomicTaskItem(config, item.AtomicTaskList);
					atomicItem.Id				= atomicTask.Id;
					atomicItem.StartIndex		= atomicTask.StartIndex;
					atomicItem.CurrentIndex		= atomicTask.CurrentIndex;
					atomicItem.EndIndex			= atomicTask.EndIndex;
					atomicItem.IsFinished		= atomicTask.CurrentIndex == atomicTask.EndIndex;
					item.AtomicTaskList.AtomicTaskItems.Add(atomicItem);
				}
			}
			return item;
		}

		private Task FromTaskItem(TaskItem item)
		{
			Task task = new Task(item.Url, item.LocalPath, item.Guid, item.AutoDel, item.AutoOpen, item.Cookie);
			task.RemoteLocation.Authenticate	= item.Authenticate;
			task.RemoteLocation.UserName		= item.UserName;
			task.RemoteLocation.Password		= item.Password;

			RemoteFileInfo fileInfo	= new RemoteFileInfo();
			fileInfo.Name			= item.RemoteName;
			fileInfo.Size			= item.Size;
			fileInfo.MimeType		= item.MimeType;
			fileInfo.AcceptRange	= item.AcceptRange;
			task.RemoteFile			= fileInfo;

			task.CreateDate		= item.CreateDate;
			task.FinishedSize	= item.FinishedSize;
			task.State			= FromItemState(item.State);

			if (item.AtomicTaskList != null)
			{
				foreach (AtomicTaskItem atomicItem in item.AtomicTaskList.AtomicTaskItems)
				{
					AtomicTask atomicTask		= new AtomicTask();
					atomicTask.Id				= atomicItem.Id;
					atomicTask.StartIndex		= atomicItem.StartIndex;
					atomicTask.CurrentIndex		= atomicItem.CurrentIndex;
					atomicTask.EndIndex			= atomicItem.EndIndex;
					atomicTask.Parent			= task;
					atomicTask.RetryNum			= _setting.MaxRetryNum;
					task.AtomicTasks.AddLast(atomicTask);
				}
			}
			return task;
		}
		#endregion
	}
}
