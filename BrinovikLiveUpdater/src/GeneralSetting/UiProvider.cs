using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.LiveUpdater.GeneralSetting
{
	/// <summary>
	/// UI控件类型
	/// </summary>
	[Serializable()]
    public class UiProvider: UiProviderBase
	{
		#region Constructors
		/// <summary>
		/// 创建节点。
		/// </summary>
		public UiProvider() : base()
		{
		}

		/// <summary>
		/// 创建节点。
		/// </summary>
		/// <param name="document">配置文档。</param>
		public UiProvider(IXmlDocument document) : base(document)
		{
		}

		/// <summary>
		/// 创建节点。
		/// </summary>
		/// <param name="document">配置文档。</param>
		/// <param name="parent">父节点（配置文档根节点的父节点为<c>null</c>）。</param>
		public UiProvider(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
		#endregion

	}
}
