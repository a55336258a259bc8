namespace VelleRa.ConfigReader.CustomSetting {
    using System;
    using Kumaraji.Xml.Stxd;

    /// <summary>
    /// this class will be used for configuration file load/save
    /// </summary>
    [Serializable]
    public class XmlNodeAttr : XmlNodeAttrBase {

        /// <summary>
        /// constructor
        /// </summary>
        public XmlNodeAttr() : base() {
        }
    }
}
