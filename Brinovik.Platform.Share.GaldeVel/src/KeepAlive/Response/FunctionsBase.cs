/*
 * Serializable XML binding for a "functions" element holding a list of Function children. Each
 * child is parsed with this object as parent and the same IXmlDocument reference, then written
 * back as a "function" element in list order. The class loads nothing itself: an enclosing object
 * calls FromXmlNode, or ReadFrom with a reader already on this element. Other attributes and
 * children go to the protected hooks with a shared Hashtable context.
 */
using System;
using System.Collections;
using System.Xml;
using System.Text;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.KeepAlive.Response
{
	//----------------------------------------------------------------------------------
	/// <summary>
	/// Class definition for FunctionsBase.
	/// </summary>
	//----------------------------------------------------------------------------------
	[Serializable]
	public abstract class FunctionsBase : IXmlNode
	{
		#region Members
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		
		/// <summary>
		/// The list is created once and exposed without a setter, so it is never replaced. Parsing
		/// appends to it, so parsing the same object twice keeps the earlier entries as well.
		/// </summary>
		private FunctionCollection _functions = new FunctionCollection();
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
		
		public FunctionCollection Functions
		{
			get { return _functions; }
		}
		#endregion

		//--------------------------------------------------------------------------
		// Class-level methods
		//--------------------------------------------------------------------------
		#region Methods
		public FunctionsBase()
		{
		}
		
		/// <summary>
		/// The parameterless constructor above leaves Document null, so Function children created
		/// during parsing also receive a null document.
		/// </summary>
		public FunctionsBase(IXmlDocument document)
		{
			_document = document;
		}
		
		public FunctionsBase(IXmlDocument document, IXmlNode parent)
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
				
				OnReadAttribute(attribute.Name, attribute.Value, hashContext);
			}
			
			foreach (XmlNode childNode in node.ChildNodes)
			{
				string childNodeName = childNode.Name;
				switch (childNodeName)
				{
					case "function":
						// Functions are added as they are met, so document order is kept.
						Function _objFunction = new Function(_document, this);
						_objFunction.FromXmlNode(childNode);
						_functions.Add(_objFunction);
						break;
					
					default:
						OnReadChildNode(childNode, hashContext);
						break;
				}
			}
			
			OnAfterParse(hashContext);
		}
		
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			// A null or empty name falls back to "functions"; children are always written under
			// the fixed name "function".
			if (name == null || name.Length < 1) name = "functions";
			
			XmlElement node;
			// Only a document created here receives the element as its root; otherwise the caller
			// must append the returned element.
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
			
			foreach (Function _objFunction in this._functions) node.AppendChild(_objFunction.ToXmlNode(doc, "function"));
			
			return node;
		}
		
		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");
			
			// This is captured before MoveToNextAttribute moves the reader onto attribute nodes,
			// where the value no longer describes the element.
			bool isEmpty = reader.IsEmptyElement;
			
			string readerNodeName = reader.Name;
			Hashtable hashContext = new Hashtable();
			hashContext["_NodeName"] = readerNodeName;
			
			OnBeforeParse(hashContext);
			
			while (reader.MoveToNextAttribute())
			{
				string attributeName = reader.Name;
				
				OnReadAttribute(reader.Name, reader.Value, hashContext);
			}
			
			if (isEmpty)
			{
				OnAfterParse(hashContext);
				return;
			}
			// needNotRead is set after the skipping hook has already moved the reader onto the
			// next node, so the loop examines that node instead of reading past it.
			bool needNotRead = false;
			while (needNotRead || reader.Read())
			{
				needNotRead = false;
				if (reader.NodeType == XmlNodeType.EndElement) break;
				if (reader.NodeType != XmlNodeType.Element) continue;
				string childNodeName = reader.Name;
				switch (childNodeName)
				{
					case "function":
						Function _objFunction = new Function(_document, this);
						// needNotRead stays false, so the next Read moves on from wherever
						// Function.ReadFrom leaves the reader.
						_objFunction.ReadFrom(reader);
						_functions.Add(_objFunction);
						break;
					
					default:
						OnReadChildNode(reader, hashContext);
						needNotRead = true;
						break;
				}
			}
			OnAfterParse(hashContext);
		}
		
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (writer == null) throw new ArgumentNullException("writer");
			if (name == null || name.Length < 1) name = "functions";
			
			writer.WriteStartElement(name);
			// Hook attributes are written right after the start tag and before any function child,
			// because XmlWriter accepts attributes only until element content begins.
			OnAppendAttributes(writer);
			
			foreach (Function _objFunction in this._functions) _objFunction.WriteTo(writer, "function");
			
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
		
		protected virtual void OnBeforeParse(System.Collections.Hashtable context)
		{
		}
		
		protected virtual void OnReadAttribute(string name, string value, System.Collections.Hashtable context)
		{
		}
		
		protected virtual void OnReadChildNode(XmlNode node, System.Collections.Hashtable context)
		{
		}
		
		/// <summary>
		/// By default an unknown child subtree is skipped whole, which leaves the reader past it as
		/// ReadFrom expects.
		/// </summary>
		protected virtual void OnReadChildNode(XmlReader reader, System.Collections.Hashtable context)
		{
			reader.Skip();
		}
		
		protected virtual void OnAfterParse(System.Collections.Hashtable context)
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
