/*
 * Plain holder for a tool's Id and Text strings, kept in read-write properties over private
 * fields, with no checks on assignment.
 */
using Kumaraji.Xml.Stxd;
 
 namespace VelleRa.ConfigReader.CustomSetting {
    public class ClientTools  {

        /// <summary>
        /// Both backing fields start null, so Id and Text read null until a caller sets them.
        /// </summary>
        private string _id = null;
        private string _text = null;

        // Id
        public string Id {
            get {
                return _id;
            }
            set {
                _id = value;
            }
        } // Id()
        public string Text {
            get {
                return _text;
            }
            set {
                _text = value;
            }
        } // Text()
    }
} // namespace VelleRa.ConfigReader.CustomSetting
