namespace VelleRa.ExtensionSetting
{
 #region Using Directives

using System;
using System.Xml;
using System.IO;
using Kumaraji.Xml.Stxd;
#endregion

/// <summary>
/// Represents the base class of &lt;allow-url&gt; elements.
/// </summary>
[Serializable]
public abstract class AllowUrlBase : IXmlNode
{
    #region Private Members
    private IXmlDocument _document;
    private IXmlNode _parent;
    #endregion

    #region Protected Members
    /// <summary>
    /// This is created with the instance, so Allows is never null. Parsing only appends to it, so
    /// parsing twice into one instance adds the entries again.
    /// </summary>
    private AllowCollection _allows
        = new AllowCollection();
    #endregion

    #region IXmlNode Members
    /// <summary>Gets or sets the document that contains this node.</summary>
    public virtual IXmlDocument Document
    {
    get { return _document; }
    set { _document = value; }
    }

    /// <summary>Gets or sets the direct parent node.</summary>
    public virtual IXmlNode Parent
    {
    get { return _parent; }
    set { _parent = value; }
    }
    #endregion

    #region Public Properties
    /// <summary>Gets the collection of &lt;allow&gt; elements.</summary>
    public AllowCollection Allows
    {
    get { return _allows; }
    }
    #endregion

    #region Public Methods

    /// <summary>Initializes a new instance of the AllowUrlBase class.</summary>
    public AllowUrlBase()
    {
    }

    /// <summary>Initializes a new instance of the AllowUrlBase class.</summary>
    /// <param name="document">The document that contains this.</param>
    public AllowUrlBase(IXmlDocument document)
    {
    _document = document;
    }

    /// <summary>Initializes a new instance of the AllowUrlBase class.</summary>
    /// <param name="document">The document that contains this.</param>
    /// <param name="parent">The direct parent node.</param>
    public AllowUrlBase(IXmlDocument document, IXmlNode parent)
    {
    _document = document;
    _parent = parent;
    }

    /// <summary>Fills this instance from the XML node that represents it.</summary>
    /// <param name="node">XML node.</param>
    public virtual void FromXmlNode(XmlNode node)
    {
    if (node == null)
        throw new ArgumentNullException("node");

    // Initialize context for child nodes
    System.Collections.Hashtable context
        = new System.Collections.Hashtable();
    // Hooks get the element name through this key, because the element's name is not checked.
    context["_NodeName"] = node.Name;

    // Before parsing
    this.OnBeforeParse(context);

    // For each attribute...
    foreach (XmlAttribute attrib in node.Attributes)
    {
        // The base element defines no attributes of its own, so every attribute goes to
        // OnReadAttribute.
        switch (attrib.Name)
        {
        default:
        {
            this.OnReadAttribute(attrib.Name, attrib.Value, context);
            break;
        }
        }
    }

    // For each child node...
    foreach (XmlNode childNode in node.ChildNodes)
    {
        // Only <allow> children are kept. Every other child, including text, whitespace and
        // comment nodes, goes to OnReadChildNode, which ignores it by default.
        switch (childNode.Name)
        {
        case "allow":
        {
            Allow elem = new Allow(_document, this);
            elem.FromXmlNode(childNode);
            _allows.Add(elem);
            break;
        }
        default:
        {
            this.OnReadChildNode(childNode, context);
            break;
        }
        }
    }

    // After all
    this.OnAfterParse(context);
    }

    /// <summary>Exports this instance into an XML node.</summary>
    /// <param name="doc">The document. In this version, this can be any
    /// Empty one.</param>
    /// <param name="name">Name of the element. Null for 'allow-url'.</param>
    /// <returns>The element.</returns>
    public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
    {
    if (name == null || name.Length < 1)
        name = "allow-url";
    XmlElement elem;

    // With no document, a new one is created and the element becomes its root. With a given
    // document, the element is created but not inserted, so the caller has to append it.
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

    // Only <allow> children are exported here. Unlike WriteTo, OnAppendAttributes and
    // OnAppendChildNodes are not called, so subclass data does not appear in this element.
    foreach (Allow childNode in _allows)
        elem.AppendChild(childNode.ToXmlNode(doc, "allow"));

    return elem;
    }

