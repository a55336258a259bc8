using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.RoamInfoDownload.Response
{
	/// <summary>
	///   Represents the &lt;roaming-info&gt; XML node.
	/// </summary>
	[Serializable]
	public class RoamingInfo : RoamingInfoBase
	{
		/// <summary>
		///   Constructor.
		/// </summary>
		public RoamingInfo()
		{
		}
		/// <summary>
		///   Constructor.  Assign document.
		/// </summary>
		/// <param name="document">The container node document.</param>
		public RoamingInfo(IXmlDocument document) : base(document)
		{
		}
		/// <summary>
		///   Constructor.  Assign document and parent.
		/// </summary>
		/// <param name="document">The container node document.</param>
		/// <param name="parent">The parent node.</param>
		public RoamingInfo(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
	}
}
