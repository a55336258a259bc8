/*
 * Concrete request type that adds no members; its three constructors pass the owning document and
 * parent straight to RequestBase.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetInfomations.Request
{
	using System;
	using Kumaraji.Xml.Stxd;
	
	/// <summary>
	/// 信息请求。
	/// </summary>
	[ Serializable ]
	public class Request : RequestBase
	{
		public Request()
		{
		}

		public Request(IXmlDocument document)
			: base(document)
		{
		}

		public Request(IXmlDocument document, IXmlNode parent)
			: base(document, parent)
		{
		}
	}
}
