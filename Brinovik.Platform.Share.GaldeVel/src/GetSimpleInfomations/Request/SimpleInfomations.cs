/*
 * Concrete <simple-infomations> request node that adds no members; each constructor hands its
 * document and parent, when given, unchanged to SimpleInfomationsBase.
 */
using System;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSimpleInfomations.Request
{
	/// <summary>
	/// XmlNode object: <simple-infomations>
	/// </summary>
	[Serializable]
	public class SimpleInfomations : SimpleInfomationsBase
	{
		public SimpleInfomations() : base() {}
		public SimpleInfomations( IXmlDocument document) : base(document) {}
		public SimpleInfomations( IXmlDocument document, IXmlNode parent) : base(document, parent) {}
	}
}
