/*
 * Instantiable form of the icon-tray element model; each constructor only forwards to the matching
 * base constructor, which stores the owning document and parent.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetInfomations.Request
{
	/// <summary>
	/// IconTrayInfos 的摘要说明。
	/// </summary>
	[Serializable]
	public class IconTrayInfos : IconTrayInfosBase
	{
		public IconTrayInfos()
		{
		}

		public IconTrayInfos(IXmlDocument document) : base(document)
		{
		}

		public IconTrayInfos(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
	}
}
