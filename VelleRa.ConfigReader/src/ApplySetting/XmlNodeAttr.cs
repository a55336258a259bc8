using System;

namespace VelleRa.ConfigReader.ApplySetting
{
	/// <summary>
	/// xml-node-attr结构类。
	/// </summary>
	[Serializable()]
	public class XmlNodeAttr : XmlNodeAttrBase
	{

		#region constructors and distructor
		/// <summary>
		/// 构造函数。 
		/// </summary>
		public XmlNodeAttr() : base()
		{

		}
		#endregion

	}
}
