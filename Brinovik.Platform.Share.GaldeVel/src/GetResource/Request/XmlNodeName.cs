using System;

namespace Brinovik.Platform.Share.GaldeVel.GetResource.Request
{
    /// <summary>
	/// Xml node name and node attributes's name
	/// </summary>
    public abstract class XmlNodeNameBase
    {
        /// <summary>
        /// Element names for the resource request. The values must match the XML exactly, including
        /// case.
        /// </summary>
        public const string Request = "request";
        public const string Resources = "resources";
        public const string Resource = "resource";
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
