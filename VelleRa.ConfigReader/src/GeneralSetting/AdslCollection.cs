/*
 * Serializable concrete Adsl collection that only inherits AdslCollectionBase and offers a
 * parameterless constructor.
 */
using System;
using Kumaraji.Xml.Stxd;
 
 namespace VelleRa.ConfigReader.GeneralSetting {

    [Serializable]
	public class AdslCollection : AdslCollectionBase {
        public AdslCollection() {
        }
    }
} // namespace VelleRa.ConfigReader.GeneralSetting
