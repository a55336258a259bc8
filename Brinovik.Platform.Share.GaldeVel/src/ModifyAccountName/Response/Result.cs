/*
 * Concrete <result> response node that adds no members; its three constructors forward an optional
 * owning document and parent node unchanged to ResultBase.
 */
using System;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.ModifyAccountName.Response
{
	/// <summary>
	/// XmlNode object: <result>
	/// </summary>
	[Serializable]
	public class Result : ResultBase
	{
		public Result() : base() {}
		public Result( IXmlDocument document) : base(document) {}
		public Result( IXmlDocument document, IXmlNode parent) : base(document, parent) {}
	}
}
