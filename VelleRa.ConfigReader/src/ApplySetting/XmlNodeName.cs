using System;

namespace VelleRa.ConfigReader.ApplySetting
{
	/// <summary>
	/// xml-node-name结构类。
	/// </summary>
	[Serializable()]
	public class XmlNodeName : XmlNodeNameBase
	{

		#region constructors and distructor
		/// <summary>
		/// 构造函数。 
		/// </summary>
		public XmlNodeName() : base()
		{

		}
		#endregion

	}
}
