/*
 * Serializable concrete Pake collection that only inherits PakeCollectionBase and offers a
 * parameterless constructor.
 */
using System;
using Kumaraji.Xml.Stxd;

 namespace VelleRa.ConfigReader.ExtensionSetting {

    [Serializable]
    public class PakeCollection : PakeCollectionBase {
        public PakeCollection() {
        }
    }
} // namespace VelleRa.ConfigReader.ExtensionSetting
