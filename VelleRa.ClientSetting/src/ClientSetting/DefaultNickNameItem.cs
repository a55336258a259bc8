using System;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ClientSetting
{
    [Serializable]
    public class DefaultNickNameItem : DefaultNickNameItemBase
    {
        public DefaultNickNameItem()
        {
        }

        public DefaultNickNameItem(IXmlDocument document) : base(document)
        {
        }

        public DefaultNickNameItem(IXmlDocument document, IXmlNode parent) : base(document, parent)
        {
        }
    }
}