    /// <summary>Reads this instance from an XML reader.</summary>
    /// <param name="reader">XML reader.</param>
    public virtual void ReadFrom(XmlReader reader)
    {
    if (reader == null)
        throw new ArgumentNullException("reader");

    // We need this at the end.
    bool isEmpty = reader.IsEmptyElement;

    // Save the name of this node.
    string xmlName = reader.Name;

    // Initialize context for child nodes
    System.Collections.Hashtable context
        = new System.Collections.Hashtable();
    context["_NodeName"] = xmlName;

    // Before parsing
    this.OnBeforeParse(context);

    // Read attributes
    while (reader.MoveToNextAttribute())
    {
        switch (reader.Name)
        {
        default:
        {
            this.OnReadAttribute(reader.Name, reader.Value, context);
            break;
        }
        }
    }

    // Don't bother if the '<allow-url />' is self-closing element.
    if (isEmpty)
    {
        // A self-closing element has no content or end tag, so reading further would consume the
        // parent's following nodes. OnAfterParse still runs so subclasses see the same hook
        // sequence.
        this.OnAfterParse(context);
        return;
    }

    // Read child nodes
    bool skipReading = false;
    // OnReadChildNode(XmlReader) leaves the reader on the node after the child, so when
    // skipReading is set the loop inspects that node instead of calling Read() and losing it.
    while (skipReading || reader.Read())
    {
        skipReading = false;

        // For </allow-url>, cancel reading.
        if (reader.NodeType == XmlNodeType.EndElement)
            break;

        // Read...
        switch (reader.NodeType)
        {
        case XmlNodeType.Element:
        {
            switch (reader.Name)
            {
            case "allow":
            {
                Allow elem = new Allow(_document, this);
                // skipReading stays false after this branch, so the next Read() advances from
                // wherever Allow.ReadFrom left the reader.
                elem.ReadFrom(reader);
                _allows.Add(elem);
                break;
            }
            default:
            {
                this.OnReadChildNode(reader, context);
                skipReading = true; // Because it is already read.
                break;
            }
            }
            break;
        }
        }
    }

    // After all
    this.OnAfterParse(context);
    }

    /// <summary>Exports this instance to an XML writer at the current
    /// position.</summary>
    /// <remarks>This method only generates an element containing children.
    /// Make sure that <see cref="XmlWriter.WriteStartDocument()"/> is called
    /// before using this method.</remarks>
    /// <param name="writer">XML writer.</param>
    /// <param name="name">Name of the element. Null for 'allow-url'.</param>
    public virtual void WriteTo(XmlWriter writer, string name)
    {
    if (writer == null)
        throw new ArgumentNullException("writer");
    if (name == null || name.Length < 1)
        name = "allow-url";

    // <_node_name_>
    writer.WriteStartElement(name);

    // XML attributes
    this.OnAppendAttributes(writer);

    // XML child nodes (line breaks will be added in child implementations)
    foreach (Allow childNode in _allows)
        childNode.WriteTo(writer, "allow");
    // Subclass child nodes always follow all <allow> elements. OnAppendAttributes has to run
    // before both, because XmlWriter rejects attributes once element content has been written.
    this.OnAppendChildNodes(writer);

    // Close the element.
    writer.WriteEndElement();
    }

    /// <summary>Gets the XML string that represents this instance.</summary>
    /// <returns>The XML string.</returns>
    public override string ToString()
    {
    System.Xml.XmlWriterSettings settings
        = new XmlWriterSettings();
    settings.Indent = false;
    // The string holds only the element markup, with no XML declaration.
    settings.OmitXmlDeclaration = true;

    System.Text.StringBuilder sb
        = new System.Text.StringBuilder();
    XmlWriter writer
        = System.Xml.XmlWriter.Create(sb, settings);

    this.WriteTo(writer, null);
    // Close flushes the writer; without it the StringBuilder may lack the end of the output.
    writer.Close();

    return sb.ToString();
    }
    #endregion

    #region Protected Methods

    /// <summary>Called before parsing XML node.</summary>
    /// <param name="context">Context that will be passed to child nodes.
    /// </param>
    protected virtual void OnBeforeParse(
        System.Collections.Hashtable context)
    {
    // DO NOTHING
    }

    /// <summary>Reads attribute of this node.</summary>
    /// <param name="name">Name of the attribute.</param>
    /// <param name="value">Value of the attribute.</param>
    /// <param name="context">Context that has been passed to this node.</param>
    protected virtual void OnReadAttribute(
        string name,
        string value,
        System.Collections.Hashtable context)
    {
    // DO NOTHING
    }

    /// <summary>Reads child node.</summary>
    /// <param name="node">Child node.</param>
    /// <param name="context">Context that has been passed to this node.</param>
    protected virtual void OnReadChildNode(
        XmlNode node,
        System.Collections.Hashtable context)
    {
    // DO NOTHING
    }

    /// <summary>Reads child node.</summary>
    /// <param name="reader">XML reader, which is positioned at the child
    /// node.</param>
    /// <param name="context">Context that has been passed to this node.</param>
    protected virtual void OnReadChildNode(
        XmlReader reader,
        System.Collections.Hashtable context)
    {
    // Skip moves past the whole child element and its descendants to the next node. Overrides must
    // also leave the reader past the child, because the caller inspects the current node without
    // calling Read() first.
    reader.Skip();
    }

    /// <summary>Called after parsing XML node.</summary>
    /// <param name="context">Context that has been passed to child nodes.
    /// </param>
    protected virtual void OnAfterParse(System.Collections.Hashtable context)
    {
    // DO NOTHING
    }

    /// <summary>Appends attributes to the XML writer.</summary>
    /// <param name="writer">XML writer.</param>
    protected virtual void OnAppendAttributes(XmlWriter writer)
    {
    // DO NOTHING
    }

    /// <summary>Appends child nodes to the XML writer.</summary>
    /// <param name="writer">XML writer.</param>
    protected virtual void OnAppendChildNodes(XmlWriter writer)
    {
    // DO NOTHING
    }
    #endregion
}
}
