/*
 * Concrete partial class that only forwards its three constructors to BaseServiceBase, which holds
 * every field and all of the XML reading and writing.
 */
using Kumaraji.Xml.Stxd;
namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response {
	[System.Serializable]
	public partial class BaseService : BaseServiceBase{
		#region Constructors
		public BaseService() : base() {
		}
		public BaseService(Kumaraji.Xml.Stxd.IXmlDocument document): base(document)		{
		}
		public BaseService(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent): base(document, parent)		{
		}
		#endregion
	}
}
