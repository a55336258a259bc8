    #pragma warning disable 1591
    using System;
    using System.Xml;
    using System.Collections;
    using System.Text;
    using Kumaraji.Xml.Stxd;


    namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
    {

        /// <summary>
        /// Base for the pay-block-address element. It carries one optional url attribute and has
        /// parse and write hooks that subclasses override to handle anything else.
        /// </summary>
        [Serializable]
        public abstract class PayBlockAddressBase : IXmlNode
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
            /// Initialize a new instance of <see cref="PayBlockAddressBase"/> class.
            /// </summary>
            public PayBlockAddressBase() { }

            /// <summary>
            /// Initialize a new instance of <see cref="PayBlockAddressBase"/> class.
            /// </summary>
            /// <param name="document"></param>
            public PayBlockAddressBase(IXmlDocument document) { _document = document; }

            /// <summary>
            /// Initialize a new instance of <see cref="PayBlockAddressBase"/> class.
            /// </summary>
            /// <param name="document"></param>
            /// <param name="parent"></param>
            public PayBlockAddressBase(IXmlDocument document, IXmlNode parent) { _document = document; _parent = parent; }


            /// <summary>
            /// Deserializes the object from a <see cref="XmlNode"/>.
            /// </summary>
            /// <param name="node"></param>
            public virtual void FromXmlNode(XmlNode node)
            {
                if (node == null) throw new ArgumentNullException("node");

                // A fresh scratch table is made for each parse and passed to every hook.
                // "_NodeName" holds the element name so overrides can tell which element they are
                // in.
                Hashtable context = new Hashtable();
                context["_NodeName"] = node.Name;

                OnBeforeParse(context);

                // If the url attribute is absent, _url keeps its previous value. Parsing again
                // into a used instance does not clear it.
                foreach (XmlAttribute att in node.Attributes)
                {
                    switch (att.Name)
                    {
                        case "url": _url = att.Value; break;
                        default:
                            // Any attribute other than url goes to the hook, and the default hook
                            // ignores it.
                            OnReadAttribute(att.Name, att.Value, context);
                            break;
                    }
                }

                // Every child node, including text and comments, goes to the hook, and the default
                // hook ignores all of them.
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
                if (string.IsNullOrEmpty(name)) name = "pay-block-address";
                XmlElement node;
                // With no document, a new one is created and the element becomes its root. With a
                // given document, the element is only created and the caller must append it.
                if (doc == null)
                {
                    doc = new XmlDocument();
                    node = doc.CreateElement(name);
                    doc.AppendChild(node);
                }
                else
                    node = doc.CreateElement(name);

                // The hooks are not called here. Anything a subclass adds through
                // OnAppendAttributes or OnAppendChildNodes appears only in WriteTo output.
                DomHelper.AddAttribute(node, "url", TypeConvert.ToString(_url), null);

                return node;
            }

            /// <summary>
            /// Deserializes the object from a <see cref="XmlReader"/>.
            /// </summary>
            /// <param name="reader"></param>
            public virtual void ReadFrom(XmlReader reader)
            {
                if (reader == null) throw new ArgumentNullException("reader");

                // Both values are saved before the attribute loop. Once the reader sits on an
                // attribute, Name is that attribute's name and IsEmptyElement is false.
                bool isEmptyElement = reader.IsEmptyElement;
                string name = reader.Name;

                Hashtable context = new Hashtable();
                context["_NodeName"] = name;

                OnBeforeParse(context);

                while (reader.MoveToNextAttribute())
                {
                    switch (reader.Name)
                    {
                        case "url": _url = reader.Value; break;
                        default:
                            OnReadAttribute(reader.Name, reader.Value, context);
                            break;
                    }
                }


                // A self-closing element has no end tag, so reading on would consume content that
                // belongs to the following sibling.
                if (isEmptyElement)
                {
                    OnAfterParse(context);
                    return;
                }

                bool readed = false;
                // After the hook the reader already sits on the next node. The readed flag skips
                // the Read call, which would otherwise jump over a sibling.
                while (readed || reader.Read())
                {
                    readed = false;
                    // The loop stops on this element's own end tag without consuming it.
                    if (reader.NodeType == XmlNodeType.EndElement) break;
                    // Text, whitespace and comments between children are ignored.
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
                if (string.IsNullOrEmpty(name)) name = "pay-block-address";
                writer.WriteStartElement(name);

                XmlWriterHelper.AddAttribute(writer, "url", TypeConvert.ToString(_url), null);
                // The attribute hook must run before the child hook, because XmlWriter rejects
                // attributes once element content has been written.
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
                // There is no indentation and no XML declaration, so the result is a single-line
                // fragment.
                XmlWriter writer = XmlWriter.Create(sb, ws);
                WriteTo(writer, null);
                // Close flushes buffered output into sb before it is read.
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
                // Overrides must leave the reader past the whole child element, as Skip does,
                // because ReadFrom does not advance after this call.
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

        }//PayBlockAddressBase

        /// <summary>
        /// Concrete type with no extra behaviour. Its constructors only forward to the base.
        /// </summary>
        [Serializable]
        public class PayBlockAddress : PayBlockAddressBase
        {
            public PayBlockAddress() : base() { }
            public PayBlockAddress(IXmlDocument document) : base(document) { }
            public PayBlockAddress(IXmlDocument document, IXmlNode parent) : base(document, parent) { }

        }//PayBlockAddress

    }
    #pragma warning restore 1591
