using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;

using Kumaraji.Xml.Serialization;
using Kumaraji.Xml.Stxd;

#pragma warning disable


namespace VelleRa.InformationReceiver.ResourceData
{
	/// <summary>
	/// ResourceBase
	/// </summary>
	[Serializable]
	public abstract class ResourceBase : IXmlNode
	{
		private IXmlDocument	_document;
		private IXmlNode		_parent;


		private string	_id;
		private string	_dir;


		/// <summary>
		/// Gets or sets value of IXmlDocument.
		/// </summary>
		public virtual IXmlDocument Document
		{
			get
			{
				return _document;
			}
			set
			{
				_document=value;
			}
		}

		/// <summary>
		/// Gets or sets value of IXmlNode.
		/// </summary>
		public virtual IXmlNode Parent
		{
			get
			{
				return _parent;
			}
			set
			{
				_parent=value;
			}
		}

		/// <summary>
		/// Gets or sets value of System.String.
		/// </summary>
		public string Id
		{
			get
			{
				return _id;
			}
			set
			{
				_id=value;
			}
		}

		/// <summary>
		/// Gets or sets value of System.String.
		/// </summary>
		public string Dir
		{
			get
			{
				return _dir;
			}
			set
			{
				_dir=value;
			}
		}


		/// <summary>
		/// Constructor.
		/// </summary>
		public ResourceBase()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public ResourceBase(IXmlDocument document)
		{
			_document=document;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public ResourceBase(IXmlDocument document, IXmlNode parent)
		{
			_document=document;
			_parent=parent;
		}


		/// <summary>
		/// Parses the XmlNode and applys to the object.
		/// </summary>
		public virtual void FromXmlNode(XmlNode node)
		{
			if(node==null)
			{
				throw new ArgumentNullException("node");
			}
			// The context table lives for one parse only and is shared by every hook; "_NodeName"
			// tells overrides which element name was read.
			Hashtable context=new Hashtable();
			context["_NodeName"]=node.Name;

			OnBeforeParse(context);

			// Only id and dir are handled here; every other attribute goes to OnReadAttribute.
			// Fields whose attribute is missing keep their earlier value.
			foreach(XmlAttribute attr in node.Attributes)
			{
				switch(attr.Name)
				{
					#region id, dir
					case "id":
					{
						_id=attr.Value;
					}
					break;
					case "dir":
					{
						_dir=attr.Value;
					}
					break;
					#endregion

					default:
						OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
			}
			// Every child node, text and comments included, goes to OnReadChildNode; the default
			// override ignores them.
			foreach(XmlNode childNode in node.ChildNodes)
			{
				switch(childNode.Name)
				{
					default:
						OnReadChildNode(childNode, context);
						break;
				}
			}

			OnAfterParse(context);
		}

		/// <summary>
		/// Convert to an XmlNode.
		/// </summary>
		/// <param name="doc">An XmlDocument as the parent.</param>
		/// <param name="name">Node name. (Default value is "resource").</param>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if(name==null || name.Length<1)
			{
				name="resource";
			}

			XmlElement node;
			// Without a document, a new one is made and the element becomes its root. With one,
			// the element comes back unattached and the caller must append it.
			if(doc==null)
			{
				doc=new XmlDocument();
				node=doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else
			{
				node=doc.CreateElement(name);
			}
			DomHelper.AddAttribute(node, "id", TypeConvert.ToString(_id), null);
			DomHelper.AddAttribute(node, "dir", TypeConvert.ToString(_dir), null);
			return node;
		}


		/// <summary>
		/// Parses xml input and applys to the object.
		/// </summary>
		/// <param name="reader">An XmlReader that will provide the data.</param>
		public virtual void ReadFrom(XmlReader reader)
		{
			if(reader==null)
			{
				throw new ArgumentNullException("reader");
			}

			// Taken before moving to the attributes, because once the reader sits on an attribute,
			// IsEmptyElement and Name describe that attribute.
			bool isEmpty=reader.IsEmptyElement;
			string nodeName=reader.Name;
			Hashtable context=new Hashtable();
			context["_NodeName"]=nodeName;
			OnBeforeParse(context);

			while(reader.MoveToNextAttribute())
			{
				switch(reader.Name)
				{
					#region id, dir
					case "id":
					{
						_id=reader.Value;
					}
					break;
					case "dir":
					{
						_dir=reader.Value;
					}
					break;
					#endregion

					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}
			// An empty element has no content and no end tag, so reading on would run into the
			// next sibling.
			if(isEmpty)
			{
				OnAfterParse(context);
				return;
			}


			bool alreadyRead=false;
			// OnReadChildNode leaves the reader on the node after the child, so the next pass must
			// not call Read again or that node would be lost.
			while(alreadyRead==true || reader.Read())
			{
				alreadyRead=false;
				if(reader.NodeType==XmlNodeType.EndElement)
				{
					// The first end tag reached at this level is this element's own; the reader is
					// left on it.
					break;
				}
				if(reader.NodeType==XmlNodeType.Element)
				{
					switch(reader.Name)
					{
						default:
							OnReadChildNode(reader, context);
							alreadyRead=true;
							break;
					}
					continue;
				}
			}

			OnAfterParse(context);
		}
	  
		/// <summary>
		/// Write object into an XmlWriter.
		/// </summary>
		/// <param name="writer">An XmlWriter.</param>
		/// <param name="name">Name of xml element. (Default value is "resource").</param>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if(writer==null)
			{
				throw new ArgumentNullException("writer");
			}
			if(name==null || name.Length<1)
			{
				name="resource";
			}
		
			writer.WriteStartElement(name);

			XmlWriterHelper.AddAttribute(writer, "id", TypeConvert.ToString(_id), null);
			XmlWriterHelper.AddAttribute(writer, "dir", TypeConvert.ToString(_dir), null);

			// Hook attributes follow id and dir and precede child nodes, since the writer accepts
			// attributes only until content starts.
			OnAppendAttributes(writer);

			OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}
	  
		/// <summary>
		/// For debug
		/// </summary>
		public override string ToString()
		{
			// Writes a single line without a declaration, under the default name "resource".
			XmlWriterSettings settings=new XmlWriterSettings();
			settings.Indent=false;
			settings.OmitXmlDeclaration=true;
			StringBuilder builder=new StringBuilder();
			XmlWriter writer=XmlWriter.Create(builder, settings);
			WriteTo(writer, null);
			writer.Close();
			return builder.ToString();
		}


		/// <summary>
		/// See OnBeforeParse
		/// </summary>
		protected virtual void OnBeforeParse(Hashtable context)
		{
		}

		/// <summary>
		/// See OnReadAttribute
		/// </summary>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{
		}

		/// <summary>
		/// See OnReadChildNode
		/// </summary>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
		}

		/// <summary>
		/// See OnReadChildNode
		/// </summary>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			// Overrides must consume the whole child, as Skip does, and stop on the following
			// node; the read loop in ReadFrom relies on this.
			reader.Skip();
		}

		/// <summary>
		/// See OnAfterParse
		/// </summary>
		protected virtual void OnAfterParse(Hashtable context)
		{
		}

		/// <summary>
		/// See OnAppendAttributes
		/// </summary>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{
		}

		/// <summary>
		/// See OnAppendChildNodes
		/// </summary>
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{
		}
	}
}
