/*
 * Instantiable form of IconTrayInfoBase that adds no members. Its constructors only pass the
 * document and optional parent on to the base, which does all parsing and writing.
 */
using System;
using System.Xml.Schema;
using System.Security.Cryptography;

using Kumaraji.Xml.Stxd;

using Brinovik.Platform.Share.GaldeVel.GetInfomations.Response;

namespace Brinovik.Platform.Share.GaldeVel.GetInfomations.Response  {
	#region IconTrayInfo
	[Serializable]
	public class IconTrayInfo: IconTrayInfoBase {
		#region Constructor

		public IconTrayInfo() : base() {
		}

		public IconTrayInfo(IXmlDocument document) : base(document) {
		}

		public IconTrayInfo(IXmlDocument document, IXmlNode parent) : base(document, parent) {
		}
		#endregion
	}
	#endregion
}
