namespace VelleRa.ConfigReader.UserStatusManager.Config {
    using System;
    using Kumaraji.Xml.Stxd;

    /// <summary>
    /// this class will be used for configuration file load/save
    /// </summary>
    [Serializable]
    public class Status : StatusBase {

        /// <summary>
        /// constructor
        /// </summary>
        public Status() : base() {
        }

        /// <summary>
        /// constructor 
        /// </summary>
        /// <param name="document">document</param>
        public Status(IXmlDocument document) : base(document) {
        }

        /// <summary>
        /// constructor 
        /// </summary>
        /// <param name="document"></param>
        /// <param name="parent"></param>
        public Status(IXmlDocument document, IXmlNode parent) : base(document, parent) {
        }

    }
}
