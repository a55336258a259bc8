using System;
using Kumaraji;
using Kumaraji.Xml;
using Kumaraji.Xml.Linq;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.KeepAlive.Response
{
    #region SystemConfig
    /// <summary>
    /// Represents the xml root node.
    /// </summary>
    [Serializable()]
    public class SystemConfig : SystemConfigBase
    {
        #region Instance
        /// <summary>
        /// Adds no members; reading and writing come from SystemConfigBase, and each constructor
        /// forwards its arguments to the matching base constructor.
        /// </summary>
        public SystemConfig() : base()
        {
        }
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="document"></param>
        public SystemConfig(IXmlDocument document) : base(document)
        {
        }
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="document"></param>
        /// <param name="parent"></param>
        public SystemConfig(IXmlDocument document, IXmlNode parent) : base(document, parent)
        {
        }
        #endregion

    }
    #endregion
}
