/*
 * Models a request root element that holds optional client, user-account and validate-code
 * children, and acts as both the document and a node. The parameterless constructor makes the
 * object its own document. During parsing, each known child is built with that document and this
 * object as parent and then parses itself, so the tree shares one document. Load and LoadXml
 * position an XmlTextReader on the root before calling ReadFrom. ToXmlNode, ToXmlDocument, WriteTo
 * and ToString save the tree, using "request" as the default element name. Unrecognised attributes
 * and children reach the protected hooks.
 */
namespace Brinovik.Platform.Share.GaldeVel.RegisterAccount.Request
{
    [System.Serializable]
    public abstract class RequestBase : Kumaraji.Xml.Stxd.IXmlDocument, Kumaraji.Xml.Stxd.IXmlNode
    {
        private Kumaraji.Xml.Stxd.IXmlDocument _document = null;
        private Kumaraji.Xml.Stxd.IXmlNode _parent = null;

        /// <summary>
        /// Each child is optional. A null child is omitted on output, and a parse replaces a child
        /// only when the matching element appears.
        /// </summary>
        private Client _client;
        private UserAccount _userAccount;
        private ValidateCode _validateCode;

        public virtual Kumaraji.Xml.Stxd.IXmlDocument Document
        {
            get { return _document; }
            set { _document = value; }
        }

        public virtual Kumaraji.Xml.Stxd.IXmlNode Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        public Client Client
        {
            get { return _client; }
            set { _client = value; }
        }

        public UserAccount UserAccount
        {
            get { return _userAccount; }
            set { _userAccount = value; }
        }

        public ValidateCode ValidateCode
        {
            get { return _validateCode; }
            set { _validateCode = value; }
        }


        /// <summary>
        /// Makes this instance the root document, so children created during parsing receive it as
        /// their Document.
        /// </summary>
        public RequestBase()
        {
            _document = this;
        }


        public RequestBase(Kumaraji.Xml.Stxd.IXmlDocument document)
        {
            _document = document;
        }

        public RequestBase(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent)
        {
            _document = document;
            _parent = parent;
        }

        /// <summary>
        /// All of this element's own attributes are passed to OnReadAttribute. If a child name
        /// appears twice, a new object is built each time and the last one wins. Other child nodes,
        /// text and comments included, go to OnReadChildNode.
        /// </summary>
        public virtual void FromXmlNode(System.Xml.XmlNode node)
        {
            if (node == null) throw new System.ArgumentNullException("node");
            System.Collections.Hashtable context = new System.Collections.Hashtable();
            context[("_NodeName")] = node.Name;
            OnBeforeParse(context);

            foreach (System.Xml.XmlAttribute attr in node.Attributes)
            {
                switch (attr.Name)
                {

                    default: OnReadAttribute(attr.Name, attr.Value, context); break;
                }
            }


            foreach (System.Xml.XmlNode childNode in node.ChildNodes)
            {
                switch (childNode.Name)
                {
                    case "client": _client = new Client(_document, this); _client.FromXmlNode(childNode); break;
                    case "user-account": _userAccount = new UserAccount(_document, this); _userAccount.FromXmlNode(childNode); break;
                    case "validate-code": _validateCode = new ValidateCode(_document, this); _validateCode.FromXmlNode(childNode); break;

                    default: OnReadChildNode(childNode, context); break;
                }
            }
            OnAfterParse(context);
        }

        /// <summary>
        /// Children are appended in the order client, user-account, validate-code, each built
        /// against the same doc so it belongs to it. Null children are left out.
        /// </summary>
        public virtual System.Xml.XmlNode ToXmlNode(System.Xml.XmlDocument doc, string name)
        {
            if (name == null || name.Length < 1) name = "request";
            System.Xml.XmlElement element = null;
            if (doc == null)
            {
                doc = new System.Xml.XmlDocument();
                element = doc.CreateElement(name);
                doc.AppendChild(element);
            }
            else
            {
                element = doc.CreateElement(name);
            }



            if (_client != null) element.AppendChild(_client.ToXmlNode(doc, "client"));

            if (_userAccount != null) element.AppendChild(_userAccount.ToXmlNode(doc, "user-account"));

            if (_validateCode != null) element.AppendChild(_validateCode.ToXmlNode(doc, "validate-code"));
            return element;
        }

        /// <summary>
        /// ToXmlNode receives the document, so it returns an unattached element, which is appended
        /// here as the root.
        /// </summary>
        public virtual System.Xml.XmlDocument ToXmlDocument()
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.AppendChild(ToXmlNode(doc, null));
            return doc;
        }

