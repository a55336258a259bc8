/*
 * A concrete, serializable request whose three constructors pass nothing, a document, or a
 * document and a parent straight to RequestBase; it adds no members of its own.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

using Kumaraji.Xml.Stxd;

using StxdDomHelper = Kumaraji.Xml.Stxd.DomHelper;
using StxdXmlReaderHelper = Kumaraji.Xml.Stxd.XmlReaderHelper;
using StxdXmlWriterHelper = Kumaraji.Xml.Stxd.XmlWriterHelper;

namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionRelationByUser.Request
{
	[Serializable]
	public class Request : RequestBase
	{
		public Request() : base()
		{
		}
		
		public Request(IXmlDocument document) : base(document)
		{
		}
		
		public Request(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
	}
}
