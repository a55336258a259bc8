/*
 * Concrete PaySubscribe that adds no members; each constructor passes its document and parent
 * arguments straight to PaySubscribeBase.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
	///------------------------------------------------
	/// <summary>
	///    Class <code>PaySubscribe</code>.
	/// </summary>
	///------------------------------------------------
	[Serializable()]
	public class PaySubscribe : PaySubscribeBase
	{
	    #region Constructors

		public PaySubscribe() : base()
		{
		}

		public PaySubscribe( IXmlDocument document ) : base( document )
		{
		}

		public PaySubscribe( IXmlDocument document, IXmlNode parent ) : base( document, parent )
		{
		}
	    #endregion

	}
}
