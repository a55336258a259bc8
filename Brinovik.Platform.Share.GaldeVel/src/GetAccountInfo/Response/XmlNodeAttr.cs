using System;

namespace Brinovik.Platform.Share.GaldeVel.GetAccountInfo.Response
{
	/// <summary>
	/// Names to identify attributes when load attributes from xml files.
	/// </summary>
	[Serializable]
	public class XmlNodeAttr : XmlNodeAttrBase
	{
		/// <summary>
		/// Adds no names; attribute name constants are inherited from XmlNodeAttrBase.
		/// </summary>
		public XmlNodeAttr() : base() {}
	}
}
