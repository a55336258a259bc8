using System;

namespace Brinovik.Platform.Share.GaldeVel.RegisterAccount.Request
{
	/// <summary>
	/// XmlNodeName 的摘要说明
	/// </summary>
	[Serializable]
	public class XmlNodeName : XmlNodeNameBase
	{
		/// <summary>
		/// Initializes a new instance of the XmlNodeName class.         
		/// </summary>
		public XmlNodeName()
		{
		}
	}
}
