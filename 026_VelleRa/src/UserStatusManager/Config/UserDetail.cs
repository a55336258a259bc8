using System;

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
