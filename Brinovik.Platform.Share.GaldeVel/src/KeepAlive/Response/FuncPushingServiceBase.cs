/*
 * Maps a func-pushing-service XML element to and from an object that holds one optional Functions
 * child. It can work through a DOM node (FromXmlNode, ToXmlNode) or through a streaming reader and
 * writer (ReadFrom, WriteTo). Both parse paths build a context table keyed "_NodeName", call
 * OnBeforeParse, send unknown attributes and children to virtual hooks, and finish with
 * OnAfterParse, so a subclass can extend the format without touching the known member. The
 * Functions child it creates receives this object's Document and this object as its parent.
 * ToString serialises through WriteTo.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml;
using System.IO;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.KeepAlive.Response
{
	/// <summary>
	/// 抽象类 FuncPushingServiceBase。
	/// 此类由 StxdWizard 生成的代码自动生成。
	/// </summary>
	[Serializable]
	public abstract class FuncPushingServiceBase : IXmlNode
	{
		/// <summary>
		/// Null until a functions child is parsed or the property is set; both write paths emit the
		/// child only when this is non-null.
		/// </summary>
		private Functions _functions;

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
		
		public Functions Functions
		{
			get { return _functions; }
			set { _functions = value; }
		}
			
		public FuncPushingServiceBase()
		{
		}
		
		public FuncPushingServiceBase(IXmlDocument document)
		{
			_document = document;
		}
		
		public FuncPushingServiceBase(IXmlDocument document, IXmlNode parent)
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
			foreach (XmlAttribute attr in node.Attributes)
			{
				switch (attr.Name)
				{
#region Attributes
					default:
						this.OnReadAttribute(attr.Name, attr.Value, ctx);
						break;
#endregion
				}// end of switch
			}//end of for each
			// A later functions child replaces an earlier one, so with duplicates only the last
			// survives; every other child node, including text and comments, reaches
			// OnReadChildNode.
			foreach (XmlNode nodechild in node.ChildNodes)
			{
				switch (nodechild.Name)
				{
#region Child Nodes
					case "functions":
						_functions = new Functions(_document, this);
						_functions.FromXmlNode(nodechild);
						break;
					default:
						this.OnReadChildNode(nodechild, ctx);
						break;
#endregion
				}// end of switch
			}//end of for each
			this.OnAfterParse(ctx);
		}// end of func FromXmlNode
		
		/// <summary>
		/// With a null doc a new document is created and the element becomes its root; with a given
		/// doc the element is returned unattached and the caller must append it. Unlike WriteTo,
		/// this path calls neither OnAppendAttributes nor OnAppendChildNodes.
		/// </summary>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
			if (name == null || name.Length < 1)
				name = "func-pushing-service";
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
		    if (_functions != null) node.AppendChild(_functions.ToXmlNode(doc, "functions"));
			return node;
		}//end of func ToXmlNode

		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");
			// Captured before the attribute loop, because once the reader sits on an attribute
			// IsEmptyElement reports false.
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
					default:
						this.OnReadAttribute(reader.Name, reader.Value, ctx);
						break;
#endregion
				}// end of switch
			}//end of while
			// A self-closed element has no children and no end tag, so parsing ends here with the
			// reader still on its attributes.
			if (bSelfClosed)
			{
				OnAfterParse(ctx);
				return;
			}
			bool blnReadEnd = false;
			// When blnReadEnd is set, the previous handler has already moved the reader past its
			// child onto the next node, so Read is not called and that node is not lost. The first
			// EndElement met is this element's own, because each child handler consumes its whole
			// child; text and other non-element nodes are passed over.
			while (blnReadEnd || reader.Read())
			{
				blnReadEnd = false;
				if (reader.NodeType == XmlNodeType.EndElement)
					break;
				if (reader.NodeType != XmlNodeType.Element)
					continue;
				switch (reader.Name)
				{
#region Child Nodes
					case "functions":
						_functions = new Functions(_document, this);
						_functions.ReadFrom(reader);
						break;
					default:
						OnReadChildNode(reader, ctx);
						blnReadEnd = true;
						break;
#endregion
				}// end of switch
			}//end of while
			OnAfterParse(ctx);
		}// end of func ReadFrom
		
		public virtual void WriteTo(XmlWriter writer, string name)
        {
			if (writer == null)
				throw new ArgumentNullException("writer");
			if (name == null || name.Length < 1)
				name = "func-pushing-service";
			writer.WriteStartElement(name);

			// Runs right after the start tag because XmlWriter accepts attributes only before any
			// child content.
			OnAppendAttributes(writer);

			if (_functions != null) _functions.WriteTo(writer, "functions");

			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}//end of func WriteTo

		/// <summary>
		/// Uses the default element name, no indentation and no XML declaration; Close flushes the
		/// writer into buf before the string is taken.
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
		
		/// <summary>
		/// Skip moves past the whole unknown element onto the node after it, which ReadFrom's
		/// blnReadEnd handling depends on; an override must advance the reader the same way.
		/// </summary>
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
	}//end of class FuncPushingServiceBase
}//end of namespace
