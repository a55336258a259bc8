using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ConfigReader.ApplySetting
{
	/// <summary>
	/// SearchHistroyCollectionBase 的摘要说明。
	/// </summary>
	[Serializable]
	public	abstract	class	SearchHistroyCollectionBase : List<SearchHistroy>
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		protected	SearchHistroyCollectionBase()
		{
		}
	}
}
