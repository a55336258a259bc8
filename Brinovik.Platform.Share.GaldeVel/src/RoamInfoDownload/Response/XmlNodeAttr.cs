using System;

namespace Brinovik.Platform.Share.GaldeVel.RoamInfoDownload.Response
{
    /// <summary>
	/// Xml attributes of the node
	/// </summary>
    public abstract class XmlNodeAttrBase
    {
        /// <summary>
        /// Attribute names for the roaming download response. Matching is case-sensitive.
        /// </summary>
        public const string Code = "code";
        public const string Type = "type";
        public const string Data = "data";
        public const string Version = "version";
    }
    
    /// <summary>
	/// Xml attributes of the node
	/// </summary>
    [Serializable]
	public class XmlNodeAttr : XmlNodeAttrBase
	{
		#region Constructor and Deconstructor


		public XmlNodeAttr()
		{
		}

		#endregion
	}
}
