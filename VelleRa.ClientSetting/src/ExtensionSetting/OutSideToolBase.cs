namespace VelleRa.ExtensionSetting
{
 #region Using Directives

using System;
using System.Xml;
using System.IO;
using Kumaraji.Xml.Stxd;
#endregion

/// <summary>
/// Represents the base class of &lt;out-side-tool&gt; elements.
/// </summary>
[Serializable]
public abstract class OutSideToolBase : IXmlNode
{
    #region Private Members
    private IXmlDocument _document;
    private IXmlNode _parent;
    #endregion

    #region Protected Members
    /// <summary>
    /// This default applies only to instances built in code; parsing always replaces it, because a
    /// missing id attribute is rejected.
    /// </summary>
    private string _id = "0";
    private string _name;
    private string _programPath;
    private string _imagePath;
    /// <summary>
    /// This stays 0 until set; parsing always overwrites it, because index is required.
    /// </summary>
    private int _index;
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
    /// <summary>Gets or sets the ID of the outSide tool.</summary>
    public string Id
    {
    get { return _id; }
    set { _id = value; }
    }

    /// <summary>Gets or sets the name of the outSide tool.</summary>
    public string Name
    {
    get { return _name; }
    set { _name = value; }
    }

    /// <summary>Gets or sets the program path of the outSide tool.</summary>
    public string ProgramPath
    {
    get { return _programPath; }
    set { _programPath = value; }
    }

    /// <summary>Gets or sets the image path of the outSide tool.</summary>
    public string ImagePath
    {
    get { return _imagePath; }
    set { _imagePath = value; }
    }

    /// <summary>Gets or sets the index of the outSide tool.</summary>
    public int Index
    {
    get { return _index; }
    set { _index = value; }
    }
    #endregion

    #region Public Methods

    /// <summary>Initializes a new instance of the OutSideToolBase class.</summary>
    public OutSideToolBase()
    {
    }

    /// <summary>Initializes a new instance of the OutSideToolBase class.</summary>
    /// <param name="document">The document that contains this.</param>
    public OutSideToolBase(IXmlDocument document)
    {
    _document = document;
    }

    /// <summary>Initializes a new instance of the OutSideToolBase class.</summary>
    /// <param name="document">The document that contains this.</param>
    /// <param name="parent">The direct parent node.</param>
    public OutSideToolBase(IXmlDocument document, IXmlNode parent)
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
    // Hooks read the element name from this key.
    context["_NodeName"] = node.Name;

    // Before parsing
    this.OnBeforeParse(context);

    // This list containts boolean values that
    // indicates if the value already read.
    bool idFound = false;
    bool nameFound = false;
    bool programPathFound = false;
    bool imagePathFound = false;
    bool indexFound = false;

    
    // For each attribute...
    foreach (XmlAttribute attrib in node.Attributes)
    {
        // Any exception in this block, including one from an OnReadAttribute override, is rethrown
        // as an invalid-attribute error. It names the element, the attribute and the value, and
        // carries the original exception.
        try
        {
        switch (attrib.Name)
        {
        case "id": { _id = attrib.Value; idFound = true; break; }
        case "name": { _name = attrib.Value; nameFound = true; break; }
        case "program-path": { _programPath = attrib.Value; programPathFound = true; break; }
        case "image-path": { _imagePath = attrib.Value; imagePathFound = true; break; }
        // int.Parse uses the current culture and throws on non-numeric text or on values outside
        // the int range, such as "3000000000". The catch below turns that into an
        // invalid-attribute error, and indexFound stays false.
        case "index": { _index = int.Parse(attrib.Value); indexFound = true; break; }
        default:
        {
            this.OnReadAttribute(attrib.Name, attrib.Value, context);
            // continue has the same effect as break here, since nothing follows the switch in the
            // loop body.
            continue;
        }
        }
        }
        catch (Exception ex)
        {
        throw StxdParsingException.CreateInvalidAttribute(
            node.Name, attrib.Name, attrib.Value, ex);
        }
    }

    // Validate...
    if (!idFound)
        throw StxdParsingException.CreateAbsenceOfAttribute(
        node.Name, "id");
    // Only presence is checked, so an empty value such as name="" passes. The checks run in a
    // fixed order starting with id, so only the first missing attribute is reported.
    if (!nameFound)
        throw StxdParsingException.CreateAbsenceOfAttribute(
        node.Name, "name");
    if (!programPathFound)
        throw StxdParsingException.CreateAbsenceOfAttribute(
        node.Name, "program-path");
    if (!imagePathFound)
        throw StxdParsingException.CreateAbsenceOfAttribute(
        node.Name, "image-path");
    if (!indexFound)
        throw StxdParsingException.CreateAbsenceOfAttribute(
        node.Name, "index");

    // For each child node...
    foreach (XmlNode childNode in node.ChildNodes)
    {
        // No child elements are defined, so every child node, text and whitespace included, goes
        // to OnReadChildNode, which ignores it by default.
        switch (childNode.Name)
        {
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
    /// <param name="name">Name of the element. Null for 'out-side-tool'.</param>
    /// <returns>The element.</returns>
    public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
    {
    if (name == null || name.Length < 1)
        name = "out-side-tool";
    XmlElement elem;

    // Without a document, a new one is created with the element as its root. With a given
    // document, the element is returned unattached.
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

    // All five attributes are always written, in this order. Unlike WriteTo, OnAppendAttributes
    // and OnAppendChildNodes are not called, so subclass data does not appear in this element.
    DomHelper.AddAttribute(elem, "id", TypeConvert.ToString(_id));
    DomHelper.AddAttribute(elem, "name", TypeConvert.ToString(_name));
    DomHelper.AddAttribute(elem, "program-path", TypeConvert.ToString(_programPath));
    DomHelper.AddAttribute(elem, "image-path", TypeConvert.ToString(_imagePath));
    DomHelper.AddAttribute(elem, "index", TypeConvert.ToString(_index));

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

    // This list containts boolean values that
    // indicates if the value already read.
    bool idFound = false;
    bool nameFound = false;
    bool programPathFound = false;
    bool imagePathFound = false;
    bool indexFound = false;

    // Before parsing
    this.OnBeforeParse(context);

    // Read attributes
    while (reader.MoveToNextAttribute())
    {
        try
        {
        switch (reader.Name)
        {
        case "id": { _id = reader.Value; idFound = true; break; }
        case "name": { _name = reader.Value; nameFound = true; break; }
        case "program-path": { _programPath = reader.Value; programPathFound = true; break; }
        case "image-path": { _imagePath = reader.Value; imagePathFound = true; break; }
        case "index": { _index = int.Parse(reader.Value); indexFound = true; break; }
        default:
        {
            this.OnReadAttribute(reader.Name, reader.Value, context);
            break;
        }
        }
        }
        catch (Exception ex)
        {
        // The reader is still on the failing attribute, so Name and Value identify it.
        throw StxdParsingException.CreateInvalidAttribute(
            xmlName, reader.Name, reader.Value, ex);
        }
    }

    // Validate...
    if (!idFound)
        throw StxdParsingException.CreateAbsenceOfAttribute(
        xmlName, "id");
    if (!nameFound)
        throw StxdParsingException.CreateAbsenceOfAttribute(
        xmlName, "name");
    if (!programPathFound)
        throw StxdParsingException.CreateAbsenceOfAttribute(
        xmlName, "program-path");
    if (!imagePathFound)
        throw StxdParsingException.CreateAbsenceOfAttribute(
        xmlName, "image-path");
    if (!indexFound)
        throw StxdParsingException.CreateAbsenceOfAttribute(
        xmlName, "index");


    // Don't bother if the '<out-side-tool />' is self-closing element.
    if (isEmpty)
    {
        // Validation has already run, so even a self-closing <out-side-tool/> must carry all five
        // attributes.
        this.OnAfterParse(context);
        return;
    }

    // Read child nodes
    bool skipReading = false;
    // After the attribute loop the reader sits on the last attribute, and Read() moves from there
    // to the first child node. When skipReading is set, OnReadChildNode has already advanced the
    // reader, so the current node is inspected without another Read().
    while (skipReading || reader.Read())
    {
        skipReading = false;

        // For </out-side-tool>, cancel reading.
        if (reader.NodeType == XmlNodeType.EndElement)
            break;

        // Read...
        switch (reader.NodeType)
        {
        case XmlNodeType.Element:
        {
            switch (reader.Name)
            {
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
    /// <param name="name">Name of the element. Null for 'out-side-tool'.</param>
    public virtual void WriteTo(XmlWriter writer, string name)
    {
    if (writer == null)
        throw new ArgumentNullException("writer");
    if (name == null || name.Length < 1)
        name = "out-side-tool";

    // <_node_name_>
    writer.WriteStartElement(name);

    // The five fixed attributes come before those from OnAppendAttributes. All attributes must be
    // written before OnAppendChildNodes runs, because XmlWriter rejects attributes after element
    // content.
    XmlWriterHelper.AddAttribute(writer, "id", TypeConvert.ToString(_id));
    XmlWriterHelper.AddAttribute(writer, "name", TypeConvert.ToString(_name));
    XmlWriterHelper.AddAttribute(writer, "program-path", TypeConvert.ToString(_programPath));
    XmlWriterHelper.AddAttribute(writer, "image-path", TypeConvert.ToString(_imagePath));
    XmlWriterHelper.AddAttribute(writer, "index", TypeConvert.ToString(_index));

    // XML attributes
    this.OnAppendAttributes(writer);

    // XML child nodes (line breaks will be added in child implementations)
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
    settings.OmitXmlDeclaration = true;

    System.Text.StringBuilder sb
        = new System.Text.StringBuilder();
    XmlWriter writer
        = System.Xml.XmlWriter.Create(sb, settings);

    this.WriteTo(writer, null);
    // Close flushes the buffered output into the StringBuilder.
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
    // Skip leaves the reader on the node after the whole child element, which is why the caller
    // sets skipReading instead of calling Read().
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
