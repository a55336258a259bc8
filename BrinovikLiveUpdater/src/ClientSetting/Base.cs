using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.LiveUpdater.ClientSetting
{
	/// <summary>
	/// 基本配置
	/// </summary>
	[Serializable()]
    public class Base: BaseBase
	{
		#region Constructors
		/// <summary>
		/// 创建节点。
		/// </summary>
		public Base() : base()
		{
		}

		/// <summary>
		/// 创建节点。
		/// </summary>
		/// <param name="document">配置文档。</param>
		public Base(IXmlDocument document) : base(document)
		{
		}

		/// <summary>
		/// 创建节点。
		/// </summary>
		/// <param name="document">配置文档。</param>
		/// <param name="parent">父节点（配置文档根节点的父节点为<c>null</c>）。</param>
		public Base(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
		#endregion

	}
}
