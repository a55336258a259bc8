using System;

namespace Brinovik.Platform.Share.GaldeVel.GetValidateCode.Response
{
	/// <summary>XML节点和属性名称定义(精确到大小写)</summary>
	public abstract class XmlNodeNameBase
	{
		/// <summary>result</summary>
		public const string Result = "result";
		/// <summary>验证码</summary>
		public const string ValidateCode = "validate-code";
	}

	/// <summary>XML节点和属性名称定义(精确到大小写)</summary>
	[Serializable()]
	public class XmlNodeName : XmlNodeNameBase{}
}
