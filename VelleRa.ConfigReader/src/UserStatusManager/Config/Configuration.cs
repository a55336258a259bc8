namespace VelleRa.ConfigReader.UserStatusManager.Config {
    using System;
    using Kumaraji.Xml.Stxd;

    /// <summary>
    /// this class will be used for configuration file load/save
    /// </summary>
    [Serializable]
    public class Configuration : ConfigurationBase {

        /// <summary>
        /// constructor
        /// </summary>
        public Configuration() : base() {
        }

        /// <summary>
        /// constructor 
        /// </summary>
        /// <param name="document">document</param>
        public Configuration(IXmlDocument document) : base(document) {
        }

        /// <summary>
        /// constructor 
        /// </summary>
        /// <param name="document"></param>
        /// <param name="parent"></param>
        public Configuration(IXmlDocument document, IXmlNode parent) : base(document, parent) {
        }
    }
}
