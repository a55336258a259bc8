using System;

namespace VelleRa
{
    /// <summary>
    /// One simple information entry of the platform (contact mail, man, tel, the golden list,
    /// forced home pages) as SimpleInfoReceiver hands it out.
    /// </summary>
    [Serializable]
    public class SimpleInfoData
    {
        private string _name = string.Empty;
        private string _data = string.Empty;
        private string _text = string.Empty;
        private string _url = string.Empty;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Data
        {
            get { return _data; }
            set { _data = value; }
        }

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }
    }
}
