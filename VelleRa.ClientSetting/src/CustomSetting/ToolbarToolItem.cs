using System;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace VelleRa.CustomSetting
{
    /// <summary>
    /// The "toolbar-tool-item" element has the same six attributes as "side-bar-tool-item" (index, id, name,
    /// type, force-display, force-seq); only the default element name differs.
    /// </summary>
    [Serializable]
    public abstract class ToolbarToolItemBase : SideBarToolItemBase
    {
        public ToolbarToolItemBase()
        {
        }

        public ToolbarToolItemBase(IXmlDocument document) : base(document)
        {
        }

        public ToolbarToolItemBase(IXmlDocument document, IXmlNode parent) : base(document, parent)
        {
        }

        public override XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            return base.ToXmlNode(doc, string.IsNullOrEmpty(name) ? "toolbar-tool-item" : name);
        }

        public override void WriteTo(XmlWriter writer, string name)
        {
            base.WriteTo(writer, string.IsNullOrEmpty(name) ? "toolbar-tool-item" : name);
        }
    }

    [Serializable]
    public class ToolbarToolItem : ToolbarToolItemBase
    {
        public ToolbarToolItem()
        {
        }

        public ToolbarToolItem(IXmlDocument document) : base(document)
        {
        }

        public ToolbarToolItem(IXmlDocument document, IXmlNode parent) : base(document, parent)
        {
        }
    }
}
