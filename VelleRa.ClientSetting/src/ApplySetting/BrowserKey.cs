namespace VelleRa.ApplySetting {
    using System;
    using Kumaraji.Xml.Stxd;

    /// <summary>
    /// this class will be used for configuration file load/save
    /// </summary>
    [Serializable]
    public class BrowserKey : BrowserKeyBase {

        /// <summary>
        /// constructor
        /// </summary>
        public BrowserKey() : base() {
        }

        /// <summary>
        /// constructor 
        /// </summary>
        /// <param name="document">document</param>
        public BrowserKey(IXmlDocument document) : base(document) {
        }

        /// <summary>
        /// constructor 
        /// </summary>
        /// <param name="document"></param>
        /// <param name="parent"></param>
        public BrowserKey(IXmlDocument document, IXmlNode parent) : base(document, parent) {
        }
    }
}
