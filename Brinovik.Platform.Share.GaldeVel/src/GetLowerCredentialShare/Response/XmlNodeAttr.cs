namespace Brinovik.Platform.Share.GaldeVel.GetLowerCredentialShare.Response
{
	using System;

	/// <summary>
	/// Defines the attribute name.
	/// </summary>
	[Serializable]
	public class XmlNodeAttr: XmlNodeAttrBase
	{ 
		/// <summary>
		/// Initializes a new instance of the XmlNodeAttr class.
		/// </summary>
		public XmlNodeAttr()
		{
		}
	}
}
