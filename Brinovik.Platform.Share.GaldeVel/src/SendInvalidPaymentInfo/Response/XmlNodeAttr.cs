using System;

namespace Brinovik.Platform.Share.GaldeVel.SendInvalidPaymentInfo.Response
{
	#region XmlNodeAttr
	/// <summary>
	/// XmlNodeAttr is the class for the Xml node of the attribution of share.
	/// </summary>
	[Serializable]
	public class XmlNodeAttr : XmlNodeAttrBase
	{
		#region Construction
		/// <summary>
		/// Default constructor.
		/// </summary>
		public XmlNodeAttr()
		{
			// Default constructor do nothing.
		}
		#endregion //Construction
	}
	#endregion // XmlNodesAttr

}
