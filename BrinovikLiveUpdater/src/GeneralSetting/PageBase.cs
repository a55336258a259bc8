using System; 
using System.Collections; 
using System.Xml; 
using System.Text; 
using System.IO;
using Kumaraji.Xml.Stxd;

namespace Brinovik.LiveUpdater.GeneralSetting
{
    /// <summary>
    /// Base for a page element whose url attribute is required.
    /// </summary>
    [Serializable]
	public abstract class PageBase : IXmlNode
	{
		#region IXmlNode Implementation

		private IXmlDocument _document;
		private IXmlNode _parent;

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

		#endregion


		#region Url: System.String

		public string Url
		{
			get
			{
				return _url;
			}			
			set
			{
				_url = value;
			}
		}

		private string _url;

		#endregion


		#region Construction

		public PageBase()
		{
		}

		public PageBase(IXmlDocument document)
		{
			_document = document;
		}

		public PageBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}

		#endregion
	

		#region Private or protected methods that do the real jobs

		public virtual void FromXmlNode(XmlNode node)
		{ 
			if (node == null)
			{ 
				throw new ArgumentNullException("node");
			} 
	
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			
			//Allow deriving types do some startup operation.
			OnBeforeParse(context);
	
			// Tracks whether the required url attribute was seen, so that a missing url fails the
			// parse.
			bool _urlParsed = false;
			foreach (XmlAttribute _attr in node.Attributes)
			{
				switch (_attr.Name)
				{
					case "url":
						_url = _attr.Value;
						_urlParsed = true;
						break;
					default:
						//Give deriving types a chance to parse the unknown attribute.
						OnReadAttribute(_attr.Name, _attr.Value, context);
						break;
				}
			}
			// A page element without url throws instead of leaving Url null.
			if (!_urlParsed)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "url");
			}

			foreach (XmlNode _node in node.ChildNodes)
			{
				switch (_node.Name)
				{
					default:
						//Give deriving types a chance to parse the unknown child node.
						OnReadChildNode(_node, context);
						break;
				}
			}
			
			//Allow deriving types do some finalize parsing jobs.
			OnAfterParse(context);
		}
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{ 
			if (name == null || name.Length == 0)
			{ 
				// A null or empty name falls back to the element name "page".
				name = "page";
			} 
	
			XmlElement _node;
			
			// With no document given, the element becomes the root of a new one; otherwise it is
			// returned detached for the caller to append.
			if (doc == null)
			{
				doc = new XmlDocument();
				
				_node = doc.CreateElement(name);

				doc.AppendChild(_node);
			}
			else
			{
				_node = doc.CreateElement(name);
			}

			DomHelper.AddAttribute(_node, "url", TypeConvert.ToString(_url));
			
			return (XmlNode)_node;
		}

		public virtual void ReadFrom (XmlReader reader)
		{ 
			if (reader == null)
			{ 
				throw new ArgumentNullException("reader");
			}
	
			// Capture these before the attribute loop moves the reader onto the attributes.
			bool _isEmpty = reader.IsEmptyElement;
	
			string _nodeName = reader.Name;
	
			Hashtable context = new Hashtable();
	
			context["_NodeName"] = _nodeName;
			
			//Allow deriving types do some startup operation.
			OnBeforeParse(context);
	
			//Parse node's attribute.
			bool _urlParsed = false;
			while(reader.MoveToNextAttribute())
			{
				switch (reader.Name)
				{
					case "url":
						_url = reader.Value;
						_urlParsed = true;
						break;
					default:
						//Give deriving types a chance to parse the unknown attribute.
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}
			// The url check comes before the empty-element return, so <page/> without url also
			// fails.
			if (!_urlParsed)
			{
				throw StxdParsingException.CreateAbsenceOfAttribute(_nodeName, "url");
			}

			// A self-closing element has no children or end tag to read.
			if (_isEmpty)
			{
				//Allow deriving types do some finalize parsing jobs.
				OnAfterParse(context);
				return;
			}

			// Set after a child hook has already moved the reader forward, so the next pass must
			// not call Read again.
			bool _parentReaded = false;

			//Parse node's child node.
			while (_parentReaded || reader.Read())
			{
				_parentReaded = false;
				if (reader.NodeType == XmlNodeType.EndElement)
				{
					break;
				}
				else if (reader.NodeType != XmlNodeType.Element)
				{
					continue;
				}
				switch (reader.Name)
				{
					default:
						//Give deriving types a chance to parse the unknown child node.
						OnReadChildNode(reader, context);
						//If the deriving types haven't parse the <tag>inner text</tag>, the reader may not be moved.
						_parentReaded = true; 
						continue;
				}
			}

			//Allow deriving types do some finalize parsing jobs.
			OnAfterParse(context);
		}
		public virtual void WriteTo(XmlWriter writer, string name)
		{ 
			if (writer == null)
			{ 
				throw new ArgumentNullException("writer");
			} 
	
			if (name == null || name.Length == 0)
			{ 
				name = "page";
			} 
			
			writer.WriteStartElement(name);
	
			XmlWriterHelper.AddAttribute(writer, "url", TypeConvert.ToString(_url));
			// Deriving attributes go after url and before any child content.
			OnAppendAttributes(writer);

		
			//Allow deriving types to append some child nodes or text content to the node.
			OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}
		
		
		#endregion Private or protected methods that do the real jobs
		
		#region Public methods that are easy to call
		
		public override string ToString()
		{ 
			XmlWriterSettings _settings = new XmlWriterSettings();
			
			_settings.Indent = false;
			_settings.OmitXmlDeclaration = true;
			
			StringBuilder sb = new StringBuilder();
			
			XmlWriter _writer = XmlWriter.Create(sb, _settings);
			
			WriteTo(_writer, null);
			
			_writer.Close();
			
			return sb.ToString();
		} 
		
		#endregion Public methods that are easy to call

		#region Events
		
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
		/// Default skips unknown child subtrees; overrides must likewise leave the reader past the
		/// element.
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

		#endregion Events
	}
}
