/*
 * A concrete client that forwards its constructors to ClientBase and adds no members.
 */
using System;

namespace Brinovik.Platform.Share.GaldeVel.UpdateAccount.Request
{
	/// <summary>
	/// client
	/// </summary>
	[Serializable]
	public class Client : ClientBase
	{
		public Client(){}
		public Client(Kumaraji.Xml.Stxd.IXmlDocument document) : base(document){}
		public Client(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : base(document, parent){}
	}
}
