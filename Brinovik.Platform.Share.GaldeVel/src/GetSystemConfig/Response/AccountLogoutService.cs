using System;


using Kumaraji;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
	/// <summary>
	/// ログアウトAPI情報
	/// </summary>
	[Serializable()]
	public class AccountLogoutService : AccountLogoutServiceBase
	{
		#region コンストラクタ
		
		/// <summary>
		/// Initializes a new instance of the <see cref="AccountLogoutService"/> class.
		/// </summary>
		public AccountLogoutService() : base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AccountLogoutService"/> class.
		/// </summary>
		/// <param name="document">The document.</param>
		public AccountLogoutService(IXmlDocument document) : base(document)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AccountLogoutService"/> class.
		/// </summary>
		/// <param name="document">The document.</param>
		/// <param name="parent">The parent.</param>
		public AccountLogoutService(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}

		#endregion
	}
}
