using System;
using Kumaraji.Xml.Stxd;
using Brinovik.Platform.Share.GaldeVel;

namespace Brinovik.Platform.Share.GaldeVel.GetSubscriptionUrl.Request {

	/// <summary>
	/// Concrete client with no additions. Its parameterless constructor leaves Document null.
	/// </summary>
	[Serializable]
	public class Client : ClientBase {
		public Client() {
		} // End Constructor

		public Client(IXmlDocument document) : base(document) {
		} // End Constructor

		public Client(IXmlDocument document, IXmlNode parent) : base(document, parent) {
		} // End Constructor
	} // End Class
} // End Namespace
