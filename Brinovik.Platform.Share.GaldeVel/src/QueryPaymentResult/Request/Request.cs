using System;
using System.Xml.Serialization;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.QueryPaymentResult.Request {
  #region Types

	// Request
	[Serializable]
	public class Request : RequestBase {
		#region Constructor

		// Constructor
		public Request() {}
		// Constructor
		public Request(IXmlDocument document) : base(document) {}
		// Constructor
		public Request(IXmlDocument document, IXmlNode parent) : base(document, parent) {}

		#endregion
	}

  #endregion
}
