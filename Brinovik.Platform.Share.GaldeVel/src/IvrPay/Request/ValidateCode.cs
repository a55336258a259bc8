using System;
using System.Xml.Serialization;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.IvrPay.Request {
  #region Types

	// ValidateCode
	[Serializable]
	public class ValidateCode : ValidateCodeBase {
		#region Constructor

		// Constructor
		public ValidateCode() {}
		// Constructor
		public ValidateCode(IXmlDocument document) : base(document) {}
		// Constructor
		public ValidateCode(IXmlDocument document, IXmlNode parent) : base(document, parent) {}

		#endregion
	}

  #endregion
}
