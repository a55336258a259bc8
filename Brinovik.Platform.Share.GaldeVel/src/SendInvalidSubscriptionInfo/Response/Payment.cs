namespace Brinovik.Platform.Share.GaldeVel.SendInvalidSubscriptionInfo.Response
{
    using System;
    using Kumaraji.Xml.Stxd;

    /// <summary>
    /// Defines the Payment class, which holds the behaviour and properties of the object.
    /// </summary>
    [Serializable]
    public class Payment: PaymentBase
    {
        /// <summary>
        /// Initializes a new instance of the Payment class.
        /// </summary>
        public Payment()
        {
        }

        /// <summary>
        /// Initializes a new instance of the Payment class.
        /// </summary>
        /// <param name="document">An <see cref="IXmlDocument"/> object.</param>
        public Payment( IXmlDocument document ) : base( document )
        {
        }

        /// <summary>
        /// Initializes a new instance of the Payment class.
        /// </summary>
        /// <param name="document">An <see cref="IXmlDocument"/> object.</param>
        /// <param name="parent">An <see cref="IXmlNode"/> object.</param>
        public Payment( IXmlDocument document, IXmlNode parent ) : base( document, parent )
        {
        }
    }
}
