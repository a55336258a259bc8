/*
 * Element-name strings kept as constants, used directly or through a subclass such as XmlNodeName.
 */
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSimpleInfomations.Request {
	public abstract class XmlNodeNameBase {
		public const string Request = "request";

		public const string Client = "client";

		public const string SimpleInfomations = "simple-infomations";

		protected XmlNodeNameBase() {
		}
	}
}
