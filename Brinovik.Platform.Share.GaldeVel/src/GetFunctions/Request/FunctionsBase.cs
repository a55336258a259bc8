/*
 * Maps a functions element to and from a FunctionCollection of Function children, through either a
 * DOM node (FromXmlNode, ToXmlNode) or a streaming XmlReader/XmlWriter (ReadFrom, WriteTo). Both
 * parse paths build each function child with this node's document and this node as parent, then
 * add it to the collection. Every other attribute and child goes to protected virtual hooks that
 * derived classes override. On the writer path, the output is wrapped between OnAppendAttributes
 * and OnAppendChildNodes.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Xml.Serialization;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetFunctions.Request
{
    [XmlRoot(IsNullable = false)]
    [Serializable]
    public abstract class FunctionsBase : IXmlNode
    {
        /// <summary>
        /// Passed as-is to every Function created while parsing, so those children also get null if
        /// it was never set.
        /// </summary>
        private IXmlDocument _document = null;
        private IXmlNode _parent = null;

        /// <summary>
        /// Created once and never replaced, because Functions has no setter, so parsing twice
        /// appends the second set after the first.
        /// </summary>
        private FunctionCollection _functions = new FunctionCollection();

        public FunctionsBase()
        {
        }

        public FunctionsBase(IXmlDocument document)
        {
            _document = document;
        }

        public FunctionsBase(IXmlDocument document, IXmlNode parent)
        {
            _document = document;
            _parent = parent;
        }

        #region IXmlNode Members

        public virtual void FromXmlNode(XmlNode node)
        {
            if (node == null) throw new ArgumentNullException("node");

            // A new table for each parse call carries the element name under _NodeName to every
            // hook, so overrides can share state within one parse.
            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;
            this.OnBeforeParse(context);

            foreach (XmlAttribute attribute in node.Attributes)
            {
                string name = attribute.Name;

                switch (name)
                {
                    default: OnReadAttribute(attribute.Name, attribute.Value, context); break;
                }
            }

            foreach (XmlNode childNode in node.ChildNodes)
            {

                string name = childNode.Name;

                switch (name)
                {
                    case "function":
                        {
                            Function function = new Function(_document, this);
                            function.FromXmlNode(childNode);
                            _functions.Add(function);
                        }
                        break;

                    // Text, whitespace and comment nodes also land here under names such as #text,
                    // and the default hook drops them.
                    default: OnReadChildNode(childNode, context); break;
                }
            }

            this.OnAfterParse(context);
        }

        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            if (name == null || name.Length < 1) name = "functions";

            XmlElement node;

            // With no document, a new one is made and the element becomes its root; with a
            // document, the element is only created, and the caller must append it.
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

            // The hooks are not called on this path, so content a derived class adds through
            // OnAppendAttributes or OnAppendChildNodes appears only in WriteTo output.
            foreach (Function function in _functions) node.AppendChild(function.ToXmlNode(doc, "function"));

            return node;
        }

        public virtual void ReadFrom(XmlReader reader)
        {
            if (reader == null) throw new ArgumentNullException("reader");

            // Both values must be taken now, because once MoveToNextAttribute puts the reader on
            // an attribute, Name and IsEmptyElement describe that attribute instead.
            bool empty = reader.IsEmptyElement;
            string nodeName = reader.Name;

            Hashtable context = new Hashtable();
            context["_NodeName"] = nodeName;
            this.OnBeforeParse(context);

            while (reader.MoveToNextAttribute())
            {
                string name = reader.Name;

                switch (name)
                {
                    default: OnReadAttribute(reader.Name, reader.Value, context); break;
                }
            }

            // A self-closing element has no children and no end tag, so reading on would consume
            // the parent's following content.
            if (empty)
            {
                OnAfterParse(context);
                return;
            }

            // Example: <functions><function/><x/></functions>: Read lands on function, which is
            // parsed and added; Read lands on x, the hook skips it onto </functions> and sets
            // skip, so no further Read is made and the EndElement check ends the loop.
            bool skip = false;

            while (skip || reader.Read())
            {
                skip = false;

                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    break;
                }

                if (reader.NodeType != XmlNodeType.Element) continue;


                string name = reader.Name;

                switch (name)
                {
                    case "function":
                        {
                            Function function = new Function(_document, this);
                            function.ReadFrom(reader);
                            _functions.Add(function);
                        }
                        break;

                    // An override must leave the reader just past the element it handled, as Skip
                    // does, because skip = true suppresses the next Read.
                    default: OnReadChildNode(reader, context); skip = true; break;
                }
            }

            this.OnAfterParse(context);
        }

        public virtual void WriteTo(XmlWriter writer, string name)
        {
            if (writer == null) throw new ArgumentNullException("writer");
            if (name == null || name.Length < 1) name = "functions";

            writer.WriteStartElement(name);

            // XmlWriter accepts attributes only before any child content, so this hook has to run
            // before the functions are written.
            OnAppendAttributes(writer);

            foreach (Function function in _functions) function.WriteTo(writer, "function");

            OnAppendChildNodes(writer);
            writer.WriteEndElement();
        }

        #endregion

        #region Override Object

        /// <summary>
        /// WriteTo gets a null name, so the tag is functions, with no indentation or declaration;
        /// Close flushes the writer into the builder before it is read.
        /// </summary>
        public override string ToString()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;

            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            XmlWriter writer = XmlWriter.Create(builder, settings);

            this.WriteTo(writer, null);

            writer.Close();
            return builder.ToString();
        }
        #endregion

        protected virtual void OnBeforeParse(Hashtable context) { }

        protected virtual void OnReadAttribute(string name, string value, Hashtable context) { }

        protected virtual void OnReadChildNode(XmlNode node, Hashtable context) { }

        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context) { reader.Skip(); }

        protected virtual void OnAfterParse(Hashtable context) { }

        protected virtual void OnAppendAttributes(XmlWriter writer) { }

        protected virtual void OnAppendChildNodes(XmlWriter writer) { }

        [XmlIgnore]
        public virtual IXmlDocument Document
        {
            get { return _document; }
            set { _document = value; }
        }

        [XmlIgnore]
        public virtual IXmlNode Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        public FunctionCollection Functions
        {
            get { return _functions; }
        }
    }
}
