using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.Logon.Response
{
	public abstract class XmlNodeAttrBase
	{
	/// <summary>
	/// This is the schema name of the result code attribute. Match attributes against this constant
	/// rather than a repeated literal.
	/// </summary>
	public const string Code = "code";
		/// <summary>
		/// Initializes a new instance of the <see cref="XmlNodeAttrBase"/> class.
		/// </summary>
		protected XmlNodeAttrBase()
		{
		}
	}
	/// <summary>
	/// Represents the strong-typed collection schema element .
	/// </summary>
	[Serializable]
	public class XmlNodeAttr : XmlNodeAttrBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="XmlNodeAttr"/> class.
		/// </summary>
		public XmlNodeAttr()
		{
		}
	}
}
