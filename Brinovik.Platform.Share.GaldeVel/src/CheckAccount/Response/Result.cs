/*
 * Concrete, serializable result type with no members of its own; each of its three constructors
 * passes its arguments unchanged to the matching ResultBase constructor, where all parsing and
 * writing happen.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.CheckAccount.Response
{
	//----------------------------------------------------------------------------------
	/// <summary>
	/// Class definition for Result.
	/// </summary>
	//----------------------------------------------------------------------------------
	[Serializable]
	public class Result : ResultBase
	{
		public Result() : base()
		{
		}
		
		public Result(IXmlDocument document) : base(document)
		{
		}
		
		public Result(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
	}
}
