/*
 * Two serializable subclasses of shared XML base types that add nothing but an empty public
 * constructor.
 */
using System;
using VelleRa.Common;
namespace Brinovik.LiveUpdater.GeneralSetting
{
    [Serializable]
    public class XmlNodeName : XmlNodeNameBase
    {
        public XmlNodeName()
        {

        }
    }

    [Serializable]
    public class XmlNodeAttr : XmlNodeAttrBase
    {
        public XmlNodeAttr()
        {

        }
    }
}
