/*
 * Concrete, serializable client-update element with no members of its own; its constructors pass
 * the owning document, and optionally a parent node, to ClientUpdateBase.
 */
using System;

namespace Brinovik.Platform.Share.GaldeVel.LiveUpdate.Response
{
    [Serializable()]
    public class ClientUpdate : ClientUpdateBase
    {
        public ClientUpdate() { }
        public ClientUpdate(Kumaraji.Xml.Stxd.IXmlDocument document)
            : base(document)
        { }
        public ClientUpdate(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent)
            : base(document, parent)
        { }
    }
}
