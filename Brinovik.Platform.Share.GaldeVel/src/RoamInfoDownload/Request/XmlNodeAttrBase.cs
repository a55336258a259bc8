/*
 * Abstract holder of the attribute names "type" and "version" as string constants for the
 * roaming-info download request; it can be created only through a subclass.
 */
using System;

namespace Brinovik.Platform.Share.GaldeVel.RoamInfoDownload.Request
{
	//------------------------------------------------------------------------------
	/// <summary>
	/// Class definition for XmlNodeAttrBase.
	/// </summary>
	//------------------------------------------------------------------------------
	public abstract class XmlNodeAttrBase
	{
		public const string Type = "type";
		public const string Version = "version";
		
		protected XmlNodeAttrBase()
		{
		}
	}
}
