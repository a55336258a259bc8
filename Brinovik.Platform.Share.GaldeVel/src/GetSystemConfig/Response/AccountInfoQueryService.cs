namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response {
    using System;
    using Kumaraji.Xml.Stxd;
    
    /// <summary>
    /// 用户资料引导页。
    /// </summary>
    [Serializable()]
    public class AccountInfoQueryService : AccountInfoQueryServiceBase {
        /// <summary>
        /// 构造器。
        /// </summary>
        public AccountInfoQueryService() {
        }
        
        /// <summary>
        /// 构造器。
        /// </summary>
        /// <param name="document">Document。</param>
        public AccountInfoQueryService(IXmlDocument document) : 
                base(document) {
        }
        
        /// <summary>
        /// 构造器。
        /// </summary>
        /// <param name="document">Document。</param>
        /// <param name="parent">Parent。</param>
        public AccountInfoQueryService(IXmlDocument document, IXmlNode parent) : 
                base(document, parent) {
        }
    }
}
