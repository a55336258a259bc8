/*
 * Reads and writes an XML element carrying "type" and "version" attributes, either from a DOM
 * XmlNode or from a forward-only XmlReader, and either into an XmlDocument or through an
 * XmlWriter. Both parse paths build a fresh Hashtable context that holds the element name under
 * "_NodeName". They call OnBeforeParse, store type and version in fields, and pass every other
 * attribute and child element to overridable hooks. OnAfterParse runs last. Function adds only
 * constructors, so it uses the base hooks unchanged.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.KeepAlive.Response {

[Serializable]
public abstract class FunctionBase : IXmlNode
{
	#region NativeProperties

	private IXmlDocument _document = null;

	public virtual IXmlDocument Document
	{
		get { return _document; }
		set { _document = value; }
	}

	private IXmlNode _parent = null;

	public virtual IXmlNode Parent
	{
		get { return _parent; }
		set { _parent = value; }
	}

	private string _type = null;

	public string Type
	{
		get { return _type; }
		set { _type = value; }
	}
	
	private string _version = null;

	public string Version
	{
		get { return _version; }
		set { _version = value; }
	}
	
	#endregion

	#region Constructors and Destructor

	public FunctionBase()
	{
	}

	public FunctionBase(IXmlDocument document)
	{
		_document = document;
	}

	public FunctionBase(IXmlDocument document, IXmlNode parent)
	{
		_document = document;
		_parent = parent;
	}

	#endregion

	public virtual void FromXmlNode(XmlNode node)
	{
		if(node == null)
			throw new ArgumentNullException("node");
		
		Hashtable context = new Hashtable();
		context["_NodeName"] = node.Name;

		OnBeforeParse(context);

		foreach(XmlAttribute attr in node.Attributes)
		{
			switch(attr.Name)
			{
				case "type" : _type = attr.Value; break;
				case "version" : _version = attr.Value; break;
				default : OnReadAttribute(attr.Name, attr.Value, context); break;
			}
		}

		foreach(XmlNode sub in node.ChildNodes)
		{
			switch(sub.Name)
			{
				default : OnReadChildNode(sub, context); break;
			}
		}

		OnAfterParse(context);
	}
	
	public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
	{
		// A null or empty name falls back to "function", the same default that WriteTo uses.
		if(name == null || name.Length < 1) name = "function";

		XmlElement elem;

		// With no document, a new one is made and the element becomes its root; with a document,
		// the element is created but not appended, so the caller must place it.
		if(doc == null)
		{
			doc = new XmlDocument();
			elem = doc.CreateElement(name);
			doc.AppendChild(elem);
		}
		else
			elem = doc.CreateElement(name);

			DomHelper.AddAttribute(elem, "type", TypeConvert.ToString(_type), null);
			DomHelper.AddAttribute(elem, "version", TypeConvert.ToString(_version), null);
		return elem;
	}
	
	public virtual void ReadFrom(XmlReader reader)
	{
		if(reader == null)
			throw new ArgumentNullException("reader");

		// Both values are read before the attribute loop, because MoveToNextAttribute leaves the
		// reader on an attribute, where IsEmptyElement and Name no longer describe the element.
		bool isEmpty = reader.IsEmptyElement;
		string rootName = reader.Name;

		Hashtable context = new Hashtable();
		context["_NodeName"] = rootName;

		OnBeforeParse(context);

		while(reader.MoveToNextAttribute())
		{
			switch(reader.Name)
			{
				case "type" : _type = reader.Value; break;
				case "version" : _version = reader.Value; break;
				default : OnReadAttribute(reader.Name, reader.Value, context); break;
			}
		}

		if(!isEmpty)
		{
			bool needContinue = false;
			// After a child hook has consumed a child, the reader already rests on the next node,
			// so needContinue skips one Read to avoid stepping over a sibling. The first
			// EndElement at this level ends the loop. Text, comments and whitespace are passed
			// over.
			while(needContinue || reader.Read())
			{
				needContinue = false;

				if(reader.NodeType == XmlNodeType.EndElement)
					break;

				if(reader.NodeType != XmlNodeType.Element)
					continue;

				switch(reader.Name)
				{
					default : OnReadChildNode(reader, context); break;
				}

				needContinue = true;
			}

		}

		OnAfterParse(context);
	}
	
	public virtual void WriteTo(XmlWriter writer, string name)
	{
		if(writer == null)
			throw new ArgumentNullException("writer");

		if(name == null || name.Length < 1) name = "function";
		writer.WriteStartElement(name);
		XmlWriterHelper.AddAttribute(writer, "type", TypeConvert.ToString(_type), null);
		XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(_version), null);

		OnAppendAttributes(writer);
		OnAppendChildNodes(writer);

		writer.WriteEndElement();
	}
	
	public override string ToString()
	{
		XmlWriterSettings settings = new XmlWriterSettings();
		settings.Indent = false;
		settings.OmitXmlDeclaration = true;

		StringBuilder strBuilder = new StringBuilder();
		// Closing the writer flushes its buffered output into strBuilder before the string is
		// taken.
		XmlWriter writer = XmlWriter.Create(strBuilder, settings);
		WriteTo(writer, null);
		writer.Close();
		return strBuilder.ToString();
	}

	protected virtual void OnBeforeParse(Hashtable context)
	{
	}

	protected virtual void OnReadAttribute(string name, string value, Hashtable context)
	{
	}

	protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
	{
	}

	/// <summary>
	/// Skip moves past the whole child element so that ReadFrom's loop resumes at the following
	/// node; overrides that read the child must also leave the reader past its end.
	/// </summary>
	protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
	{
		reader.Skip();
	}

	protected virtual void OnAfterParse(Hashtable context)
	{
	}

	protected virtual void OnAppendAttributes(XmlWriter writer)
	{
	}

	protected virtual void OnAppendChildNodes(XmlWriter writer)
	{
	}
}

[Serializable]
public class Function : FunctionBase
{

	#region Constructors and Destructor

	public Function()
	{
	}

	public Function(IXmlDocument document)
	: base(document)
	{
	}

	public Function(IXmlDocument document, IXmlNode parent)
	: base(document, parent)
	{
	}

	#endregion
}

}
