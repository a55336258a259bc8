using System;
using Kumaraji.Xml.Stxd;

namespace SolsaVio.Xml
{
	/// <summary>
	/// Concrete root type for "fla-theme-meta" files. Its parameterless constructor makes the
	/// object its own document, through the base constructor.
	/// </summary>
	[Serializable]
	public class FlaThemeMeta : FlaThemeMetaBase
	{	
		#region 构造函数
	
		/// <summary>
		/// 初始化 FlaThemeMeta 类。
		/// </summary>
		public FlaThemeMeta(){}

		/// <summary>
		/// 初始化 FlaThemeMeta 类。
		/// </summary>
		/// <param name="document">文档根节点。</param>
		public FlaThemeMeta(IXmlDocument document) : base(document){}

		/// <summary>
		/// 初始化 FlaThemeMeta 类。
		/// </summary>
		/// <param name="document">文档根节点。</param>
		/// <param name="parent">父节点。</param>
		public FlaThemeMeta(IXmlDocument document, IXmlNode parent) : base(document, parent){}

		#endregion
	}
}
