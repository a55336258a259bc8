using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ApplySetting
{
	/// <summary>
	/// BrowserHistroyCollectionBase 的摘要说明。
	/// </summary>
	[Serializable]
	public	abstract	class	BrowserHistroyCollectionBase : List<BrowserHistroy>
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		protected	BrowserHistroyCollectionBase()
		{
		}
	}
}
