namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response {
    using System;
    using Kumaraji.Xml.Stxd;
    
    /// <summary>
    /// 用于获取配置文件信息。
    /// </summary>
    [Serializable()]
    public class BaseService : BaseServiceBase {
        /// <summary>
        /// 构造器。
        /// </summary>
        public BaseService() {
        }
        
        /// <summary>
        /// 构造器。
        /// </summary>
        /// <param name="document">Document。</param>
        public BaseService(IXmlDocument document) : 
                base(document) {
        }
        
        /// <summary>
        /// 构造器。
        /// </summary>
        /// <param name="document">Document。</param>
        /// <param name="parent">Parent。</param>
        public BaseService(IXmlDocument document, IXmlNode parent) : 
                base(document, parent) {
        }
    }
}
