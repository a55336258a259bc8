/*
 * Concrete BrowserShortCutKey type that adds nothing to BrowserShortCutKeyBase and only forwards
 * an optional owning document and parent node to it.
 */
using Kumaraji.Xml.Stxd;
using System;

namespace VelleRa.ApplySetting
{
	using System;
	using System.Xml.Serialization;
	using Kumaraji.Xml.Stxd;

	[Serializable]
	public class BrowserShortCutKey : BrowserShortCutKeyBase
	{
		public BrowserShortCutKey()
		{ }

		public BrowserShortCutKey(IXmlDocument document) : base(document) { }

		public BrowserShortCutKey(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
	}
}
