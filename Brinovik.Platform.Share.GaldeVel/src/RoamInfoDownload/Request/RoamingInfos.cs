namespace Brinovik.Platform.Share.GaldeVel.RoamInfoDownload.Request
{
    using System;
    using Kumaraji.Xml.Stxd;

    /// <summary>
    /// Defines the RoamingInfos class, which holds a collection of roaming info objects.
    /// </summary>
    [Serializable]
    public class RoamingInfos: RoamingInfosBase
    {
        /// <summary>
        /// Initializes a new instance of the RoamingInfos class.
        /// </summary>
        public RoamingInfos()
        {
        }

        /// <summary>
        /// Initializes a new instance of the RoamingInfos class.
        /// </summary>
        /// <param name="document">An <see cref="IXmlDocument"/> object.</param>
        public RoamingInfos( IXmlDocument document ) : base( document )
        {
        }

        /// <summary>
        /// Initializes a new instance of the RoamingInfos class.
        /// </summary>
        /// <param name="document">An <see cref="IXmlDocument"/> object.</param>
        /// <param name="parent">An <see cref="IXmlNode"/> object.</param>
        public RoamingInfos( IXmlDocument document, IXmlNode parent ) : base( document, parent )
        {
        }
    }
}
