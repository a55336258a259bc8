using System;

namespace VelleRa.Common
{
    /// <summary>
    /// The roaming version the platform holds for one kind of data (Type: "fav", "rss", ...).
    /// </summary>
    [Serializable]
    public class SyncResult
    {
        private string _type;
        private string _version;

        public string Type { get { return _type; } set { _type = value; } }
        public string Version { get { return _version; } set { _version = value; } }
    }

    /// <summary>
    /// Roaming data to upload: its kind and its (Base64) value.
    /// </summary>
    [Serializable]
    public class UpdataData
    {
        private string _type;
        private string _value;
        private string _version;

        public string Type { get { return _type; } set { _type = value; } }
        public string Value { get { return _value; } set { _value = value; } }
        public string Version { get { return _version; } set { _version = value; } }
    }

    /// <summary>
    /// Roaming data downloaded from the platform: its kind, (Base64) value and version.
    /// </summary>
    [Serializable]
    public class DownloadData
    {
        private string _type;
        private string _value;
        private string _version;

        public string Type { get { return _type; } set { _type = value; } }
        public string Value { get { return _value; } set { _value = value; } }
        public string Version { get { return _version; } set { _version = value; } }
    }
}
