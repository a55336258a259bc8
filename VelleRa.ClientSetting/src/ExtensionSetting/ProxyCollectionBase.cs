/*
 * Serializable abstract list of Proxy items with no added members.
 */
using System;
using System.Collections.Generic;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ExtensionSetting
{
    [Serializable]
    public abstract class ProxyCollectionBase : System.Collections.Generic.List<Proxy>
    {
    }
}
