using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.LiveUpdater.GeneralSetting
{
	/// <summary>
	/// ADSL拨号信息
	/// </summary>
	[Serializable()]
    public class Adsl: AdslBase
	{
		#region Constructors
		/// <summary>
		/// 创建节点。
		/// </summary>
		public Adsl() : base()
		{
		}

		/// <summary>
		/// 创建节点。
		/// </summary>
		/// <param name="document">配置文档。</param>
		public Adsl(IXmlDocument document) : base(document)
		{
		}

		/// <summary>
		/// 创建节点。
		/// </summary>
		/// <param name="document">配置文档。</param>
		/// <param name="parent">父节点（配置文档根节点的父节点为<c>null</c>）。</param>
		public Adsl(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
		#endregion

	}
}
