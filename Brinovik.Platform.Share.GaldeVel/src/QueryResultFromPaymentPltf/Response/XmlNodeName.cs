using System;

namespace Brinovik.Platform.Share.GaldeVel.QueryResultFromPaymentPltf.Response
{
	#region XmlNodeName
	/// <summary>
	/// XmlNodeName is the class for the Xml node of the name of share.
	/// </summary>
	[Serializable]
	public class XmlNodeName : XmlNodeNameBase
	{
		#region Construction
		/// <summary>
		/// Default constructor.
		/// </summary>
		public XmlNodeName()
		{
			// Default constructor do nothing.
		}
		#endregion //Construction
	}
	#endregion // XmlNodesName

}
