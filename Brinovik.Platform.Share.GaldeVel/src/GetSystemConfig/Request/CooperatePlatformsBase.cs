    #pragma warning disable 1591
    using System;
    using System.Xml;
    using System.Collections;
    using System.Text;
    using Kumaraji.Xml.Stxd;


    namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Request
    {

        /// <summary>
        /// Base for the cooperate-platforms request element. Version is its only attribute and is
        /// optional on both parse and write.
        /// </summary>
        [Serializable]
        public abstract class CooperatePlatformsBase : IXmlNode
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

            public string Version
            {
                get { return _version; }
                set { _version = value; }
            }


            #region Internal Members

            IXmlDocument _document = null;
            IXmlNode _parent = null;
            string _version = null;

            #endregion


            /// <summary>
            /// Initialize a new instance of <see cref="CooperatePlatformsBase"/> class.
            /// </summary>
            public CooperatePlatformsBase() { }

            /// <summary>
            /// Initialize a new instance of <see cref="CooperatePlatformsBase"/> class.
            /// </summary>
            /// <param name="document"></param>
            public CooperatePlatformsBase(IXmlDocument document) { _document = document; }

            /// <summary>
            /// Initialize a new instance of <see cref="CooperatePlatformsBase"/> class.
            /// </summary>
            /// <param name="document"></param>
            /// <param name="parent"></param>
            public CooperatePlatformsBase(IXmlDocument document, IXmlNode parent) { _document = document; _parent = parent; }


            /// <summary>
            /// Deserializes the object from a <see cref="XmlNode"/>.
            /// </summary>
            /// <param name="node"></param>
            public virtual void FromXmlNode(XmlNode node)
            {
                if (node == null) throw new ArgumentNullException("node");

                // A new table is made per parse and handed to every hook. "_NodeName" carries the
                // element name.
                Hashtable context = new Hashtable();
                context["_NodeName"] = node.Name;

                OnBeforeParse(context);

                // A missing version leaves _version unchanged, so it stays null on a fresh
                // instance and keeps any earlier value otherwise.
                foreach (XmlAttribute att in node.Attributes)
                {
                    switch (att.Name)
                    {
                        case "version": _version = att.Value; break;
                        default:
                            // Attributes other than version are passed to the hook, which ignores
                            // them by default.
                            OnReadAttribute(att.Name, att.Value, context);
                            break;
                    }
                }

                // Every child node, including text, goes to the hook, which ignores it by default.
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
                if (string.IsNullOrEmpty(name)) name = "cooperate-platforms";
                XmlElement node;
                // Only a document created here receives the element as its root. A caller-supplied
                // document gets an element the caller must append.
                if (doc == null)
                {
                    doc = new XmlDocument();
                    node = doc.CreateElement(name);
                    doc.AppendChild(node);
                }
                else
                    node = doc.CreateElement(name);

                // Hooks are not called on this path, so subclass attributes and children appear
                // only in WriteTo output.
                DomHelper.AddAttribute(node, "version", TypeConvert.ToString(_version), null);

                return node;
            }

            /// <summary>
            /// Deserializes the object from a <see cref="XmlReader"/>.
            /// </summary>
            /// <param name="reader"></param>
            public virtual void ReadFrom(XmlReader reader)
            {
                if (reader == null) throw new ArgumentNullException("reader");

                // Saved before the attribute loop. On an attribute, Name gives the attribute's
                // name and IsEmptyElement is false.
                bool isEmptyElement = reader.IsEmptyElement;
                string name = reader.Name;

                Hashtable context = new Hashtable();
                context["_NodeName"] = name;

                OnBeforeParse(context);

                while (reader.MoveToNextAttribute())
                {
                    switch (reader.Name)
                    {
                        case "version": _version = reader.Value; break;
                        default:
                            OnReadAttribute(reader.Name, reader.Value, context);
                            break;
                    }
                }


                // A self-closing element has no end tag, so the child loop is skipped to avoid
                // reading into the next sibling.
                if (isEmptyElement)
                {
                    OnAfterParse(context);
                    return;
                }

                bool readed = false;
                // After the hook the reader is already on the next node. The readed flag prevents
                // a Read that would skip it.
                while (readed || reader.Read())
                {
                    readed = false;
                    // The loop ends on this element's end tag, which is left unconsumed.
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
            /// 写到xml树文件
            /// </summary>
            /// <param name="writer"></param>
            /// <param name="name"></param>
            public virtual void WriteTo(XmlWriter writer, string name)
            {
                if (writer == null) throw new ArgumentNullException("writer");
                if (string.IsNullOrEmpty(name)) name = "cooperate-platforms";
                writer.WriteStartElement(name);

                XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(_version), null);
                // Attributes must be written before any child content, or XmlWriter throws.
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
                // No indentation or declaration is written. Close flushes the output into sb
                // before ToString reads it.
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
                // Overrides must leave the reader past the whole child, as Skip does, because
                // ReadFrom does not call Read again.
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

        }//CooperatePlatformsBase

        /// <summary>
        /// Concrete type that adds nothing. Its constructors only forward to the base.
        /// </summary>
        [Serializable]
        public class CooperatePlatforms : CooperatePlatformsBase
        {
            public CooperatePlatforms() : base() { }
            public CooperatePlatforms(IXmlDocument document) : base(document) { }
            public CooperatePlatforms(IXmlDocument document, IXmlNode parent) : base(document, parent) { }

        }//CooperatePlatforms

    }
    #pragma warning restore 1591
