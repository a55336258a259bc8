/*
 * Concrete UrlPakes that only forwards an optional document and parent to UrlPakesBase.
 */
using Kumaraji.Xml.Stxd;
using System;

namespace VelleRa.ExtensionSetting
{
	[Serializable]
	public class UrlPakes : UrlPakesBase
	{
		public UrlPakes()
		{ }

		public UrlPakes(IXmlDocument document) : base(document) { }

		public UrlPakes(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
	}
}
