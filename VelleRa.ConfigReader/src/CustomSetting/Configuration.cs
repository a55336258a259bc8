using System;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ConfigReader.CustomSetting
{
	/// <summary>
	/// configuration结构类。
	/// </summary>
	[Serializable()]
	public class Configuration : ConfigurationBase
	{

		#region constructors and distructor
		/// <summary>
		/// 构造函数。 
		/// </summary>
		public Configuration()
		{

		}

		/// <summary>
		/// 构造函数。
		/// </summary>
		/// <param name="document">指定当前对象要从属于的XML文档节点。</param>
		public Configuration(IXmlDocument document) : base(document)
		{

		}

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="document">指定当前对象要从属于的XML文档节点。</param>
		/// <param name="parent">当前对象的父对象。</param>
		public Configuration(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{

		}
		#endregion
	}
}
