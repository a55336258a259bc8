/*
 * Concrete, instantiable UpdateAccount response result; each constructor only passes its document
 * and optional parent to the base class.
 */
using System;



using Kumaraji.Xml.Stxd;


namespace Brinovik.Platform.Share.GaldeVel.UpdateAccount.Response
{
	/// <summary>
	/// 为更新用户账户应答消息对象提供数据映射。
	/// 本类型由代码生成工具生成。
	/// </summary>
	[Serializable()]
	public class Result : ResultBase
	{
		#region Constructors

		public Result() { }
		public Result(IXmlDocument document) : base(document) { }
		public Result(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
		#endregion

	}
}
