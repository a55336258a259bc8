using System;
using System.Xml.Serialization;

namespace Brinovik.Platform.Share.GaldeVel.RetrieveAccountPassword.Response {
	#region XmlNodeNameBase
	/// <summary>
	/// Defines the XML element name of GaldeVel.RetrieveAccountPassword.Response.
	/// </summary>
	/// <stereotype>vObject</stereotype>
	public abstract class XmlNodeNameBase
	{
		#region Constrants
		/// <summary>Gets a XML element name</summary>
		/// <value>As XML: <c>&lt;result&gt;</c></value>
		/// <stereotype>property</stereotype>
		public const string Result = "result";
		#endregion
  
		#region Constructors
		/// <summary>
		/// Constants-only class. The protected constructor stops direct creation but allows
		/// XmlNodeName to derive. Const values are compiled into callers, so changing one needs a
		/// rebuild of those callers.
		/// </summary>
		protected XmlNodeNameBase()
		{
		}
		#endregion
	}
	#endregion


	#region XmlNodeName
	/// <summary>
	/// Defines the XML element name of GaldeVel.RetrieveAccountPassword.Response.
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
