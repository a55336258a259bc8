using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using VelleRa.Base;
using VelleRa.Common.CommonType;

namespace VelleRa
{
	/// <summary>
	/// 下载器基类: 任务运行时, 一个分派线程把未完成的子任务交给下载线程 (每个任务最多
	/// MaxThreadEachTask 个), 子类实现取文件信息和下载一个子任务。
	/// </summary>
	public abstract class BaseDownloader : IDownloader
	{
		private ProxyInfo _proxy;

		public abstract RemoteFileInfo GetRemoteFileInfo(ResouceLocation location, string cookie);

		/// <summary>
		/// 下载一个子任务, state 是 DownloadAtomicTaskInfo; 结束时调用 Task.FinishAtomicTask
		/// </summary>
		protected abstract void DownloadAtomicTask(object state);

		public void SetProxy(ProxyInfo proxy)
		{
			_proxy = proxy;
		}

		public void Download(Task task)
		{
			Thread thread = new Thread(new ParameterizedThreadStart(Dispatch));
			thread.IsBackground = true;
			thread.Start(task);
		}

		private void Dispatch(object state)
		{
			Task task = (Task)state;
			while (task.State == TaskState.Running)
			{
				AtomicTask atomicTask = task.GetUnFinishedAtomicTask();
				if (atomicTask == null)
				{
					//	线程用完, 或子任务都在下载
					Thread.Sleep(100);
					continue;
				}
				Thread thread = new Thread(new ParameterizedThreadStart(DownloadAtomicTask));
				thread.IsBackground = true;
				thread.Start(new DownloadAtomicTaskInfo(atomicTask, task.Cookie));
			}
		}

		protected WebRequest GetRequest(ResouceLocation location)
		{
			try
			{
				WebRequest request = WebRequest.Create(location.Url);
				if (location.Authenticate)
				{
					request.Credentials = new NetworkCredential(location.UserName, location.Password, location.Domain);
				}
				if (_proxy != null && !string.IsNullOrEmpty(_proxy.Address))
				{
					WebProxy proxy = new WebProxy(_proxy.Address, _proxy.Port);
					proxy.BypassProxyOnLocal = _proxy.ProxyBypassOnLocal;
					if (!string.IsNullOrEmpty(_proxy.UserName))
					{
						proxy.Credentials = new NetworkCredential(_proxy.UserName, _proxy.Password, _proxy.Domain);
					}
					request.Proxy = proxy;
				}
				return request;
			}
			catch (Exception ex)
			{
				BrinovikTrace.Error(ex.ToString());
				return null;
			}
		}

		/// <summary>
		/// 出错 (包括 404 等) 时抛出 WebException
		/// </summary>
		protected HttpWebResponse GetHttpWebResponse(HttpWebRequest request)
		{
			return (HttpWebResponse)request.GetResponse();
		}

		/// <summary>
		/// 响应的数据流, 出错时返回 null
		/// </summary>
		protected Stream GetResponseStreamEx(WebRequest request)
		{
			try
			{
				return request.GetResponse().GetResponseStream();
			}
			catch (Exception ex)
			{
				BrinovikTrace.Warn(ex.ToString());
				return null;
			}
		}

		/// <summary>
		/// 取一块空闲缓冲区给下载线程填写; 任务不再运行 (暂停、删除、出错) 时返回 null, 线程随之结束
		/// </summary>
		protected BufferItem GetBufferItem(AtomicTask task)
		{
			if (task.Parent.State != TaskState.Running)
			{
				return null;
			}
			lock (task.Parent.BufMgr.BufList)
			{
				BufferItem bufItem = task.Parent.BufMgr.GetFreeBuffer();
				if (bufItem != null)
				{
					bufItem.IsUsing = true;
				}
				return bufItem;
			}
		}

		/// <summary>
		/// URL 最后一个 '/' 后面、'?' 前面的部分
		/// </summary>
		protected string ParseFileName(string url)
		{
			string path = HttpUtility.UrlDecode(url);
			int start = path.LastIndexOf('/');
			if (start == -1)
			{
				return string.Empty;
			}
			int end = path.IndexOf('?', start);
			return end == -1 ? path.Substring(start + 1) : path.Substring(start + 1, end - start - 1);
		}
	}
}
