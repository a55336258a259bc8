using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetCredentialShare.Response
{
	/// <summary>更新用户授权时返回示例</summary>
	[Serializable()]
	public class Result : ResultBase
	{
		#region 扩充

		/// <summary>缺省构造。</summary>
		public Result() : base(){}

		/// <summary>文档对象构造</summary>
		public Result(IXmlDocument document) : base(document){}

		/// <summary>文档对象和父对象构造</summary>
		public Result(IXmlDocument document, IXmlNode parent) : base(document, parent){}
		#endregion
	}
}
