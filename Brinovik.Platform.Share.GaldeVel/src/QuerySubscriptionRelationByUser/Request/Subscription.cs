using Kumaraji.Xml.Stxd;
using System;

namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionRelationByUser.Request
{
    /// <summary>
    /// <para>Implementation class of the XML element type <subscription> (Implementation for this).</para>
    /// </summary>
    [Serializable]
    public class Subscription : SubscriptionBase
    {
        #region Constructors
        /// <summary>
        /// <para>Initializes a new instance of the Subscription class.</para>
        /// </summary>
        public Subscription() 
        {
        }

        /// <summary>
        /// <para>Initializes a new instance of the Subscription class.</para>
        /// </summary>
        /// <param name="document">Instance of document (Implements IXmlDocument).</param>
        public Subscription(IXmlDocument document) : base(document)
        {
        }

        /// <summary>
        /// <para>Initializes a new instance of the Subscription class.</para>
        /// </summary>
        /// <param name="document">Instance of document (Implements IXmlDocument).</param>
        /// <param name="parent">Parent node (Implements IXmlDocument).</param>
        public Subscription(IXmlDocument document, IXmlNode parent) : base(document,parent)
        {
        }

        #endregion
    }
}
