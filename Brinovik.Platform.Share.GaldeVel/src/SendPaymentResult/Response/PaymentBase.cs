/*
 * Serializable XML binding for a "payment" element whose single known field is the "seq-no"
 * attribute, kept as a raw string. It is parsed from a DOM node, or from an XmlReader that its
 * caller has already positioned on the element. Every other attribute and every child goes to the
 * protected hooks, which share a Hashtable context holding "_NodeName". The element is written
 * back through ToXmlNode or WriteTo.
 */
using System;
using System.Collections;
using System.Xml;
using System.Text;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.SendPaymentResult.Response
{
	//----------------------------------------------------------------------------------
	/// <summary>
	/// Class definition for PaymentBase.
	/// </summary>
	//----------------------------------------------------------------------------------
	[Serializable]
	public abstract class PaymentBase : IXmlNode
	{
		#region Members
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		
		/// <summary>
		/// Holds the attribute text as given, with no conversion; it is null on a fresh object and
		/// is left unchanged when a parsed element has no "seq-no".
		/// </summary>
		private string _seqNo = null;
		#endregion

		//----------------------------------------------------------------------------------
		// Properties
		//----------------------------------------------------------------------------------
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
		
		public string SeqNo
		{
			get { return _seqNo; }
			set { _seqNo = value; }
		}
		#endregion

		//--------------------------------------------------------------------------
		// Class-level methods
		//--------------------------------------------------------------------------
		#region Methods
		public PaymentBase()
		{
		}
		
		/// <summary>
		/// The parameterless constructor above leaves Document and Parent null.
		/// </summary>
		public PaymentBase(IXmlDocument document)
		{
			_document = document;
		}
		
		public PaymentBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		
		public virtual void FromXmlNode(XmlNode node)
		{
			if (node == null) throw new ArgumentNullException("node");
			
			Hashtable hashContext = new Hashtable();
			hashContext["_NodeName"] = node.Name;
			
			OnBeforeParse(hashContext);
			
			foreach (XmlAttribute attribute in node.Attributes)
			{
				string attributeName = attribute.Name;
				switch (attributeName)
				{
					case "seq-no":
						_seqNo = attribute.Value;
						break;
					
					default:
						OnReadAttribute(attribute.Name, attribute.Value, hashContext);
						break;
				}
			}
			
			foreach (XmlNode childNode in node.ChildNodes)
			{
				string childNodeName = childNode.Name;
				
				// Every child node, including text and whitespace, goes to the hook, because no
				// child name is known here.
				OnReadChildNode(childNode, hashContext);
			}
			
			OnAfterParse(hashContext);
		}
		
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			// A null or empty name falls back to "payment", as ToString relies on.
			if (name == null || name.Length < 1) name = "payment";
			
			XmlElement node;
			// Only a document created here gets the element as its root; with a supplied document,
			// the caller must append the returned element.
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
			
			DomHelper.AddAttribute(node, "seq-no", TypeConvert.ToString(_seqNo));
			
			return node;
		}
		
		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");
			
			// This is read before MoveToNextAttribute moves onto attribute nodes, where
			// IsEmptyElement no longer reflects the element.
			bool isEmpty = reader.IsEmptyElement;
			
			string readerNodeName = reader.Name;
			Hashtable hashContext = new Hashtable();
			hashContext["_NodeName"] = readerNodeName;
			
			OnBeforeParse(hashContext);
			
			while (reader.MoveToNextAttribute())
			{
				string attributeName = reader.Name;
				switch (attributeName)
				{
					case "seq-no":
						_seqNo = reader.Value;
						break;
					
					default:
						OnReadAttribute(reader.Name, reader.Value, hashContext);
						break;
				}
			}
			
			if (isEmpty)
			{
				OnAfterParse(hashContext);
				return;
			}
			// Every element child goes to the hook, which by default skips it and leaves the
			// reader on the following node. needNotRead then stops the loop from reading past that
			// node, which would otherwise lose a sibling.
			bool needNotRead = false;
			while (needNotRead || reader.Read())
			{
				needNotRead = false;
				if (reader.NodeType == XmlNodeType.EndElement) break;
				// Text, whitespace and comments between children are passed over without reaching
				// the hook.
				if (reader.NodeType != XmlNodeType.Element) continue;
				string childNodeName = reader.Name;
				
				OnReadChildNode(reader, hashContext);
				needNotRead = true;
			}
			OnAfterParse(hashContext);
		}
		
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (writer == null) throw new ArgumentNullException("writer");
			if (name == null || name.Length < 1) name = "payment";
			
			writer.WriteStartElement(name);
			
			// seq-no is written before the hook's attributes, and all of them come before child
			// content, as XmlWriter requires.
			XmlWriterHelper.AddAttribute(writer, "seq-no", TypeConvert.ToString(_seqNo));
			
			OnAppendAttributes(writer);
			
			OnAppendChildNodes(writer);
			
			writer.WriteEndElement();
		}
		
		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);
			this.WriteTo(writer, null);
			writer.Close();
			return sb.ToString();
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
		/// By default an unknown child subtree is skipped whole, leaving the reader past it as
		/// ReadFrom's loop expects.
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
		#endregion
	}
}
