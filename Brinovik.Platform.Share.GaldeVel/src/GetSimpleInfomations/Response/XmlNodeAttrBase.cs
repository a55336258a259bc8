using System;
using System.Xml.Serialization;

namespace Brinovik.Platform.Share.GaldeVel.GetSimpleInfomations.Response {
	#region XmlNodeAttrBase
	/// <summary>
	/// Defines the XML attribute name and element name of GaldeVel.GetSimpleInfomations.Response..
	/// </summary>
	/// <stereotype>vObject</stereotype>
	public abstract class XmlNodeAttrBase
	{
		#region Constrants
		/// <summary>Gets a XML attribute name</summary>
		/// <value>As XML: <c>&lt;result <attr>code</attr> =&quot;&quot;&gt;</c></value>
		/// <stereotype>property</stereotype>
		public const string Code = "code";

		/// <summary>Gets a XML attribute name</summary>
		/// <value>As XML: <c>&lt;side-window-info <attr>version</attr> =&quot;&quot;&gt;</c></value>
		/// <stereotype>property</stereotype>
		public const string Version = "version";

		/// <summary>Gets a XML attribute name</summary>
		/// <value>As XML: <c>&lt;simple-information <attr>name</attr> =&quot;&quot;&gt;</c></value>
		/// <stereotype>property</stereotype>
		public const string Name = "name";

		/// <summary>Gets a XML attribute name</summary>
		/// <value>As XML: <c>&lt;simple-information <attr>url</attr> =&quot;&quot;&gt;</c></value>
		/// <stereotype>property</stereotype>
		public const string Url = "url";

		/// <summary>Gets a XML attribute name</summary>
		/// <value>As XML: <c>&lt;simple-information <attr>text</attr> =&quot;&quot;&gt;</c></value>
		/// <stereotype>property</stereotype>
		public const string Text = "text";

		/// <summary>Gets a XML attribute name</summary>
		/// <value>As XML: <c>&lt;simple-information <attr>data</attr> =&quot;&quot;&gt;</c></value>
		/// <stereotype>property</stereotype>
		public const string Data = "data";
		#endregion
  
		#region Constructors
		/// <summary>
		/// Only derived types can be constructed, and the constants are reachable through either
		/// class name. Because they are const, their values are compiled into calling code, so an
		/// edit here takes effect only after callers are rebuilt. Any reader that matches attribute
		/// names with its own string literals would not follow such a change.
		/// </summary>
		protected XmlNodeAttrBase()
		{
		}
		#endregion
	}
	#endregion


	#region XmlNodeAttr
	/// <summary>
	/// Defines the XML attribute name and element name of GaldeVel.GetSimpleInfomations.Response..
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
