using System;
using Kumaraji;
using Kumaraji.Xml;
using Kumaraji.Xml.Linq;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
    #region PayUrlAcquireService
    /// <summary>
    /// Represents the xml root node.
    /// </summary>
    [Serializable()]
    public class PayUrlAcquireService : PayUrlAcquireServiceBase
    {
        #region Instance
        /// <summary>
        /// Adds no members of its own. Through the base, the parameterless constructor makes the
        /// instance its own document, so it can be loaded or written as a standalone root.
        /// </summary>
        public PayUrlAcquireService() : base()
        {
        }
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="document"></param>
        public PayUrlAcquireService(IXmlDocument document) : base(document)
        {
        }
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="document"></param>
        /// <param name="parent"></param>
        public PayUrlAcquireService(IXmlDocument document, IXmlNode parent) : base(document, parent)
        {
        }
        #endregion

    }
    #endregion
}
