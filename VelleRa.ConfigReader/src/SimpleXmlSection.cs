using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace VelleRa.ConfigReader
{
    /// <summary>
    /// One section of a SimpleXmlConfiguration file: a child element of &lt;configuration&gt; whose
    /// element name is the section name. Its entries are its child elements, &lt;key&gt;value&lt;/key&gt;,
    /// and the section's own Value is kept in its "value" attribute. Names that are not valid XML
    /// names (search-history timestamps, URLs) are stored encoded with XmlConvert.
    /// </summary>
    public class SimpleXmlSection
    {
        private XmlElement _element;
        private List<SimpleXmlEntry> _entries = new List<SimpleXmlEntry>();

        /// <summary>Wraps a section read from a file.</summary>
        public SimpleXmlSection(XmlNode node)
        {
            _element = (XmlElement)node;
            foreach (XmlNode child in _element.ChildNodes)
            {
                if (child.NodeType == XmlNodeType.Element)
                {
                    _entries.Add(new SimpleXmlEntry((XmlElement)child));
                }
            }
        }

        /// <summary>Creates a new, empty section under the given parent element.</summary>
        public SimpleXmlSection(XmlNode parent, string name)
        {
            _element = parent.OwnerDocument.CreateElement(XmlConvert.EncodeLocalName(name));
            parent.AppendChild(_element);
        }

        public string Name
        {
            get { return XmlConvert.DecodeName(_element.LocalName); }
        }

        public string Value
        {
            get { return _element.HasAttribute("value") ? _element.GetAttribute("value") : null; }
            set { _element.SetAttribute("value", value ?? string.Empty); }
        }

        public List<SimpleXmlEntry> Entries
        {
            get { return _entries; }
        }

        /// <summary>The value of the first entry with this name; null when there is none. Setting
        /// a name that is not there adds the entry.</summary>
        public string this[string entryName]
        {
            get
            {
                SimpleXmlEntry entry = Find(entryName);
                return entry == null ? null : entry.Value;
            }
            set
            {
                SimpleXmlEntry entry = Find(entryName);
                if (entry == null)
                {
                    AddEntry(entryName, value);
                }
                else
                {
                    entry.Value = value;
                }
            }
        }

        /// <summary>The value of the first entry with this name, or defaultValue when there is none.</summary>
        public string this[string entryName, string defaultValue]
        {
            get
            {
                SimpleXmlEntry entry = Find(entryName);
                return entry == null ? defaultValue : entry.Value;
            }
        }

        public bool GetBoolValue(string entryName, bool defaultValue)
        {
            bool result;
            return bool.TryParse(this[entryName], out result) ? result : defaultValue;
        }

        public int GetIntValue(string entryName, int defaultValue)
        {
            int result;
            return int.TryParse(this[entryName], out result) ? result : defaultValue;
        }

        public SimpleXmlEntry AddEntry(string name)
        {
            XmlElement element = _element.OwnerDocument.CreateElement(XmlConvert.EncodeLocalName(name));
            _element.AppendChild(element);
            SimpleXmlEntry entry = new SimpleXmlEntry(element);
            _entries.Add(entry);
            return entry;
        }

        public SimpleXmlEntry AddEntry(string name, string value)
        {
            SimpleXmlEntry entry = AddEntry(name);
            entry.Value = value;
            return entry;
        }

        /// <summary>Removes every entry; the section itself stays.</summary>
        public void Clear()
        {
            foreach (SimpleXmlEntry entry in _entries)
            {
                _element.RemoveChild(entry.Element);
            }
            _entries.Clear();
        }

        /// <summary>Takes the section out of its document.</summary>
        public void Remove()
        {
            if (_element.ParentNode != null)
            {
                _element.ParentNode.RemoveChild(_element);
            }
        }

        private SimpleXmlEntry Find(string entryName)
        {
            foreach (SimpleXmlEntry entry in _entries)
            {
                if (entry.Name == entryName)
                {
                    return entry;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// One entry of a section: &lt;key item="..."&gt;value&lt;/key&gt;. Its items are the entry
    /// element's attributes.
    /// </summary>
    public class SimpleXmlEntry
    {
        private XmlElement _element;

        public SimpleXmlEntry(XmlElement element)
        {
            _element = element;
        }

        internal XmlElement Element
        {
            get { return _element; }
        }

        public string Name
        {
            get { return XmlConvert.DecodeName(_element.LocalName); }
        }

        public string Value
        {
            get { return _element.InnerText; }
            set { _element.InnerText = value ?? string.Empty; }
        }

        /// <summary>The item's value; null when the entry has no such item.</summary>
        public string this[string itemName]
        {
            get { return _element.HasAttribute(itemName) ? _element.GetAttribute(itemName) : null; }
            set { _element.SetAttribute(itemName, value ?? string.Empty); }
        }

        public List<SimpleXmlItem> Items
        {
            get
            {
                List<SimpleXmlItem> items = new List<SimpleXmlItem>();
                foreach (XmlAttribute attribute in _element.Attributes)
                {
                    items.Add(new SimpleXmlItem(attribute.Name, attribute.Value));
                }
                return items;
            }
        }

        public void AddItem(string name, string value)
        {
            this[name] = value;
        }
    }

    /// <summary>A name and value pair: one attribute of an entry.</summary>
    public class SimpleXmlItem
    {
        private string _name;
        private string _value;

        public SimpleXmlItem(string name, string value)
        {
            _name = name;
            _value = value;
        }

        public string Name
        {
            get { return _name; }
        }

        public string Value
        {
            get { return _value; }
        }
    }

    /// <summary>
    /// A node of roaming information: attributes read by name with a default, child nodes by
    /// enumeration.
    /// </summary>
    public class SimpleXmlNode : IEnumerable<SimpleXmlNode>
    {
        private XmlNode _node;

        public SimpleXmlNode(XmlNode node)
        {
            _node = node;
        }

        public string this[string attributeName, string defaultValue]
        {
            get
            {
                XmlAttribute attribute = _node.Attributes == null ? null : _node.Attributes[attributeName];
                return attribute == null ? defaultValue : attribute.Value;
            }
        }

        public IEnumerator<SimpleXmlNode> GetEnumerator()
        {
            foreach (XmlNode child in _node.ChildNodes)
            {
                if (child.NodeType == XmlNodeType.Element)
                {
                    yield return new SimpleXmlNode(child);
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
