namespace VelleRa.ConfigReader.ApplySetting {
    using System;
    using Kumaraji.Xml.Stxd;

    /// <summary>
    /// this class will be used for configuration file load/save
    /// </summary>
    [Serializable]
    public class SearchHistroyCollection : SearchHistroyCollectionBase {

        /// <summary>
        /// constructor
        /// </summary>
        public SearchHistroyCollection() : base() {
        }
    }
}
