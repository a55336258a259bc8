/*
 * Instantiable form of StatusBarInfosBase with no members of its own. Its three constructors just
 * pass the document and optional parent to the base, which does all the XML work.
 */
using System;
using System.Xml.Schema;
using System.Security.Cryptography;

using Kumaraji.Xml.Stxd;

using Brinovik.Platform.Share.GaldeVel.GetInfomations.Response;

namespace Brinovik.Platform.Share.GaldeVel.GetInfomations.Response  {
	#region StatusBarInfos
	[Serializable]
	public class StatusBarInfos: StatusBarInfosBase {
		#region Constructor

		public StatusBarInfos() : base() {
		}

		public StatusBarInfos(IXmlDocument document) : base(document) {
		}

		public StatusBarInfos(IXmlDocument document, IXmlNode parent) : base(document, parent) {
		}
		#endregion
	}
	#endregion
}
