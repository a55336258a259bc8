/*
 * Maps one XML element to and from an object with four required attributes: a dial enforcement
 * type string, a DHCP flag and two DHCP address strings. It works through either a DOM node or a
 * forward XmlReader and XmlWriter. Both read paths run in the same order: OnBeforeParse, the
 * attributes, a check that all four known attributes appeared, the child nodes, then OnAfterParse.
 * One context table holding the element name is passed to every hook of a parse. Unknown
 * attributes and every child go to protected hooks, so a subclass can extend the format;
 * AdslSuppost is the concrete type and adds only constructors.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ClientSetting
{
    /// <summary>
    /// Document and Parent are only stored for callers; none of the parse or write methods shown
    /// here read them.
    /// </summary>
    [Serializable]
    public abstract class AdslSuppostBase : IXmlNode
    {
        #region Instance vars

        private IXmlDocument _document;
        private IXmlNode _parent;
        private string _dialEnforceType;
        private bool _suppostDhcp;
        private string _dhcpMasterIp;
        private string _dhcpSlaverIp;
 
        #endregion

        #region Properties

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

        public string DialEnforceType
        {
            get { return _dialEnforceType; }
            set { _dialEnforceType = value; }
        }

        public bool SuppostDhcp
        {
            get { return _suppostDhcp; }
            set { _suppostDhcp = value; }
        }

        public string DhcpMasterIp
        {
            get { return _dhcpMasterIp; }
            set { _dhcpMasterIp = value; }
        }

        public string DhcpSlaverIp
        {
            get { return _dhcpSlaverIp; }
            set { _dhcpSlaverIp = value; }
        }

       
        #endregion

        #region Constructors

        public
		AdslSuppostBase()
		{
		}

		public
		AdslSuppostBase(IXmlDocument document)
		{
			_document = document;
		}

		public
		AdslSuppostBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}

        #endregion

        #region Methods

        public virtual void
        FromXmlNode(XmlNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            // The context is created fresh for each parse and lives only for that call. Hooks may
            // add their own keys beside _NodeName to carry state from attribute and child
            // callbacks to OnAfterParse.
            Hashtable context = new Hashtable();
            context["_NodeName"] = node.Name;
            OnBeforeParse(context);


            // The presence flags are tested only after every attribute has been handled. So when
            // one attribute is missing, the fields for those that were present have already been
            // overwritten before the exception is thrown.
            bool dialEnforceTypeReaded = false;
            bool suppostDhcpReaded = false;
            bool dhcpMasterIpReaded = false;
            bool dhcpSlaverIpReaded = false;

            foreach (XmlAttribute attr in node.Attributes)
            {
                // Any exception from a branch is rethrown as an invalid-attribute error naming the
                // element, attribute and value, with the original as the inner exception. This
                // includes a bool.Parse failure and anything thrown by OnReadAttribute.
                try
                {
                    switch (attr.Name)
                    {
                        case "dial-enforce-type": _dialEnforceType = attr.Value; dialEnforceTypeReaded = true; break;
                        // bool.Parse accepts true or false in any letter case, with surrounding
                        // whitespace; values such as 1 or yes throw and are wrapped by the catch
                        // below.
                        case "suppost-dhcp": _suppostDhcp = bool.Parse(attr.Value); suppostDhcpReaded = true; break;
                        case "dhcp-master-ip": _dhcpMasterIp = attr.Value; dhcpMasterIpReaded = true; break;
                        case "dhcp-slaver-ip": _dhcpSlaverIp = attr.Value; dhcpSlaverIpReaded = true; break;
                        default: OnReadAttribute(attr.Name, attr.Value, context); break;
                    }
                }
                catch (Exception exp)
                {
                    throw StxdParsingException.CreateInvalidAttribute(node.Name, attr.Name, attr.Value, exp);
                }
            }
            
            if (!dialEnforceTypeReaded) { throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "dial-enforce-type"); }
            if (!suppostDhcpReaded) { throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "suppost-dhcp"); }
            if (!dhcpMasterIpReaded) { throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "dhcp-master-ip"); }
            if (!dhcpSlaverIpReaded) { throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "dhcp-slaver-ip"); }


            // Every child node, including text, whitespace and comments, goes to OnReadChildNode,
            // whose default does nothing, so children are ignored unless a subclass overrides it.
            foreach (XmlNode child in node.ChildNodes)
            {
                switch (child.Name)
                {
                    default: OnReadChildNode(child, context); break;
                }
            }

            OnAfterParse(context);
        }

        /// <summary>
        /// With a null document, a new document is created and the element becomes its root. With a
        /// given document, the element is created but not appended, so the caller must insert it.
        /// The append hooks are not called here, so only the four fields appear in this output.
        /// </summary>
        public virtual XmlNode
        ToXmlNode(XmlDocument doc, string name)
        {
            // A null or empty name falls back to adsl-suppost; WriteTo uses the same default.
            if (name == null || name.Length < 1)
            {
                name = "adsl-suppost";
            }

            XmlElement elem;

            if (doc == null)
            {
                doc = new XmlDocument();
                elem = doc.CreateElement(name);
                doc.AppendChild(elem);
            }
            else
            {
                elem = doc.CreateElement(name);
            }

            DomHelper.AddAttribute(elem, "dial-enforce-type", TypeConvert.ToString(_dialEnforceType));
            DomHelper.AddAttribute(elem, "suppost-dhcp", TypeConvert.ToString(_suppostDhcp));
            DomHelper.AddAttribute(elem, "dhcp-master-ip", TypeConvert.ToString(_dhcpMasterIp));
            DomHelper.AddAttribute(elem, "dhcp-slaver-ip", TypeConvert.ToString(_dhcpSlaverIp));
            

            return elem;
        }

        public virtual void
        ReadFrom(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // IsEmptyElement and Name are captured while the reader is still on the element.
            // MoveToNextAttribute moves it onto attribute nodes, where both properties describe
            // the attribute instead.
            bool isEmptyElement = reader.IsEmptyElement;

            string name = reader.Name;

            Hashtable context = new Hashtable();
            context["_NodeName"] = name;
            OnBeforeParse(context);


            bool dialEnforceTypeReaded = false;
            bool suppostDhcpReaded = false;
            bool dhcpMasterIpReaded = false;
            bool dhcpSlaverIpReaded = false;


            while (reader.MoveToNextAttribute())
            {
                try
                {
                    switch (reader.Name)
                    {
                        case "dial-enforce-type": _dialEnforceType = reader.Value; dialEnforceTypeReaded = true; break;
                        case "suppost-dhcp": _suppostDhcp = bool.Parse(reader.Value); suppostDhcpReaded = true; break;
                        case "dhcp-master-ip": _dhcpMasterIp = reader.Value; dhcpMasterIpReaded = true; break;
                        case "dhcp-slaver-ip": _dhcpSlaverIp = reader.Value; dhcpSlaverIpReaded = true; break;
                        default: OnReadAttribute(reader.Name, reader.Value, context); break;
                    }
                }
                catch (Exception exp)
                {
                    // The element name captured earlier is used, because reader.Name here is the
                    // current attribute's name.
                    throw StxdParsingException.CreateInvalidAttribute(name, reader.Name, reader.Value, exp);
                }
            }

            if (!dialEnforceTypeReaded) { throw StxdParsingException.CreateAbsenceOfAttribute(name, "dial-enforce-type"); }
            if (!suppostDhcpReaded) { throw StxdParsingException.CreateAbsenceOfAttribute(name, "suppost-dhcp"); }
            if (!dhcpMasterIpReaded) { throw StxdParsingException.CreateAbsenceOfAttribute(name, "dhcp-master-ip"); }
            if (!dhcpSlaverIpReaded) { throw StxdParsingException.CreateAbsenceOfAttribute(name, "dhcp-slaver-ip"); }
            

            // An empty element has no content or end tag to read. The reader is left on its last
            // attribute, or on the element when it has none.
            if (isEmptyElement)
            {
                OnAfterParse(context);
                return;
            }

            // The child handler leaves the reader on the node after the child, so skipReadOnce
            // stops the next Read from stepping over it. Example: for <adsl-suppost
            // ...><a/><b/></adsl-suppost>, Read reaches a and the skip lands on b. The loop then
            // tests b without reading, the next skip lands on the end tag, and the loop breaks.
            bool skipReadOnce = false;

            while (skipReadOnce || reader.Read())
            {
                skipReadOnce = false;

                // Each child is consumed whole by the handler, so the first end tag met here is
                // this element's own; the reader stops on it rather than past it.
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    break;
                }
                else if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        default: OnReadChildNode(reader, context); skipReadOnce = true; break;
                    }
                }
            }

            OnAfterParse(context);
        }

        public virtual void
        WriteTo(XmlWriter writer, string name)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            if (name == null || name.Length < 1)
            {
                name = "adsl-suppost";
            }

            writer.WriteStartElement(name);

            XmlWriterHelper.AddAttribute(writer, "dial-enforce-type", TypeConvert.ToString(_dialEnforceType));
            XmlWriterHelper.AddAttribute(writer, "suppost-dhcp", TypeConvert.ToString(_suppostDhcp));
            XmlWriterHelper.AddAttribute(writer, "dhcp-master-ip", TypeConvert.ToString(_dhcpMasterIp));
            XmlWriterHelper.AddAttribute(writer, "dhcp-slaver-ip", TypeConvert.ToString(_dhcpSlaverIp));

            // Extra attributes must be written before OnAppendChildNodes, because an XmlWriter
            // cannot add attributes to an element once child content has started.
            OnAppendAttributes(writer);
            OnAppendChildNodes(writer);

            writer.WriteEndElement();
        }

        public override string
        ToString()
        {
            // Returns the element, named adsl-suppost, on one line with no XML declaration. Close
            // flushes the writer into the StringBuilder before it is read.
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;

            StringBuilder sb = new StringBuilder();

            XmlWriter writer = XmlWriter.Create(sb, settings);

            WriteTo(writer, null);

            writer.Close();

            return sb.ToString();
        }

        protected virtual void OnBeforeParse(Hashtable context) { }
        protected virtual void OnReadAttribute(string name, string value, Hashtable context) { }
        protected virtual void OnReadChildNode(XmlNode node, Hashtable context) { }
        /// <summary>
        /// The reader overload skips the whole child by default. An override must also leave the
        /// reader past the child, or ReadFrom will see the same element again or lose its place.
        /// </summary>
        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context) { reader.Skip(); }
        protected virtual void OnAfterParse(Hashtable context) { }
        protected virtual void OnAppendAttributes(XmlWriter writer) { }
        protected virtual void OnAppendChildNodes(XmlWriter writer) { }

        #endregion
    }

    /// <summary>
    /// Concrete type whose constructors only forward to the base.
    /// </summary>
    [Serializable]
    public class AdslSuppost : AdslSuppostBase
    {
        #region Constructors

        public
        AdslSuppost()
        {
        }

        public
        AdslSuppost( IXmlDocument document )
            : base( document )
        {
        }

        public
        AdslSuppost( IXmlDocument document, IXmlNode parent )
            : base( document, parent )
        {
        }

        #endregion
    }
}
