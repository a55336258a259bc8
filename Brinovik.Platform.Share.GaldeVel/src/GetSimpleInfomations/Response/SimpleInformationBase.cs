    /*
     * Maps an XML element with the optional attributes name, url, text and data onto four string
     * fields, and back again. Reading goes through FromXmlNode on a DOM node or ReadFrom on a
     * positioned XmlReader, and writing goes through ToXmlNode or WriteTo, which ToString wraps.
     * Both read paths follow the same order: OnBeforeParse, then each attribute, then each child
     * through OnReadChildNode, then OnAfterParse. The four known attributes are stored and any
     * other attribute goes to OnReadAttribute, with one fresh Hashtable context passed through
     * these hooks. Subclasses extend the format by overriding the protected hooks, which here do
     * nothing except skip reader children.
     */
    #pragma warning disable 1591
    using System;
    using System.Xml;
    using System.Collections;
    using System.Text;
    using Kumaraji.Xml.Stxd;


    namespace Brinovik.Platform.Share.GaldeVel.GetSimpleInfomations.Response
    {

        /// <summary>
        /// Abstract, so it is used through subclasses that override the On* hooks; on its own it
        /// round-trips only the four attributes.
        /// </summary>
        [Serializable]
        public abstract class SimpleInformationBase : IXmlNode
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

            public string Text
            {
                get { return _text; }
                set { _text = value; }
            }

            public string Data
            {
                get { return _data; }
                set { _data = value; }
            }


            #region Internal Members

            /// <summary>
            /// Document and parent are set only by the constructors or the property setters;
            /// neither parse method assigns them.
            /// </summary>
            IXmlDocument _document = null;
            IXmlNode _parent = null;
            string _name = null;
            string _url = null;
            string _text = null;
            string _data = null;

            #endregion


            /// <summary>
            /// Initialize a new instance of <see cref="SimpleInformationBase"/> class.
            /// </summary>
            public SimpleInformationBase() { }

            /// <summary>
            /// Initialize a new instance of <see cref="SimpleInformationBase"/> class.
            /// </summary>
            /// <param name="document"></param>
            public SimpleInformationBase(IXmlDocument document) { _document = document; }

            /// <summary>
            /// Initialize a new instance of <see cref="SimpleInformationBase"/> class.
            /// </summary>
            /// <param name="document"></param>
            /// <param name="parent"></param>
            public SimpleInformationBase(IXmlDocument document, IXmlNode parent) { _document = document; _parent = parent; }


            /// <summary>
            /// Deserializes the object from a <see cref="XmlNode"/>.
            /// </summary>
            /// <param name="node"></param>
            public virtual void FromXmlNode(XmlNode node)
            {
                if (node == null) throw new ArgumentNullException("node");

                // A new context per call keeps hook state from carrying over between parses; hooks
                // find the element's name under the "_NodeName" key.
                Hashtable context = new Hashtable();
                context["_NodeName"] = node.Name;

                OnBeforeParse(context);

                // An attribute missing from the node leaves its field unchanged, so parsing into a
                // reused instance keeps earlier values instead of resetting them to null.
                foreach (XmlAttribute att in node.Attributes)
                {
                    switch (att.Name)
                    {
                        case "name": _name = att.Value; break;
                        case "url": _url = att.Value; break;
                        case "text": _text = att.Value; break;
                        case "data": _data = att.Value; break;
                        default:
                            OnReadAttribute(att.Name, att.Value, context);
                            break;
                    }
                }

                // ChildNodes holds text, whitespace and comment nodes as well as elements, and all
                // of them reach OnReadChildNode because the switch has only a default branch.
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
                // A null or empty name falls back to the default element name, the same one
                // WriteTo uses.
                if (string.IsNullOrEmpty(name)) name = "simple-information";
                XmlElement node;
                // With no document, a new one is made and the element becomes its root; with a
                // document, the element is created but not appended, so the caller must insert the
                // returned node.
                if (doc == null)
                {
                    doc = new XmlDocument();
                    node = doc.CreateElement(name);
                    doc.AppendChild(node);
                }
                else
                    node = doc.CreateElement(name);

                // No hook runs in this method, so anything written by OnAppendAttributes or
                // OnAppendChildNodes appears only in WriteTo output, not in the returned node.
                DomHelper.AddAttribute(node, "name", TypeConvert.ToString(_name), null);
                DomHelper.AddAttribute(node, "url", TypeConvert.ToString(_url), null);
                DomHelper.AddAttribute(node, "text", TypeConvert.ToString(_text), null);
                DomHelper.AddAttribute(node, "data", TypeConvert.ToString(_data), null);

                return node;
            }

            /// <summary>
            /// Deserializes the object from a <see cref="XmlReader"/>.
            /// </summary>
            /// <param name="reader"></param>
            public virtual void ReadFrom(XmlReader reader)
            {
                if (reader == null) throw new ArgumentNullException("reader");

                // Both values are captured before the attribute loop because, once the reader sits
                // on an attribute, Name returns the attribute's name and IsEmptyElement no longer
                // describes the element.
                bool isEmptyElement = reader.IsEmptyElement;
                string name = reader.Name;

                Hashtable context = new Hashtable();
                context["_NodeName"] = name;

                OnBeforeParse(context);

                while (reader.MoveToNextAttribute())
                {
                    switch (reader.Name)
                    {
                        case "name": _name = reader.Value; break;
                        case "url": _url = reader.Value; break;
                        case "text": _text = reader.Value; break;
                        case "data": _data = reader.Value; break;
                        default:
                            OnReadAttribute(reader.Name, reader.Value, context);
                            break;
                    }
                }


                // A self-closing element such as <simple-information name="a"/> has no content and
                // no end tag, so there is nothing more to read for it.
                if (isEmptyElement)
                {
                    OnAfterParse(context);
                    return;
                }

                // The flag records that the hook has already moved the reader to the node after
                // the child, so Read must not run again or that node would be lost. For
                // <x><a/><b/></x>: Read lands on a, Skip moves to b, b is handled without a Read,
                // Skip moves to </x>, and the loop stops.
                bool readed = false;
                while (readed || reader.Read())
                {
                    readed = false;
                    // Each child is consumed whole, so the first end tag met is this element's
                    // own, and the reader is left on it.
                    if (reader.NodeType == XmlNodeType.EndElement) break;
                    // Text, whitespace and comments between children are passed over.
                    if (reader.NodeType != XmlNodeType.Element) continue;

                    switch (reader.Name)
                    {
                        default:
                            // An override must consume the entire child and leave the reader on
                            // the following node, as the base Skip does, or the loop can stop on a
                            // child's end tag instead.
                            OnReadChildNode(reader, context);
                            readed = true;
                            break;
                    }
                }

                OnAfterParse(context);
            }

            /// <summary>
            /// 写到xml树文件
            /// </summary>
            /// <param name="writer"></param>
            /// <param name="name"></param>
            public virtual void WriteTo(XmlWriter writer, string name)
            {
                if (writer == null) throw new ArgumentNullException("writer");
                if (string.IsNullOrEmpty(name)) name = "simple-information";
                writer.WriteStartElement(name);

                // The known attributes and OnAppendAttributes output must come before
                // OnAppendChildNodes, because XmlWriter accepts attributes only before element
                // content.
                XmlWriterHelper.AddAttribute(writer, "name", TypeConvert.ToString(_name), null);
                XmlWriterHelper.AddAttribute(writer, "url", TypeConvert.ToString(_url), null);
                XmlWriterHelper.AddAttribute(writer, "text", TypeConvert.ToString(_text), null);
                XmlWriterHelper.AddAttribute(writer, "data", TypeConvert.ToString(_data), null);
                OnAppendAttributes(writer);

                OnAppendChildNodes(writer);

                writer.WriteEndElement();
            }


            /// <summary>
            /// 打印出写到xml树文件后的xml文件问题
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                // With no indentation and no XML declaration, the result is just the element as
                // one line of markup.
                XmlWriterSettings ws = new XmlWriterSettings();
                ws.Indent = false;
                ws.OmitXmlDeclaration = true;

                StringBuilder sb = new StringBuilder();
                XmlWriter writer = XmlWriter.Create(sb, ws);
                WriteTo(writer, null);
                // Closing flushes buffered output into the StringBuilder, so reading it earlier
                // could give partial text.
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
                // Skip moves past the whole child subtree, including its end tag, which is what
                // the ReadFrom loop expects before it looks at the next node.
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

        }//SimpleInformationBase

    }
    #pragma warning restore 1591
