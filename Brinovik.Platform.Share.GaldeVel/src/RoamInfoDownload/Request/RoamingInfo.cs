using System;
using System.Collections;
using System.Text;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.RoamInfoDownload.Request
{
	/// <summary>
	/// Represents the strong-typed schema element roaming-info.
	/// </summary>
	[Serializable]
	public abstract class RoamingInfoBase : IXmlNode
	{
		/// <summary>
		/// This class is not an IXmlDocument, so the parameterless constructor leaves the document
		/// null until Document is set.
		/// </summary>
		private IXmlDocument	_document	= null;
		private IXmlNode		_parent		= null;
		private string			_type		= null;
		private string			_version	= null;
	
		/// <summary>
		/// Initializes a new instance of the <see cref="RoamingInfoBase"/> class.
		/// </summary>
		public RoamingInfoBase()
		{
		}
	
		/// <summary>
		/// Initializes a new instance of the <see cref="RoamingInfoBase"/> class.
		/// </summary>
		/// <param name="document">The owner document.</param>
		public RoamingInfoBase(IXmlDocument document)
		{
			_document = document;
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="RoamingInfoBase"/> class.
		/// </summary>
		/// <param name="document">The owner document.</param>
		/// <param name="parent">The parent node.</param>
		public RoamingInfoBase(IXmlDocument document, IXmlNode parent)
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
		/// Gets or sets the value of schema attribute type.
		///
		/// Type : string
		/// Use  : Optional
		/// </summary>
		public string Type
		{
			get
			{
				return _type;
			}
			set
			{
				_type = value;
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
	
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);
			
			// type and version are both optional. An absent attribute leaves the field as it was,
			// which is null only on a fresh instance.
			foreach (XmlAttribute attr in node.Attributes)
			{
				switch (attr.Name)
				{
					case "type":
						this._type = attr.Value;
						break;
					case "version":
						this._version = attr.Value;
						break;
					default:
						OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
	
			}
	
			// Text, whitespace and comment nodes also reach OnReadChildNode on this path, unlike
			// in ReadFrom.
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
			// A null or empty name falls back to "roaming-info".
			if (name == null || name.Length < 1)
				name = "roaming-info";
	
			XmlElement node;
			
			// A new document takes the element as its root. A supplied one gets an unattached
			// element for the caller to append.
			if (doc == null) {
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			} else {
				node = doc.CreateElement(name);
			}
			
			DomHelper.AddAttribute(node, "type", TypeConvert.ToString(this._type), null);
			
			DomHelper.AddAttribute(node, "version", TypeConvert.ToString(this._version), null);
			
			// The hooks are not called here, so their extra output appears only through WriteTo.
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
	
			// Name and IsEmptyElement are captured first, because on an attribute they describe
			// the attribute instead.
			bool isEmptyNode = reader.IsEmptyElement;
			string nodeName = reader.Name;
	
			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			OnBeforeParse(context);
			
			while (reader.MoveToNextAttribute()) {
				switch (reader.Name)
				{
				case "type":
						this._type = reader.Value;
					break;
				case "version":
						this._version = reader.Value;
					break;
				
					default:
					OnReadAttribute(reader.Name, reader.Value, context);
					break;
				}
			}
	
			// A self-closing element has no end tag, so a further Read would reach the next
			// sibling.
			if (isEmptyNode)
			{
				OnAfterParse(context);
				return;
			}
	
			bool notRead = false;
			
			// The first EndElement met is this element's own, since children consume theirs. The
			// reader stays on it for the caller.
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
						// Skip has already advanced the reader. notRead keeps the next pass from
						// reading over a sibling.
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
				name = "roaming-info";
			}
	
			writer.WriteStartElement(name);
			
			XmlWriterHelper.AddAttribute(writer, "type", TypeConvert.ToString(this._type), null);
	
			XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(this._version), null);
	
			// Hook attributes must precede any child content written by OnAppendChildNodes, as
			// XmlWriter refuses attributes after content.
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
			// The output is the element alone, with no declaration and no indentation. Close
			// flushes it into the StringBuilder.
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
			// Skip consumes the unknown element with its subtree. An override must leave the
			// reader on the following node.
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
	/// Represents the strong-typed schema element roaming-info.
	/// </summary>
	[Serializable]
	public class RoamingInfo : RoamingInfoBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RoamingInfo"/> class.
		/// </summary>
		public RoamingInfo()
		{
		}
	
		/// <summary>
		/// Initializes a new instance of the <see cref="RoamingInfo"/> class.
		/// </summary>
		/// <param name="document">The owner document.</param>
		public RoamingInfo(IXmlDocument document) : base(document)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="RoamingInfo"/> class.
		/// </summary>
		/// <param name="document">The owner document.</param>
		/// <param name="parent">The parent node.</param>
		public RoamingInfo(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
	}
}
