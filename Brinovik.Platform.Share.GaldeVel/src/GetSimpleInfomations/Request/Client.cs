using System;
using Kumaraji;
using Kumaraji.Xml;
using Kumaraji.Xml.Linq;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSimpleInfomations.Request
{
    #region Client
    /// <summary>
    /// Represents the xml root node.
    /// </summary>
    [Serializable()]
    public class Client : ClientBase
    {
        #region Instance
        /// <summary>
        /// Adds no members of its own. The parameterless constructor leaves document and parent
        /// null; the others pass them through to ClientBase unchanged.
        /// </summary>
        public Client() : base()
        {
        }
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="document"></param>
        public Client(IXmlDocument document) : base(document)
        {
        }
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="document"></param>
        /// <param name="parent"></param>
        public Client(IXmlDocument document, IXmlNode parent) : base(document, parent)
        {
        }
        #endregion

    }
    #endregion
}
