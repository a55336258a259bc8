using System;
using Kumaraji.Xml.Stxd;
using Brinovik.Platform.Share.GaldeVel;

namespace Brinovik.Platform.Share.GaldeVel.GetSubscriptionUrl.Response {

	/// <summary>
	/// Concrete result with no additions. Its parameterless constructor makes it its own document.
	/// </summary>
	[Serializable]
	public class Result : ResultBase {
		public Result() {
		} // End Constructor

		public Result(IXmlDocument document) : base(document) {
		} // End Constructor

		public Result(IXmlDocument document, IXmlNode parent) : base(document, parent) {
		} // End Constructor
	} // End Class
} // End Namespace
