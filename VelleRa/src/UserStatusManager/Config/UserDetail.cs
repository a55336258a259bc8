using System;
// The profile attributes are read and written by the reader library's UserDetailBase (same element, same attributes).
using UserDetailBase = VelleRa.ConfigReader.UserStatusManager.Config.UserDetailBase;

namespace VelleRa.UserStatusManager.Config
{
    [Serializable]
    public class UserDetail : UserDetailBase
    {
        public UserDetail()
            : base() { }
        public UserDetail(Kumaraji.Xml.Stxd.IXmlDocument document)
            : base(document) { }
        public UserDetail(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent)
            : base(document, parent) { }
    }
}
