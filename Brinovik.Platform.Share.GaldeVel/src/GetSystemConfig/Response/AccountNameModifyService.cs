/*
 * Gives a concrete type over AccountNameModifyServiceBase with no added members; the constructors
 * that take a document, or a document and parent, pass them unchanged to the matching base
 * constructors.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
    [Serializable]
    public class AccountNameModifyService  : AccountNameModifyServiceBase
    {
        public AccountNameModifyService() {}

        public AccountNameModifyService(IXmlDocument document)
            : base(document)
        {
        }

        public AccountNameModifyService(IXmlDocument document, IXmlNode parent)
            : base(document, parent)
        {
        }
    }
}
