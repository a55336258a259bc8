using System;
using Kumaraji;
using Kumaraji.Xml;
using Kumaraji.Xml.Linq;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetFunctions.Response
{
    #region Functions
    /// <summary>
    /// Represents the xml root node.
    /// </summary>
    [Serializable()]
    public class Functions : FunctionsBase
    {
        #region Instance
        /// <summary>
        /// Adds no members; all reading and writing comes from FunctionsBase, and each constructor
        /// only forwards its arguments to the matching base constructor.
        /// </summary>
        public Functions() : base()
        {
        }
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="document"></param>
        public Functions(IXmlDocument document) : base(document)
        {
        }
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="document"></param>
        /// <param name="parent"></param>
        public Functions(IXmlDocument document, IXmlNode parent) : base(document, parent)
        {
        }
        #endregion

    }
    #endregion
}
