using System;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ClientSetting
{
    /// <summary>
    /// The "standard-edition" element of cncmax-im carries the same two attributes as
    /// "adsl-edition" (install-path-reg-key, install-path-reg-value); only the default element
    /// name differs.
    /// </summary>
    [Serializable]
    public class StandardEdition : AdslEditionBase
    {
        public StandardEdition()
        {
        }

        public StandardEdition(IXmlDocument document) : base(document)
        {
        }

        public StandardEdition(IXmlDocument document, IXmlNode parent) : base(document, parent)
        {
        }

        public override XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            return base.ToXmlNode(doc, string.IsNullOrEmpty(name) ? "standard-edition" : name);
        }

        public override void WriteTo(XmlWriter writer, string name)
        {
            base.WriteTo(writer, string.IsNullOrEmpty(name) ? "standard-edition" : name);
        }
    }
}
