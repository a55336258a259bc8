namespace VelleRa.ExtensionSetting {
    using System;
    using Kumaraji.Xml.Stxd;

    /// <summary>
    /// this class will be used for configuration file load/save
    /// </summary>
    [Serializable]
    public class Tools : ToolsBase {

        /// <summary>
        /// constructor
        /// </summary>
        public Tools() : base() {
        }

        /// <summary>
        /// constructor 
        /// </summary>
        /// <param name="document">document</param>
        public Tools(IXmlDocument document) : base(document) {
        }

        /// <summary>
        /// constructor 
        /// </summary>
        /// <param name="document"></param>
        /// <param name="parent"></param>
        public Tools(IXmlDocument document, IXmlNode parent) : base(document, parent) {
        }
    }
}
