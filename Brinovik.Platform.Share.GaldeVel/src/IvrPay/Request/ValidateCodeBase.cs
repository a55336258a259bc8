/*
 * Maps a validate-code element with a single value attribute to a string field, either through a
 * DOM node (FromXmlNode and ToXmlNode) or through a streaming reader and writer (ReadFrom and
 * WriteTo). Both read paths share one sequence: create a context holding the element name, call
 * OnBeforeParse, store value, and send other attributes and every child to the protected hooks,
 * then call OnAfterParse.
 */
namespace Brinovik.Platform.Share.GaldeVel.IvrPay.Request
{
	using System;
	using System.Text;
	using System.Collections;
	using Kumaraji.Xml.Stxd;
	using System.Xml;

	/// <summary>
	/// Value holds the attribute text unchanged; a missing value attribute leaves any earlier Value
	/// in place.
	/// </summary>
	[Serializable]
	public abstract class ValidateCodeBase: IXmlNode
	{
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		private string _value = null;
		
		public ValidateCodeBase()
		{
		}
		
		public ValidateCodeBase(IXmlDocument document)
		{
			_document = document;
		}
		
		public ValidateCodeBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}

		#region IXmlObject 成員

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
		
		public string Value 
		{ 
			get { return _value; } 
			set { _value = value; } 
		}
		

		/// <summary>
		/// Unknown attributes reach OnReadAttribute before any child reaches OnReadChildNode, and
		/// text or comment children are passed to the hook as well.
		/// </summary>
		public virtual void FromXmlNode(XmlNode node)
		{
			if(node == null) throw(new ArgumentNullException("node"));
			
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);

			foreach(XmlAttribute attr in node.Attributes)
			{
				switch(attr.Name)
				{
					case "value": _value = attr.Value; break;
					default: OnReadAttribute(attr.Name, attr.Value, context); break;
				}
			}

			foreach(XmlNode subNode in node.ChildNodes)
			{
				switch(subNode.Name)
				{
					default: OnReadChildNode(subNode, context); break;
				}
			}

			OnAfterParse(context);
		}

		/// <summary>
		/// With a null doc, the element becomes the root of a new document; with a given doc, it is
		/// returned unattached for the caller to append. The write hooks run only in WriteTo.
		/// </summary>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if(name == null || name.Length < 1) name = "validate-code";

			XmlElement el;
			
			if(doc == null)
			{
				doc = new XmlDocument();
				el = doc.CreateElement(name);
				doc.AppendChild(el);
			} 
			else 
			{
				el = doc.CreateElement(name);
			}

			DomHelper.AddAttribute(el, "value", TypeConvert.ToString(_value), null);
			
			return el;
		}

		public virtual void ReadFrom(XmlReader reader)
		{
			if(reader == null) throw(new ArgumentNullException("reader"));

			// Name and IsEmptyElement are read before MoveToNextAttribute, which moves the reader
			// onto attribute nodes where both report different values.
			bool isLeaf = reader.IsEmptyElement;
			string rootName = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = rootName;
			OnBeforeParse(context);

			while(reader.MoveToNextAttribute())
			{
				switch(reader.Name)
				{
					case "value": _value = reader.Value; break;
					default: OnReadAttribute(reader.Name, reader.Value, context); break;
				}
			}
			// A self-closing element has no end tag to wait for, so parsing ends right after the
			// attributes.
			if(isLeaf)
			{
				OnAfterParse(context);
				return;
			}
			// After a hook has skipped a child, the reader already sits on the next node, so
			// skipRead prevents a Read that would miss it.
			bool skipRead = false;
			while(skipRead || reader.Read())
			{
				skipRead = false;
				// Because children are skipped whole, this end tag is the element's own, and the
				// reader is left on it.
				if(reader.NodeType == XmlNodeType.EndElement)
				{
					break;
				};
				
				if(reader.NodeType != XmlNodeType.Element) continue;

				switch(reader.Name)
				{
					default: OnReadChildNode(reader, context); skipRead = true; break;
				}
			}

			OnAfterParse(context);
		}

		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if(writer == null) throw(new ArgumentNullException("writer"));

			if(name == null || name.Length < 1) name = "validate-code";

			writer.WriteStartElement(name);

			XmlWriterHelper.AddAttribute(writer, "value", TypeConvert.ToString(_value), null);

			OnAppendAttributes(writer);

			OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Produces compact XML with no declaration; closing the writer flushes it before the
		/// StringBuilder is read.
		/// </summary>
		public override string ToString() 
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			
			StringBuilder sb = new StringBuilder();
			XmlWriter xmlWriter = XmlWriter.Create(sb, settings);
			WriteTo(xmlWriter, null);
			xmlWriter.Close();

			return sb.ToString();
		}


		#endregion
		
		#region 擴充點
		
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
		/// The default consumes the child and its subtree; overrides must leave the reader just
		/// past the child.
		/// </summary>
		protected virtual void OnReadChildNode(System.Xml.XmlReader reader, Hashtable context)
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
		
		#endregion

	}
}
