    #pragma warning disable 1591
    using System;
    using System.Xml;
    using System.Collections;
    using System.Text;
    using Kumaraji.Xml.Stxd;


    namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
    {

        /// <summary>
        /// Type for default-config-service. It also implements IXmlDocument, and its default
        /// constructor makes it its own document. Unlike the other types, url is required when
        /// parsing, and it can load from a file, stream, text or string.
        /// </summary>
        [Serializable]
        public abstract class DefaultConfigServiceBase : IXmlDocument, IXmlNode
        {
            #region Implementations of IXmlDocument


            #endregion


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

            public string Url
            {
                get { return _url; }
                set { _url = value; }
            }


            #region Internal Members

            IXmlDocument _document = null;
            IXmlNode _parent = null;
            string _url = null;

            #endregion


            /// <summary>
            /// Initialize a new instance of <see cref="DefaultConfigServiceBase"/> class.
            /// </summary>
            public DefaultConfigServiceBase() { _document = this; }

            /// <summary>
            /// Initialize a new instance of <see cref="DefaultConfigServiceBase"/> class.
            /// </summary>
            /// <param name="document"></param>
            public DefaultConfigServiceBase(IXmlDocument document) { _document = document; }

            /// <summary>
            /// Initialize a new instance of <see cref="DefaultConfigServiceBase"/> class.
            /// </summary>
            /// <param name="document"></param>
            /// <param name="parent"></param>
            public DefaultConfigServiceBase(IXmlDocument document, IXmlNode parent) { _document = document; _parent = parent; }


            /// <summary>
            /// Deserializes the object from a <see cref="XmlNode"/>.
            /// </summary>
            /// <param name="node"></param>
            public virtual void FromXmlNode(XmlNode node)
            {
                if (node == null) throw new ArgumentNullException("node");

                Hashtable context = new Hashtable();
                context["_NodeName"] = node.Name;

                OnBeforeParse(context);

                // hasUrl records presence, not content, so url="" still counts as present.
                bool hasUrl = false;
                foreach (XmlAttribute att in node.Attributes)
                {
                    switch (att.Name)
                    {
                        case "url": _url = att.Value; hasUrl = true; break;
                        default:
                            OnReadAttribute(att.Name, att.Value, context);
                            break;
                    }
                }
                // The check runs after all attributes, since url may appear in any position. A
                // missing url throws before any child reaches the hook.
                if (!hasUrl) throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "url");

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
                if (string.IsNullOrEmpty(name)) name = "default-config-service";
                XmlElement node;
                if (doc == null)
                {
                    // Without a document, one is created with this element as its root. With a
                    // given document the element is left unattached.
                    doc = new XmlDocument();
                    node = doc.CreateElement(name);
                    doc.AppendChild(node);
                }
                else
                    node = doc.CreateElement(name);

                DomHelper.AddAttribute(node, "url", TypeConvert.ToString(_url));

                return node;
            }

            /// <summary>
            /// Converts this object into an <see cref="XmlDocument"/> object.
            /// </summary>
            /// <returns></returns>
            public virtual XmlDocument ToXmlDocument()
            {
                // ToXmlNode appends only when it makes its own document, so the element is
                // appended here as the root.
                XmlDocument doc = new XmlDocument();
                doc.AppendChild(ToXmlNode(doc, null));
                return doc;
            }

            /// <summary>
            /// Deserializes the object from a <see cref="XmlReader"/>.
            /// </summary>
            /// <param name="reader"></param>
            public virtual void ReadFrom(XmlReader reader)
            {
                if (reader == null) throw new ArgumentNullException("reader");

                // Saved first, because on an attribute the reader's Name changes and
                // IsEmptyElement reads false.
                bool isEmptyElement = reader.IsEmptyElement;
                string name = reader.Name;

                Hashtable context = new Hashtable();
                context["_NodeName"] = name;

                OnBeforeParse(context);

                bool hasUrl = false;
                while (reader.MoveToNextAttribute())
                {
                    switch (reader.Name)
                    {
                        case "url": _url = reader.Value; hasUrl = true; break;
                        default:
                            OnReadAttribute(reader.Name, reader.Value, context);
                            break;
                    }
                }
                // Uses the saved element name, since reader.Name here would be the last
                // attribute's name.
                if (!hasUrl) throw StxdParsingException.CreateAbsenceOfAttribute(name, "url");


                // A self-closing element has no end tag to look for, so the method returns before
                // the child loop.
                if (isEmptyElement)
                {
                    OnAfterParse(context);
                    return;
                }

                bool readed = false;
                // The hook leaves the reader on the following node. The readed flag skips Read so
                // that node is not passed over.
                while (readed || reader.Read())
                {
                    readed = false;
                    // The loop stops on this element's end tag and does not consume it.
                    if (reader.NodeType == XmlNodeType.EndElement) break;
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
                if (string.IsNullOrEmpty(name)) name = "default-config-service";
                writer.WriteStartElement(name);

                XmlWriterHelper.AddAttribute(writer, "url", TypeConvert.ToString(_url));
                // The attribute hook comes before the child hook, because XmlWriter rejects
                // attributes after element content.
                OnAppendAttributes(writer);

                OnAppendChildNodes(writer);

                writer.WriteEndElement();
            }

            /// <summary>
            /// Deserializes the object from a file.
            /// </summary>
            /// <param name="fileName"></param>
            public virtual void Load(string fileName)
            {
                // Uses a 1048576-byte (1024 × 1024) read buffer. The file is opened read-only and
                // shared for reading, so other readers can open it at the same time.
                XmlTextReader reader = new XmlTextReader(new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 1048576));
                try
                {
                    // With no resolver, external DTDs and entities named in the input are not fetched.
                    reader.XmlResolver = null;
                    // Moves past the declaration, comments and whitespace to the root element, where
                    // ReadFrom expects to start.
                    reader.MoveToContent();
                    ReadFrom(reader);
                }
                finally
                {
                    reader.Close();
                }
            }

            /// <summary>
            /// Deserializes the object from a stream.
            /// </summary>
            /// <param name="stream"></param>
            public virtual void Load(System.IO.Stream stream)
            {
                // Reading starts at the stream's current position. Nothing here closes the stream,
                // so the caller still owns it.
                XmlTextReader reader = new XmlTextReader(stream);
                reader.XmlResolver = null;
                reader.MoveToContent();
                ReadFrom(reader);
            }

            /// <summary>
            /// Deserializes the object from a <see cref="System.IO.TextReader"/>.
            /// </summary>
            /// <param name="txtReader"></param>
            public virtual void Load(System.IO.TextReader txtReader)
            {
                XmlTextReader reader = new XmlTextReader(txtReader);
                reader.XmlResolver = null;
                reader.MoveToContent();
                ReadFrom(reader);
            }

            /// <summary>
            /// Deserializes the object from a XML string.
            /// </summary>
            /// <param name="xml"></param>
            public virtual void LoadXml(string xml)
            {
                // A null string makes StringReader throw ArgumentNullException.
                XmlTextReader reader = new XmlTextReader(new System.IO.StringReader(xml));
                reader.XmlResolver = null;
                reader.MoveToContent();
                ReadFrom(reader);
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
                XmlWriter writer = XmlWriter.Create(sb, ws);
                WriteTo(writer, null);
                // Close flushes the writer into sb. The result is a single-line fragment with no
                // declaration.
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
                // Overrides must consume the whole child, as Skip does, because ReadFrom does not
                // advance after this call.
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

        }//DefaultConfigServiceBase

    }
    #pragma warning restore 1591
