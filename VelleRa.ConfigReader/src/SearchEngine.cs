/*
 * Holds a search engine's name and its search string through plain read-write properties that
 * start null.
 */
using System.Drawing;
using Kumaraji.Xml.Stxd;

 namespace VelleRa.ConfigReader {
    public class SearchEngine {

        private string _searchEngineName = null;
        private string _searchEngineString = null;

        public string SearchEngineName {
            get {
                return _searchEngineName;
            }
            set {
                _searchEngineName = value;
            }
        } // SearchEngineName()
        public string SearchEngineString {
            get {
                return _searchEngineString;
            }
            set {
                _searchEngineString = value;
            }
        } // SearchEngineString()
        /// <summary>
        /// Always returns null; no image is stored or loaded.
        /// </summary>
        public Image SearchEngineImage {
            get {
                return null;
            }
        } // SearchEngineImage()

        /// <summary>
        /// Returns the engine name, or null if the name was never set.
        /// </summary>
        public override string ToString() {
            return this.SearchEngineName;
        }
    }
} // namespace VelleRa.ConfigReader
