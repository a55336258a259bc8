namespace Brinovik.Platform.Share.GaldeVel.GetLowerCredentialShare.Response
{
	/// <summary>XML节点和属性名称定义(精确到大小写)</summary>
	public abstract class XmlNodeNameBase
	{
		/// <summary>result</summary>
		public const string Result = "result";
		/// <summary>错误</summary>
		public const string Error = "error";
	}
}
