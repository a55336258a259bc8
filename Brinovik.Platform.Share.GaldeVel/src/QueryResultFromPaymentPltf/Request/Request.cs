/*
 * Concrete request type that adds no members; each constructor passes its document and parent
 * arguments unchanged to RequestBase.
 */
using System;
using System.Xml.Serialization;
using Kumaraji.ObjectModel;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.QueryResultFromPaymentPltf.Request
{
	[Serializable]
	public class Request: RequestBase
	{
		#region Constructors

		public Request()
		{
		}
		public Request(IXmlDocument document): base(document)
		{
		}
		public Request(IXmlDocument document, IXmlNode parent): 
			base(document, parent)
		{
		}
		#endregion
	}
}
