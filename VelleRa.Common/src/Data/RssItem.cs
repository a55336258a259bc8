using System;
using System.Collections.Generic;
using System.Xml;

namespace VelleRa.Common
{
    /// <summary>
    /// Kind of an RSS subscription item: a folder (Folder, Item) or a feed (Rss, Url); names of
    /// one kind have one value.
    /// </summary>
    [Serializable]
    public enum RssItemType
    {
        Folder = 0,
        Item = Folder,

        Rss = 1,
        Url = Rss,
    }

    /// <summary>
    /// A folder or feed of the RSS subscriptions. An item with an address is a feed, one without
    /// is a folder. A new item has no ID until it is added to a document or made by
    /// RssDocument.CreateRssItem. An item is in at most one folder or document at a time.
    /// </summary>
    [Serializable]
    public class RssItem
    {
        internal const string ItemElement = "item";

        private string _id = string.Empty;
        private string _name = string.Empty;
        private string _url = string.Empty;
        private string _tooltipText = string.Empty;
        private string _createDate = string.Empty;
        private RssItem _parentItem;
        private RssDocument _document;
        private List<RssItem> _childItems = new List<RssItem>();

        #region 属性
        public string ID
        {
            get { return _id; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        public string TooltipText
        {
            get { return _tooltipText; }
            set { _tooltipText = value; }
        }

        /// <summary>
        /// When the item was subscribed or imported ("yyyy-MM-dd HH:mm:ss"); set when it gets
        /// its ID unless read from the document.
        /// </summary>
        public string CreateDate
        {
            get { return _createDate; }
            set { _createDate = value; }
        }

        public RssItemType ItemType
        {
            get { return string.IsNullOrEmpty(_url) ? RssItemType.Folder : RssItemType.Rss; }
        }

        /// <summary>
        /// The folder the item is in; null at the top of the document or when detached.
        /// </summary>
        public RssItem ParentItem
        {
            get { return _parentItem; }
        }

        /// <summary>
        /// The item's position among its siblings, or -1 when detached.
        /// </summary>
        public int Index
        {
            get
            {
                if (_parentItem != null)
                {
                    return _parentItem._childItems.IndexOf(this);
                }
                return _document == null ? -1 : _document.ChildItems.IndexOf(this);
            }
        }

        public List<RssItem> ChildItems
        {
            get { return _childItems; }
        }

        /// <summary>
        /// The item and its children as an "item" element.
        /// </summary>
        public string OuterXml
        {
            get
            {
                XmlDocument doc = new XmlDocument();
                doc.AppendChild(ToXml(doc));
                return doc.OuterXml;
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// Moves item to the end of this folder.
        /// </summary>
        public void AppendChild(RssItem item)
        {
            item.Detach();
            _childItems.Add(item);
            item._parentItem = this;
            item.SetDocument(_document);
        }

        public void RemoveChild(RssItem item)
        {
            if (_childItems.Remove(item))
            {
                item._parentItem = null;
                item.SetDocument(null);
            }
        }

        /// <summary>
        /// Reads the item and its children from an "item" element (name, url, tooltip, createdate and
        /// id attributes; an element without an id gets a new one when added to a document). Items
        /// read before are replaced.
        /// </summary>
        public void LoadItem(XmlNode node)
        {
            XmlElement element = (XmlElement)node;
            _id = element.GetAttribute("id");
            _name = element.GetAttribute("name");
            _url = element.GetAttribute("url");
            _tooltipText = element.GetAttribute("tooltip");
            _createDate = element.GetAttribute("createdate");
            while (_childItems.Count > 0)
            {
                RemoveChild(_childItems[0]);
            }
            foreach (XmlNode childNode in element.ChildNodes)
            {
                if (childNode is XmlElement && childNode.Name == ItemElement)
                {
                    RssItem child = new RssItem();
                    child.LoadItem(childNode);
                    AppendChild(child);
                }
            }
        }

        internal void Detach()
        {
            if (_parentItem != null)
            {
                _parentItem.RemoveChild(this);
            }
            else if (_document != null)
            {
                _document.RemoveChild(this);
            }
        }

        internal void SetDocument(RssDocument document)
        {
            _document = document;
            if (document != null)
            {
                AssignId();
            }
            foreach (RssItem child in _childItems)
            {
                child.SetDocument(document);
            }
        }

        internal IEnumerable<RssItem> Descendants()
        {
            foreach (RssItem child in _childItems)
            {
                yield return child;
                foreach (RssItem item in child.Descendants())
                {
                    yield return item;
                }
            }
        }

        internal XmlElement ToXml(XmlDocument doc)
        {
            XmlElement element = doc.CreateElement(ItemElement);
            element.SetAttribute("id", _id ?? string.Empty);
            element.SetAttribute("name", _name ?? string.Empty);
            element.SetAttribute("url", _url ?? string.Empty);
            element.SetAttribute("tooltip", _tooltipText ?? string.Empty);
            element.SetAttribute("createdate", _createDate ?? string.Empty);
            foreach (RssItem child in _childItems)
            {
                element.AppendChild(child.ToXml(doc));
            }
            return element;
        }

        internal void AssignId()
        {
            if (string.IsNullOrEmpty(_id))
            {
                _id = Guid.NewGuid().ToString("N");
                if (string.IsNullOrEmpty(_createDate))
                {
                    _createDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                }
            }
        }
        #endregion
    }
}
