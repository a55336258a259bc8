using System;
using Kumaraji.Xml.Stxd;

namespace VelleRa.CustomSetting
{
    [Serializable]
    public class SearchEngines : SearchEnginesBase
    {
        public SearchEngines()
        {
        }

        public SearchEngines(IXmlDocument document) : base(document)
        {
        }

        public SearchEngines(IXmlDocument document, IXmlNode parent) : base(document, parent)
        {
        }
    }
}
