using System;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ExtensionSetting
{
	/// <summary>
	/// Concrete allow node; all parsing and writing comes from AllowBase, and the parent may be
	/// null.
	/// </summary>
	[Serializable()]
	public class Allow : AllowBase
	{
		/// <summary>
		/// Empty constructor. This is used when parsing xml nodes.
		/// </summary>
		public Allow() { }
		/// <summary>
		/// xml nodeから読み込む
		/// </summary>
		public Allow(IXmlDocument document) : base(document) { }
		/// <summary>
		/// xml nodeから読み込む
		/// </summary>
		public Allow(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
	}
}
