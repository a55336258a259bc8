using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace VelleRa.Common
{
    /// <summary>
    /// The RSS subscriptions of one user, saved as plain XML; the OPML import and export
    /// stylesheets read and write this form:
    /// <code>
    /// &lt;rss-subscription version="3"&gt;
    ///   &lt;item id="…" name="News" url="" tooltip="News" createdate="2024-01-01 08:00:00"&gt;
    ///     &lt;item id="…" name="Example" url="http://example.com/rss.xml" tooltip="…" createdate="…" /&gt;
    ///   &lt;/item&gt;
    /// &lt;/rss-subscription&gt;
    /// </code>
    /// An item with an empty url is a folder. Version is the roaming version. Enumerating the
    /// document visits every item, depth first.
    /// </summary>
    [Serializable]
    public class RssDocument : IEnumerable<RssItem>
    {
        private const string RootElement = "rss-subscription";

        private int _version;
        private List<RssItem> _childItems = new List<RssItem>();

        public int Version
        {
            get { return _version; }
            set { _version = value; }
        }

        public List<RssItem> ChildItems
        {
            get { return _childItems; }
        }

        public string OuterXml
        {
            get { return ToXml().OuterXml; }
        }

        #region 节点操作
        /// <summary>
        /// A new, detached item with its own ID.
        /// </summary>
        public RssItem CreateRssItem()
        {
            RssItem item = new RssItem();
            item.AssignId();
            return item;
        }

        /// <summary>
        /// Moves item to the end of the top level.
        /// </summary>
        public void AppendChild(RssItem item)
        {
            item.Detach();
            _childItems.Add(item);
            item.SetDocument(this);
        }

        public void RemoveChild(RssItem item)
        {
            if (_childItems.Remove(item))
            {
                item.SetDocument(null);
            }
        }

        /// <summary>
        /// The item with the given ID anywhere in the tree, or null (also for an empty ID).
        /// </summary>
        public RssItem Find(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }
            foreach (RssItem item in this)
            {
                if (item.ID == id)
                {
                    return item;
                }
            }
            return null;
        }

        public IEnumerator<RssItem> GetEnumerator()
        {
            foreach (RssItem item in _childItems)
            {
                yield return item;
                foreach (RssItem descendant in item.Descendants())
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
            while (_childItems.Count > 0)
            {
                RemoveChild(_childItems[0]);
            }
            int.TryParse(doc.DocumentElement.GetAttribute("version"), out _version);
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                if (node is XmlElement && node.Name == RssItem.ItemElement)
                {
                    RssItem item = new RssItem();
                    item.LoadItem(node);
                    AppendChild(item);
                }
            }
        }

        private XmlDocument ToXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement(RootElement);
            root.SetAttribute("version", _version.ToString());
            foreach (RssItem item in _childItems)
            {
                root.AppendChild(item.ToXml(doc));
            }
            doc.AppendChild(root);
            return doc;
        }
        #endregion
    }
}
