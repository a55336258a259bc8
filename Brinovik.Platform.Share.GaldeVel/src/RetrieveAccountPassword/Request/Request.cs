/*
 * Makes the abstract RetrieveAccountPassword request mapping instantiable; the parameterless
 * constructor reaches the base one, which makes the object its own document.
 */
using System;



using Kumaraji.Xml.Stxd;


namespace Brinovik.Platform.Share.GaldeVel.RetrieveAccountPassword.Request
{
	/// <summary>
	/// 为找回用户账户密码请求消息对象提供数据映射。
	/// 本类型由代码生成工具生成。
	/// </summary>
	[Serializable()]
	public class Request : RequestBase
	{
		#region Constructors

		public Request() { }
		public Request(IXmlDocument document) : base(document) { }
		public Request(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
		#endregion

	}
}
