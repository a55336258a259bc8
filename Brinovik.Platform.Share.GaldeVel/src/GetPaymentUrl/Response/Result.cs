/*
 * Instantiable result type that adds nothing of its own; each constructor forwards the owner
 * document and parent to ResultBase.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetPaymentUrl.Response
{
    [Serializable]
    public class Result : ResultBase
    {
        public Result() { }
        public Result(IXmlDocument document) : base(document) { }
        public Result(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
    }
}
