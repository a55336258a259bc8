using System;

namespace VelleRa.XmlObject
{
	using Kumaraji.Xml.Stxd;
	
	#region AtomicTaskItemBase
	/// <summary>
	/// A base type of <see cref="AtomicTaskItem"/>.
	/// </summary>
	/// <remarks>
	///<para> This is a code generated type. Generator: Stxd.NET</para>
	///</remarks>
	[Serializable]
	public abstract class AtomicTaskItemBase : System.Object, IXmlNode
	{
		#region Protected Fields

		private IXmlDocument _document;
		private IXmlNode _parent;
		/// <summary>
		/// All five attribute values below are required. FromXmlNode and ReadFrom throw if any is
		/// missing.
		/// </summary>
		private int _id;
		private long _startIndex;
		private long _currentIndex;
		private long _endIndex;
		private bool _isFinished;
		#endregion
		
		#region Public Properties

		/// <summary>
		/// Gets or sets the document that the node belongs to.
		/// </summary>
		/// <value>
		/// The document that the node belongs to.
		/// </value>
		public virtual IXmlDocument Document
		{
			get { return _document; }
			set { _document = value; }
		}
		
		/// <summary>
		/// Gets or sets the parent node of the node.
		/// </summary>
		/// <value>
		/// The parent node of the node.
		/// </value>
		public virtual IXmlNode Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}

