/*
 * Concrete FixedName that only forwards an optional document and parent to FixedNameBase.
 */
using Kumaraji.Xml.Stxd;
using System;

namespace VelleRa.ClientSetting
{
	[Serializable]
	public class FixedName : FixedNameBase
	{
		public FixedName()
		{ }

		public FixedName(IXmlDocument document) : base(document) { }

		public FixedName(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
	}
}
