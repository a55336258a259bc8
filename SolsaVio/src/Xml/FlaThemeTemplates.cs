using System;
using Kumaraji.Xml.Stxd;

namespace SolsaVio.Xml
{
    [Serializable]
    public class FlaThemeTemplates : FlaThemeTemplatesBase
    {
        public FlaThemeTemplates() : base() { }
        public FlaThemeTemplates(IXmlDocument document) : base(document) { }
        public FlaThemeTemplates(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
    }
}
