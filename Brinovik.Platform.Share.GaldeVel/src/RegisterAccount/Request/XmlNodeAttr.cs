using System;

namespace Brinovik.Platform.Share.GaldeVel.RegisterAccount.Request
{
	/// <summary>
	/// XmlNodeAttr 的摘要说明
	/// </summary>
	[Serializable]
	public class XmlNodeAttr : XmlNodeAttrBase
	{
		/// <summary>
		/// Initializes a new instance of the XmlNodeAttr class.         
		/// </summary>
		public XmlNodeAttr()
		{
		}
	}
}
