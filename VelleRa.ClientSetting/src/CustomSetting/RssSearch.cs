/*
 * Concrete RSS search setting with no members of its own; its constructors pass document and
 * parent to RssSearchBase, which does all XML work.
 */
namespace VelleRa.CustomSetting
{
	using System;
	using System.Windows.Forms;
	using Kumaraji.Xml.Stxd;

	/// <summary>
	/// RSS搜索的实际类
	/// </summary>
	[Serializable()]
	public class RssSearch : RssSearchBase
	{
		#region Constructor
		public RssSearch() : base() {}
		public RssSearch(IXmlDocument document) : base(document) {}
		public RssSearch(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
		#endregion Constructor
	}
}
