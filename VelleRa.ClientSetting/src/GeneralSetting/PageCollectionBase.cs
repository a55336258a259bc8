using System;
using System.Collections.Generic;
using Kumaraji.Xml.Stxd;

namespace VelleRa.GeneralSetting
{
	/// <summary>
	/// page结构的集合类基类。可以用来保存page对象数组。该类继承自List。
	/// </summary>
	[Serializable()]
	public abstract class PageCollectionBase : List<Page>
	{
		/// <summary>
		/// 构造函数。
		/// </summary>
		protected PageCollectionBase() : base()
		{

		}
	}
}
