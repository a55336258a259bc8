/*
 * Concrete StatusbarToolItem whose constructors only pass an optional owning document and parent
 * node up to StatusbarToolItemBase.
 */
using Kumaraji.Xml.Stxd;
using System;

namespace VelleRa.CustomSetting
{
	[Serializable]
	public class StatusbarToolItem : StatusbarToolItemBase
	{
		public StatusbarToolItem()
		{ }

		public StatusbarToolItem(IXmlDocument document) : base(document) { }

		public StatusbarToolItem(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
	}
}
