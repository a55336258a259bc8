/*
 * Abstract base that maps a "client" XML element with four string attributes (region,
 * edition-type, version, endpoint-id) to fields. It reads from either a DOM node or a streaming
 * reader and writes to either a DOM node or a writer. Both parse paths create a fresh Hashtable
 * context, seeded with the element name under "_NodeName", and pass it to OnBeforeParse, then to
 * the attribute and child hooks, then to OnAfterParse. Unrecognised attributes and every child go
 * to those protected hooks. Of the write paths, only WriteTo calls OnAppendAttributes and
 * OnAppendChildNodes, and ToString builds on WriteTo.
 */
namespace Brinovik.Platform.Share.GaldeVel.UpdateAccount.Request {
using System;
using System.Collections;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Kumaraji.Xml.Stxd;
/// <summary>
/// Class 'client'.
/// </summary>
[Serializable]
public abstract class ClientBase: IXmlNode
{
	/// <summary>
	///  (Required)
	/// </summary>
	public System.String Region
	{
		get { return this._region;} 
		set { this._region = value; }
	}
	
	/// <summary>
	///  (Required)
	/// </summary>
	public System.String EditionType
	{
		get { return this._editionType;} 
		set { this._editionType = value; }
	}
	
	/// <summary>
	///  (Required)
	/// </summary>
	public System.String Version
	{
		get { return this._version;} 
		set { this._version = value; }
	}
	
	/// <summary>
	///  (Required)
	/// </summary>
	public System.String EndpointId
	{
		get { return this._endpointId;} 
		set { this._endpointId = value; }
	}
	
	/// <summary>
	/// The document and parent are only stored; none of the parse or write methods here reads them.
	/// </summary>
	private IXmlDocument _document = null;
	/// <summary>
	/// Attribute 'document'.
	/// </summary>
	public virtual IXmlDocument Document
	{
		get { return _document; }
		set { _document = value; }
	}
	
	private IXmlNode _parent = null;
	/// <summary>
	/// Attribute 'parent'.
	/// </summary>
	public virtual IXmlNode Parent
	{
		get { return _parent; }
		set { _parent = value; }
	}
	
	
	private System.String _region = null;
	private System.String _editionType = null;
	private System.String _version = null;
	private System.String _endpointId = null;
	
	
	/// <summary>
	/// Constructor.
	/// </summary>
	public ClientBase()
	{
	}
	
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="document"></param>
	public ClientBase(IXmlDocument document)
	{
		this._document = document;
	}

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="document"></param>
	/// <param name="parent"></param>
	public ClientBase(IXmlDocument document, IXmlNode parent)
	{
		this._document = document;
		this._parent = parent;
	}
	
	/// <summary>
	/// Deserialize the specific XmlNode to this instance.
	/// </summary>
	/// <param name="node"></param>
	public virtual void FromXmlNode(XmlNode node)
	{
		if(node == null) throw new ArgumentNullException("node");

		Hashtable context = new Hashtable();
		context["_NodeName"] = node.Name;
		OnBeforeParse(context);
		
		// Attribute names match exactly and case-sensitively. A known attribute absent from the
		// node leaves its field unchanged rather than reset, so a reused instance keeps earlier
		// values.
		foreach(XmlAttribute att in node.Attributes) {
			switch(att.Name) {
				case "region":
					this._region = att.Value;
					break;
				case "edition-type":
					this._editionType = att.Value;
					break;
				case "version":
					this._version = att.Value;
					break;
				case "endpoint-id":
					this._endpointId = att.Value;
					break;
				default: OnReadAttribute(att.Name, att.Value, context); break;
			}
		}
		// The switch has only a default case, so every child node, including text and comments,
		// reaches OnReadChildNode; the base hook ignores them all.
		foreach(XmlNode childNode in node.ChildNodes) {
			switch(childNode.Name) {
				default: OnReadChildNode(childNode, context); break;
			}
		}
		
		OnAfterParse(context);
	}
	
	/// <summary>
	/// Serialize this instance to the specific XmlNode object.
	/// </summary>
	/// <param name="doc"></param>
	/// <param name="name"></param>
	/// <returns>
	/// The XmlNode instance produced.
	/// </returns>
	public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
	{
		// A null or empty name falls back to "client".
		if(name == null || name.Length < 1) name = "client";
		
		XmlElement node;
		// With no document, a new one is created and the element becomes its root. Otherwise the
		// element is created but not appended, and the caller must attach the returned node.
		if(doc == null) {
			doc = new XmlDocument();
			node = doc.CreateElement(name);
			doc.AppendChild(node);
		} else {
			node = doc.CreateElement(name);
		}

		// No hooks run on this path, so attributes or children that a subclass adds through
		// OnAppendAttributes or OnAppendChildNodes are missing from the DOM output.
		DomHelper.AddAttribute(node, "region", TypeConvert.ToString(this._region));
		DomHelper.AddAttribute(node, "edition-type", TypeConvert.ToString(this._editionType));
		DomHelper.AddAttribute(node, "version", TypeConvert.ToString(this._version));
		DomHelper.AddAttribute(node, "endpoint-id", TypeConvert.ToString(this._endpointId));
		
		return node;
	}

