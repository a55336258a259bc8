using System;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace VelleRa.CustomSetting
{
    /// <summary>
    /// The "statusbar-tool-item" element has the same six attributes as "side-bar-tool-item" (index, id, name,
    /// type, force-display, force-seq); only the default element name differs.
    /// </summary>
    [Serializable]
    public abstract class StatusbarToolItemBase : SideBarToolItemBase
    {
        public StatusbarToolItemBase()
        {
        }

        public StatusbarToolItemBase(IXmlDocument document) : base(document)
        {
        }

        public StatusbarToolItemBase(IXmlDocument document, IXmlNode parent) : base(document, parent)
        {
        }

        public override XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            return base.ToXmlNode(doc, string.IsNullOrEmpty(name) ? "statusbar-tool-item" : name);
        }

        public override void WriteTo(XmlWriter writer, string name)
        {
            base.WriteTo(writer, string.IsNullOrEmpty(name) ? "statusbar-tool-item" : name);
        }
    }
}
