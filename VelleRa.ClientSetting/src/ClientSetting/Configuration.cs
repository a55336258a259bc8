using System;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ClientSetting
{
    [Serializable]
    public class Configuration : ConfigurationBase
    {
        public Configuration()
        {
        }

        public Configuration(IXmlDocument document) : base(document)
        {
        }

        public Configuration(IXmlDocument document, IXmlNode parent) : base(document, parent)
        {
        }
    }
}