	/// <summary>
	/// Deserialize the XmlReader to this instance.
	/// </summary>
	/// <param name="reader"></param>
	public virtual void ReadFrom(XmlReader reader)
	{
		if(reader == null) throw new ArgumentNullException("reader");

		// These are captured before MoveToNextAttribute moves the reader onto attributes, where
		// IsEmptyElement and Name would describe the attribute instead. The reader must start on
		// the element's start tag.
		bool isEmptyElement = reader.IsEmptyElement;
		string elementName = reader.Name;
		Hashtable context = new Hashtable();
		context["_NodeName"] = elementName;
		OnBeforeParse(context);
		
		while(reader.MoveToNextAttribute()) {
			switch(reader.Name) {
				case "region":
					this._region = reader.Value;
					break;
				case "edition-type":
					this._editionType = reader.Value;
					break;
				case "version":
					this._version = reader.Value;
					break;
				case "endpoint-id":
					this._endpointId = reader.Value;
					break;
				default: OnReadAttribute(reader.Name, reader.Value, context); break;
			}
		}
		// A self-closing element such as <client region="x"/> has no content or end tag, so
		// reading on would consume nodes that belong to its siblings.
		if(isEmptyElement) {
			OnAfterParse(context);
			return;
		}
		// After a child hook returns, the reader already sits on the next node. Setting hasValue
		// skips one Read so that node is not passed over. For <client><a/><b/></client>, skipping
		// a lands on b, and an extra Read would move past b.
		bool hasValue = false;	
		while(hasValue || reader.Read()) {
			hasValue = false;
			
			
			// Child hooks consume whole subtrees, so the first end tag met here is the client's
			// own. The loop stops with the reader on that end tag.
			if(reader.NodeType == XmlNodeType.EndElement) {
				break;
			} else if(reader.NodeType != XmlNodeType.Element) {
				continue;
			}	
			switch(reader.Name) {
				default: OnReadChildNode(reader, context); break;
			}
			
			hasValue = true; 
		} // End read next.
		
		OnAfterParse(context);
	}
	
	/// <summary>
	/// Serialize this instance to the XmlWriter object.
	/// </summary>
	/// <param name="writer"></param>
	/// <param name="name"></param>
	public virtual void WriteTo(XmlWriter writer, string name)
	{
		if(writer == null) throw new ArgumentNullException("writer");
		if(name == null || name.Length < 1) name = "client";

		// Attributes, including OnAppendAttributes output, must precede OnAppendChildNodes,
		// because the writer cannot add attributes once element content has started.
		writer.WriteStartElement(name);
		
		XmlWriterHelper.AddAttribute(writer, "region", TypeConvert.ToString(this._region));
		XmlWriterHelper.AddAttribute(writer, "edition-type", TypeConvert.ToString(this._editionType));
		XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(this._version));
		XmlWriterHelper.AddAttribute(writer, "endpoint-id", TypeConvert.ToString(this._endpointId));
		OnAppendAttributes(writer);
		
		OnAppendChildNodes(writer);
		writer.WriteEndElement();
	}
	
	/// <summary>
	/// Serialize this instance to a String object.
	/// </summary>
	/// <returns></returns>
	public override string ToString()
	{
		// No indentation and no declaration, so the result is a single-element fragment. The
		// writer is closed before reading the StringBuilder so that buffered output is flushed
		// into it.
		XmlWriterSettings settings = new XmlWriterSettings();
		settings.Indent = false;
		settings.OmitXmlDeclaration = true;
		StringBuilder sb = new StringBuilder();
		XmlWriter writer = XmlWriter.Create(sb, settings);
		WriteTo(writer, null);
		writer.Close();
		return sb.ToString();
	}
	
	protected virtual void OnBeforeParse(Hashtable context) {}
	
	protected virtual void OnReadAttribute(string name, string value, Hashtable context) {}

	protected virtual void OnReadChildNode(XmlNode node, Hashtable context) {}
	
	protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
	{
		// Skip consumes the unknown child with all its descendants and leaves the reader on the
		// following node, which is the position ReadFrom's hasValue logic expects. Overrides must
		// leave the reader the same way.
		reader.Skip();
	}
	
	protected virtual void OnAfterParse(Hashtable context) {}

	protected virtual void OnAppendAttributes(XmlWriter writer) {}

	protected virtual void OnAppendChildNodes(XmlWriter writer) {}
}
	
}



namespace Brinovik.Platform.Share.GaldeVel.RegisterAccount.Response {
using System;
using System.Collections;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Kumaraji.Xml.Stxd;
/// <summary>
/// XmlNode 'client'.
/// </summary>
public abstract class XmlNodeAttrBase
{
	/// <summary>
	///  (Required)
	/// </summary>
	public const string Code =  "code";
	
	/// <summary>
	/// 控制返回错误的ID（Required)
	/// </summary>
	public const string Id =  "id";
}

/// <summary>
/// XmlNode 'client'.
/// </summary>
[Serializable]
public class XmlNodeAttr: XmlNodeAttrBase
{
	/// <summary>
	/// Constructor.
	/// </summary>
	public XmlNodeAttr()
	{
	}
}
}
