/*
 * Concrete <client> request node that adds no members; its constructors pass an optional document
 * and parent node straight through to ClientBase.
 */
using System;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Request
{
	/// <summary>
	/// XmlNode object: <client>
	/// </summary>
	[Serializable]
	public class Client : ClientBase
	{
		public Client() : base() {}
		public Client( IXmlDocument document) : base(document) {}
		public Client( IXmlDocument document, IXmlNode parent) : base(document, parent) {}
	}
}
