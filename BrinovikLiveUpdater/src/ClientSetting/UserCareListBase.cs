/*
 * Maps a list element to a collection of user-care-information entries, using the same DOM and
 * streaming read and write paths and the same hook order as the other setting nodes. The element
 * has no attributes of its own, so every attribute goes to OnReadAttribute. Each recognised child
 * becomes a UserCareInformation whose parent is this object, and it is appended to
 * UserCareInformations in document order. WriteTo and ToXmlNode write the entries back in
 * collection order.
 */
using System; 
using System.Collections; 
using System.Xml; 
using System.Text; 
using System.IO;
using Kumaraji.Xml.Stxd;

namespace Brinovik.LiveUpdater.ClientSetting
{
    [Serializable]
	public abstract class UserCareListBase : IXmlNode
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


		#region UserCareInformations: Brinovik.LiveUpdater.ClientSetting.UserCareInformationCollection

		/// <summary>
		/// The property is read-only: the collection is created with the object and never replaced,
		/// so it is never null, and callers change its contents rather than the reference.
		/// </summary>
		public UserCareInformationCollection UserCareInformations
		{
			get
			{
				return _userCareInformations;
			}			
		}

		private UserCareInformationCollection _userCareInformations = new UserCareInformationCollection();
	
		#endregion


		#region Construction

		public UserCareListBase()
		{
		}

		public UserCareListBase(IXmlDocument document)
		{
			_document = document;
		}

		public UserCareListBase(IXmlDocument document, IXmlNode parent)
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
	
			foreach (XmlAttribute _attr in node.Attributes)
			{
				switch (_attr.Name)
				{
					default:
						//Give deriving types a chance to parse the unknown attribute.
						OnReadAttribute(_attr.Name, _attr.Value, context);
						break;
				}
			}

			// The collection is not cleared first, so parsing into an object that already holds
			// entries appends to them, and duplicate entries are all kept.
			foreach (XmlNode _node in node.ChildNodes)
			{
				switch (_node.Name)
				{
					case XmlNodeNameBase.UserCareInformation:
						UserCareInformation _information = new UserCareInformation(_document, this);
						_information.FromXmlNode(_node);
						_userCareInformations.Add(_information);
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
		/// When a document is passed, the new element is returned unattached. The subclass write
		/// hooks run only in WriteTo, not on this path.
		/// </summary>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{ 
			if (name == null || name.Length == 0)
			{ 
				name = XmlNodeNameBase.UserCareList;
			} 
	
			XmlElement _node;
			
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

			// An empty collection yields an element with no children.
			foreach (UserCareInformation _userCareInformation in _userCareInformations)
			{ 
				_node.AppendChild(_userCareInformation.ToXmlNode(doc, XmlNodeNameBase.UserCareInformation));
			}
			

			return (XmlNode)_node;
		}

		public virtual void ReadFrom (XmlReader reader)
		{ 
			if (reader == null)
			{ 
				throw new ArgumentNullException("reader");
			}
	
			// These are captured before MoveToNextAttribute moves the reader onto attribute nodes,
			// where both the flag and the name would change.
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
					default:
						//Give deriving types a chance to parse the unknown attribute.
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}

			if (_isEmpty)
			{
				//Allow deriving types do some finalize parsing jobs.
				OnAfterParse(context);
				return;
			}

			// Lets the node that Skip left the reader on be examined without another Read, so an
			// entry right after an unknown element is not lost.
			bool _parentReaded = false;

			//Parse node's child node.
			while (_parentReaded || reader.Read())
			{
				_parentReaded = false;
				// Entries consume their own end tags, so this end element closes the list, and the
				// reader is left on it.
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
					case XmlNodeNameBase.UserCareInformation:
						UserCareInformation _information = new UserCareInformation(_document, this);
						_information.ReadFrom(reader);
						_userCareInformations.Add(_information);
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
				name = XmlNodeNameBase.UserCareList;
			} 
			
			writer.WriteStartElement(name);
	
			// Subclass attributes go before the entries, because XmlWriter rejects attributes once
			// content has started.
			OnAppendAttributes(writer);

			foreach (UserCareInformation _userCareInformation in _userCareInformations)
			{ 
				_userCareInformation.WriteTo(writer, XmlNodeNameBase.UserCareInformation);
			}

		
			//Allow deriving types to append some child nodes or text content to the node.
			OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}
		
		
		#endregion Private or protected methods that do the real jobs
		
		#region Public methods that are easy to call
		
		/// <summary>
		/// Writes the list as a one-line fragment under the default element name, without an XML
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
		/// ReadFrom does not call Read after this hook, so an override must advance the reader past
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
