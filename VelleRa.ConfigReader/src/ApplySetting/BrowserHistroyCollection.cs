using System;

namespace VelleRa.ConfigReader.ApplySetting
{
	/// <summary>
	/// BrowserHistroyCollection 的摘要说明。
	/// </summary>
	[Serializable]
	public	class	BrowserHistroyCollection : BrowserHistroyCollectionBase
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		public	BrowserHistroyCollection()
		{
		}
	}
}
