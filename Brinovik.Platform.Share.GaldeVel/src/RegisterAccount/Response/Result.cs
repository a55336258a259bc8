using System;
using Kumaraji;
using Kumaraji.Xml;
using Kumaraji.Xml.Linq;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.RegisterAccount.Response
{
    #region Result
    /// <summary>
    /// Represents the xml root node.
    /// </summary>
    [Serializable()]
    public class Result : ResultBase
    {
        #region Instance
        /// <summary>
        /// Adds no members; reading and writing come from ResultBase, and each constructor forwards
        /// its arguments to the matching base constructor.
        /// </summary>
        public Result() : base()
        {
        }
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="document"></param>
        public Result(IXmlDocument document) : base(document)
        {
        }
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="document"></param>
        /// <param name="parent"></param>
        public Result(IXmlDocument document, IXmlNode parent) : base(document, parent)
        {
        }
        #endregion

    }
    #endregion
}
