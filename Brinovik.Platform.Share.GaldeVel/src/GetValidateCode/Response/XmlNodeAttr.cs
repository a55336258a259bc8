using System;

namespace Brinovik.Platform.Share.GaldeVel.GetValidateCode.Response
{
    /// <summary>
	/// Xml attributes of the node
	/// </summary>
    public abstract class XmlNodeAttrBase
    {
        /// <summary>
        /// Attribute names as they appear in the XML. Matching is case-sensitive, so the values
        /// must stay exact.
        /// </summary>
        public const string Code = "code";
        public const string Value = "value";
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
