using System;
using Kumaraji.Xml.Stxd;
using Brinovik.LogManager;

 namespace VelleRa.ConfigReader.ExtensionSetting {

    /// <summary>
    /// Concrete ProxyCollectionBase with a public constructor. It adds no members.
    /// </summary>
    [Serializable]
    public class ProxyCollection : ProxyCollectionBase {
        public ProxyCollection() {
        }
    }
} // namespace VelleRa.ConfigReader.ExtensionSetting
