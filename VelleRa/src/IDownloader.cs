/*
 * Contract for downloaders: run a task, probe remote file info, set a proxy.
 */
namespace VelleRa
{
	public interface IDownloader
	{
		void Download(Task task);
		RemoteFileInfo GetRemoteFileInfo(ResouceLocation location, string cookie);
		void SetProxy(ProxyInfo proxy);
	}
}
