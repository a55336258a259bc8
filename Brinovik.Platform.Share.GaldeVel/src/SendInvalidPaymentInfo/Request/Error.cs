/*
 * Concrete error element that adds nothing to ErrorBase; its constructors pass document and parent
 * straight through, and the parameterless one leaves both null.
 */
using System;
using System.Xml.Serialization;
using Kumaraji.ObjectModel;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.SendInvalidPaymentInfo.Request
{
	[Serializable]
	public class Error : ErrorBase
	{
		#region Constructors

		public Error()
		{
		}
		public Error(IXmlDocument document): base(document)
		{
		}
		public Error(IXmlDocument document, IXmlNode parent): 
			base(document, parent)
		{
		}

		#endregion
	}
}
