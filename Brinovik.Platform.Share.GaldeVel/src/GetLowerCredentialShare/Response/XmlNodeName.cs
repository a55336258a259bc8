namespace Brinovik.Platform.Share.GaldeVel.GetLowerCredentialShare.Response
{
	using System;

	/// <summary>
	/// Defines the node name.
	/// </summary>
	[Serializable]
	public class XmlNodeName: XmlNodeNameBase
	{ 
		/// <summary>
		/// Initializes a new instance of the XmlNodeName class.
		/// </summary>
		public XmlNodeName()
		{
		}
	}
}
