/*
 * Concrete partial class that only passes its three constructors through to UserIdentityBase,
 * where every field and all XML reading and writing live.
 */
using Kumaraji.Xml.Stxd;
namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response {
	[System.Serializable]
	public partial class UserIdentity : UserIdentityBase{
		#region Constructors
		public UserIdentity() : base() {
		}
		public UserIdentity(Kumaraji.Xml.Stxd.IXmlDocument document): base(document)		{
		}
		public UserIdentity(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent): base(document, parent)		{
		}
		#endregion
	}
}
