/*
 * Defines the element-name constants configuration, resources and resource; the abstract base
 * holds them and XmlNodeName only adds a public constructor.
 */
using System;

namespace VelleRa.InformationReceiver.ResourceData
{
	public abstract class XmlNodeNameBase
	{
		public const string Configuration = "configuration";
		public const string Resources = "resources";
		public const string Resource = "resource";

		protected XmlNodeNameBase()
		{
		}
	}

	/// <summary>
	/// 各XML节点名称定义
	/// </summary>
	[Serializable]
	public class XmlNodeName : XmlNodeNameBase
	{
        public XmlNodeName()
		{
		}
	}
}
