/*
 * Concrete account element over UserAccountBase; its constructors add nothing and pass any
 * document and parent straight to the base.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.ModifyAccountName.Request
{
	[Serializable]
	public class UserAccount : UserAccountBase
	{
		public UserAccount()
		{}


		public UserAccount(IXmlDocument document) : base(document)
		{}


		public UserAccount(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{}
	}
}
