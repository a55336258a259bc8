using System;
using System.IO;
using System.Net;
using VelleRa.Base;

namespace VelleRa
{
	/// <summary>
	/// FTP 下载器: 整个文件作为一个子任务下载
	/// </summary>
	public class FtpDownloader : BaseDownloader
	{
		public override RemoteFileInfo GetRemoteFileInfo(ResouceLocation location, string cookie)
		{
			if (location == null || string.IsNullOrEmpty(location.Url))
			{
				return null;
			}

			FtpWebRequest request = GetRequest(location) as FtpWebRequest;
			if (request == null)
			{
				return null;
			}

			try
			{
				request.Method = WebRequestMethods.Ftp.GetFileSize;
				using (WebResponse response = request.GetResponse())
				{
					RemoteFileInfo fileInfo	= new RemoteFileInfo();
					fileInfo.Name			= ParseFileName(location.Url);
					fileInfo.Size			= response.ContentLength;
					fileInfo.MimeType		= "application/octet-stream";
					fileInfo.AcceptRange	= false;
					return fileInfo;
				}
			}
			catch (Exception e)
			{
				BrinovikTrace.Warn(e.ToString());
				return null;
			}
		}

		protected override void DownloadAtomicTask(object state)
		{
			AtomicTask task = ((DownloadAtomicTaskInfo)state).AtomicTask;
			if (task == null)
			{
				return;
			}

			Stream readStream = null;
			try
			{
				FtpWebRequest request = GetRequest(task.Parent.RemoteLocation) as FtpWebRequest;
				if (request == null)
				{
					return;
				}
				request.Method		= WebRequestMethods.Ftp.DownloadFile;
				request.ContentOffset	= task.CurrentIndex + 1;
				readStream			= GetResponseStreamEx(request);

				long restSize = task.EndIndex - task.CurrentIndex;
				while (task.RunningFlag && restSize > 0)
				{
					BufferItem bufItem = this.GetBufferItem(task);
					if (bufItem == null)
					{
						break;
					}
					bufItem.StartIndex	= task.CurrentIndex + 1;
					int readSize		= readStream.Read(bufItem.Buffer, 0, (int)Math.Min(restSize, bufItem.Buffer.Length));
					if (readSize <= 0)
					{
						bufItem.Size	= 0;
						bufItem.IsUsing	= false;
						break;
					}
					task.CurrentIndex	+= readSize;
					restSize			-= readSize;
					bufItem.Size		= readSize;
					bufItem.IsUsing		= false;
					task.Parent.FlushProgress(readSize);
				}
			}
			catch (Exception ex)
			{
				BrinovikTrace.Error(ex.ToString());
			}
			finally
			{
				if (readStream != null)
				{
					readStream.Close();
				}
				task.Parent.FinishAtomicTask(task);
			}
		}
	}
}
