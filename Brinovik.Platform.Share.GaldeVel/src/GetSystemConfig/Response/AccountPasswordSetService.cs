namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response {
    using System;
    using Kumaraji.Xml.Stxd;
    
    /// <summary>
    /// 身份设置引导页。
    /// </summary>
    [Serializable()]
    public class AccountPasswordSetService : AccountPasswordSetServiceBase {
        /// <summary>
        /// 构造器。
        /// </summary>
        public AccountPasswordSetService() {
        }
        
        /// <summary>
        /// 构造器。
        /// </summary>
        /// <param name="document">Document。</param>
        public AccountPasswordSetService(IXmlDocument document) : 
                base(document) {
        }
        
        /// <summary>
        /// 构造器。
        /// </summary>
        /// <param name="document">Document。</param>
        /// <param name="parent">Parent。</param>
        public AccountPasswordSetService(IXmlDocument document, IXmlNode parent) : 
                base(document, parent) {
        }
    }
}
