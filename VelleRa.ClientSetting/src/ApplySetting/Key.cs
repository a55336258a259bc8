namespace VelleRa.ApplySetting {
    using System;
    using Kumaraji.Xml.Stxd;

    [Serializable]
    public class Key : KeyBase {

        public Key() : base() {
        }

        public Key(IXmlDocument document) : base(document) {
        }

        public Key(IXmlDocument document, IXmlNode parent) : base(document, parent) {
        }
    }
}
