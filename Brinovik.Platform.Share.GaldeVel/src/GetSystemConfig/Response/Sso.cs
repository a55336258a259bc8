using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
	/// <summary>
	///   Represents the &lt;sso&gt; XML node.
	/// </summary>
	[Serializable]
	public class Sso : SsoBase
	{
		/// <summary>
		///   Constructor.
		/// </summary>
		public Sso()
		{
		}
		/// <summary>
		///   Constructor.  Assign document.
		/// </summary>
		/// <param name="document">The container node document.</param>
		public Sso(IXmlDocument document) : base(document)
		{
		}
		/// <summary>
		///   Constructor.  Assign document and parent.
		/// </summary>
		/// <param name="document">The container node document.</param>
		/// <param name="parent">The parent node.</param>
		public Sso(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
	}
}
