namespace Brinovik.Platform.Share.GaldeVel.GetCredentialShare.Request
{
    using System;
    using Kumaraji.Xml.Stxd;

    /// <summary>
    /// Defines the ShareCredential class, which holds the behaviour and properties of the object.
    /// </summary>
    [Serializable]
    public class ShareCredential: ShareCredentialBase
    {
        /// <summary>
        /// Initializes a new instance of the ShareCredential class.
        /// </summary>
        public ShareCredential()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ShareCredential class.
        /// </summary>
        /// <param name="document">An <see cref="IXmlDocument"/> object.</param>
        public ShareCredential( IXmlDocument document ) : base( document )
        {
        }

        /// <summary>
        /// Initializes a new instance of the ShareCredential class.
        /// </summary>
        /// <param name="document">An <see cref="IXmlDocument"/> object.</param>
        /// <param name="parent">An <see cref="IXmlNode"/> object.</param>
        public ShareCredential( IXmlDocument document, IXmlNode parent ) : base( document, parent )
        {
        }
    }
}
