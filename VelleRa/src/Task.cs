/*
 * Holds one download job: it splits the remote file into byte ranges (AtomicTask pieces) and moves
 * through the states Created, Running, Paused, Finished, Failure and Deleted, raising StateChange
 * on each change. Start or Resume hands the task to its IDownloader. Worker code then claims
 * pieces with GetUnFinishedAtomicTask, reports bytes with FlushProgress, and returns each piece
 * through FinishAtomicTask, which finishes or fails the whole task. Filled buffers from the
 * BufferManager are written into the FileStream at each buffer's StartIndex. They are written when
 * the BufferFull event fires, when a piece is returned, and on Pause, Finish and Fail.
 * _atomicTaskNum counts pieces not yet complete, and _availableThreadNum limits how many pieces
 * are claimed at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using VelleRa.Common.CommonType;
using VelleRa.Base;

namespace VelleRa
{
	/// <summary>
	/// The finished argument is true when the running total of bytes equals the remote file size.
	/// </summary>
	public delegate void ProgressChangeEventHandler(string guid, long increment, bool finished);
	public delegate void StateChangeEventHandler(string guid, TaskState state);

	public class Task
	{
		#region Private Members
		private string						_guid;			//任务唯一ID
		private string						_localPath;		//文件保存路径
		private	ResouceLocation				_remoteLocation;//URL对象
		private RemoteFileInfo				_remoteFile;	//远程文件对象
		private DateTime					_createDate;	//创建时间
		private long						_finishedSize;	//已经完成的数量
		private TimeSpan					_restTime;		//剩余时间
		private TimeSpan					_elapsedTime;	//已经花费的时间
		private TaskState					_state;			//任务状态
		private IDownloader					_downloader;	//下载器对象
		private LinkedList<AtomicTask>		_atomicTasks;	//子任务列表
		/// <summary>
		/// Decremented by FinishAtomicTask for each completed piece; when it reaches 0 the task
		/// finishes. Resume recomputes it from the list.
		/// </summary>
		private volatile int				_atomicTaskNum;	//现存的子任务数目
		private BufferManager				_bufMgr;		//缓存管理器
		private FileStream					_outStream;		//本地输出流
		/// <summary>
		/// Free download slots, starting at MaxThreadEachTask. A claim takes one and each return of
		/// a piece gives one back.
		/// </summary>
		private volatile int				_availableThreadNum;//可用线程数目
		private bool						_autoDelete;		//完成后是否自动删除
		private bool						_autoOpen;			//完成后是否自动运行
		#endregion

		#region Default Contructors
		private Task()
		{
			this._atomicTasks		= new LinkedList<AtomicTask>();
			_guid					= System.Guid.NewGuid().ToString();
			_createDate				= DateTime.Now;
			// The buffer count is the BufferSize setting divided by 40*1024; for example, 409600
			// gives 10 buffers.
			_bufMgr					= new BufferManager(DownloadManager.Instance.Setting.BufferSize / (40*1024));
			_bufMgr.BufferFull		+= new BufferFullEventHandler(FlushBufferManager);
			_availableThreadNum		= DownloadManager.Instance.Setting.MaxThreadEachTask;

			_state					= TaskState.Created;
		}

		public Task(
			ResouceLocation	location, 
			RemoteFileInfo	fileInfo, 
			string			localPath, 
			IDownloader		downloader,
			string			cookie
			)
			: this()
		{
			_remoteLocation	= location;
			_remoteFile		= fileInfo;
			_localPath		= localPath;
			_downloader		= downloader;
			_cookie			= cookie;
		}

		/// <summary>
		/// Chains through the URL constructor, then replaces the freshly generated guid with the
		/// given one.
		/// </summary>
		public Task(string url, string localPath, string guid, bool autoDel, bool autoOpen, string cookie) : this(url, localPath, cookie)
		{
			_guid			= guid;
			_autoDelete		= autoDel;
			_autoOpen		= autoOpen;
		}

		public Task(string url, string localPath, string cookie)
			: this()
		{
			_cookie			= cookie;
			Uri uri = new Uri(url);
			ResouceLocation	location = new ResouceLocation();
			location.Url				= url;

			// User info such as "DOM\\bob:pw" gives Domain "DOM", UserName "bob" and Password
			// "pw". Without a backslash, Domain is empty. Without a colon, Password is left unset.
			if (!string.IsNullOrEmpty(uri.UserInfo))
			{
				string[] minfos = uri.UserInfo.Split(':');
				int nIndex = minfos[0].IndexOf('\\');
				if (nIndex >= 0)
				{
					location.Domain = minfos[0].Substring(0, nIndex);
					location.UserName = minfos[0].Substring(nIndex + 1);
				}
				else
				{
					location.Domain = string.Empty;
					location.UserName = minfos[0];
				}
				if (minfos.Length > 1)
				{
					location.Password		= minfos[1];
				}
				// The credentials are stored separately, so the "userinfo@" part is cut out of the
				// stored URL.
				location.Url			= url.Replace(uri.UserInfo + "@", string.Empty);
				location.Authenticate	= true;
			}
			else
			{
				location.Authenticate	= false;
			}

			IDownloader			downloader = null;
			// The check is case-sensitive. Any URL starting with "ftp" (including "ftps") gets the
			// FTP downloader; everything else gets the HTTP one.
			if (url.StartsWith("ftp") || url.StartsWith("ftps"))
			{
				downloader = new FtpDownloader();
			}
			else
			{
				downloader = new HttpDownloader();
			}

			RemoteFileInfo		fileinfo	= new RemoteFileInfo();
			// Only the name is known here; size, type and range support are filled in later by
			// Start through GetRemoteFileInfo.
			fileinfo.Name					= Path.GetFileName(localPath);

			_remoteLocation	= location;
			_remoteFile		= fileinfo;
			_localPath		= localPath;
			_downloader		= downloader;
		}
		#endregion

		#region Public Properties
		#region Properties
		/// <summary>
		/// 缓冲区管理集合
		/// </summary>
		public BufferManager BufMgr 
		{
			get { return _bufMgr; }
			set { _bufMgr = value; }
		}

		/// <summary>
		/// 子任务集合
		/// </summary>
		public LinkedList<AtomicTask> AtomicTasks
		{
			get { return _atomicTasks; }
			set { _atomicTasks = value; }
		}

		/// <summary>
		/// 任务的下载器对象
		/// </summary>
		public IDownloader Downloader
		{
			get { return _downloader; }
			set { _downloader = value; }
		}

		/// <summary>
		/// 任务的状态
		/// </summary>
		public TaskState State
		{
			get { return _state; }
			set { _state = value; }
		}

		/// <summary>
		/// 已经花费的时间
		/// </summary>
		public TimeSpan ElapsedTime
		{
			get { return _elapsedTime; }
			set { _elapsedTime = value; }
		}

		/// <summary>
		/// 剩余时间
		/// </summary>
		public TimeSpan RestTime
		{
			get { return _restTime; }
			set { _restTime = value; }
		}

		/// <summary>
		/// 已经完成的大小
		/// </summary>
		public long FinishedSize
		{
			get { return _finishedSize; }
			set { _finishedSize = value; }
		}

		/// <summary>
		/// 任务创建时间
		/// </summary>
		public DateTime CreateDate
		{
			get { return _createDate; }
			set { _createDate = value; }
		}

		/// <summary>
		/// 远程文件对象
		/// </summary>
		public RemoteFileInfo RemoteFile
		{
			get { return _remoteFile; }
			set { _remoteFile = value; }
		}

		/// <summary>
		/// 远程地址对象
		/// </summary>
		public ResouceLocation RemoteLocation
		{
			get { return _remoteLocation; }
			set { _remoteLocation = value; }
		}

		/// <summary>
		/// 任务唯一ID
		/// </summary>
		public string Guid
		{
			get { return _guid; }
			set { _guid = value; }
		}

		/// <summary>
		/// 本地保存位置
		/// </summary>
		public string LocalPath
		{
			get { return _localPath; }
			set { _localPath = value; }
		}

		/// <summary>
		/// 是否自动删除
		/// </summary>
		public bool AutoDelete
		{
			get { return _autoDelete; }
			set { _autoDelete = value; }
		}

		/// <summary>
		/// 是否自动运行
		/// </summary>
		public bool AutoOpen
		{
			get { return _autoOpen; }
			set { _autoOpen = value; }
		}
		#endregion Properties

		#region HTTP相关
		private string	_cookie = string.Empty;

		public string	Cookie 
		{
			get
			{
				return _cookie;
			}
			set
			{
				_cookie	= value;
			}
		}
		#endregion
		#endregion

		#region Public Events
		public event ProgressChangeEventHandler		ProgressChange;
		public event StateChangeEventHandler		StateChange;
		#endregion

		#region Public Methods
		/// <summary>
		/// 暂停任务
		/// </summary>
		public void Pause()
		{
			// Pausing is allowed only from Created or Running; other states are left untouched.
			if (_state != TaskState.Created && _state != TaskState.Running)
			{
				return;
			}

			lock (_atomicTasks)
			{
				foreach (AtomicTask atomicTask in _atomicTasks)
				{
					// Clearing RunningFlag on every piece is the signal given to downloads in
					// progress; the output stream stays open for Resume.
					atomicTask.RunningFlag	= false;
				}
			}

			ChangeState(TaskState.Paused);

			// Writes any filled buffers so data already received is on disk while paused.
			FlushBufferManager();
		}

		/// <summary>
		/// 重新开始任务
		/// </summary>
		public void Resume()
		{
			if (_state != TaskState.Paused)
			{
				return;
			}
			
			// Set before the completion check, because Finish acts only in the Running state.
			ChangeState(TaskState.Running);

			if (_outStream == null)
			{
				try
				{
					// OpenOrCreate keeps bytes already written, unlike the truncating Create used
					// by Start.
					_outStream	= new FileStream(_localPath, FileMode.OpenOrCreate);
				}
				catch (Exception ex)
				{
					BrinovikTrace.Error(ex.ToString());
					ChangeState(TaskState.Failure);
					return;
				}
			}

			_atomicTaskNum	= 0;

			lock (_atomicTasks)
			{
				foreach (AtomicTask atomicTask in _atomicTasks)
				{
					atomicTask.RunningFlag		= true;
					// A piece is complete when CurrentIndex has reached EndIndex, so only
					// incomplete pieces are counted again.
					if (atomicTask.CurrentIndex != atomicTask.EndIndex)
					{
						_atomicTaskNum++;
					}
				}
			}

			if (_atomicTaskNum == 0)
			{
				//	暂停时子任务已全部完成 (Finish 在暂停时不起作用)
				Finish();
				return;
			}

			_downloader.Download(this);
		}
		
		/// <summary>
		/// 开始任务
		/// </summary>
		public void Start()
		{
			if (_state != TaskState.Created)
			{
				return;
			}

			//	更新_remoteFile的值, 该值是在任务添加时读取。
			//	由于认证主机名和密码加入URL验证方法。
			//	只能延后读取该信息
			if (_remoteFile == null || string.IsNullOrEmpty(_remoteFile.MimeType))
			{
				_remoteFile = this._downloader.GetRemoteFileInfo(this._remoteLocation, _cookie);
			}
			if (_remoteFile == null)
			{
				//	网站出错
				ChangeState(TaskState.Failure);
				return;
			}

			lock (_atomicTasks)
			{
				if (!_remoteFile.AcceptRange)
				{
					//	只有一个任务
					AtomicTask	atomicTask	= new AtomicTask();
					atomicTask.Id				= 0;
					atomicTask.StartIndex		= 0;
					// CurrentIndex starts one below StartIndex, meaning no byte of the piece has
					// been received yet.
					atomicTask.CurrentIndex		= atomicTask.StartIndex - 1;
					atomicTask.EndIndex			= _remoteFile.Size - 1;
					atomicTask.Parent			= this;
					atomicTask.RetryNum			= DownloadManager.Instance.Setting.MaxRetryNum;
					atomicTask.RunningFlag		= true;
					atomicTask.IsDownloading	= false;
					//	大小为 0 时子任务已完成, 不计数
					_atomicTaskNum				= atomicTask.CurrentIndex == atomicTask.EndIndex ? 0 : 1;

					_atomicTasks.AddLast(atomicTask);
				}
				else
				{
					//	进行文件分块, 进行分块流下载
					long	pieceSize			= DownloadManager.Instance.Setting.PieceSize;
					// Example: Size 2500 and PieceSize 1000 give 2 full pieces plus a remainder of
					// 500, so 3 pieces: 0-999, 1000-1999 and 2000-2499. Size 0 gives no pieces.
					_atomicTaskNum				= (int)(_remoteFile.Size / pieceSize);
					long lRest					= _remoteFile.Size % pieceSize;
					_atomicTaskNum				+= (lRest == 0 ? 0 : 1);

					AtomicTask	atomicTask		= null;
					for (int i = 0; i < _atomicTaskNum; i++)
					{
						atomicTask					= new AtomicTask();
						atomicTask.Id				= i;
						atomicTask.RunningFlag		= true;
						atomicTask.IsDownloading	= false;
						atomicTask.Parent			= this;
						atomicTask.RetryNum			= DownloadManager.Instance.Setting.MaxRetryNum;
						atomicTask.StartIndex		= i * pieceSize;
						atomicTask.CurrentIndex		= atomicTask.StartIndex - 1;
						// The last piece always ends at the final byte, so a shorter remainder
						// piece is covered.
						if (i == _atomicTaskNum - 1)
						{//	最后一个任务
							atomicTask.EndIndex	= _remoteFile.Size - 1;
						}
						else
						{
							atomicTask.EndIndex	= (i + 1) * pieceSize - 1;
						}
						_atomicTasks.AddLast(atomicTask);
					}
				}
			}
			try
			{
				// Errors here are only logged; a missing directory then surfaces as the FileStream
				// failure below.
				this.CheckDirectory(_localPath);
				
				//	建立输出流
				_outStream	= new FileStream(_localPath, FileMode.Create);
			}
			catch (Exception ex)
			{
				BrinovikTrace.Error(ex.ToString());
				ChangeState(TaskState.Failure);
				return;
			}

			// Running must be set before the Finish call, since Finish returns unless the state is
			// Running.
			ChangeState(TaskState.Running);

			if (_atomicTaskNum == 0)
			{
				//	没有要下载的子任务 (空文件)
				Finish();
				return;
			}

			_downloader.Download(this);
		}

		/// <summary>
		/// Creates the parent directory of the target path when it does not exist; any exception is
		/// logged and swallowed.
		/// </summary>
		private void CheckDirectory(string path)
		{
			try
			{
				string directory = Path.GetDirectoryName(path);
				if (Directory.Exists(directory))
				{
					return;
				}
				else
				{
					Directory.CreateDirectory(directory);
				}
			}
			catch (Exception ex)
			{
				BrinovikTrace.Error(ex.ToString());
			}
		}

		/// <summary>
		/// 删除任务
		/// </summary>
		/// <param name="bDeleteFile">是否删除文件</param>
		public void Delete(bool bDeleteFile)
		{
			// A running task goes through Fail, which flushes buffers and closes the stream, so
			// the state passes through Failure before Deleted.
			if (_state == TaskState.Running)
			{
				Fail();
			}
			else if (_outStream != null)
			{
				_outStream.Close();
			}
			
			ChangeState(TaskState.Deleted);

			if (!bDeleteFile)
			{
				return;
			}

			try
			{
				if (File.Exists(_localPath))
				{
					File.Delete(_localPath);
				}
			}
			catch (Exception ex)
			{
				BrinovikTrace.Error(ex.ToString());
			}
		}
		#endregion

		#region Internal Methods 供下载器类调用
		//
		// 当子线程读到了数据的时候，需要重新设置进度条
		//
		/// <summary>
		/// 下载线程通知进度
		/// </summary>
		/// <param name="increment">下载的增量大小</param>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void FlushProgress(int increment)
		{
			// The method is also marked Synchronized, so callers hold both the instance lock and
			// _objectProcess while the total is updated and the event is raised.
			lock (_objectProcess)
			{
				_finishedSize	+= increment;
				if (ProgressChange == null)
				{
					return;
				}
				ProgressChange(_guid, increment, _finishedSize == _remoteFile.Size);
			}
		}

		/// <summary>
		/// 获得没有被下载的子任务
		/// </summary>
		/// <returns></returns>
		public AtomicTask GetUnFinishedAtomicTask()
		{
			// Hands out the first piece that is not claimed, not complete and still has retries.
			// The piece is marked as downloading and one slot is taken. It returns null when no
			// slot is free or no piece qualifies. Every piece handed out must come back through
			// FinishAtomicTask to restore the slot.
			lock (this)
			{
				if (_availableThreadNum <= 0)
				{
					return null;
				}
				lock (_atomicTasks)
				{
					foreach (AtomicTask atomicTask in _atomicTasks)
					{
						if (!atomicTask.IsDownloading && atomicTask.CurrentIndex != atomicTask.EndIndex && atomicTask.RetryNum > 0)
						{
							_availableThreadNum--;
							atomicTask.IsDownloading	= true;
							return atomicTask;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// 完成子任务
		/// </summary>
		/// <param name="task">子任务</param>
		public void FinishAtomicTask(AtomicTask task)
		{
			lock (this)
			{
				if (task == null)
				{
					return;
				}
				
				// Releasing the claim lets an incomplete piece be handed out again by
				// GetUnFinishedAtomicTask.
				task.IsDownloading = false;
				if (task.CurrentIndex == task.EndIndex)
				{
					_atomicTaskNum--;
					if (_atomicTaskNum <= 0)
					{
						Finish();
					}
				}
				else if (task.RetryNum > 1)
				{
					task.RetryNum--;
				}
				else
				{
					Fail();
				}
				// Runs after Finish or Fail too. Once the stream is closed, CanWrite is false, so
				// no buffer is written.
				FlushBufferManager();
				_availableThreadNum++;
			}
		}
		#endregion

		#region Private Methods
		private object _objectStatus	= new object();
		private object _objectProcess	= new object();

		/// <summary>
		/// Writes each buffer that holds data and is not being filled at its own file offset, so
		/// pieces can arrive in any order. The buffer is then marked free, with -1 in StartIndex
		/// and Size. Errors are logged, not thrown.
		/// </summary>
		private void FlushBufferManager()
		{
			try
			{
				lock (_bufMgr.BufList)
				{
					foreach (BufferItem bufItem in _bufMgr.BufList)
					{
						if (!bufItem.IsFree && !bufItem.IsUsing && _outStream.CanWrite)
						{
							_outStream.Position = bufItem.StartIndex;
							_outStream.Write(bufItem.Buffer, 0, bufItem.Size);
							_outStream.Flush();

							bufItem.StartIndex	= -1;
							bufItem.Size		= -1;
							bufItem.IsFree		= true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				BrinovikTrace.Error(ex.ToString());
			}
		}

		private void ChangeState(TaskState state)
		{
			lock (_objectStatus)
			{
				// Setting the current state again does nothing, so StateChange fires only on a
				// real change.
				if (_state == state)
				{
					return;
				}
				_state	= state;
				if (StateChange != null)
				{
					StateChange(this._guid, state);
				}
			}
		}

		/// <summary>
		/// Acts only on a Running task. Buffers are flushed before the stream is closed so received
		/// data is not lost.
		/// </summary>
		private void Fail()
		{
			if (_state != TaskState.Running)
			{
				return;
			}

			FlushBufferManager();
			_outStream.Close();
			ChangeState(TaskState.Failure);
		}

		/// <summary>
		/// Same order as Fail: only from Running, then flush, close and set the state, here to
		/// Finished.
		/// </summary>
		private void Finish()
		{
			if (_state != TaskState.Running)
			{
				return;
			}

			FlushBufferManager();
			_outStream.Close();
			ChangeState(TaskState.Finished);
		}
		#endregion
	}
}
