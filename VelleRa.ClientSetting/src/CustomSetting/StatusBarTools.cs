/*
 * Concrete status bar tools setting with no members of its own; constructors pass document and
 * parent to StatusBarToolsBase, which reads and writes statusbar-tool-item children.
 */
namespace VelleRa.CustomSetting
{
	using System;
	using System.Windows.Forms;
	using Kumaraji.Xml.Stxd;

	/// <summary>
	/// 状态栏工具的实际类
	/// </summary>
	[Serializable()]
	public class StatusBarTools : StatusBarToolsBase
	{
		#region Constructor
		public StatusBarTools() : base() {}
		public StatusBarTools(IXmlDocument document) : base(document) {}
		public StatusBarTools(IXmlDocument document, IXmlNode parent) : base(document, parent) {}
		#endregion Constructor
	}
}
