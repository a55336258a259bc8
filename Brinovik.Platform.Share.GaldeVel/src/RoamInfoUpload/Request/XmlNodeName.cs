using System;

namespace Brinovik.Platform.Share.GaldeVel.RoamInfoUpload.Request
{
    /// <summary>
	/// Xml node name and node attributes's name
	/// </summary>
    public abstract class XmlNodeNameBase
    {
        /// <summary>
        /// Element names for the roaming upload request. XML names are case-sensitive, so the
        /// values must match exactly.
        /// </summary>
        public const string Request = "request";
        public const string Client = "client";
        public const string RoamingInfos = "roaming-infos";
        public const string RoamingInfo = "roaming-info";
    }
    
    
    /// <summary>
    /// Xml node name and node attribute's name
    /// </summary>
    [Serializable]
    public class XmlNodeName : XmlNodeNameBase
    {
        #region Constructor and Deconstructor
        
        public XmlNodeName()
        {
        }

        #endregion
    }
}
