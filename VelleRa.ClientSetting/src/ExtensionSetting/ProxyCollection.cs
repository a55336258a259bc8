/*
 * Serializable concrete proxy collection that only inherits ProxyCollectionBase and offers a
 * parameterless constructor.
 */
using System;
using Kumaraji.Xml.Stxd;

 namespace VelleRa.ExtensionSetting {

    [Serializable]
    public class ProxyCollection : ProxyCollectionBase {
        public ProxyCollection() {
        }
    }
} // namespace VelleRa.ExtensionSetting
