namespace Brinovik.Platform.Share.GaldeVel.RegisterAccount.Request
{
	/// <summary>
	/// XmlNodeNameBase 的摘要说明
	/// </summary>
	public abstract class XmlNodeNameBase
	{
		/// <summary>
		/// 请求报文 (Request)
		/// </summary>
		public const string Request = "request";
		/// <summary>
		/// 登录用户客户端信息 (client)
		/// </summary>
		public const string Client = "client";
		/// <summary>
		/// 注册账户登录信息 (user-account)
		/// </summary>
		public const string UserAccount = "user-account";
		/// <summary>
		/// 注册验证码 (validate-code)
		/// </summary>
		public const string ValidateCode = "validate-code";

		/// <summary>
		/// Initializes a new instance of the XmlNodeNameBase class.         
		/// </summary>
		protected XmlNodeNameBase()
		{
		}
	}
}
