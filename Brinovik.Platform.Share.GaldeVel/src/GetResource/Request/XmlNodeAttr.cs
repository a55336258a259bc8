using System;

namespace Brinovik.Platform.Share.GaldeVel.GetResource.Request
{
    /// <summary>
	/// Xml attributes of the node
	/// </summary>
    public abstract class XmlNodeAttrBase
    {
        /// <summary>
        /// Attribute name as it appears in the XML. Matching is case-sensitive.
        /// </summary>
        public const string Uri = "uri";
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
