namespace Brinovik.Platform.Share.GaldeVel.RoamInfoUpload.Response
{
	/// <summary>XML节点和属性名称定义(精确到大小写)</summary>
	public abstract class XmlNodeNameBase
	{
		/// <summary>result</summary>
		public const string Result = "result";
		/// <summary>漫游数据组</summary>
		public const string RoamingInfos = "roaming-infos";
		/// <summary>漫游数据项</summary>
		public const string RoamingInfo = "roaming-info";
	}
}
