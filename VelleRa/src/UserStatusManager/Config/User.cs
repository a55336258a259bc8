/*
 * Concrete user entry type. Its three constructors forward unchanged to UserBase, optionally with
 * the owning document and parent node.
 */
using System;

namespace VelleRa.UserStatusManager.Config
{
    [Serializable]
    public class User : UserBase
    {
        public User()
            : base() { }
        public User(Kumaraji.Xml.Stxd.IXmlDocument document)
            : base(document) { }
        public User(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent)
            : base(document, parent) { }
    }
}
