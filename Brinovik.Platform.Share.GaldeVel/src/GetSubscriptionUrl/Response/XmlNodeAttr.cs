using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSubscriptionUrl.Response
{
	/// <summary>
	/// Represents the strong-typed collection schema element .
	/// </summary>
	[Serializable]
	public class XmlNodeAttr : XmlNodeAttrBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="XmlNodeAttr"/> class.
		/// </summary>
		public XmlNodeAttr()
		{
		}
	}
}
