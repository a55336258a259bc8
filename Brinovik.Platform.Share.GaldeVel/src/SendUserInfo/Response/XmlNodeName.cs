using System;
using System.Xml.Serialization;

namespace Brinovik.Platform.Share.GaldeVel.SendUserInfo.Response {
	#region XmlNodeName
	/// <summary>
	/// Defines the XML element name of SendUserInfo.Response.
	/// </summary>
	/// <seealso cref="XmlNodeNameBase" />
	/// <stereotype>vObject</stereotype>
	[Serializable]
	public class XmlNodeName : XmlNodeNameBase
	{
		#region Constants
		#endregion
		
		#region Class Members
		#endregion
		
		#region Constructors
		/// <summary>Default constructor</summary>
		public XmlNodeName() : base()
		{
		}
		#endregion
  }
	#endregion
}
