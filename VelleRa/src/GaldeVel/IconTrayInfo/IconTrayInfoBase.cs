using System;
using System.Collections;
using System.Xml;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Drawing;

using Kumaraji.Xml.Serialization;
using Kumaraji.Xml.Stxd;

#pragma warning disable


namespace VelleRa.GaldeVel.IconTrayInfo
{
	/// <summary>
	/// IconTrayInfoBase
	/// </summary>
	[Serializable]
	public abstract class IconTrayInfoBase : IXmlNode
	{
		private IXmlDocument	_document;
		private IXmlNode		_parent;


		/// <summary>
		/// All values, width, height and last-time included, are kept as the raw attribute strings;
		/// nothing here parses or checks them.
		/// </summary>
		private string	_id;
		private string	_uri;
		private string	_title;
		private string	_text;
		private string	_width;
		private string	_height;
		private string	_icon;
		private string	_lastTime;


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
		public string Uri
		{
			get
			{
				return _uri;
			}
			set
			{
				_uri=value;
			}
		}

		/// <summary>
		/// Gets or sets value of System.String.
		/// </summary>
		public string Title
		{
			get
			{
				return _title;
			}
			set
			{
				_title=value;
			}
		}

		/// <summary>
		/// Gets or sets value of System.String.
		/// </summary>
		public string Text
		{
			get
			{
				return _text;
			}
			set
			{
				_text=value;
			}
		}

		/// <summary>
		/// Gets or sets value of System.String.
		/// </summary>
		public string Width
		{
			get
			{
				return _width;
			}
			set
			{
				_width=value;
			}
		}

		/// <summary>
		/// Gets or sets value of System.String.
		/// </summary>
		public string Height
		{
			get
			{
				return _height;
			}
			set
			{
				_height=value;
			}
		}

		/// <summary>
		/// Gets or sets value of System.String.
		/// </summary>
		public string Icon
		{
			get
			{
				return _icon;
			}
			set
			{
				_icon=value;
			}
		}

		/// <summary>
		/// Gets or sets value of System.String.
		/// </summary>
		public string LastTime
		{
			get
			{
				return _lastTime;
			}
			set
			{
				_lastTime=value;
			}
		}


