/*
 * Concrete RoamingInfoUploadService that adds no members. Its three constructors pass the document
 * and parent straight to RoamingInfoUploadServiceBase, whose element carries only an optional
 * "version" attribute.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
	///------------------------------------------------
	/// <summary>
	///    Class <code>RoamingInfoUploadService</code>.
	/// </summary>
	///------------------------------------------------
	[Serializable()]
	public class RoamingInfoUploadService : RoamingInfoUploadServiceBase
	{
	    #region Constructors

		public RoamingInfoUploadService() : base()
		{
		}

		public RoamingInfoUploadService(IXmlDocument document) : base( document )
		{
		}

		public RoamingInfoUploadService(IXmlDocument document, IXmlNode parent) : base( document, parent )
		{
		}
	    #endregion

	}
}
