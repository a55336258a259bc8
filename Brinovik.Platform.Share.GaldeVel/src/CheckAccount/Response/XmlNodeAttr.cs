using System;

namespace Brinovik.Platform.Share.GaldeVel.CheckAccount.Response
{
	/// <summary>XML节点和属性名称定义(精确到大小写)</summary>
	public abstract class XmlNodeAttrBase
	{
		/// <summary>code</summary>
		public const string Code = "code";
	}

	/// <summary>XML节点和属性名称定义(精确到大小写)</summary>
	[Serializable()]
	public class XmlNodeAttr : XmlNodeAttrBase{}
}
