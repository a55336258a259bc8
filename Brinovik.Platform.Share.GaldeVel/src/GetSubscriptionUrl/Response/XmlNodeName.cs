using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSubscriptionUrl.Response
{
	/// <summary>
	/// Represents the strong-typed collection schema element .
	/// </summary>
	[Serializable]
	public class XmlNodeName : XmlNodeNameBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="XmlNodeName"/> class.
		/// </summary>
		public XmlNodeName()
		{
		}
	}
}
