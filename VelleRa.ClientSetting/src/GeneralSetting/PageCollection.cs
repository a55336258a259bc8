using System;
using Kumaraji.Xml.Stxd;

namespace VelleRa.GeneralSetting
{
	/// <summary>
	/// page结构的集合类。可以用来保存page对象数组。该类继承自List。
	/// </summary>
	[Serializable()]
	public class PageCollection : PageCollectionBase
	{
		/// <summary>
		/// 构造函数。
		/// </summary>
		public PageCollection() : base()
		{

		}
	}
}
