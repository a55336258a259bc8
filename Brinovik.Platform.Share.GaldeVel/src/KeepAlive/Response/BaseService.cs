namespace Brinovik.Platform.Share.GaldeVel.KeepAlive.Response {
	using System;
	#region base-service model

	/// <summary>
	/// Model that represents xml type 'BaseService'.
	/// Xml schema path '/base-service'.
	/// </summary>
	[Serializable()]
	public class BaseService : BaseServiceBase {
		/// <summary>
		/// Concrete base-service type; it adds nothing, so all reading and writing behaviour comes
		/// from BaseServiceBase.
		/// </summary>
		public BaseService() : base() {}

		public BaseService(Kumaraji.Xml.Stxd.IXmlDocument document) : base(document) {}

		public BaseService(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) 
			: base(document, parent) {}

	} // BaseService

	#endregion // base-service model

} // end of namespace
