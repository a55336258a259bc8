using System;
using Kumaraji.Xml.Stxd;

namespace VelleRa.CustomSetting
{
    [Serializable]
    public class SideBarHideToolItem : SideBarHideToolItemBase
    {
        public SideBarHideToolItem()
        {
        }

        public SideBarHideToolItem(IXmlDocument document) : base(document)
        {
        }

        public SideBarHideToolItem(IXmlDocument document, IXmlNode parent) : base(document, parent)
        {
        }
    }
}
