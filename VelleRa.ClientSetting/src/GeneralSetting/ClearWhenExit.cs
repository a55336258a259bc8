using System;
using Kumaraji.Xml.Stxd;

namespace VelleRa.GeneralSetting
{
    [Serializable]
    public class ClearWhenExit : ClearWhenExitBase
    {
        public ClearWhenExit()
        {
        }

        public ClearWhenExit(IXmlDocument document) : base(document)
        {
        }

        public ClearWhenExit(IXmlDocument document, IXmlNode parent) : base(document, parent)
        {
        }
    }
}
