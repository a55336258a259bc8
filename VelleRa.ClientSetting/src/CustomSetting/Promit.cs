/*
 * Concrete PromitBase that adds no members; its constructors only pass the document and parent on
 * to the base.
 */
using System;

#pragma warning disable 1591

namespace	VelleRa.CustomSetting
{
	[Serializable]
	public class Promit : PromitBase
    {
        public Promit()
		{
		}

		public Promit(Kumaraji.Xml.Stxd.IXmlDocument document) : base(document)
		{
		}

		public Promit(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : base(document, parent)
		{
		}
	}
}
