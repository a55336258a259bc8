namespace VelleRa.ApplySetting {
    using System;
    using Kumaraji.Xml.Stxd;

    [Serializable]
    public class SearchHistroy : SearchHistroyBase {

        public SearchHistroy() : base() {
        }

        public SearchHistroy(IXmlDocument document) : base(document) {
        }

        public SearchHistroy(IXmlDocument document, IXmlNode parent) : base(document, parent) {
        }
    }
}
