/*
 * Instantiable user-account request node: it adds no members and passes each constructor's
 * document and parent straight to UserAccountBase.
 */
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.CheckAccount.Request
{
	/// <summary>
	/// 用户名一级节点 对应于：request/user-account
	/// </summary>
	[System.Serializable]
	public class UserAccount : UserAccountBase
	{
		#region Constructors
		public UserAccount()
		{
		}

		public UserAccount(IXmlDocument document):base(document)
		{
		}

		public UserAccount(IXmlDocument document, IXmlNode parent):base(document, parent)
		{
		}
		#endregion //End of Constructors
	}
}
