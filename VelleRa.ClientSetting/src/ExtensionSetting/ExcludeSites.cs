namespace VelleRa.ExtensionSetting {
    using System;
    using Kumaraji.Xml.Stxd;

    /// <summary>
    /// this class will be used for configuration file load/save
    /// </summary>
    [Serializable]
    public class ExcludeSites : ExcludeSitesBase {

        /// <summary>
        /// constructor
        /// </summary>
        public ExcludeSites() : base() {
        }

        /// <summary>
        /// constructor 
        /// </summary>
        /// <param name="document">document</param>
        public ExcludeSites(IXmlDocument document) : base(document) {
        }

        /// <summary>
        /// constructor 
        /// </summary>
        /// <param name="document"></param>
        /// <param name="parent"></param>
        public ExcludeSites(IXmlDocument document, IXmlNode parent) : base(document, parent) {
        }
    }
}
