/*
 * Lifecycle states of a download item; new items start at New.
 */
namespace SolsaVio
{
	public enum DownloadItemState
	{
		New,
		Downloading,
		Pause,
		Fail,
		Complete,
	}
}
