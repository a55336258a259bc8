namespace VelleRa
{
	/// <summary>
	/// 子任务: 文件中 StartIndex 到 EndIndex 的一段, 由一个下载线程下载。
	/// CurrentIndex 是已下载的最后一个字节, 开始前为 StartIndex - 1, 等于 EndIndex 时完成。
	/// </summary>
	public class AtomicTask
	{
		private int				_id;
		private long			_startIndex;
		private long			_currentIndex;
		private long			_endIndex;
		private Task			_parent;
		private int				_retryNum;
		private volatile bool	_runningFlag;
		private volatile bool	_isDownloading;

		/// <summary>
		/// 子任务序号
		/// </summary>
		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}

		/// <summary>
		/// 开始位置
		/// </summary>
		public long StartIndex
		{
			get { return _startIndex; }
			set { _startIndex = value; }
		}

		/// <summary>
		/// 已下载到的位置
		/// </summary>
		public long CurrentIndex
		{
			get { return _currentIndex; }
			set { _currentIndex = value; }
		}

		/// <summary>
		/// 结束位置
		/// </summary>
		public long EndIndex
		{
			get { return _endIndex; }
			set { _endIndex = value; }
		}

		/// <summary>
		/// 所属任务
		/// </summary>
		public Task Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}

		/// <summary>
		/// 剩余的重试次数
		/// </summary>
		public int RetryNum
		{
			get { return _retryNum; }
			set { _retryNum = value; }
		}

		/// <summary>
		/// 为 false 时下载线程停止 (暂停、删除)
		/// </summary>
		public bool RunningFlag
		{
			get { return _runningFlag; }
			set { _runningFlag = value; }
		}

		/// <summary>
		/// 是否有线程正在下载
		/// </summary>
		public bool IsDownloading
		{
			get { return _isDownloading; }
			set { _isDownloading = value; }
		}
	}
}
