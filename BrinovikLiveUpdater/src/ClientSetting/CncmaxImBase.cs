/*
 * Maps one XML element, with a portal-url attribute and optional standard-edition and adsl-edition
 * children, to and from this object. It offers a DOM path (FromXmlNode, ToXmlNode) and a streaming
 * path (ReadFrom, WriteTo), and ToString goes through WriteTo. Both read paths call OnBeforeParse
 * first and OnAfterParse last. In between, they hand every attribute and child they do not
 * recognise to OnReadAttribute or OnReadChildNode. Each edition child is built with this object's
 * document and with this object as its parent, and then parses its own element.
 */
using System; 
using System.Collections; 
using System.Xml; 
using System.Text; 
using System.IO;
using Kumaraji.Xml.Stxd;

namespace Brinovik.LiveUpdater.ClientSetting { 
    [Serializable]
	public abstract class CncmaxImBase : IXmlNode 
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
		
		
		#region PortalUrl: System.String 
		
		public string PortalUrl 
		{ 
			get 
			{ 
				return _portalUrl; 
			} 			
			set 
			{ 
				_portalUrl = value; 
			} 
		} 
		
		private string _portalUrl; 
	
		#endregion 
		
		
		#region StandardEdition: Brinovik.LiveUpdater.ClientSetting.StandardEdition 
		
		public StandardEdition StandardEdition 
		{ 
			get 
			{ 
				return _standardEdition; 
			} 			
			set 
			{ 
				_standardEdition = value; 
			} 
		} 
		
		private StandardEdition _standardEdition; 
	
		#endregion 
		
		
		#region AdslEdition: Brinovik.LiveUpdater.ClientSetting.AdslEdition 
		
		public AdslEdition AdslEdition 
		{ 
			get 
			{ 
				return _adslEdition; 
			} 			
			set 
			{ 
				_adslEdition = value; 
			} 
		} 
		
		private AdslEdition _adslEdition; 
	
		#endregion 
		
		#region Construction 
		
		public CncmaxImBase() 
		{ 
		} 
		
		public CncmaxImBase(IXmlDocument document) 
		{ 
			_document = document; 
		} 
		
		public CncmaxImBase(IXmlDocument document, IXmlNode parent) 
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
	
			// One context table lives for a single parse and is shared by every hook call of that
			// parse, so a subclass can carry state from OnBeforeParse to OnAfterParse.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			
			//Allow deriving types do some startup operation.
			OnBeforeParse(context);
	
			// A missing portal-url attribute leaves _portalUrl at whatever value it already had,
			// because nothing is reset before parsing.
			foreach (XmlAttribute _attr in node.Attributes)
			{
				switch (_attr.Name)
				{
					case XmlNodeAttrBase.PortalUrl:
						_portalUrl = _attr.Value;
						break;
					default:
						//Give deriving types a chance to parse the unknown attribute.
						OnReadAttribute(_attr.Name, _attr.Value, context);
						break;
				}
			}

			// Children are matched by Name, so text, comment and whitespace nodes (named such as
			// "#text") also fall through to OnReadChildNode. A repeated edition element replaces
			// the one read before it.
			foreach (XmlNode _node in node.ChildNodes)
			{
				switch (_node.Name)
				{
					case XmlNodeNameBase.StandardEdition:
						_standardEdition = new StandardEdition(_document, this);
						_standardEdition.FromXmlNode(_node);
						break;
					case XmlNodeNameBase.AdslEdition:
						_adslEdition = new AdslEdition(_document, this);
						_adslEdition.FromXmlNode(_node);
						break;
					default:
						//Give deriving types a chance to parse the unknown child node.
						OnReadChildNode(_node, context);
						break;
				}
			}
			
