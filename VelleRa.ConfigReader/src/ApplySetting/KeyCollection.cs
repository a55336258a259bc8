using System;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ConfigReader.ApplySetting
{
	/// <summary>
	/// key结构的集合类。可以用来保存key对象数组。
	/// </summary>
	[Serializable()]
	public class KeyCollection : KeyCollectionBase
	{
		/// <summary>
		/// 构造函数。
		/// </summary>
		public KeyCollection() : base()
		{

		}
	}
}
