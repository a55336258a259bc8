using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.Logon.Response
{
	public abstract class XmlNodeNameBase
	{
	/// <summary>
	/// This is the schema name of the login result element. Match nodes against this constant
	/// rather than a repeated literal.
	/// </summary>
	public const string Result = "result";
		/// <summary>
		/// Initializes a new instance of the <see cref="XmlNodeNameBase"/> class.
		/// </summary>
		protected XmlNodeNameBase()
		{
		}
	}
	/// <summary>
	/// Represents the strong-typed collection schema element .
	/// </summary>
	[Serializable]
	public class XmlNodeName : XmlNodeNameBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="XmlNodeName"/> class.
		/// </summary>
		public XmlNodeName()
		{
		}
	}
}
