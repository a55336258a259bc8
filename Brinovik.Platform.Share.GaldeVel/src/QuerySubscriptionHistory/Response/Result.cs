/*
 * Concrete result type for this response; it adds no members, and its constructors forward
 * document and parent to ResultBase.
 */
using System;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionHistory.Response {
    [Serializable]
    public class Result: ResultBase {
        public Result() { }
        public Result(IXmlDocument document) : base(document) { }
        public Result(IXmlDocument document, IXmlNode parent)
                : base(document, parent) { }
    }
}
