using System;
using System.Collections.Generic;
using System.Xml;

namespace VelleRa.Common
{
    /// <summary>
    /// The items directly under a favorites folder or the document, in order.
    /// </summary>
    [Serializable]
    public class FavItemCollection : List<FavItem>
    {
        /// <summary>
        /// The folders among the items.
        /// </summary>
        public List<FavItem> FavFolders
        {
            get { return FindAll(delegate(FavItem item) { return item.ItemType == FavItemType.Folder; }); }
        }

        /// <summary>
        /// The bookmarks among the items.
        /// </summary>
        public List<FavItem> FavFiles
        {
            get { return FindAll(delegate(FavItem item) { return item.ItemType == FavItemType.Url; }); }
        }
    }

    /// <summary>
    /// A favorites folder or bookmark. Its ID is "00" (folder) or "01" (bookmark) followed by a
    /// unique part, so views can tell the kind from the ID alone. An item belongs to at most one
    /// folder or document at a time: appending it elsewhere moves it.
    /// </summary>
    [Serializable]
    public class FavItem
    {
        internal const string FolderElement = "folder";
        internal const string UrlElement = "url";

        private string _id;
        private string _name;
        private string _url = string.Empty;
        private FavItemType _itemType;
        private string _createDate = string.Empty;
        private string _lastVisitedDate = string.Empty;
        private int _visitedTimes;
        private FavItem _parentItem;
        private FavDocument _document;
        private FavItemCollection _childItems = new FavItemCollection();

        public FavItem(string name, FavItemType itemType)
        {
            _name = name;
            _itemType = itemType;
            _id = NewId(itemType);
        }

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

        public FavItemType ItemType
        {
            get { return _itemType; }
        }

        public string CreateDate
        {
            get { return _createDate; }
            set { _createDate = value; }
        }

        public string LastVisitedDate
        {
            get { return _lastVisitedDate; }
            set { _lastVisitedDate = value; }
        }

        public int VisitedTimes
        {
            get { return _visitedTimes; }
            set { _visitedTimes = value; }
        }

        /// <summary>
        /// The folder the item is in; null at the top of the document or when detached.
        /// </summary>
        public FavItem ParentItem
        {
            get { return _parentItem; }
        }

        /// <summary>
        /// The document the item is in; null when detached.
        /// </summary>
        public FavDocument Document
        {
            get { return _document; }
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
                    return _parentItem.ChildItems.IndexOf(this);
                }
                return _document == null ? -1 : _document.ChildItems.IndexOf(this);
            }
        }

        public FavItemCollection ChildItems
        {
            get { return _childItems; }
        }
        #endregion

        #region 方法
        public bool HasChildItem()
        {
            return _childItems.Count > 0;
        }

        /// <summary>
        /// Moves item to the end of this folder. A null item is ignored.
        /// </summary>
        public void AppendChild(FavItem item)
        {
            if (item == null)
            {
                return;
            }
            item.Remove();
            _childItems.Add(item);
            item._parentItem = this;
            item.SetDocument(_document);
        }

        /// <summary>
        /// Takes the item (with its children) out of its folder or document.
        /// </summary>
        public void Remove()
        {
            if (_parentItem != null)
            {
                _parentItem._childItems.Remove(this);
            }
            else if (_document != null)
            {
                _document.ChildItems.Remove(this);
            }
            _parentItem = null;
            SetDocument(null);
        }

        internal void SetDocument(FavDocument document)
        {
            _document = document;
            foreach (FavItem child in _childItems)
            {
                child.SetDocument(document);
            }
        }

        internal IEnumerable<FavItem> Descendants()
        {
            foreach (FavItem child in _childItems)
            {
                yield return child;
                foreach (FavItem item in child.Descendants())
                {
                    yield return item;
                }
            }
        }

        internal XmlElement ToXml(XmlDocument doc)
        {
            XmlElement element = doc.CreateElement(_itemType == FavItemType.Folder ? FolderElement : UrlElement);
            element.SetAttribute("id", _id);
            element.SetAttribute("name", _name ?? string.Empty);
            if (_itemType == FavItemType.Url)
            {
                element.SetAttribute("url", _url ?? string.Empty);
                element.SetAttribute("lastvisiteddate", _lastVisitedDate ?? string.Empty);
                element.SetAttribute("visitedtimes", _visitedTimes.ToString());
            }
            element.SetAttribute("createdate", _createDate ?? string.Empty);
            foreach (FavItem child in _childItems)
            {
                element.AppendChild(child.ToXml(doc));
            }
            return element;
        }

        /// <summary>
        /// An item read from a "folder" or "url" element, or null for any other node.
        /// </summary>
        internal static FavItem FromXml(XmlNode node)
        {
            XmlElement element = node as XmlElement;
            if (element == null || (element.Name != FolderElement && element.Name != UrlElement))
            {
                return null;
            }
            FavItem item = new FavItem(element.GetAttribute("name"),
                element.Name == FolderElement ? FavItemType.Folder : FavItemType.Url);
            string id = element.GetAttribute("id");
            if (!string.IsNullOrEmpty(id))
            {
                item._id = id;
            }
            item._url = element.GetAttribute("url");
            item._createDate = element.GetAttribute("createdate");
            item._lastVisitedDate = element.GetAttribute("lastvisiteddate");
            int.TryParse(element.GetAttribute("visitedtimes"), out item._visitedTimes);
            foreach (XmlNode childNode in element.ChildNodes)
            {
                item.AppendChild(FromXml(childNode));
            }
            return item;
        }

        private static string NewId(FavItemType itemType)
        {
            return (itemType == FavItemType.Folder ? "00" : "01") + Guid.NewGuid().ToString("N");
        }
        #endregion
    }
}
