/*
 * Instantiable error element; each constructor only forwards to ErrorBase, which does all the XML
 * mapping.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.SendInvalidSubscriptionInfo.Request
{
	[Serializable]
	public class Error : ErrorBase
	{		
		public Error()
		{
		}

		public Error(IXmlDocument document)
			: base(document)
		{
		}

		public Error(IXmlDocument document, IXmlNode parent)
			: base(document, parent)
		{
		}
		
	}
}
