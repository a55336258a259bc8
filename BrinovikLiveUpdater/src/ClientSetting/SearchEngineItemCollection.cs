using System;

namespace Brinovik.LiveUpdater.ClientSetting
{
	//Component namespace XmlNamespace
	//Type ClientSetting
	/// <summary>
	/// SearchEngineItem集合类
	/// </summary>
	[Serializable]
	public class SearchEngineItemCollection : SearchEngineItemCollectionBase
	{
		/// <summary>
		/// 初始化一个<see cref="SearchEngineItemCollection"/>类的新实例。
		/// </summary>
		public SearchEngineItemCollection() : base() { }

	}
}
