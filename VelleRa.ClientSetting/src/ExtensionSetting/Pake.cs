/*
 * A serializable Pake type whose three constructors only forward an optional XML document and
 * parent node to PakeBase.
 */
using System;
using Kumaraji.Xml.Stxd;
 
 namespace VelleRa.ExtensionSetting {

    [Serializable]
    public class Pake : PakeBase {
        public Pake() {
        }

        public Pake(IXmlDocument document) : base(document) {
        }

        public Pake(IXmlDocument document, IXmlNode parent) : base(document, parent) {
        }
    }
} // namespace VelleRa.ExtensionSetting
