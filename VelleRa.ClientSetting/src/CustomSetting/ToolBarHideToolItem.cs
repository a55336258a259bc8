using System;
using Kumaraji.Xml.Stxd;

namespace VelleRa.CustomSetting
{
    [Serializable]
    public class ToolBarHideToolItem : ToolBarHideToolItemBase
    {
        public ToolBarHideToolItem()
        {
        }

        public ToolBarHideToolItem(IXmlDocument document) : base(document)
        {
        }

        public ToolBarHideToolItem(IXmlDocument document, IXmlNode parent) : base(document, parent)
        {
        }
    }
}
