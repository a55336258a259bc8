namespace VelleRa.ExtensionSetting {
    using System;
    using Kumaraji.Xml.Stxd;

    /// <summary>
    /// this class will be used for configuration file load/save
    /// </summary>
    [Serializable]
    public class Proxy : ProxyBase {

        /// <summary>
        /// constructor
        /// </summary>
        public Proxy() : base() {
        }

        /// <summary>
        /// constructor 
        /// </summary>
        /// <param name="document">document</param>
        public Proxy(IXmlDocument document) : base(document) {
        }

        /// <summary>
        /// constructor 
        /// </summary>
        /// <param name="document"></param>
        /// <param name="parent"></param>
        public Proxy(IXmlDocument document, IXmlNode parent) : base(document, parent) {
        }
    }
}
