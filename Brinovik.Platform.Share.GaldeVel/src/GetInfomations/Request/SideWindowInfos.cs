/*
 * Concrete, creatable type over the XML binding in SideWindowInfosBase; each constructor passes
 * its document and parent to the base unchanged.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetInfomations.Request {
	[Serializable]
	public class SideWindowInfos : SideWindowInfosBase {

		#region Constructors

		public SideWindowInfos() {
		}

		public SideWindowInfos(IXmlDocument document)
			: base(document) {
		}

		public SideWindowInfos(IXmlDocument document, IXmlNode parent)
			: base(document, parent) {
		}

		#endregion

	}
}
