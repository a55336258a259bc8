/*
 * Concrete logon-status config type. It adds nothing of its own and forwards each of its three
 * constructors to StatusBase.
 */
using System;

namespace VelleRa.UserStatusManager.Config
{
    [Serializable]
    public class Status : StatusBase
    {
        public Status()
            : base() { }
        public Status(Kumaraji.Xml.Stxd.IXmlDocument document)
            : base(document) { }
        public Status(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent)
            : base(document, parent) { }
    }
}
