/*
 * A thin serializable subclass of PageBase whose constructors pass an optional owning document and
 * parent node straight to the base.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.LiveUpdater.GeneralSetting
{
	/// <summary>
	/// 上次浏览的页面
	/// </summary>
	[Serializable()]
	public class Page : PageBase
	{
		public Page() : base()
		{
		}

		public Page(IXmlDocument document) : base(document)
		{
		}

		public Page(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
	}
}
