namespace Brinovik.Platform.Share.GaldeVel.SendInvalidSubscriptionInfo.Response
{
    using System;
    using Kumaraji.Xml.Stxd;

    /// <summary>
    /// Defines the Result class, which holds the behaviour and properties of the object.
    /// </summary>
    [Serializable]
    public class Result: ResultBase
    {
        /// <summary>
        /// Initializes a new instance of the Result class.
        /// </summary>
        public Result()
        {
        }

        /// <summary>
        /// Initializes a new instance of the Result class.
        /// </summary>
        /// <param name="document">An <see cref="IXmlDocument"/> object.</param>
        public Result( IXmlDocument document ) : base( document )
        {
        }

        /// <summary>
        /// Initializes a new instance of the Result class.
        /// </summary>
        /// <param name="document">An <see cref="IXmlDocument"/> object.</param>
        /// <param name="parent">An <see cref="IXmlNode"/> object.</param>
        public Result( IXmlDocument document, IXmlNode parent ) : base( document, parent )
        {
        }
    }
}
