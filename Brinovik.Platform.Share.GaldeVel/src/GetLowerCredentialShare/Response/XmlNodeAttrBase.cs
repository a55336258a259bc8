namespace Brinovik.Platform.Share.GaldeVel.GetLowerCredentialShare.Response
{
	/// <summary>XML节点和属性名称定义(精确到大小写)</summary>
	public abstract class XmlNodeAttrBase
	{
		/// <summary>error-code</summary>
		public const string ErrorCode = "error-code";
		/// <summary>error-msg</summary>
		public const string ErrorMsg = "error-msg";
		/// <summary>当前证件授权信息</summary>
		public const string Credential = "credential";
	}
}
