using System;

namespace Brinovik.Platform.Share.GaldeVel.QueryProductInfo.Response
{
	/// <summary>
	/// Derived class of XmlNodeNameBase. The users are free to add their code.
	/// </summary>
	[Serializable]
	public class XmlNodeName : XmlNodeNameBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public XmlNodeName()
		{
		}
	}
}
