/*
 * Concrete serializable ShowBase with no members of its own; its constructors only forward
 * document and parent to the base.
 */
using System;
using Kumaraji.Xml.Stxd;
namespace VelleRa.ConfigReader.CustomSetting
{
    [Serializable]
    public class Show : ShowBase
    {
        public Show()
        {
        }

        public Show(IXmlDocument document)
            : base(document)
        {
        }

        public Show(IXmlDocument document, IXmlNode parent)
            : base(document, parent)
        {
        }
    }
}
