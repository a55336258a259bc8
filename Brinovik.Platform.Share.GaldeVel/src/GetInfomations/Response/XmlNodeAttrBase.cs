using System;

namespace Brinovik.Platform.Share.GaldeVel.GetInfomations.Response
{
	/// <summary>
	/// 节属性名
	/// </summary>
	public abstract class XmlNodeAttrBase
	{
		/// <summary>
		/// 响应码-属性名 (code)
		/// </summary>
		public const string Code = "code";
		/// <summary>
		/// 版本号-属性名 (version)
		/// </summary>
		public const string Version = "version";
		/// <summary>
		/// 节点编号-属性名 (id)
		/// </summary>
		public const string Id = "id";
		/// <summary>
		/// 目标窗口URL-属性名 (target-url)
		/// </summary>
		public const string TargetUrl = "target-url";
		/// <summary>
		/// 生命周期(单位：天)-属性名 (last-time)
		/// </summary>
		public const string LastTime = "last-time";
		/// <summary>
		/// 序号-属性名 (seq-no)
		/// </summary>
		public const string SeqNo = "seq-no";
		/// <summary>
		/// 文本内容-属性名 (text)
		/// </summary>
		public const string Text = "text";
		/// <summary>
		/// 文本内容-属性名 (tip)
		/// </summary>
		public const string Tip = "tip";
		/// <summary>
		/// 图标地址-属性名 (uri)
		/// </summary>
		public const string Uri = "uri";
		/// <summary>
		/// 类型-属性名 (item-kind)
		/// </summary>
		public const string ItemKind = "item-kind";
		/// <summary>
		/// 标题-属性名 (title)
		/// </summary>
		public const string Title = "title";

		/// <summary>
		/// Initializes a new instance of the XmlNodeAttrBase class.         
		/// </summary>
		protected XmlNodeAttrBase()
		{
		}
	}
}