        public virtual void ReadFrom(System.Xml.XmlReader reader)
        {
            if (reader == null) throw new System.ArgumentNullException("reader");
            // Read before the attribute loop, which moves the reader onto attributes.
            bool isEmptyElement = reader.IsEmptyElement;
            string nodeName = reader.Name;
            System.Collections.Hashtable context = new System.Collections.Hashtable();
            context[("_NodeName")] = nodeName;
            OnBeforeParse(context);

            while (reader.MoveToNextAttribute())
            {

                switch (reader.Name)
                {

                    default: OnReadAttribute(reader.Name, reader.Value, context); break;
                }
            }

            if (isEmptyElement)
            {
                OnAfterParse(context);
                return;
            }

            // A known child's ReadFrom leaves the reader inside that child: on its end tag, or on
            // the element or an attribute when it is empty. The next Read then moves past it, so
            // only the skipped default case sets skip. Example:
            // <request><client/><other/></request> stores client, skips other, then stops at
            // </request>.
            bool skip = false;
            while (skip || reader.Read())
            {
                skip = false;
                if (reader.NodeType == System.Xml.XmlNodeType.EndElement)
                {
                    break;
                }
                else if (reader.NodeType != System.Xml.XmlNodeType.Element) { continue; }

                switch (reader.Name)
                {
                    case "client":_client = new Client(_document, this); _client.ReadFrom(reader); break;
                    case "user-account":_userAccount = new UserAccount(_document, this); _userAccount.ReadFrom(reader); break;
                    case "validate-code":_validateCode = new ValidateCode(_document, this); _validateCode.ReadFrom(reader); break;

                    default: OnReadChildNode(reader, context); skip = true; break;
                }
            }

            OnAfterParse(context);

        }

        public virtual void WriteTo(System.Xml.XmlWriter writer, string name)
        {
            if (writer == null) throw new System.ArgumentNullException("writer");
            if (name == null || name.Length < 1) name = "request";
            writer.WriteStartElement(name);

            // Called right after the start tag and before any child is written, because attributes
            // cannot follow child content.
            OnAppendAttributes(writer);


            // Children are written in the fixed order client, user-account, validate-code, each
            // under its element name, followed by any subclass children.
            if (_client != null) _client.WriteTo(writer, "client");
            if (_userAccount != null) _userAccount.WriteTo(writer, "user-account");
            if (_validateCode != null) _validateCode.WriteTo(writer, "validate-code");

            OnAppendChildNodes(writer);

            writer.WriteEndElement();
        }

        public virtual void Load(System.IO.Stream stream)
        {
            // With XmlResolver set to null, external resources such as a DTD are not fetched.
            // MoveToContent skips the declaration, whitespace and comments to land on the root
            // element that ReadFrom expects. The reader is not closed here, so the stream stays
            // with the caller.
            System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(stream);
            reader.XmlResolver = null;
            reader.MoveToContent();
            ReadFrom(reader);
        }

        public virtual void Load(string fileName)
        {
            // Opens the file read-only, lets other readers share it, and uses a 1,048,576-byte
            // buffer. The finally block closes the XmlTextReader even if parsing throws, and the
            // using block then disposes the stream.
            using (System.IO.FileStream fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 1024 * 1024))
            {
                System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(fileStream);
                try
                {
                    reader.XmlResolver = null;
                    reader.MoveToContent();
                    ReadFrom(reader);
                }
                finally
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Follows the same steps as the stream overload; the TextReader belongs to the caller and
        /// is not closed here.
        /// </summary>
        public virtual void Load(System.IO.TextReader txtReader)
        {
            System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(txtReader);
            reader.XmlResolver = null;
            reader.MoveToContent();
            ReadFrom(reader);
        }

        /// <summary>
        /// Parses an XML string through a StringReader, with the same resolver and positioning
        /// steps as Load.
        /// </summary>
        public virtual void LoadXml(string xml)
        {
            System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(new System.IO.StringReader(xml));
            reader.XmlResolver = null;
            reader.MoveToContent();
            ReadFrom(reader);
        }

        public override string ToString()
        {
            System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Compact output with no declaration; Close flushes into sb before it is read.
            System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(sb, settings);
            WriteTo(writer, null);
            writer.Close();
            return sb.ToString();
        }


        protected virtual void OnBeforeParse(System.Collections.Hashtable context) { }
        protected virtual void OnReadAttribute(string name, string value, System.Collections.Hashtable context) { }
        protected virtual void OnReadChildNode(System.Xml.XmlNode node, System.Collections.Hashtable context) { }
        /// <summary>
        /// The streaming default skips the unknown child's subtree; ReadFrom then avoids a further
        /// Read through its skip flag.
        /// </summary>
        protected virtual void OnReadChildNode(System.Xml.XmlReader reader, System.Collections.Hashtable context) { reader.Skip(); }
        protected virtual void OnAfterParse(System.Collections.Hashtable context) { }

        protected virtual void OnAppendAttributes(System.Xml.XmlWriter writer) { }
        protected virtual void OnAppendChildNodes(System.Xml.XmlWriter writer) { }

    }
}