		/// <summary>
		/// Gets or sets the value of <c>Id</c> attribute.
		/// </summary>
		/// <value>
		/// The value of <c>Id</c> attribute.
		/// </value>
		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}
		
		/// <summary>
		/// Gets or sets the value of <c>StartIndex</c> attribute.
		/// </summary>
		/// <value>
		/// The value of <c>StartIndex</c> attribute.
		/// </value>
		public long StartIndex
		{
			get { return _startIndex; }
			set { _startIndex = value; }
		}
		
		/// <summary>
		/// Gets or sets the value of <c>CurrentIndex</c> attribute.
		/// </summary>
		/// <value>
		/// The value of <c>CurrentIndex</c> attribute.
		/// </value>
		public long CurrentIndex
		{
			get { return _currentIndex; }
			set { _currentIndex = value; }
		}
		
		/// <summary>
		/// Gets or sets the value of <c>EndIndex</c> attribute.
		/// </summary>
		/// <value>
		/// The value of <c>EndIndex</c> attribute.
		/// </value>
		public long EndIndex
		{
			get { return _endIndex; }
			set { _endIndex = value; }
		}
		
		/// <summary>
		/// Gets or sets the value of <c>IsFinished</c> attribute.
		/// </summary>
		/// <value>
		/// The value of <c>IsFinished</c> attribute.
		/// </value>
		public bool IsFinished
		{
			get { return _isFinished; }
			set { _isFinished = value; }
		}
		#endregion
		
		#region Constructors

		/// <summary>
		/// <see cref="System.Object"/> 类的新实例。
		/// </summary>
		public AtomicTaskItemBase() { }

		/// <summary>
		/// <see cref="System.Object"/> 类的新实例。
		/// </summary>
		public AtomicTaskItemBase(IXmlDocument document)
		{
			_document = document;
		}

		/// <summary>
		/// <see cref="System.Object"/> 类的新实例。
		/// </summary>
		public AtomicTaskItemBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Initializes a node from an <see cref="System.Xml.XmlNode" />.
		/// </summary>
		/// <exception cref="Kumaraji.Xml.Stxd.StxdParsingException">Failed to parse the node.</exception>
		public virtual void FromXmlNode(System.Xml.XmlNode node)
		{
			// Fields are assigned as each attribute is read, so a parse failure partway leaves
			// earlier fields already changed. Unknown attributes go to OnReadAttribute, and every
			// child goes to OnReadChildNode.
			if (node == null)
				throw new ArgumentNullException("node");

			System.Collections.Hashtable context = new System.Collections.Hashtable();
			context["_NodeName"] = node.Name;

			OnBeforeParse(context);

			bool idFound = false,
				startIndexFound = false,
				currentIndexFound = false,
				endIndexFound = false,
				isFinishedFound = false;

			foreach (System.Xml.XmlAttribute att in node.Attributes)
			{
				try
				{
					switch (att.Name)
					{
						case "Id":
							_id = int.Parse(att.Value);
							idFound = true;
							break;
						case "StartIndex":
							_startIndex = long.Parse(att.Value);
							startIndexFound = true;
							break;
						case "CurrentIndex":
							_currentIndex = long.Parse(att.Value);
							currentIndexFound = true;
							break;
						case "EndIndex":
							_endIndex = long.Parse(att.Value);
							endIndexFound = true;
							break;
						case "IsFinished":
							// bool.Parse accepts only "true"/"false" in any case. "1" or "0" ends
							// in an invalid-attribute error.
							_isFinished = bool.Parse(att.Value);
							isFinishedFound = true;
							break;
						default:
							OnReadAttribute(att.Name, att.Value, context);
							break;
					}
				}
				catch (Exception ex)
				{
					// The parse exception is kept as the inner exception of the wrapper.
					throw StxdParsingException.CreateInvalidAttribute(node.Name, att.Name, att.Value, ex);
				}
			}

			// Missing attributes are reported only after all attributes are read, checked in this
			// fixed order.
			if (!idFound)
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "Id");
			if (!startIndexFound)
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "StartIndex");
			if (!currentIndexFound)
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "CurrentIndex");
			if (!endIndexFound)
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "EndIndex");
			if (!isFinishedFound)
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "IsFinished");

			foreach (System.Xml.XmlNode child in node.ChildNodes)
			{
				switch (child.Name)
				{
					default:
						OnReadChildNode(child, context);
						break;
				}
			}

			OnAfterParse(context);
		}
		
		/// <summary>
		/// Returns an <see cref="System.Xml.XmlNode" /> instance representing the node.
		/// </summary>
		public virtual System.Xml.XmlNode ToXmlNode(System.Xml.XmlDocument doc, string name)
		{
			if (name == null || name.Length < 1)
				name = "AtomicTaskItem";

			System.Xml.XmlElement node;

			// With no document, the element becomes the root of a new one. Otherwise the element
			// is created but not appended, and the caller must attach it. The OnAppend hooks are
			// not called here, only in WriteTo.
			if (doc == null)
			{
				doc = new System.Xml.XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else
			{
				node = doc.CreateElement(name);
			}

			DomHelper.AddAttribute(node, "Id", TypeConvert.ToString(_id));
			DomHelper.AddAttribute(node, "StartIndex", TypeConvert.ToString(_startIndex));
			DomHelper.AddAttribute(node, "CurrentIndex", TypeConvert.ToString(_currentIndex));
			DomHelper.AddAttribute(node, "EndIndex", TypeConvert.ToString(_endIndex));
			DomHelper.AddAttribute(node, "IsFinished", TypeConvert.ToString(_isFinished));

			return node;
		}
		
		/// <summary>
		/// Initializes a node from an <see cref="System.Xml.XmlReader" />.
		/// </summary>
		/// <exception cref="Kumaraji.Xml.Stxd.StxdParsingException">Failed to parse the node.</exception>
		public virtual void ReadFrom(System.Xml.XmlReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");

			// IsEmptyElement and Name must be read before MoveToNextAttribute. Once the reader is
			// on an attribute, they describe that attribute instead.
			bool empty = reader.IsEmptyElement;
			string nodeName = reader.Name;

			System.Collections.Hashtable context = new System.Collections.Hashtable();
			context["_NodeName"] = nodeName;

			OnBeforeParse(context);

			bool idFound = false,
				startIndexFound = false,
				currentIndexFound = false,
				endIndexFound = false,
				isFinishedFound = false;

			while (reader.MoveToNextAttribute())
			{
				try
				{
					switch (reader.Name)
					{
						case "Id":
							_id = int.Parse(reader.Value);
							idFound = true;
							break;
						case "StartIndex":
							_startIndex = long.Parse(reader.Value);
							startIndexFound = true;
							break;
						case "CurrentIndex":
							_currentIndex = long.Parse(reader.Value);
							currentIndexFound = true;
							break;
						case "EndIndex":
							_endIndex = long.Parse(reader.Value);
							endIndexFound = true;
							break;
						case "IsFinished":
							_isFinished = bool.Parse(reader.Value);
							isFinishedFound = true;
							break;
						default:
							OnReadAttribute(reader.Name, reader.Value, context);
							break;
					}
				}
				catch (Exception ex)
				{
					throw StxdParsingException.CreateInvalidAttribute(nodeName, reader.Name, reader.Value, ex);
				}
			}

			if (!idFound)
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "Id");
			if (!startIndexFound)
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "StartIndex");
			if (!currentIndexFound)
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "CurrentIndex");
			if (!endIndexFound)
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "EndIndex");
			if (!isFinishedFound)
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "IsFinished");

			if (empty)
			{
				OnAfterParse(context);
				return;
			}

			bool tryRead = false;

			// OnReadChildNode leaves the reader already past the child. tryRead then makes the
			// loop look at the current node rather than call Read, which would skip a sibling. An
			// override must also leave the reader past the child.
			while (tryRead || reader.Read())
			{
				tryRead = false;

				// Children are consumed whole, so the first end tag is this element's own. The
				// reader stops on it.
				if (reader.NodeType == System.Xml.XmlNodeType.EndElement)
					break; ;

				if (reader.NodeType == System.Xml.XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						default:
							OnReadChildNode(reader, context); tryRead = true;
							break;
					}
				}
			}

			OnAfterParse(context);
		}
			
		/// <summary>
		/// Writes a node to a <see cref="System.Xml.XmlWriter"/>.
		/// </summary>
		public virtual void WriteTo(System.Xml.XmlWriter writer, string name)
		{
			if (writer == null)
				throw new ArgumentNullException("writer");
			if (name == null || name.Length < 1)
				name = "AtomicTaskItem";

			writer.WriteStartElement(name);

			XmlWriterHelper.AddAttribute(writer, "Id", TypeConvert.ToString(_id));
			XmlWriterHelper.AddAttribute(writer, "StartIndex", TypeConvert.ToString(_startIndex));
			XmlWriterHelper.AddAttribute(writer, "CurrentIndex", TypeConvert.ToString(_currentIndex));
			XmlWriterHelper.AddAttribute(writer, "EndIndex", TypeConvert.ToString(_endIndex));
			XmlWriterHelper.AddAttribute(writer, "IsFinished", TypeConvert.ToString(_isFinished));

			// Hook output follows the fixed attributes. OnAppendAttributes must write only
			// attributes, because child content starts in OnAppendChildNodes.
			OnAppendAttributes(writer);
			OnAppendChildNodes(writer);
		
			writer.WriteEndElement();
		}

		/// <summary>
		/// Returns the XML representation of this node.
		/// </summary>
		public override string ToString()
		{
			// Gives one element fragment with no declaration or indentation.
			System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(builder, settings);
			WriteTo(writer, null);
			writer.Close();
			return builder.ToString();
		}
		#endregion

		#region Protected Methods

		/// <summary>
		/// Occurs before parsing.
		/// </summary>
		protected virtual void OnBeforeParse(System.Collections.Hashtable context) { }

		/// <summary>
		/// Occurs when an unknown attribute is read.
		/// </summary>
		protected virtual void OnReadAttribute(string name, string value, System.Collections.Hashtable context) { }

		/// <summary>
		/// Occurs when an unknown child node is read.
		/// </summary>
		protected virtual void OnReadChildNode(System.Xml.XmlNode node, System.Collections.Hashtable context) { }

		/// <summary>
		/// Occurs when an unknown child node is read.
		/// </summary>
		protected virtual void OnReadChildNode(System.Xml.XmlReader reader, System.Collections.Hashtable context) 
		{ 
			// Skip moves past the whole child subtree. The tryRead loop in ReadFrom depends on
			// that.
			reader.Skip();
		}
		
		/// <summary>
		/// Occurs after parsed.
		/// </summary>
		protected virtual void OnAfterParse(System.Collections.Hashtable context) { }

		/// <summary>
		/// Occurs when ready to append some attributes, component of a Xml node.
		/// </summary>
		protected virtual void OnAppendAttributes(System.Xml.XmlWriter writer) { }
		
		/// <summary>
		/// Occurs when ready to append some child nodes.
		/// </summary>
		protected virtual void OnAppendChildNodes(System.Xml.XmlWriter writer) { }
		#endregion
	}
	#endregion
}
