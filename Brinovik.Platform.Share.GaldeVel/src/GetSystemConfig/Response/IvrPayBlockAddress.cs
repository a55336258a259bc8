using System;
using Kumaraji;
using Kumaraji.Xml;
using Kumaraji.Xml.Linq;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
    #region IvrPayBlockAddress
    /// <summary>
    /// Represents the <c>ivr-pay-block-address</c> node.
    /// </summary>
    [Serializable()]
    public class IvrPayBlockAddress : IvrPayBlockAddressBase
    {
        #region Instance
        /// <summary>
        /// Adds no members of its own. The parameterless constructor leaves document and parent
        /// null; use the other constructors when the node sits under a root.
        /// </summary>
        public IvrPayBlockAddress() : base()
        {
        }
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="document"></param>
        public IvrPayBlockAddress(IXmlDocument document) : base(document)
        {
        }
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="document"></param>
        /// <param name="parent"></param>
        public IvrPayBlockAddress(IXmlDocument document, IXmlNode parent) : base(document, parent)
        {
        }
        #endregion

    }
    #endregion
}
