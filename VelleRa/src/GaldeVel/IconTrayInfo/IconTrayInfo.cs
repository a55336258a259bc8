/*
 * Serializable concrete type over IconTrayInfoBase whose three constructors pass an optional XML
 * document and parent node straight to the base.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace VelleRa.GaldeVel.IconTrayInfo
{
    [Serializable]
    public class IconTrayInfo : IconTrayInfoBase
    {
        public IconTrayInfo(){}
        public IconTrayInfo(IXmlDocument document):base(document){}
        public IconTrayInfo(IXmlDocument document , IXmlNode parent):base(document, parent){}
    }
}
