/*
 * Holds an ordered Pakes collection built from "pake" child elements of an element named
 * "url-pakes" by default, which has no required attributes of its own. On each parse path, a new
 * Pake is created bound to the same document with this object as parent, parses its element, and
 * is appended. Other attributes and children go to the hooks. Both write paths emit one "pake"
 * element per item in list order, and ToString reuses the writer path.
 */
using System;
using System.Xml;

using Kumaraji.Xml.Stxd;

namespace VelleRa.ExtensionSetting
{
    using StringHashtable = System.Collections.Hashtable;

    [Serializable]
    public abstract class UrlPakesBase : IXmlNode
    {
        // UrlPakesBase
            IXmlDocument     _document;
            IXmlNode         _parent;


        // IXmlNode
            public virtual IXmlDocument Document
            {
                get { return _document; }
                set { _document = value; }
            }

            public virtual IXmlNode Parent
            {
                get { return _parent; }
                set { _parent = value; }
            }


        // Child Nodes
            
            public PakeCollection Pakes
            {
                get { return this._pakes; }
            }
            /// <summary>
            /// The list is created with the object and exposed read-only, so Pakes is never null;
            /// callers change its contents through the list itself.
            /// </summary>
            private PakeCollection _pakes = new PakeCollection();
            


        public UrlPakesBase()
        {
        }

        public UrlPakesBase(IXmlDocument document)
        {
            _document = document;
        }

        public UrlPakesBase(
            IXmlDocument document, 
            IXmlNode parent)
        {
            _document = document;
            _parent   = parent;
        }

        public virtual void FromXmlNode(XmlNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            StringHashtable context = new StringHashtable();
            context["_NodeName"] = node.Name;

            this.OnBeforeParse(context);
            {
                // No attribute is required, so every attribute, whatever its name, goes to
                // OnReadAttribute.
                foreach(XmlAttribute attribute in node.Attributes)
                {
                    switch(attribute.Name)
                    {

                    default:
                        this.OnReadAttribute(attribute.Name, attribute.Value, context);
                        break;
                    }
                }

                // Children named exactly "pake" become items in document order. For example, three
                // pake elements with a comment between them give three items, and the comment goes
                // to OnReadChildNode.
                foreach(XmlNode subnode in node.ChildNodes)
                {
                    switch(subnode.Name)
                    {
                    case "pake":
                    {
                        // Passing _document and this ties each item to the same owning document,
                        // with this object as its parent.
                        Pake pake = new Pake(_document, this);
                        pake.FromXmlNode(subnode);
                        // Items are appended without clearing the list, so parsing twice into one
                        // instance keeps the earlier items too.
                        this._pakes.Add(pake);
                        break;
                    }
                    
                    default:
                         this.OnReadChildNode(subnode, context);
                         break;
                    }
                }
            }
            this.OnAfterParse(context);
        }

        public virtual System.Xml.XmlNode ToXmlNode(
            XmlDocument doc, 
            String name)
        {
            if (name == null || name.Length < 1)
            {
                name = "url-pakes";
            }

            XmlElement node;

            if (doc == null)
            {
                doc = new XmlDocument();

                node = doc.CreateElement(name);
                doc.AppendChild(node);
            }
            else
            {
                node = doc.CreateElement(name);
            }



                // doc is passed on, already replaced when it was null, so the pake elements can
                // come from the same document as node. AppendChild throws for a node owned by
                // another document.
                foreach(Pake pake in this._pakes)
                {
                    node.AppendChild(pake.ToXmlNode(doc, "pake"));
                }
            return node;
        }

        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            Boolean isEmptyElement = reader.IsEmptyElement;

            String nodeName = reader.Name;

            StringHashtable context = new StringHashtable();
            context["_NodeName"] = nodeName;

            this.OnBeforeParse(context);
            {
            
                while(reader.MoveToNextAttribute())
                {
                    switch(reader.Name)
                    {

                    default:
                        this.OnReadAttribute(reader.Name, reader.Value, context);
                        break;
                    }
                }
                // An empty url-pakes element leaves Pakes unchanged.
                if (isEmptyElement)
                {
                    this.OnAfterParse(context);
                    return;
                }

                Boolean continueRead = false;
                while(continueRead || reader.Read())
                {
                    continueRead = false;
                    if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        break;
                    }

                    if (reader.NodeType != XmlNodeType.Element)
                    {
                        continue;
                    }

                    switch(reader.Name)
                    {
                    case "pake":
                    {
                        // This case leaves continueRead false, so the loop calls Read before
                        // examining the next node, unlike the default branch.
                        Pake pake = new Pake(_document, this);
                        pake.ReadFrom(reader);
                        this._pakes.Add(pake);
                        break;
                    }
                    default:
                        this.OnReadChildNode(reader, context);
                        continueRead = true;
                        break;
                    }
                }
            }
            
            this.OnAfterParse(context);
        }

        public virtual void WriteTo(
            XmlWriter writer,
            String name)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            if (name == null || name.Length < 1)
            {
                name = "url-pakes";
            }

            writer.WriteStartElement(name);




                // This element writes no attributes of its own, so hook attributes follow the
                // start tag directly and must come before the pake children.
                this.OnAppendAttributes(writer);

                // Items are written in list order under the fixed name "pake", which ReadFrom
                // matches to rebuild the same order.
                foreach(Pake pake in this._pakes)
                {
                    pake.WriteTo(writer, "pake");
                }
                this.OnAppendChildNodes(writer);
            writer.WriteEndElement();
        }

        public override String ToString()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent              = false;
            settings.OmitXmlDeclaration  = true;

            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            XmlWriter writer = XmlWriter.Create(builder, settings);
            this.WriteTo(writer, null);

            writer.Close();
            return builder.ToString();
        }

        protected virtual void OnBeforeParse(StringHashtable context)
        {
        }

        protected virtual void OnReadAttribute(String name, String value, StringHashtable context)
        {
        }

        protected virtual void OnReadChildNode(XmlNode node, StringHashtable context)
        {
        }

        protected virtual void OnReadChildNode(XmlReader reader, StringHashtable context)
        {
            reader.Skip();
        }

        protected virtual void OnAfterParse(StringHashtable context)
        {
        }

        protected virtual void OnAppendAttributes(XmlWriter writer)
        {
        }

        protected virtual void OnAppendChildNodes(XmlWriter writer)
        {
        }

    }
}
