/*
 * Concrete <update-list> request node; its constructors forward an optional document and parent to
 * UpdateListBase, which parses and writes the five optional children.
 */
using System;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.LiveUpdate.Request
{
	/// <summary>
	/// XmlNode object: <update-list>
	/// </summary>
	[Serializable]
	public class UpdateList : UpdateListBase
	{
		public UpdateList() : base() {}
		public UpdateList(IXmlDocument document) : base( document) {}
		public UpdateList(IXmlDocument document, IXmlNode parent) : base( document, parent) {}
	}
}
