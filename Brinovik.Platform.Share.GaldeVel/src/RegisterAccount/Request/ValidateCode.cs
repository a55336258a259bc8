/*
 * Concrete validate-code type that adds nothing; each of its three constructors passes its
 * arguments straight to ValidateCodeBase.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.RegisterAccount.Request
{
	[Serializable()]
	public class ValidateCode : ValidateCodeBase
	{
		public ValidateCode()
        {
		}

		public ValidateCode(IXmlDocument document) : base(document)
        {
		}

		public ValidateCode(IXmlDocument document, IXmlNode parent) : base(document, parent)
        {
		}

	}
}
