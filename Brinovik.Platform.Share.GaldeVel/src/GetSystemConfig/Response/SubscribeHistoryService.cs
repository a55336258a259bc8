/*
 * Makes SubscribeHistoryServiceBase concrete with no added behaviour; the parameterless
 * constructor leaves the instance as its own document, and the others pass document and parent to
 * the base.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response {
    using System;
    using Kumaraji.Xml.Stxd;
    
    [Serializable()]
    public class SubscribeHistoryService : SubscribeHistoryServiceBase {
        public SubscribeHistoryService() {
        }
        public SubscribeHistoryService(IXmlDocument document) : 
                base(document) {
        }
        public SubscribeHistoryService(IXmlDocument document, IXmlNode parent) : 
                base(document, parent) {
        }
    }
}
