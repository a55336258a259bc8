/*
 * Concrete, instantiable form of InfomationsBase; its three constructors only pass the document
 * and parent on to the base.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetInfomations.Response
{
	using System;

	[Serializable]
	public class Infomations : InfomationsBase
	{
		public Infomations() : base() { }
		public Infomations( Kumaraji.Xml.Stxd.IXmlDocument document) : base( document) { }
		public Infomations( Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : base( document, parent) { }
	}
}
