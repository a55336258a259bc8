using System;


using Kumaraji;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
	/// <summary>
	/// 暗証番号照合API情報
	/// </summary>
	[Serializable()]
	public class AccountCheckService : AccountCheckServiceBase
	{
		#region コンストラクタ
		
		/// <summary>
		/// Initializes a new instance of the <see cref="AccountCheckService"/> class.
		/// </summary>
		public AccountCheckService() : base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AccountCheckService"/> class.
		/// </summary>
		/// <param name="document">The document.</param>
		public AccountCheckService(IXmlDocument document) : base(document)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AccountCheckService"/> class.
		/// </summary>
		/// <param name="document">The document.</param>
		/// <param name="parent">The parent.</param>
		public AccountCheckService(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}

		#endregion
	}
}
