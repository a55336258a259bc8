/*
 * Bundles the argument passed to DownloadAtomicTask: the atomic task to run and the cookie header
 * line added to its request. DownloadDateType has only an empty constructor.
 */
namespace VelleRa
{
	class DownloadDateType
	{
		public DownloadDateType()
		{ }
	}

	public class DownloadAtomicTaskInfo
	{
		private AtomicTask	_atomicTask;
		private string		_cookie		= string.Empty;

		public DownloadAtomicTaskInfo(AtomicTask atomicTask, string cookie)
		{
			_atomicTask		= atomicTask;
			_cookie			= cookie;
		}

		/// <summary>
		/// 任务对象
		/// </summary>
		public AtomicTask AtomicTask
		{
			get { return _atomicTask; }
			set { _atomicTask = value; }
		}

		/// <summary>
		/// Cookie对象
		/// </summary>
		public string Cookie
		{
			get { return _cookie; }
			set { _cookie = value; }
		}
	}
}
