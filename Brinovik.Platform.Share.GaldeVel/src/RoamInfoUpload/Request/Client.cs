/*
 * Maps a client element with no known children to and from an object. Its four plain string
 * attributes, edition-type, version, region and endpoint-id, are held as properties. Parsing
 * through a DOM node or a streaming reader sets a property for each recognised attribute and sends
 * everything else, every child included, to the virtual hooks. Writing emits the four attributes
 * in a fixed order through DomHelper or XmlWriterHelper, after passing each through
 * TypeConvert.ToString. Document and Parent only record where the node sits and are not read by
 * the parsing or writing code here.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml;
using System.IO;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.RoamInfoUpload.Request
{
	/// <summary>
	/// 抽象类 ClientBase。
	/// 此类由 StxdWizard 生成的代码自动生成。
	/// </summary>
	[Serializable]
	public abstract class ClientBase : IXmlNode
	{
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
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
		
		/// <summary>
		/// Each of the four attribute fields stays null until its attribute is read or its property
		/// is set.
		/// </summary>
		private string _editionType = null;
		
		public string EditionType
		{
			get { return _editionType; }
			set { _editionType = value; }
		}
		
		private string _version = null;
		
		public string Version
		{
			get { return _version; }
			set { _version = value; }
		}
		
		private string _region = null;
		
		public string Region
		{
			get { return _region; }
			set { _region = value; }
		}
		
		private string _endpointId = null;
		
		public string EndpointId
		{
			get { return _endpointId; }
			set { _endpointId = value; }
		}

		public ClientBase()
		{
		}
		
		public ClientBase(IXmlDocument document)
		{
			_document = document;
		}
		
		public ClientBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		
		public virtual void FromXmlNode(XmlNode node)
		{
			if (node == null)
				throw new ArgumentNullException("node");
			Hashtable ctx = new Hashtable();
			ctx["_NodeName"] = node.Name;
			this.OnBeforeParse(ctx);
			// Attribute names are matched exactly and case-sensitively. For example,
			// edition-type="std" sets EditionType to std, while Edition-Type would go to
			// OnReadAttribute instead.
			foreach (XmlAttribute attr in node.Attributes)
			{
				switch (attr.Name)
				{
#region Attributes
					case "edition-type":
						_editionType = attr.Value;
						break;
					case "version":
						_version = attr.Value;
						break;
					case "region":
						_region = attr.Value;
						break;
					case "endpoint-id":
						_endpointId = attr.Value;
						break;
					default:
						this.OnReadAttribute(attr.Name, attr.Value, ctx);
						break;
#endregion
				}// end of switch
			}//end of for each
			// No child name is recognised, so every child node, including text and comments,
			// reaches OnReadChildNode.
			foreach (XmlNode nodechild in node.ChildNodes)
			{
				switch (nodechild.Name)
				{
					default:
						this.OnReadChildNode(nodechild, ctx);
						break;
				}// end of switch
			}//end of for each
			this.OnAfterParse(ctx);
		}// end of func FromXmlNode
		
		/// <summary>
		/// With a null doc a new document is created with the element as its root; otherwise the
		/// element is returned unattached for the caller to append. OnAppendAttributes and
		/// OnAppendChildNodes are not called on this path, so anything a subclass adds through them
		/// appears only in WriteTo output.
		/// </summary>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
			if (name == null || name.Length < 1)
				name = "client";
			XmlElement node;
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
			DomHelper.AddAttribute(node, "edition-type", TypeConvert.ToString(_editionType));
			DomHelper.AddAttribute(node, "version", TypeConvert.ToString(_version));
			DomHelper.AddAttribute(node, "region", TypeConvert.ToString(_region));
			DomHelper.AddAttribute(node, "endpoint-id", TypeConvert.ToString(_endpointId));
			return node;
		}//end of func ToXmlNode

		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");
			// Read before MoveToNextAttribute, since on an attribute IsEmptyElement reports false.
			// For a self-closed client element with version="2" and region="x", the loop sets
			// Version to 2 and Region to x. The self-closed branch then calls OnAfterParse and
			// returns with the reader still on the last attribute.
			bool bSelfClosed = reader.IsEmptyElement;
			string nodeName = reader.Name;
			Hashtable ctx = new Hashtable();
			ctx["_NodeName"] = nodeName;
			this.OnBeforeParse(ctx);
			while (reader.MoveToNextAttribute())
			{
				switch (reader.Name)
				{
#region Attributes
					case "edition-type":
						_editionType = reader.Value;
						break;
					case "version":
						_version = reader.Value;
						break;
					case "region":
						_region = reader.Value;
						break;
					case "endpoint-id":
						_endpointId = reader.Value;
						break;
					default:
						this.OnReadAttribute(reader.Name, reader.Value, ctx);
						break;
#endregion
				}// end of switch
			}//end of while
			if (bSelfClosed)
			{
				OnAfterParse(ctx);
				return;
			}
			bool blnReadEnd = false;
			// Every element child goes to OnReadChildNode, whose default Skip already lands on the
			// next node, so blnReadEnd keeps the loop from calling Read again. The loop ends at
			// this element's own EndElement.
			while (blnReadEnd || reader.Read())
			{
				blnReadEnd = false;
				if (reader.NodeType == XmlNodeType.EndElement)
					break;
				if (reader.NodeType != XmlNodeType.Element)
					continue;
				switch (reader.Name)
				{
					default:
						OnReadChildNode(reader, ctx);
						blnReadEnd = true;
						break;
				}// end of switch
			}//end of while
			OnAfterParse(ctx);
		}// end of func ReadFrom
		
		public virtual void WriteTo(XmlWriter writer, string name)
        {
			if (writer == null)
				throw new ArgumentNullException("writer");
			if (name == null || name.Length < 1)
				name = "client";
			writer.WriteStartElement(name);
			// The four attributes are written in this fixed order before the attribute hook runs.
			// All of them must come before OnAppendChildNodes because XmlWriter takes attributes
			// only before content.
			XmlWriterHelper.AddAttribute(writer, "edition-type", TypeConvert.ToString(_editionType));
			XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(_version));
			XmlWriterHelper.AddAttribute(writer, "region", TypeConvert.ToString(_region));
			XmlWriterHelper.AddAttribute(writer, "endpoint-id", TypeConvert.ToString(_endpointId));
			OnAppendAttributes(writer);

			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}//end of func WriteTo

		/// <summary>
		/// The output has no declaration and no indentation, and uses the default element name
		/// client.
		/// </summary>
		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			StringBuilder buf = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(buf, settings);
			WriteTo(writer, null);
			writer.Close();
			return buf.ToString();
		}//end of func ToString

#region Callback Functions
		protected virtual void OnBeforeParse(Hashtable context)
		{
			
		}//end of func OnBeforeParse
		
		protected virtual void OnReadAttribute(string name, string value,
			Hashtable context)
		{
			
		}//end of func OnReadAttribute
		
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
			
		}//end of func OnReadChildNode
		
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
        {
			reader.Skip();
		}//end of func OnReadChildNode

		protected virtual void OnAfterParse(Hashtable context)
		{
			
		}//end of func OnAfterParse
		
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{
			
		}//end of func OnAppendAttributes
		
		protected virtual void OnAppendChildNodes(XmlWriter writer)
        {
			
		}//end of func OnAppendChildNodes
#endregion
	}//end of class ClientBase
	
#region Derived Class
	/// <summary>
	/// 类 Client。
	/// </summary>
	[Serializable]
	public class Client : ClientBase
	{
		public Client()
			: base()
        {
		}
		
		public Client(IXmlDocument document)
			:base(document)
        {
		}
		
		public Client(IXmlDocument document, IXmlNode parent)
			:base(document, parent)
		{
		}
	}//end of class Client
#endregion
}//end of namespace
