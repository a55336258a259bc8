/*
 * Concrete, serializable request type with no members of its own; each of its three constructors
 * passes its arguments unchanged to the matching RequestBase constructor, where parsing and
 * writing live.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.ModifyAccountName.Request
{
	//----------------------------------------------------------------------------------
	/// <summary>
	/// Class definition for Request.
	/// </summary>
	//----------------------------------------------------------------------------------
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
