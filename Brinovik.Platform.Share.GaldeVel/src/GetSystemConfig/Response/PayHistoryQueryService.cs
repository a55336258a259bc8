using System;
using Kumaraji;
using Kumaraji.Xml;
using Kumaraji.Xml.Linq;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
    #region PayHistoryQueryService
    /// <summary>
    /// Represents the xml root node.
    /// </summary>
    [Serializable()]
    public class PayHistoryQueryService : PayHistoryQueryServiceBase
    {
        #region Instance
        /// <summary>
        /// Adds no members; reading and writing come from PayHistoryQueryServiceBase, and each
        /// constructor only forwards its arguments to the matching base constructor.
        /// </summary>
        public PayHistoryQueryService() : base()
        {
        }
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="document"></param>
        public PayHistoryQueryService(IXmlDocument document) : base(document)
        {
        }
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="document"></param>
        /// <param name="parent"></param>
        public PayHistoryQueryService(IXmlDocument document, IXmlNode parent) : base(document, parent)
        {
        }
        #endregion

    }
    #endregion
}
