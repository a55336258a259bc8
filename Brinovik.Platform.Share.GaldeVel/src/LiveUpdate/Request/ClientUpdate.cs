/*
 * Instantiable subclass of ClientUpdateBase with no own members; each constructor forwards any
 * document and parent arguments to the base.
 */
using Brinovik.Platform.Share.GaldeVel.LiveUpdate.Request;
using Kumaraji.Xml.Stxd;
using System;

namespace Brinovik.Platform.Share.GaldeVel.LiveUpdate.Request
{
	[Serializable]
	public class ClientUpdate : ClientUpdateBase
	{
		public ClientUpdate() : base()
		{
		}

		public ClientUpdate(IXmlDocument document) : base(document)
		{
		}

		public ClientUpdate(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
	}
}
