/*
 * Makes PlatformBase concrete without adding behaviour: each constructor hands its document and
 * parent, when given, straight to the matching base constructor.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response {
    using System;
    using Kumaraji.Xml.Stxd;
    
    // 平台的XML格式对像
    [Serializable()]
    public class Platform : PlatformBase {
        public Platform() {
        }
        public Platform(IXmlDocument document) : 
                base(document) {
        }
        public Platform(IXmlDocument document, IXmlNode parent) : 
                base(document, parent) {
        }
    }
}
