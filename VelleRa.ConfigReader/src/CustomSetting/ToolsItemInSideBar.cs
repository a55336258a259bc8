/*
 * Serializable entry for one side-bar tool, storing an Id, a Name and an integer Type through
 * plain get/set properties that accept any value without checks.
 */
using System;
using Kumaraji.Xml.Stxd;
 
 namespace VelleRa.ConfigReader.CustomSetting {

    [Serializable]
    public class ToolsItemInSideBar  {

        private string _id = null;
        private string _name = null;
        /// <summary>
        /// Type starts at 0 and both strings start null until assigned.
        /// </summary>
        private int _type = 0;

        public string Id {
            get {
                return _id;
            }
            set {
                _id = value;
            }
        } // Id()
        public string Name {
            get {
                return _name;
            }
            set {
                _name = value;
            }
        } // Name()
        public int Type {
            get {
                return _type;
            }
            set {
                _type = value;
            }
        } // Type()
    }
} // namespace VelleRa.ConfigReader.CustomSetting
