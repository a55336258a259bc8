/*
 * Concrete, creatable type over SimpleInformationsBase; its constructors pass the owning document
 * and parent to the base and add nothing else.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSimpleInfomations.Response {
	[Serializable]
	public class SimpleInformations : SimpleInformationsBase {

		#region Constructors

		public SimpleInformations() {
		}

		public SimpleInformations(IXmlDocument document)
			: base(document) {
		}

		public SimpleInformations(IXmlDocument document, IXmlNode parent)
			: base(document, parent) {
		}

		#endregion

	}
}
