/*
 * Abstract holder of the attribute names "code", "version" and "type" as string constants for the
 * keep-alive response; only subclasses can be created.
 */
using System;

namespace Brinovik.Platform.Share.GaldeVel.KeepAlive.Response
{
	//------------------------------------------------------------------------------
	/// <summary>
	/// Class definition for XmlNodeAttrBase.
	/// </summary>
	//------------------------------------------------------------------------------
	public abstract class XmlNodeAttrBase
	{
		public const string Code = "code";
		public const string Version = "version";
		public const string Type = "type";
		
		protected XmlNodeAttrBase()
		{
		}
	}
}