			//Allow deriving types do some finalize parsing jobs.
			OnAfterParse(context);
		}
		/// <summary>
		/// Unlike WriteTo, this path calls neither OnAppendAttributes nor OnAppendChildNodes, so
		/// anything a subclass adds appears only in WriteTo output.
		/// </summary>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{ 
			if (name == null || name.Length == 0)
			{ 
				name = XmlNodeNameBase.CncmaxIm;
			} 
	
			XmlElement _node;
			
			// Without a document, a new one is made and the element becomes its root. With a
			// document, the element is only created and the caller must append it. Either way,
			// children are built in the same document.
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

			DomHelper.AddAttribute(_node, XmlNodeAttrBase.PortalUrl, TypeConvert.ToString(_portalUrl), null);
			
			if (_standardEdition != null)
			{ 
				_node.AppendChild(_standardEdition.ToXmlNode(doc, XmlNodeNameBase.StandardEdition));
			}
			if (_adslEdition != null)
			{ 
				_node.AppendChild(_adslEdition.ToXmlNode(doc, XmlNodeNameBase.AdslEdition));
			}
			

			return (XmlNode)_node;
		}

		public virtual void ReadFrom (XmlReader reader)
		{ 
			if (reader == null)
			{ 
				throw new ArgumentNullException("reader");
			}
	
			// The flag and the name must be taken while the reader still sits on the element.
			// MoveToNextAttribute moves it onto attribute nodes, where Name is the attribute's
			// name and IsEmptyElement is false.
			bool _isEmpty = reader.IsEmptyElement;
	
			string _nodeName = reader.Name;
	
			Hashtable context = new Hashtable();
	
			context["_NodeName"] = _nodeName;
			
			//Allow deriving types do some startup operation.
			OnBeforeParse(context);
	
			//Parse node's attribute.
			while(reader.MoveToNextAttribute())
			{
				switch (reader.Name)
				{
					case XmlNodeAttrBase.PortalUrl:
						_portalUrl = reader.Value;
						break;
					default:
						//Give deriving types a chance to parse the unknown attribute.
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}

			// A self-closing element has no content and no end tag, so reading further would walk
			// into the parent's following nodes.
			if (_isEmpty)
			{
				//Allow deriving types do some finalize parsing jobs.
				OnAfterParse(context);
				return;
			}

			// This flag is set after an unknown child is skipped. Skip already leaves the reader
			// on the next node, so the loop must examine that node before calling Read again, or
			// an edition element right after an unknown one would be missed.
			bool _parentReaded = false;

			//Parse node's child node.
			while (_parentReaded || reader.Read())
			{
				_parentReaded = false;
				// Known children read up to their own end tags, so the first end element met here
				// is this element's own, and the reader stops on it.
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
					case XmlNodeNameBase.StandardEdition:
						_standardEdition = new StandardEdition(_document, this);
						_standardEdition.ReadFrom(reader);
						break;
					case XmlNodeNameBase.AdslEdition:
						_adslEdition = new AdslEdition(_document, this);
						_adslEdition.ReadFrom(reader);
						break;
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
				name = XmlNodeNameBase.CncmaxIm;
			} 
			
			writer.WriteStartElement(name);
	
			XmlWriterHelper.AddAttribute(writer, XmlNodeAttrBase.PortalUrl, TypeConvert.ToString(_portalUrl), null);
			// Subclass attributes are written here, before any child, because an XmlWriter accepts
			// attributes only before the element's content.
			OnAppendAttributes(writer);

			if (_standardEdition != null)
			{ 
				_standardEdition.WriteTo(writer, XmlNodeNameBase.StandardEdition);
			}
			if (_adslEdition != null)
			{ 
				_adslEdition.WriteTo(writer, XmlNodeNameBase.AdslEdition);
			}
		
			//Allow deriving types to append some child nodes or text content to the node.
			OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		#endregion Private or protected methods that do the real jobs
		
		#region Public methods that are easy to call
		
		/// <summary>
		/// Renders the element under its default name as one unindented fragment without an XML
		/// declaration.
		/// </summary>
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
		/// ReadFrom does not call Read after this hook, so an override must move the reader past
		/// the node, or the loop meets the same node again.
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
