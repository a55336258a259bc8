/*
 * Concrete simple-information node with no members of its own; its constructors only forward the
 * document and parent to SimpleInformationBase.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetSimpleInfomations.Response
{
	using System;
	using Kumaraji.Xml.Stxd;
	
	/// <summary>
	/// 简单消息响应。
	/// </summary>
	[ Serializable ]
	public class SimpleInformation : SimpleInformationBase
	{
		public SimpleInformation()
		{
		}

		public SimpleInformation(IXmlDocument document)
			: base(document)
		{
		}

		public SimpleInformation(IXmlDocument document, IXmlNode parent)
			: base(document, parent)
		{
		}
	}
}