		/// <summary>
		/// Constructor.
		/// </summary>
		public IconTrayInfoBase()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public IconTrayInfoBase(IXmlDocument document)
		{
			_document=document;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public IconTrayInfoBase(IXmlDocument document, IXmlNode parent)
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
			// The context lives for one parse and is shared by all hooks; "_NodeName" gives
			// overrides the element name that was read.
			Hashtable context=new Hashtable();
			context["_NodeName"]=node.Name;

			OnBeforeParse(context);

			// Only the eight known attributes are stored here, the rest go to OnReadAttribute. A
			// field whose attribute is absent keeps its previous value, as parsing never resets
			// it.
			foreach(XmlAttribute attr in node.Attributes)
			{
				switch(attr.Name)
				{
					#region id, uri, title, text, width, height, icon, last-time
					case "id":
					{
						_id=attr.Value;
					}
					break;
					case "uri":
					{
						_uri=attr.Value;
					}
					break;
					case "title":
					{
						_title=attr.Value;
					}
					break;
					case "text":
					{
						_text=attr.Value;
					}
					break;
					case "width":
					{
						_width=attr.Value;
					}
					break;
					case "height":
					{
						_height=attr.Value;
					}
					break;
					case "icon":
					{
						_icon=attr.Value;
					}
					break;
					// The XML name is hyphenated and maps to LastTime.
					case "last-time":
					{
						_lastTime=attr.Value;
					}
					break;
					#endregion

					default:
						OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
			}
			// Every child node, including text and comments, is handed to OnReadChildNode; the
			// default override does nothing with it.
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
		/// <param name="name">Node name. (Default value is "icon-tray-info").</param>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if(name==null || name.Length<1)
			{
				name="icon-tray-info";
			}

			XmlElement node;
			// With no document a new one is created and the element is made its root. Otherwise
			// the element is returned unattached and the caller must insert it.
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

			// Only these eight attributes are written; the OnAppend hooks are called by WriteTo
			// alone, so subclass data does not appear in this node.
			DomHelper.AddAttribute(node, "id", TypeConvert.ToString(_id), null);
			DomHelper.AddAttribute(node, "uri", TypeConvert.ToString(_uri), null);
			DomHelper.AddAttribute(node, "title", TypeConvert.ToString(_title), null);
			DomHelper.AddAttribute(node, "text", TypeConvert.ToString(_text), null);
			DomHelper.AddAttribute(node, "width", TypeConvert.ToString(_width), null);
			DomHelper.AddAttribute(node, "height", TypeConvert.ToString(_height), null);
			DomHelper.AddAttribute(node, "icon", TypeConvert.ToString(_icon), null);
			DomHelper.AddAttribute(node, "last-time", TypeConvert.ToString(_lastTime), null);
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

			// Captured before MoveToNextAttribute, because on an attribute node IsEmptyElement and
			// Name no longer refer to the element.
			bool isEmpty=reader.IsEmptyElement;
			string nodeName=reader.Name;
			Hashtable context=new Hashtable();
			context["_NodeName"]=nodeName;
			OnBeforeParse(context);

			while(reader.MoveToNextAttribute())
			{
				switch(reader.Name)
				{
					#region id, uri, title, text, width, height, icon, last-time
					case "id":
					{
						_id=reader.Value;
					}
					break;
					case "uri":
					{
						_uri=reader.Value;
					}
					break;
					case "title":
					{
						_title=reader.Value;
					}
					break;
					case "text":
					{
						_text=reader.Value;
					}
					break;
					case "width":
					{
						_width=reader.Value;
					}
					break;
					case "height":
					{
						_height=reader.Value;
					}
					break;
					case "icon":
					{
						_icon=reader.Value;
					}
					break;
					case "last-time":
					{
						_lastTime=reader.Value;
					}
					break;
					#endregion

					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}
			// A self-closing element has no content or end tag; reading further would consume the
			// following sibling.
			if(isEmpty)
			{
				OnAfterParse(context);
				return;
			}


			bool alreadyRead=false;
			// After OnReadChildNode the reader already stands on the node following the child, so
			// Read is not called again for that pass.
			while(alreadyRead==true || reader.Read())
			{
				alreadyRead=false;
				// The first end tag seen here closes this element; the reader stays on it.
				if(reader.NodeType==XmlNodeType.EndElement)
				{
					break;
				}
				// Text, whitespace and other non-element nodes fall through and are ignored.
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
		/// <param name="name">Name of xml element. (Default value is "icon-tray-info").</param>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if(writer==null)
			{
				throw new ArgumentNullException("writer");
			}
			if(name==null || name.Length<1)
			{
				name="icon-tray-info";
			}
		
			writer.WriteStartElement(name);

			XmlWriterHelper.AddAttribute(writer, "id", TypeConvert.ToString(_id), null);
			XmlWriterHelper.AddAttribute(writer, "uri", TypeConvert.ToString(_uri), null);
			XmlWriterHelper.AddAttribute(writer, "title", TypeConvert.ToString(_title), null);
			XmlWriterHelper.AddAttribute(writer, "text", TypeConvert.ToString(_text), null);
			XmlWriterHelper.AddAttribute(writer, "width", TypeConvert.ToString(_width), null);
			XmlWriterHelper.AddAttribute(writer, "height", TypeConvert.ToString(_height), null);
			XmlWriterHelper.AddAttribute(writer, "icon", TypeConvert.ToString(_icon), null);
			XmlWriterHelper.AddAttribute(writer, "last-time", TypeConvert.ToString(_lastTime), null);

			// Hook attributes are written after the fixed ones and before any child nodes, because
			// attributes can no longer be added once content is written.
			OnAppendAttributes(writer);

			OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}
	  
		/// <summary>
		/// For debug
		/// </summary>
		public override string ToString()
		{
			// Produces one unindented line without an XML declaration, using the default name
			// "icon-tray-info".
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
			// An override must read the entire child, as Skip does, and leave the reader on the
			// next node, or ReadFrom would handle nodes twice or lose them.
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
