using System;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ClientSetting
{
    [Serializable]
    public class SearchEngine : SearchEngineBase
    {
        public SearchEngine()
        {
        }

        public SearchEngine(IXmlDocument document) : base(document)
        {
        }

        public SearchEngine(IXmlDocument document, IXmlNode parent) : base(document, parent)
        {
        }
    }
}
