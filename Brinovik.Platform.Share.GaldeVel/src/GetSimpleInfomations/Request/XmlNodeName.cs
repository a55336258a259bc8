/*
 * Creatable type over the element-name constants; it adds nothing to its base.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSimpleInfomations.Request {
	/// <summary>
	/// SimpleInfomationsアクセス時に利用する単語集です。
	/// </summary>
	[Serializable]
	public class XmlNodeName : XmlNodeNameBase {
		#region Constructors

		public XmlNodeName() {
		}

		#endregion
	}
}
