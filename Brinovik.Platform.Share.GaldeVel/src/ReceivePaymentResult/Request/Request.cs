using Kumaraji.Xml.Stxd;
using System;

namespace Brinovik.Platform.Share.GaldeVel.ReceivePaymentResult.Request
{
	#region Request
	/// <summary>
	/// Request is a class derived from the class RequestBase.
	/// </summary>
	[Serializable]
	public class Request : RequestBase
	{
		#region Construction
		/// <summary>
		/// Default constructor.
		/// </summary>
		public Request()
		{
			// Default constructor do nothing.
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="document">
		/// The document that root node will belong to.
		/// </param>
		public Request(IXmlDocument document) : base(document) {}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="document">
		/// The document that root node will belong to.
		/// </param>
		/// <param name="parent">
		/// The parent node of the node.
		/// </param>
		public Request(IXmlDocument document, IXmlNode parent) : base(document, parent) {}
		#endregion //Construction
	}
	#endregion // Request

}
