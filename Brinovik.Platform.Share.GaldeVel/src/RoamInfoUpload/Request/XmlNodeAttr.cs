using System;

namespace Brinovik.Platform.Share.GaldeVel.RoamInfoUpload.Request
{
    /// <summary>
	/// Xml attributes of the node
	/// </summary>
    public abstract class XmlNodeAttrBase
    {
        /// <summary>
        /// Attribute names for the roaming upload request. The values must match the XML exactly,
        /// including case.
        /// </summary>
        public const string EditionType = "edition-type";
        public const string Version = "version";
        public const string Region = "region";
        public const string EndpointId = "endpoint-id";
        public const string Type = "type";
        public const string Data = "data";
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
