using System;

namespace Brinovik.Platform.Share.GaldeVel.RoamInfoDownload.Response
{
    /// <summary>
	/// Xml node name and node attributes's name
	/// </summary>
    public abstract class XmlNodeNameBase
    {
        /// <summary>
        /// Element names for the roaming download response. The values must match the XML exactly,
        /// including case.
        /// </summary>
        public const string Result = "result";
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
