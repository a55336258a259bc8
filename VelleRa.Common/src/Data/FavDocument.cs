using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace VelleRa.Common
{
    /// <summary>
    /// The favorites tree of one user, saved as plain XML:
    /// <code>
    /// &lt;favorites version="3"&gt;
    ///   &lt;folder id="00…" name="News" createdate="2024-01-01 08:00:00"&gt;
    ///     &lt;url id="01…" name="Example" url="http://example.com/" createdate="…" lastvisiteddate="…" visitedtimes="2" /&gt;
    ///   &lt;/folder&gt;
    /// &lt;/favorites&gt;
    /// </code>
    /// Version is the roaming version of the tree. Enumerating the document visits every item,
    /// depth first.
    /// </summary>
    [Serializable]
    public class FavDocument : IEnumerable<FavItem>
    {
        private const string RootElement = "favorites";

        private int _version;
        private FavItemCollection _childItems = new FavItemCollection();

        public int Version
        {
            get { return _version; }
            set { _version = value; }
        }

        /// <summary>
        /// The items at the top of the tree.
        /// </summary>
        public FavItemCollection ChildItems
        {
            get { return _childItems; }
        }

        public string OuterXml
        {
            get { return ToXml().OuterXml; }
        }

        #region 节点操作
        public FavItem CreateFolderitem(string name)
        {
            return new FavItem(name, FavItemType.Folder);
        }

        public FavItem CreateFileItem(string name)
        {
            return new FavItem(name, FavItemType.Url);
        }

        /// <summary>
        /// Moves item to the end of the top level. A null item is ignored.
        /// </summary>
        public void AppendChild(FavItem item)
        {
            if (item == null)
            {
                return;
            }
            item.Remove();
            _childItems.Add(item);
            item.SetDocument(this);
        }

        /// <summary>
        /// The item with the given ID anywhere in the tree, or null.
        /// </summary>
        public FavItem Find(string id)
        {
            foreach (FavItem item in this)
            {
                if (item.ID == id)
                {
                    return item;
                }
            }
            return null;
        }

        public void RemoveAll()
        {
            while (_childItems.Count > 0)
            {
                _childItems[0].Remove();
            }
        }

        public IEnumerator<FavItem> GetEnumerator()
        {
            foreach (FavItem item in _childItems)
            {
                yield return item;
                foreach (FavItem descendant in item.Descendants())
                {
                    yield return descendant;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion

        #region 读写
        public void LoadDocument(Stream stream)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(stream);
            Load(doc);
        }

        public void LoadDocumentText(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            Load(doc);
        }

        public void Save(Stream stream)
        {
            ToXml().Save(stream);
        }

        private void Load(XmlDocument doc)
        {
            RemoveAll();
            int.TryParse(doc.DocumentElement.GetAttribute("version"), out _version);
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                AppendChild(FavItem.FromXml(node));
            }
        }

        private XmlDocument ToXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement(RootElement);
            root.SetAttribute("version", _version.ToString());
            foreach (FavItem item in _childItems)
            {
                root.AppendChild(item.ToXml(doc));
            }
            doc.AppendChild(root);
            return doc;
        }
        #endregion
    }
}
