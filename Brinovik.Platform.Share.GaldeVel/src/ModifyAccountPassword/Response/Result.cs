using Kumaraji.Xml.Stxd;
using System;

namespace Brinovik.Platform.Share.GaldeVel.ModifyAccountPassword.Response
{
    /// <summary>
    /// <para>Implementation class of the XML element type <result> (Implementation for this).</para>
    /// </summary>
    [Serializable]
    public class Result : ResultBase
    {
        #region Constructors
        /// <summary>
        /// <para>Initializes a new instance of the Result class.</para>
        /// </summary>
        public Result() 
        {
        }

        /// <summary>
        /// <para>Initializes a new instance of the Result class.</para>
        /// </summary>
        /// <param name="document">Instance of document (Implements IXmlDocument).</param>
        public Result(IXmlDocument document) : base(document)
        {
        }

        /// <summary>
        /// <para>Initializes a new instance of the Result class.</para>
        /// </summary>
        /// <param name="document">Instance of document (Implements IXmlDocument).</param>
        /// <param name="parent">Parent node (Implements IXmlDocument).</param>
        public Result(IXmlDocument document, IXmlNode parent) : base(document,parent)
        {
        }

        #endregion
    }
}
