using System;
using System.Xml.Serialization;

namespace Brinovik.Platform.Share.GaldeVel.GetSimpleInfomations.Response {
	#region XmlNodeNameBase
	/// <summary>
	/// Defines the XML element name of GaldeVel.GetSimpleInfomations.Response.
	/// </summary>
	/// <stereotype>vObject</stereotype>
	public abstract class XmlNodeNameBase
	{
		#region Constrants
		/// <summary>Gets a XML element name</summary>
		/// <value>As XML: <c>&lt;result&gt;</c></value>
		/// <stereotype>property</stereotype>
		public const string Result = "result";

		/// <summary>Gets a XML element name</summary>
		/// <value>As XML: <c>&lt;simple-informations&gt;</c></value>
		/// <stereotype>property</stereotype>
		public const string SimpleInformations = "simple-informations";

		/// <summary>Gets a XML element name</summary>
		/// <value>As XML: <c>&lt;simple-information&gt;</c></value>
		/// <stereotype>property</stereotype>
		public const string SimpleInformation = "simple-information";
		#endregion
  
		#region Constructors
		/// <summary>
		/// The protected constructor keeps this constants-only class from being created directly
		/// while still letting XmlNodeName derive from it. The values are const and get copied into
		/// callers when they compile, so changing one needs those callers rebuilt.
		/// </summary>
		protected XmlNodeNameBase()
		{
		}
		#endregion
	}
	#endregion


	#region XmlNodeName
	/// <summary>
	/// Defines the XML element name of GaldeVel.GetSimpleInfomations.Response.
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
