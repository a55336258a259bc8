/*
 * Concrete Client type adding nothing to ClientBase; its constructors pass any document and parent
 * straight to the base.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetLowerCredentialShare.Request {
    [Serializable]
    public class Client : ClientBase {
        #region Constructors

        public Client() : base() {}

        public Client(IXmlDocument document) : base(document) {}

        public Client(IXmlDocument document, IXmlNode parent) : base(document, parent) {}

        #endregion
    }
}
