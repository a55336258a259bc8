/*
 * Concrete <user-account> response node that adds no members; each constructor passes its document
 * and parent, when given, straight to UserAccountBase.
 */
using System;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetAccountInfo.Response
{
	/// <summary>
	/// XmlNode object: <user-account>
	/// </summary>
	[Serializable]
	public class UserAccount : UserAccountBase
	{
		public UserAccount() : base() {}
		public UserAccount(IXmlDocument document) : base( document) {}
		public UserAccount(IXmlDocument document, IXmlNode parent) : base(document, parent) {}
	}
}
