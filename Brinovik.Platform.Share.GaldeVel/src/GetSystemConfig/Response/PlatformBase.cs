    #pragma warning disable 1591
    using System;
    using System.Xml;
    using System.Collections;
    using System.Text;
    using Kumaraji.Xml.Stxd;


    namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
    {

        /// <summary>
        /// Base for the platform element, with optional ip and port attributes. Both are kept as
        /// raw strings, with no address format or port range check here.
        /// </summary>
        [Serializable]
        public abstract class PlatformBase : IXmlNode
        {
            #region Implementations of IXmlNode

            /// <summary>
            /// Gets the containing document for this element.
            /// </summary>
            public virtual IXmlDocument Document
            {
                get { return _document; }
                set { _document = value; }
            }

            /// <summary>
            /// Gets the <see cref="IXmlNode"/> that is the parent of the current node.
            /// </summary>
            public virtual IXmlNode Parent
            {
                get { return _parent; }
                set { _parent = value; }
            }

            #endregion

            public string Ip
            {
                get { return _ip; }
                set { _ip = value; }
            }

            public string Port
            {
                get { return _port; }
                set { _port = value; }
            }


            #region Internal Members

            IXmlDocument _document = null;
            IXmlNode _parent = null;
            string _ip = null;
            string _port = null;

            #endregion


            /// <summary>
            /// Initialize a new instance of <see cref="PlatformBase"/> class.
            /// </summary>
            public PlatformBase() { }

            /// <summary>
            /// Initialize a new instance of <see cref="PlatformBase"/> class.
            /// </summary>
            /// <param name="document"></param>
            public PlatformBase(IXmlDocument document) { _document = document; }

            /// <summary>
            /// Initialize a new instance of <see cref="PlatformBase"/> class.
            /// </summary>
            /// <param name="document"></param>
            /// <param name="parent"></param>
            public PlatformBase(IXmlDocument document, IXmlNode parent) { _document = document; _parent = parent; }


            /// <summary>
            /// Deserializes the object from a <see cref="XmlNode"/>.
            /// </summary>
            /// <param name="node"></param>
            public virtual void FromXmlNode(XmlNode node)
            {
                if (node == null) throw new ArgumentNullException("node");

                // A new table is made per parse and shared by all hooks. "_NodeName" holds the
                // element name for overrides that serve more than one element.
                Hashtable context = new Hashtable();
                context["_NodeName"] = node.Name;

                OnBeforeParse(context);

                // If ip or port is missing, that field keeps whatever it held before. A fresh
                // instance returns null for it.
                foreach (XmlAttribute att in node.Attributes)
                {
                    switch (att.Name)
                    {
                        case "ip": _ip = att.Value; break;
                        case "port": _port = att.Value; break;
                        default:
                            // Attributes other than ip and port go to the hook, which ignores them
                            // by default.
                            OnReadAttribute(att.Name, att.Value, context);
                            break;
                    }
                }

                // All child nodes, elements or not, go to the hook, which ignores them by default.
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    switch (childNode.Name)
                    {
                        default:
                            OnReadChildNode(childNode, context);
                            break;
                    }
                }

                OnAfterParse(context);
            }

            /// <summary>
            /// Serializes the object to a <see cref="XmlNode"/>.
            /// </summary>
            /// <param name="doc"></param>
            /// <param name="name"></param>
            public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
            {
                if (string.IsNullOrEmpty(name)) name = "platform";
                XmlElement node;
                // Without a document, one is created and the element is appended as its root.
                // Otherwise the element is detached and the caller must place it.
                if (doc == null)
                {
                    doc = new XmlDocument();
                    node = doc.CreateElement(name);
                    doc.AppendChild(node);
                }
                else
                    node = doc.CreateElement(name);

                // No hooks run here, so output added by OnAppendAttributes or OnAppendChildNodes
                // is missing from the node form.
                DomHelper.AddAttribute(node, "ip", TypeConvert.ToString(_ip), null);
                DomHelper.AddAttribute(node, "port", TypeConvert.ToString(_port), null);

                return node;
            }

            /// <summary>
            /// Deserializes the object from a <see cref="XmlReader"/>.
            /// </summary>
            /// <param name="reader"></param>
            public virtual void ReadFrom(XmlReader reader)
            {
                if (reader == null) throw new ArgumentNullException("reader");

                // Saved before moving to attributes, since the reader then reports the attribute's
                // Name and IsEmptyElement as false.
                bool isEmptyElement = reader.IsEmptyElement;
                string name = reader.Name;

                Hashtable context = new Hashtable();
                context["_NodeName"] = name;

                OnBeforeParse(context);

                while (reader.MoveToNextAttribute())
                {
                    switch (reader.Name)
                    {
                        case "ip": _ip = reader.Value; break;
                        case "port": _port = reader.Value; break;
                        default:
                            OnReadAttribute(reader.Name, reader.Value, context);
                            break;
                    }
                }


                // A self-closing element has no end tag, so the child loop must not run or it
                // would read into the next sibling.
                if (isEmptyElement)
                {
                    OnAfterParse(context);
                    return;
                }

                bool readed = false;
                // The hook leaves the reader on the node after the child. The readed flag stops
                // the extra Read that would skip that node.
                while (readed || reader.Read())
                {
                    readed = false;
                    // The loop ends on this element's end tag and leaves the reader on it.
                    if (reader.NodeType == XmlNodeType.EndElement) break;
                    // Non-element nodes such as text, whitespace and comments are passed over.
                    if (reader.NodeType != XmlNodeType.Element) continue;

                    switch (reader.Name)
                    {
                        default:
                            OnReadChildNode(reader, context);
                            readed = true;
                            break;
                    }
                }

                OnAfterParse(context);
            }

            /// <summary>
            /// Serializes the object to a <see cref="XmlWriter"/>.
            /// </summary>
            /// <param name="writer"></param>
            /// <param name="name"></param>
            public virtual void WriteTo(XmlWriter writer, string name)
            {
                if (writer == null) throw new ArgumentNullException("writer");
                if (string.IsNullOrEmpty(name)) name = "platform";
                writer.WriteStartElement(name);

                XmlWriterHelper.AddAttribute(writer, "ip", TypeConvert.ToString(_ip), null);
                XmlWriterHelper.AddAttribute(writer, "port", TypeConvert.ToString(_port), null);
                // Attributes must be complete before child content. XmlWriter throws if an
                // attribute follows element content.
                OnAppendAttributes(writer);

                OnAppendChildNodes(writer);

                writer.WriteEndElement();
            }


            /// <summary>
            /// Returns this node and its subtree in XML format.
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                XmlWriterSettings ws = new XmlWriterSettings();
                ws.Indent = false;
                ws.OmitXmlDeclaration = true;

                StringBuilder sb = new StringBuilder();
                // No indentation and no declaration, which gives a one-line fragment. Close
                // flushes the output into sb.
                XmlWriter writer = XmlWriter.Create(sb, ws);
                WriteTo(writer, null);
                writer.Close();

                return sb.ToString();
            }




            /// <summary>
            /// Before parsing.
            /// </summary>
            /// <param name="context"></param>
            protected virtual void OnBeforeParse(Hashtable context)
            {
            }

            /// <summary>
            /// On reading an element attribute.
            /// </summary>
            /// <param name="name"></param>
            /// <param name="value"></param>
            /// <param name="context"></param>
            protected virtual void OnReadAttribute(string name, string value, Hashtable context)
            {
            }

            /// <summary>
            /// On reading a child element above .NET Framework 1.1.
            /// </summary>
            /// <param name="node"></param>
            /// <param name="context"></param>
            protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
            {
            }

            /// <summary>
            /// On reading a child element.
            /// </summary>
            /// <param name="reader"></param>
            /// <param name="context"></param>
            protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
            {
                // An override must consume the whole child, as Skip does. ReadFrom does not call
                // Read after this hook.
                reader.Skip();
            }

            /// <summary>
            /// After parsing.
            /// </summary>
            /// <param name="context"></param>
            protected virtual void OnAfterParse(Hashtable context)
            {
            }

            /// <summary>
            /// On writing attributes.
            /// </summary>
            /// <param name="writer"></param>
            protected virtual void OnAppendAttributes(XmlWriter writer)
            {
            }

            /// <summary>
            /// On writing child elements.
            /// </summary>
            /// <param name="writer"></param>
            protected virtual void OnAppendChildNodes(XmlWriter writer)
            {
            }

        }//PlatformBase

    }
    #pragma warning restore 1591
