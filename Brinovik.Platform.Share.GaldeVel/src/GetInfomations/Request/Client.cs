/*
 * Concrete type with no members of its own. Its three constructors pass an optional owning
 * document and parent node straight to the matching ClientBase constructor.
 */
using System;
using System.Xml.XPath;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetInfomations.Request
{
	///<summary>
	///Represents the <client /> variable.
	///</summary>
	[Serializable]
	public class Client : ClientBase
	{

		//
		// Constructors
		//
		public Client()
		{
		}
		
		public Client(IXmlDocument document) : base(document)
		{
		}
		
		public Client(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
	}
}
