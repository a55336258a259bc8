using System;

namespace Brinovik.Platform.Share.GaldeVel.GetAccountInfo.Request
{
	/// <summary>
	/// Names to identify attributes when load attributes from xml files.
	/// </summary>
	[Serializable]
	public class XmlNodeAttr : XmlNodeAttrBase
	{
		/// <summary>
		/// Adds nothing, so Version is reached through this type from the base.
		/// </summary>
		public XmlNodeAttr() : base() {}
	}
}
