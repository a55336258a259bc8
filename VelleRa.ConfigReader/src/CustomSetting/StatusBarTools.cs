using System;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ConfigReader.CustomSetting
{
	/// <summary>
	/// 状态栏内容项目。
	/// </summary>
	[Serializable]
	public class StatusBarTools : StatusBarToolsBase
	{
		/// <summary>
		/// 构造函数。
		/// </summary>
		public StatusBarTools()
		{
		}

		/// <summary>
		/// 构造函数。
		/// </summary>
		/// <param name="document">文档。</param>
		public StatusBarTools( IXmlDocument document )
			: base( document )
		{
		}

		/// <summary>
		/// 构造函数。
		/// </summary>
		/// <param name="document">文档。</param>
		/// <param name="parent">父节点。</param>
		public StatusBarTools( IXmlDocument document, IXmlNode parent )
			: base( document, parent )
		{
		}
	}
}
