using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.LiveUpdate.Response
{
	/// <summary>
	/// The skins of an update list; adds no members to SkinBase. Without it UpdateListBase's Skin
	/// bound to the request's Skin, which has no files.
	/// </summary>
	[Serializable()]
	public class Skin : SkinBase
	{
		public Skin()
		{
		}

		public Skin (IXmlDocument document) : base(document)
		{
		}

		public Skin (IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
	}
}
