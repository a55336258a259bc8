namespace VelleRa.CustomSetting {
    using System;
    using Kumaraji.Xml.Stxd;

    /// <summary>
    /// this class will be used for configuration file load/save
    /// </summary>
    [Serializable]
    public class Picture : PictureBase {

        /// <summary>
        /// constructor
        /// </summary>
        public Picture() : base() {
        }

        /// <summary>
        /// constructor 
        /// </summary>
        /// <param name="document">document</param>
        public Picture(IXmlDocument document) : base(document) {
        }

        /// <summary>
        /// constructor 
        /// </summary>
        /// <param name="document"></param>
        /// <param name="parent"></param>
        public Picture(IXmlDocument document, IXmlNode parent) : base(document, parent) {
        }
    }
}
