using System;
using System.Collections;
using System.Text;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.KeepAlive.Response
{
	/// <summary>
	/// Represents the strong-typed schema element SSO.
	/// </summary>
	[Serializable]
	public abstract class SsoBase : IXmlNode
	{
		/// <summary>
		/// This class is not an IXmlDocument, so the parameterless constructor leaves the document
		/// null. Set Document, or use another constructor, to give the element an owner.
		/// </summary>
		private IXmlDocument	_document	= null;
		private IXmlNode		_parent		= null;
		private string			_version	= null;
	
		/// <summary>
		/// Initializes a new instance of the <see cref="SsoBase"/> class.
		/// </summary>
		public SsoBase()
		{
		}
	
		/// <summary>
		/// Initializes a new instance of the <see cref="SsoBase"/> class.
		/// </summary>
		/// <param name="document">The owner document.</param>
		public SsoBase(IXmlDocument document)
		{
			_document = document;
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="SsoBase"/> class.
		/// </summary>
		/// <param name="document">The owner document.</param>
		/// <param name="parent">The parent node.</param>
		public SsoBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
	
		/// <summary>
		/// Gets or sets document instance.
		/// </summary>
		public virtual IXmlDocument Document
		{
			get
			{
				return _document;
			}
			set
			{
				_document = value;
			}
		}
		
		/// <summary>
		/// Gets or sets parent node.
		/// </summary>
		public virtual IXmlNode Parent
		{
			get
			{
				return _parent;
			}
			set
			{
				_parent = value;
			}
		}
	
		/// <summary>
		/// Gets or sets the value of schema attribute version.
		///
		/// Type : string
		/// Use  : Optional
		/// </summary>
		public string Version
		{
			get
			{
				return _version;
			}
			set
			{
				_version = value;
			}
		}
	
		/// <summary>
		/// Initializes the instance of the class with a xml node.
		/// </summary>
		/// <param name="node">The xml node.</param>
		public virtual void FromXmlNode(XmlNode node)
		{
			if (node == null) {
				throw new ArgumentNullException("node");
			}
	
			// The "_NodeName" entry lets the hooks see the element name actually being parsed,
			// which need not be "sso".
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);
			
			// version is optional. When it is absent, the field keeps its current value, which is
			// null only on a fresh instance.
			foreach (XmlAttribute attr in node.Attributes)
			{
				switch (attr.Name)
				{
					case "version":
						this._version = attr.Value;
						break;
					default:
						OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
	
			}
	
			// Text, whitespace and comment nodes are children too, so all of them reach
			// OnReadChildNode. ReadFrom hands over elements only.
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
		/// Saves the instance to the specified xml node.
		/// </summary>
		/// <param name="doc">The document instance.</param>
		/// <param name="name">The node name in document.</param>
		/// <returns>Added element.</returns>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			// A null or empty name falls back to "sso".
			if (name == null || name.Length < 1)
				name = "sso";
	
			XmlElement node;
			
			// A new document receives the element as its root. A supplied document gets an
			// unattached element that the caller must append.
			if (doc == null) {
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			} else {
				node = doc.CreateElement(name);
			}
			
			DomHelper.AddAttribute(node, "version", TypeConvert.ToString(this._version), null);
			
			// The attribute and child hooks are not called here. Their output appears only through
			// WriteTo.
			return node;
		}
		
		/// <summary>
		/// Initializes the instance of the class with a xml reader.
		/// </summary>
		/// <param name="reader">The xml reader.</param>
		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null) {
				throw new ArgumentNullException("reader");
			}
	
			// Both are read before MoveToNextAttribute. On an attribute, Name gives the attribute
			// name and IsEmptyElement is false.
			bool isEmptyNode = reader.IsEmptyElement;
			string nodeName = reader.Name;
	
			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			OnBeforeParse(context);
			
			while (reader.MoveToNextAttribute()) {
				switch (reader.Name)
				{
				case "version":
						this._version = reader.Value;
					break;
				
					default:
					OnReadAttribute(reader.Name, reader.Value, context);
					break;
				}
			}
	
			// A self-closing element has no end tag, so one more Read would land on the next
			// sibling.
			if (isEmptyNode)
			{
				OnAfterParse(context);
				return;
			}
	
			bool notRead = false;
			
			// Children consume their own end tags, so the first EndElement reached belongs to this
			// element. The reader stays on it, leaving the caller's loop to move past.
			while (notRead || reader.Read()) {
				notRead = false;
	
				if (reader.NodeType == XmlNodeType.EndElement) {
					break;
				}
	
				if (reader.NodeType != XmlNodeType.Element) {
					continue;
				}
	
				switch (reader.Name)
				{
				default:
						// Skip already advances past the child. notRead makes the next iteration
						// inspect the current node instead of reading past it.
						OnReadChildNode(reader, context);
	
					// After successfully reading, move to next node.
					notRead = true;
					break;
				}
	
			}
	
			OnAfterParse(context);
		}
		
		/// <summary>
		/// Saves the instance to the specified xml writer.
		/// </summary>
		/// <param name="writer">The xml writer instance.</param>
		/// <param name="name">The name of the generated node.</param>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (writer == null) {
				throw new ArgumentNullException("writer");
			}
	
			if (name == null || name.Length < 1) {
				name = "sso";
			}
	
			writer.WriteStartElement(name);
			
			XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(this._version), null);
	
			// Extra attributes have to be written before any child content, since XmlWriter
			// rejects attributes after that point.
			OnAppendAttributes(writer);
			
			OnAppendChildNodes(writer);
	
			writer.WriteEndElement();
		}
		
		
	
		/// <summary>
		/// Returns a readable xml string.
		/// </summary>
		/// <returns>The xml text.</returns>
		public override string ToString()
		{
			// The output has no declaration and no indentation. Close flushes into the
			// StringBuilder before it is read.
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);
			WriteTo(writer, null);
			writer.Close();
			return sb.ToString();
		}
	
		/// <summary>
		/// Occurs when before the <see cref="FromXmlNode(XmlNode)"/> after the <see cref="FromXmlNode(XmlNode)"/> method is called.
		/// </summary>
		/// <param name="context">Parse context. You can save your own data into the <see cref="Hashset"/>.</param>
		protected virtual void OnBeforeParse(Hashtable context)
		{
		}
	
		/// <summary>
		/// Occurs when unknown attribute found when parsing xml fragment.
		/// </summary>
		/// <param name="name">The node name.</param>
		/// <param name="value">The node value.</param>
		/// <param name="context">Parse context. You can save your own data into the <see cref="Hashset"/>.</param>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{
		}
	
		/// <summary>
		/// Occurs when unknown child node found when parsing xml fragment from a <see cref="XmlNode"/> instance.
		/// </summary>
		/// <param name="node">XmlNode instance.</param>
		/// <param name="context">Parse context. You can save your own data into the <see cref="Hashset"/>.</param>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
		}
	
		/// <summary>
		/// Occurs when unknown child node found when parsing xml fragment from a <see cref="XmlReader"/> instance.
		/// </summary>
		/// <param name="reader">XmlReader instance.</param>
		/// <param name="context">Parse context. You can save your own data into the <see cref="Hashset"/>.</param>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			// Skip consumes the unknown element and its subtree. An override must end on the node
			// after the child, because the caller does not advance again.
			reader.Skip();
		}
		
		/// <summary>
		/// Occurs after class instance parsing an xml chunk.
		/// </summary>
		/// <param name="context">Parse context. You can save your own data into the <see cref="Hashset"/>.</param>
		protected virtual void OnAfterParse(Hashtable context)
		{
		}
		
		/// <summary>
		/// Occurs when append attributes after set all schema mapping properties.
		/// </summary>
		/// <param name="writer">The writer.</param>
		protected virtual void OnAppendAttributes(System.Xml.XmlWriter writer)
		{
		}
	
		/// <summary>
		/// Occurs when append child nodes after append all schema mapping children.
		/// </summary>
		/// <param name="writer">The writer.</param>
		protected virtual void OnAppendChildNodes(System.Xml.XmlWriter writer)
		{
		}
	}
	
	
	/// <summary>
	/// Represents the strong-typed schema element SSO.
	/// </summary>
	[Serializable]
	public class Sso : SsoBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Sso"/> class.
		/// </summary>
		public Sso()
		{
		}
	
		/// <summary>
		/// Initializes a new instance of the <see cref="Sso"/> class.
		/// </summary>
		/// <param name="document">The owner document.</param>
		public Sso(IXmlDocument document) : base(document)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Sso"/> class.
		/// </summary>
		/// <param name="document">The owner document.</param>
		/// <param name="parent">The parent node.</param>
		public Sso(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
	}
}
namespace Brinovik.Platform.Share.GaldeVel.KeepAlive.Response
{
	/// <summary>
	/// Represents the strong-typed schema element pay-types.
	/// </summary>
	[Serializable]
	public class PayTypes : PayTypesBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PayTypes"/> class.
		/// </summary>
		public PayTypes()
		{
		}
	
		/// <summary>
		/// Initializes a new instance of the <see cref="PayTypes"/> class.
		/// </summary>
		/// <param name="document">The owner document.</param>
		public PayTypes(IXmlDocument document) : base(document)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="PayTypes"/> class.
		/// </summary>
		/// <param name="document">The owner document.</param>
		/// <param name="parent">The parent node.</param>
		public PayTypes(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
	}
}
namespace Brinovik.Platform.Share.GaldeVel.KeepAlive.Response
{
	/// <summary>
	/// Represents the strong-typed schema element functions.
	/// </summary>
	[Serializable]
	public class Functions : FunctionsBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Functions"/> class.
		/// </summary>
		public Functions()
		{
		}
	
		/// <summary>
		/// Initializes a new instance of the <see cref="Functions"/> class.
		/// </summary>
		/// <param name="document">The owner document.</param>
		public Functions(IXmlDocument document) : base(document)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Functions"/> class.
		/// </summary>
		/// <param name="document">The owner document.</param>
		/// <param name="parent">The parent node.</param>
		public Functions(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
	}
}
