using System;
using System.Xml.Serialization;

namespace Brinovik.Platform.Share.GaldeVel.GetCredentialShare.Request {
	#region XmlNodeAttr
	/// <summary>
	/// Defines the XML attribute name and element name of Share.Request..
	/// </summary>
	/// <seealso cref="XmlNodeAttrBase" />
	/// <stereotype>vObject</stereotype>
	[Serializable]
	public class XmlNodeAttr : XmlNodeAttrBase
	{
		#region Constants
		#endregion
		
		#region Class Members
		#endregion
		
		#region Constructors
		/// <summary>Default constructor</summary>
		public XmlNodeAttr() : base()
		{
		}
		#endregion
  }
	#endregion
}
