/*
 * Concrete request for simple informations; it adds nothing, and its constructors pass document
 * and parent through to RequestBase unchanged.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetSimpleInfomations.Request
{
	using System;
	using Kumaraji.Xml.Stxd;
	
	/// <summary>
	/// Request 请求。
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
