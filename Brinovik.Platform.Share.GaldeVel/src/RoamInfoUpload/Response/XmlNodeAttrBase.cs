using System;

namespace Brinovik.Platform.Share.GaldeVel.RoamInfoUpload.Response
{
	/// <summary>XML节点和属性名称定义(精确到大小写)</summary>
	public abstract class XmlNodeAttrBase
	{
		/// <summary>响应代码 0.成功; -1.失败</summary>
		public const string Code = "code";
		/// <summary>服务器上漫游数据所属的指定类型</summary>
		public const string Type = "type";
		/// <summary>服务器上漫游数据的版本号</summary>
		public const string Version = "version";
	}
}
