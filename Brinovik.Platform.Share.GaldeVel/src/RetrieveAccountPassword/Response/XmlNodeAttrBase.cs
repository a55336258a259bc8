using System;
using System.Xml.Serialization;

namespace Brinovik.Platform.Share.GaldeVel.RetrieveAccountPassword.Response {
	#region XmlNodeAttrBase
	/// <summary>
	/// Defines the XML attribute name and element name of GaldeVel.RetrieveAccountPassword.Response..
	/// </summary>
	/// <stereotype>vObject</stereotype>
	public abstract class XmlNodeAttrBase
	{
		#region Constrants
		/// <summary>Gets a XML attribute name</summary>
		/// <value>As XML: <c>&lt;result <attr>code</attr> =&quot;&quot;&gt;</c></value>
		/// <stereotype>property</stereotype>
		public const string Code = "code";
		#endregion
  
		#region Constructors
		/// <summary>
		/// Only derived types can be instantiated. This const value is copied into callers at
		/// compile time, so editing it means rebuilding them.
		/// </summary>
		protected XmlNodeAttrBase()
		{
		}
		#endregion
	}
	#endregion


	#region XmlNodeAttr
	/// <summary>
	/// Defines the XML attribute name and element name of GaldeVel.RetrieveAccountPassword.Response..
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
