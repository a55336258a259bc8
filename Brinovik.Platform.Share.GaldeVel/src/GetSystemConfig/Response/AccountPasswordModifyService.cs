/*
 * Concrete account-password-modify-service type with no members of its own. Through the base
 * class, parameterless construction makes the object its own document, while the other two
 * constructors forward a supplied document and parent.
 */
using System;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
	///<summary>
	///Represents the <account-password-modify-service /> variable.
	///</summary>
	[Serializable]
	public class AccountPasswordModifyService : AccountPasswordModifyServiceBase
	{

		//
		// Constructors
		//
		public AccountPasswordModifyService()
		{
		}
		
		public AccountPasswordModifyService(IXmlDocument document)
			: base(document)
		{
		}
		
		public AccountPasswordModifyService(IXmlDocument document, IXmlNode parent)
			: base(document, parent)
		{
		}
	}
}
