/*
 * Defines the attribute-name constants "id" and "dir"; XmlNodeAttr only adds a public constructor
 * to the abstract base.
 */
using System;

namespace VelleRa.InformationReceiver.ResourceData
{
	public abstract class XmlNodeAttrBase
	{
		public const string Id = "id";
		public const string Dir = "dir";

		protected XmlNodeAttrBase()
		{
		}
	}

	/// <summary>
	/// 各XML节点属性定义
	/// </summary>
	[Serializable]
	public class XmlNodeAttr : XmlNodeAttrBase
	{
        public XmlNodeAttr()
		{
		}
	}
}
