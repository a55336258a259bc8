using System;

namespace Brinovik.LiveUpdater.ClientSetting
{
	/// <summary>
	/// RSS阅读器集合
	/// </summary>
	[Serializable]
	public class RssReaderCollection : RssReaderCollectionBase
	{
		public RssReaderCollection()
		{
		}
	}
}
