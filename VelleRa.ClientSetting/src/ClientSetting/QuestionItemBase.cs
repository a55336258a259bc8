namespace VelleRa.ClientSetting
{
	using System;
	using System.Xml;
	using System.Text;
	using System.Windows.Forms;
	using System.Collections;
	using Kumaraji.Xml.Stxd;

	/// <summary>
	/// QuestionItemBase
	/// </summary>
	[Serializable()]
	public abstract class QuestionItemBase : IXmlNode
	{
		#region Fields
		private IXmlDocument	_document;
		private IXmlNode		_parent;
		/// <summary>
		/// Stays null until set in code or loaded. Reading requires the attribute.
		/// </summary>
		private string _questionName; 
		#endregion	// Fields

		#region Public Members
		#region Implementation of IXmlNode
		/// <summary>
		/// Xml document that owns this node.
		/// </summary>
		public virtual IXmlDocument Document
		{
			get{ return _document; }
			set{ _document = value; }
		}

		/// <summary>
		/// Parent of this node.
		/// </summary>
		public virtual IXmlNode Parent
		{
			get{ return _parent; }
			set{ _parent = value; }
		}
		#endregion	// Implementation of IXmlNode			

		public string QuestionName
		{
			get{ return _questionName; }
			set{ _questionName = value; }
		} 
		#endregion	// Public Members

		#region Constructor
		public QuestionItemBase()
		{
		}

		public QuestionItemBase(IXmlDocument document)
		{
			_document = document;
		}

		public QuestionItemBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		#endregion Constructor

		#region Methods for instance initialization

		/// <summary>
		/// Load XmlNode to initialize instance.
		/// </summary>
		public virtual void FromXmlNode(XmlNode node)
		{
			if(node == null)
				throw new ArgumentNullException("node");

			Hashtable	context = new Hashtable();
			context["_NodeName"] = node.Name;

			OnBeforeParse(context);

			// Records whether "question-name" appeared. It is checked only after every attribute
			// has been read.
			bool _ia = false;
			foreach(XmlAttribute attr in node.Attributes)
			{
				// No try block here, since the value is stored without parsing. Exceptions from
				// OnReadAttribute reach the caller unwrapped.
				string name = attr.Name;
				switch(name)
				{
					case "question-name":
					{
						// Stored as it is. An empty value still counts as present.
						this._questionName = attr.Value;
						_ia = true;
						break;
					}
					default:
					{
						OnReadAttribute(attr.Name, attr.Value, context);
						break;
					}
				}	// switch(name)
			}
			// Thrown after all other attributes have gone through the hook, so the instance may
			// already be partly updated.
			if(!_ia)
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "question-name");

			foreach(XmlNode child in node.ChildNodes)
			{
				string name = child.Name;
				switch(name)
				{
					default:
					{
						OnReadChildNode(child, context);
						break;
					}
				}
			}

			OnAfterParse(context);
		}
		
		/// <summary>
		/// Creates XmlNode.
		/// </summary>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			// Null or empty names fall back to "question-item"; the name is not checked when
			// reading.
			if(name == null || name.Length < 1)
				name = "question-item";

			XmlElement node = null;

			// When 'ToXmlNode' is root node, node don't have document.
			// In this case, we create by doc which we get.
			if(doc == null)
			{
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);	// Add node to document, for be root node.
			}
			else
			{
				node = doc.CreateElement(name);
			}
			
			DomHelper.AddAttribute(node, "question-name", TypeConvert.ToString(_questionName));	
			
			return node;
		}

		/// <summary>
		/// Load object instance from an XML stream.
		/// </summary>
		public virtual void ReadFrom(XmlReader reader)
		{
			if(reader == null)
				throw new ArgumentNullException("reader");

			// Captured before MoveToNextAttribute, because an attribute node reports
			// IsEmptyElement as false.
			bool isEmptyElement = reader.IsEmptyElement;
			string nodeName = reader.Name;

			Hashtable	context = new Hashtable();
			context["_NodeName"] = nodeName;
			
			OnBeforeParse(context);

			bool _ia = false;
			while(reader.MoveToNextAttribute())
			{
				string name = reader.Name;
				switch(name)
				{
					case "question-name":
					{
						this._questionName = reader.Value;
						_ia = true;
						break;
					}
					default:
					{
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
					}
				}
			}
			// Runs before the empty-element return, so a self-closing element without
			// "question-name" also fails.
			if(!_ia)
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "question-name");

			if(isEmptyElement)
			{
				OnAfterParse(context);
				return;
			}

			bool skipRead = false;
			// OnReadChildNode has already moved the reader to the next node, so Read is skipped
			// once to avoid losing a sibling.
			while(skipRead || reader.Read())
			{
				skipRead = false;

				if(reader.NodeType == XmlNodeType.EndElement)
					break;

				if(reader.NodeType != XmlNodeType.Element)
					continue;

				string name = reader.Name;
				switch(name)
				{
					default:
					{
						OnReadChildNode(reader, context);
						// Skip to goto next node. 
						skipRead = true;
						break;
					}
				}
			}

			OnAfterParse(context);
		}

		/// <summary>
		/// Serializes and writes XML.
		/// </summary>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if(writer == null)
				throw new ArgumentNullException("writer");

			if(name == null || name.Length < 1)
				name = "question-item";

			// The required attribute and the attribute hook come before any child nodes. XmlWriter
			// rejects attributes after element content.
			writer.WriteStartElement(name);
			XmlWriterHelper.AddAttribute(writer, "question-name", TypeConvert.ToString(_questionName));
			OnAppendAttributes(writer);	// Allow inherited class to append attributes.

			OnAppendChildNodes(writer);	// Allow inherited class to append child nodes.
			writer.WriteEndElement();
		}

		/// <summary>
		/// Return xml text which serializes this node.
		/// </summary>
		public override string ToString()
		{
			XmlWriterSettings xws = new XmlWriterSettings();
			xws.Indent = false;
			xws.OmitXmlDeclaration = true;
			StringBuilder sb = new StringBuilder();
			XmlWriter xw = XmlWriter.Create(sb, xws);
			this.WriteTo(xw, null);
			xw.Close();

			return sb.ToString();
		}
		#endregion

		#region Methods for allow inherited class append/read custom data
		
		/// <summary>
		/// Inherited class can initialize to be parsed.
		/// </summary>
		protected virtual void OnBeforeParse(Hashtable context)
		{

		}

		/// <summary>
		/// Inherited class should overrides this method for custom attributes.
		/// </summary>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{
		}

		/// <summary>
		/// Inherited reads child node. (performs according to FromXmlNode)
		/// </summary>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
		}
	
		/// <summary>
		/// Inherited reads child node. (performs according to ReadFrom)
		/// </summary>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			reader.Skip();
		}
		
		/// <summary>
		/// IXmlSerializable can do somethings after parsed.
		/// </summary>
		protected virtual void OnAfterParse(Hashtable context)
		{
			 
		}

		/// <summary>
		/// Inherited class can append some custom attributes which did not parsed in ToXmlNode.
		/// </summary>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{

		}

		/// <summary>
		/// Inherited class can write some custom child nodes which did not parsed in ToXmlNode.
		/// </summary>
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{

		}
		#endregion Methods for allow inherited class append/read custom data
	}
}
