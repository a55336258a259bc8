/*
 * Fetches files over HTTP. GetRemoteFileInfo sends a GET and reads the name, size, MIME type and
 * range support from the response headers. DownloadAtomicTask reads one byte range into pooled
 * buffers, advancing CurrentIndex and reporting progress until the range ends, the stream runs
 * dry, RunningFlag turns false or no buffer is given.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Threading;
using VelleRa.Base;

namespace VelleRa
{
	public class HttpDownloader : BaseDownloader
	{
		private string GetReferer(string url)
		{
			try
			{
				int nIndex = url.LastIndexOf("/");
				if (nIndex > 0)
				{
					return url.Substring(0, nIndex);
				}
				else
				{
					return string.Empty;
				}
			}
			catch (Exception ex)
			{
				BrinovikTrace.Error(ex.ToString());
				return string.Empty;
			}
		}

		public override RemoteFileInfo GetRemoteFileInfo(ResouceLocation location, string cookie)
		{
			if (location == null || string.IsNullOrEmpty(location.Url))
			{
				return null;
			}

			HttpWebRequest webRequest = GetRequest(location) as HttpWebRequest;
			if (webRequest == null)
			{
				return null;
			}

			HttpWebResponse webResponse = null;
			RemoteFileInfo	fileInfo	= null;
			try
			{
				if (!string.IsNullOrEmpty(cookie))
				{
					// Headers.Add takes the cookie as a whole header line, so it must read "Name:
					// value" rather than a bare cookie value.
					webRequest.Headers.Add(cookie);
				}
				webRequest.Method = "GET";
				webRequest.Referer = this.GetReferer(location.Url);
				webResponse = this.GetHttpWebResponse(webRequest);

				string strSize = string.Empty;
				string strName = string.Empty;
				if (webResponse != null)
				{
					string strDisposition = webResponse.Headers["Content-Disposition"];
					try
					{
						if (!string.IsNullOrEmpty(strDisposition))
						{
							// A part is checked for "size=" only when it lacks "filename=", so
							// 'attachment; filename="a.zip"; size=1024' gives name a.zip and size
							// "1024".
							string[] cParts = strDisposition.Split(';');
							if (cParts.Length > 0)
							{
								foreach (string part in cParts)
								{
									int nIndex = part.ToLower().IndexOf("filename=");
									if (nIndex >= 0)
									{
										strName = part.Substring(nIndex + 9).Trim().Trim('"');
									}
									else
									{
										nIndex = part.ToLower().IndexOf("size=");
										if (nIndex >= 0)
										{
											strSize = part.Substring(nIndex + 5);
										}
									}
								}
							}
						}
					}
					catch (Exception ex)
					{
						// A parsing error discards both values so the fallbacks below apply.
						strSize = string.Empty;
						strName = string.Empty;
						BrinovikTrace.Error(ex.ToString());
					}
				}

				fileInfo = new RemoteFileInfo();
				fileInfo.MimeType = webResponse.ContentType;
				// Without a disposition size, Content-Length is used; a size that is not a whole
				// number makes long.Parse throw, and the outer catch returns null.
				if (string.IsNullOrEmpty(strSize))
				{
					fileInfo.Size = webResponse.ContentLength;
				}
				else
				{
					fileInfo.Size = long.Parse(strSize);
				}

				if (string.IsNullOrEmpty(strName))
				{
					fileInfo.Name = ParseFileName(location.Url);
				}
				else
				{
					fileInfo.Name = strName;
				}
				
				// Accept-Ranges must equal "bytes", ignoring case; a missing header compares
				// unequal.
				fileInfo.AcceptRange = string.Compare(webResponse.Headers["Accept-Ranges"], "bytes", true) == 0;
			}
			catch (Exception e)
			{
				BrinovikTrace.Warn(e.ToString());
				return null;
			}
			finally
			{
				if (webResponse != null)
				{
					webResponse.Close();
				}
			}
			return fileInfo;
		}

		protected override void DownloadAtomicTask(object state)
		{
			DownloadAtomicTaskInfo info = state as DownloadAtomicTaskInfo;
			AtomicTask	task		= info.AtomicTask;
			if (task == null)
			{
				return;
			}

			HttpWebRequest webRequest = null;

			webRequest = GetRequest(task.Parent.RemoteLocation) as HttpWebRequest;
			if (webRequest == null)
			{
				return;
			}

			string cookie = info.Cookie;

			if (!string.IsNullOrEmpty(cookie))
			{
				webRequest.Headers.Add(cookie);
			}

			webRequest.Referer = this.GetReferer(task.Parent.RemoteLocation.Url);

			if (task.Parent.RemoteFile.AcceptRange)
			{
				// CurrentIndex is the last byte already held, so CurrentIndex 999 and EndIndex
				// 1999 request bytes 1000 to 1999 inclusive.
				webRequest.AddRange(task.CurrentIndex + 1, task.EndIndex);
			}
			Stream writeStream	= null;
			BufferItem	bufItem	= null;
			int readSize		= 0;
			long writeSize		= 0;
			
			try
			{
				webRequest.Method	= "GET";
                writeStream           = this.GetResponseStreamEx(webRequest);

                if (writeStream == null)
                {
                    Thread.Sleep(2000);
                }
				// The bytes still owed by this range cap each read so it never asks past EndIndex.
				writeSize			= task.EndIndex - task.CurrentIndex;
				while (task.RunningFlag)
				{
					bufItem					= this.GetBufferItem(task);
					if (bufItem == null)
					{
						break;
					}
					bufItem.StartIndex		= task.CurrentIndex + 1;

					readSize				= writeStream.Read(
													bufItem.Buffer, 
													0, 
													(int)(writeSize > bufItem.Buffer.Length ? bufItem.Buffer.Length : writeSize)
													);
					if (readSize <= 0)
					{
						break;
					}
					task.CurrentIndex		+= readSize;
					writeSize				-= readSize;
					bufItem.Size			= readSize;
					bufItem.IsUsing			= false;
					task.Parent.FlushProgress(readSize);
					if (task.CurrentIndex == task.EndIndex)
					{
						break;
					}
					//	如果任务没有完成，且运行状态还是false，
					//	则暂停、删除等导致线程终止。
					//	再次开始要将运行状态改变为true
				}
			}
			catch (Exception ex)
			{
				BrinovikTrace.Error(ex.ToString());
			}
			finally
			{
				if (writeStream != null)
				{
					writeStream.Close();
				}

				// This runs after the stream is closed, whether the range finished, stopped or
				// threw.
				task.Parent.FinishAtomicTask(task);
			}
		}
	}
}
