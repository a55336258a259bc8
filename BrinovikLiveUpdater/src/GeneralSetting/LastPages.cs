using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.LiveUpdater.GeneralSetting
{
	/// <summary>
	/// 上次浏览的页面组: the element of the client's general settings (VelleRa.GeneralSetting), which
	/// this copy of the settings reads and writes the same way.
	/// </summary>
	[Serializable()]
	public class LastPages : VelleRa.GeneralSetting.LastPagesBase
	{
		public LastPages() : base()
		{
		}

		public LastPages(IXmlDocument document) : base(document)
		{
		}

		public LastPages(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
	}
}
