/*
 * Declares SearchEngineItem, the concrete search-engine entry. All reading and writing of its name
 * and url attributes lives in SearchEngineItemBase; these constructors only forward the document
 * and parent.
 */
using System;
using System.Xml;
using System.Windows.Forms;

using VelleRa.Base;
using VelleRa.Common;

namespace VelleRa.ClientSetting
{
    #region SearchEngineItem
    /// <summary>
    /// 搜索引擎项，为默认下拉框
    /// </summary>
    [Serializable]
    public class SearchEngineItem : SearchEngineItemBase
    {
        public SearchEngineItem()
        {
        }

        public SearchEngineItem(Kumaraji.Xml.Stxd.IXmlDocument document)
            : base(document)
        {
        }

        public SearchEngineItem(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent)
            : base(document, parent)
        {
        }
    }
    #endregion
}
