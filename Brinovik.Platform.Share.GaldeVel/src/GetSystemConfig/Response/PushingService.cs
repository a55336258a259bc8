using Kumaraji.Xml.Stxd;
using System;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
	#region PushingService
	/// <summary>
	/// PushingService is a class derived from the class PushingServiceBase.
	/// </summary>
	[Serializable]
	public class PushingService : PushingServiceBase
	{
		#region Construction
		/// <summary>
		/// Default constructor.
		/// </summary>
		public PushingService()
		{
			// Default constructor do nothing.
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="document">
		/// The document that root node will belong to.
		/// </param>
		public PushingService(IXmlDocument document) : base(document) {}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="document">
		/// The document that root node will belong to.
		/// </param>
		/// <param name="parent">
		/// The parent node of the node.
		/// </param>
		public PushingService(IXmlDocument document, IXmlNode parent) : base(document, parent) {}
		#endregion //Construction
	}
	#endregion // PushingService

}
