/*
 * Concrete side-bar tool item that adds nothing to SideBarToolItemBase; its three constructors
 * pass the optional host document and parent node straight to the base.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ConfigReader.CustomSetting
{
	/// <summary>
	/// IE侧栏工具项目设置
	/// </summary>
    [Serializable]
    public class SideBarToolItem : SideBarToolItemBase
	{
		#region Ctors

		public SideBarToolItem() { }

		public SideBarToolItem(IXmlDocument document) : base(document) { }

		public SideBarToolItem(IXmlDocument document, IXmlNode parent) : base(document, parent) { }

        #endregion
	}
}
