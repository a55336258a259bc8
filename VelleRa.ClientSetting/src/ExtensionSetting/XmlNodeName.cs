/*
 * Concrete serializable subclasses that add no members to their bases.
 */
using System;

namespace VelleRa.ExtensionSetting
{
    [Serializable]
    public class XmlNodeName : XmlNodeNameBase
    {

    }

    [Serializable]
    public class XmlNodeAttr : XmlNodeAttrBase
    {

    }
}
