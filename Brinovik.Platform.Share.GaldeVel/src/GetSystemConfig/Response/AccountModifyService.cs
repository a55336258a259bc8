/*
 * Concrete <account-modify-service> response node that adds no members; its three constructors
 * forward an optional owning document and parent node unchanged to AccountModifyServiceBase.
 */
using System;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
	/// <summary>
	/// XmlNode object: <account-modify-service>
	/// </summary>
	[Serializable]
	public class AccountModifyService : AccountModifyServiceBase
	{
		public AccountModifyService() : base() {}
		public AccountModifyService( IXmlDocument document) : base(document) {}
		public AccountModifyService( IXmlDocument document, IXmlNode parent) : base(document, parent) {}
	}
}
