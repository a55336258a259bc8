using System;
using VelleRa.Common;

namespace VelleRa.CustomSetting
{
    /// <summary>
    /// Represents the names of the nodes of some Xml file in this application.
    /// </summary>
    [Serializable()]
    public class XmlNodeName : XmlNodeNameBase
    {
    }
}
