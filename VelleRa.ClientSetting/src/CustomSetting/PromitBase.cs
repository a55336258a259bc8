/*
 * Holds three boolean prompt flags and converts them to and from XML, either through a DOM XmlNode
 * or through a streaming XmlReader and XmlWriter. Each parse runs OnBeforeParse, then the
 * attributes, then the child nodes, then OnAfterParse. A Hashtable context, created per call and
 * seeded with the element name under "_NodeName", is shared by all of these steps. Attributes and
 * child elements it does not know are passed to virtual hooks for subclasses. All three attributes
 * are required and must parse as booleans, otherwise a StxdParsingException is thrown.
 */
using System;
using System.Xml;
using System.Collections;
using Kumaraji.Xml.Stxd;

#pragma warning disable 1591

namespace	VelleRa.CustomSetting
{
	[Serializable]
	public abstract class PromitBase : IXmlNode
	{
		#region Members

		/// <summary>
		/// Document and parent are only stored; they are set through the constructors or
		/// properties, and none of the serialize methods read them.
		/// </summary>
		private	IXmlDocument _document;
		private	IXmlNode _parent;

		/// <summary>
		/// Each flag is filled only from its attribute on parse; parsing fails if any one of the
		/// three is absent.
		/// </summary>
		private	bool _promptWhenExit;
		private	bool _promptWhenCloseAllTabs;
		private	bool _promptWhenDisconnect;

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the document this node belongs to.
		/// </summary>
		public virtual IXmlDocument Document
		{
			get
			{
				return _document;
			}
			set
			{
				_document	= value;
			}
		}

		/// <summary>
		/// Gets or sets the parent node this node belongs to.
		/// </summary>
		public virtual IXmlNode Parent
		{
			get
			{
				return _parent;
			}
			set
			{
				_parent	= value;
			}
		}




		public	bool	PromptWhenExit
		{
			get
			{
				return _promptWhenExit;
			}
			set
			{
				_promptWhenExit	= value;
			}
		}


		public	bool	PromptWhenCloseAllTabs
		{
			get
			{
				return _promptWhenCloseAllTabs;
			}
			set
			{
				_promptWhenCloseAllTabs	= value;
			}
		}


		public	bool	PromptWhenDisconnect
		{
			get
			{
				return _promptWhenDisconnect;
			}
			set
			{
				_promptWhenDisconnect	= value;
			}
		}


		#endregion

		#region Constructors

		public PromitBase()
		{
		}

		public PromitBase(IXmlDocument document)
		{
			_document	= document;
		}

		public PromitBase(IXmlDocument document, IXmlNode parent)
		{
			_document	= document;
			_parent	 = parent;
		}

		#endregion

		#region Serialize/Deserialize Functions

		/// <summary>
		/// Initialize from the specified XmlNode.
		/// </summary>
		public virtual void FromXmlNode(XmlNode node)
		{
			if(node == null)
			{
				throw (new ArgumentNullException("node"));
			}

			// The context is new for every call and is dropped afterwards, so hooks can share
			// state within one parse but not across parses.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;

			OnBeforeParse(context);

			// These flags record which required attributes were seen, so their absence can be
			// reported after all attributes have been visited.
			bool got_prompt_when_exit = false;
			bool got_prompt_when_close_all_tabs = false;
			bool got_prompt_when_disconnect = false;

			foreach(XmlAttribute attr in node.Attributes)
			{
				// Any exception inside the switch is rethrown as an invalid-attribute error
				// carrying the element name, attribute name and value. This includes a bool.Parse
				// failure on a value such as "yes" and anything thrown by an OnReadAttribute
				// override.
				try
				{
					switch(attr.Name)
					{
						case "prompt-when-exit":
							// bool.Parse accepts "true" or "false" in any case, with surrounding
							// whitespace; "1" fails.
							_promptWhenExit	= bool.Parse(attr.Value);
							got_prompt_when_exit = true;

							break;

						case "prompt-when-close-all-tabs":
							_promptWhenCloseAllTabs	= bool.Parse(attr.Value);
							got_prompt_when_close_all_tabs = true;

							break;

						case "prompt-when-disconnect":
							_promptWhenDisconnect	= bool.Parse(attr.Value);
							got_prompt_when_disconnect = true;

							break;

						default:
							OnReadAttribute(attr.Name, attr.Value, context);

							break;
					}
				}
				catch(Exception ex)
				{
					throw (StxdParsingException.CreateInvalidAttribute(node.Name, attr.Name, attr.Value, ex));
				}
			}

			// The checks run in a fixed order, so when several attributes are missing only the
			// first in this order is reported.
			if(got_prompt_when_exit == false)
			{
				throw (StxdParsingException.CreateAbsenceOfAttribute(node.Name, "prompt-when-exit"));
			}
			if(got_prompt_when_close_all_tabs == false)
			{
				throw (StxdParsingException.CreateAbsenceOfAttribute(node.Name, "prompt-when-close-all-tabs"));
			}
			if(got_prompt_when_disconnect == false)
			{
				throw (StxdParsingException.CreateAbsenceOfAttribute(node.Name, "prompt-when-disconnect"));
			}

			// Every child node, including text and comments, goes to OnReadChildNode; the default
			// DOM hook ignores it.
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
		/// Serialize to a XmlNode object.
		/// </summary>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			// A null or empty name falls back to the element name "promit".
			if(name == null || name.Length < 1)
			{
				name = "promit";
			}

			XmlElement node;

			// Without a document, a new one is created and the element becomes its root. With a
			// document, the element is created but not appended, so the caller must insert it.
			if(doc == null)
			{
				doc = new XmlDocument();

				node = doc.CreateElement(name);

				doc.AppendChild(node);
			}
			else
			{
				node = doc.CreateElement(name);
			}

			// Only the three flags are written here; the OnAppendAttributes and OnAppendChildNodes
			// hooks are called only by WriteTo.
			DomHelper.AddAttribute(node, "prompt-when-exit", TypeConvert.ToString(_promptWhenExit));
			DomHelper.AddAttribute(node, "prompt-when-close-all-tabs", TypeConvert.ToString(_promptWhenCloseAllTabs));
			DomHelper.AddAttribute(node, "prompt-when-disconnect", TypeConvert.ToString(_promptWhenDisconnect));

			return	node;
		}

		/// <summary>
		/// Serialize from a XmlReader object.
		/// </summary>
		public virtual void ReadFrom(XmlReader reader)
		{
			if(reader == null)
			{
				throw (new ArgumentNullException("reader"));
			}

			// Both values are read before MoveToNextAttribute moves the reader onto an attribute,
			// after which Name and IsEmptyElement would describe that attribute instead.
			bool isEmpty = reader.IsEmptyElement;
			string nodeName = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;

			OnBeforeParse(context);

			bool got_prompt_when_exit = false;
			bool got_prompt_when_close_all_tabs = false;
			bool got_prompt_when_disconnect = false;

			while(reader.MoveToNextAttribute())
			{
				try
				{
					switch(reader.Name)
					{
						case "prompt-when-exit":
							_promptWhenExit	= bool.Parse(reader.Value);
							got_prompt_when_exit = true;

							break;

						case "prompt-when-close-all-tabs":
							_promptWhenCloseAllTabs	= bool.Parse(reader.Value);
							got_prompt_when_close_all_tabs = true;

							break;

						case "prompt-when-disconnect":
							_promptWhenDisconnect	= bool.Parse(reader.Value);
							got_prompt_when_disconnect = true;

							break;

						default:
							OnReadAttribute(reader.Name, reader.Value, context);

							break;
					}
				}
				catch(Exception ex)
				{
					// At this point reader.Name and reader.Value are those of the current
					// attribute, not the element.
					throw (StxdParsingException.CreateInvalidAttribute(nodeName, reader.Name, reader.Value, ex));
				}
			}

			if(got_prompt_when_exit == false)
			{
				throw (StxdParsingException.CreateAbsenceOfAttribute(nodeName, "prompt-when-exit"));
			}
			if(got_prompt_when_close_all_tabs == false)
			{
				throw (StxdParsingException.CreateAbsenceOfAttribute(nodeName, "prompt-when-close-all-tabs"));
			}
			if(got_prompt_when_disconnect == false)
			{
				throw (StxdParsingException.CreateAbsenceOfAttribute(nodeName, "prompt-when-disconnect"));
			}

			// A self-closing element has no content and no end tag, so parsing finishes right
			// after the attributes.
			if(isEmpty)
			{
				OnAfterParse(context);

				return;
			}

			// readed marks that OnReadChildNode has already advanced the reader past the child, so
			// the next pass examines the current node instead of calling Read and losing a
			// sibling. For example, with two children x and y, Read lands on x, Skip moves to y, y
			// is handled without a Read, and the next Skip reaches the closing tag.
			bool readed = false;

			while(readed || reader.Read())
			{
				readed	= false;

				// Because every child element is consumed whole by the hook, the first EndElement
				// seen here is this element's own closing tag, and the reader is left on it. Text,
				// comment and whitespace nodes are passed over.
				if(reader.NodeType == XmlNodeType.EndElement)
				{
					break;
				}

				if(reader.NodeType == XmlNodeType.Element)
				{
					switch(reader.Name)
					{
						default:
							OnReadChildNode(reader, context);

							readed = true;
							break;
					}
				}
			}

			OnAfterParse(context);
		}

		/// <summary>
		/// Serialize to a XmlWriter object.
		/// </summary>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if(writer == null)
			{
				throw (new ArgumentNullException("writer"));
			}

			if(name == null || name.Length < 1)
			{
				name = "promit";
			}

			writer.WriteStartElement(name);

			XmlWriterHelper.AddAttribute(writer, "prompt-when-exit", TypeConvert.ToString(_promptWhenExit));
			XmlWriterHelper.AddAttribute(writer, "prompt-when-close-all-tabs", TypeConvert.ToString(_promptWhenCloseAllTabs));
			XmlWriterHelper.AddAttribute(writer, "prompt-when-disconnect", TypeConvert.ToString(_promptWhenDisconnect));

			// Attributes must be written before any child content, since XmlWriter cannot add
			// attributes once content has started; hence this hook order.
			OnAppendAttributes(writer);
			OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Returns a object in Xml format that represents the current object.
		/// </summary>
		public override string ToString()
		{
			// Produces compact XML with no declaration and no indentation, using WriteTo with the
			// default element name, so hook output is included.
			XmlWriterSettings settings	= new XmlWriterSettings();
			settings.Indent	= false;
			settings.OmitXmlDeclaration	= true;

			System.Text.StringBuilder strBuilder	= new System.Text.StringBuilder();
			XmlWriter writer	= XmlWriter.Create(strBuilder, settings);
			WriteTo(writer, null);
			// Closing flushes the writer into the StringBuilder; reading the builder before this
			// could return incomplete text.
			writer.Close();

			return	strBuilder.ToString();
		}

		#endregion

		#region Protected Virtual Functions

		/// <summary>
		/// Called before serialize/deserialize.
		/// </summary>
		protected virtual void OnBeforeParse(Hashtable context)
		{
		}

		/// <summary>
		/// Called when reads a attribute.
		/// </summary>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{
		}

		/// <summary>
		/// Called when read a child node.
		/// </summary>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
		}

		/// <summary>
		/// Called when read a child node.
		/// </summary>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			// Skip consumes the whole child subtree and leaves the reader on the following node.
			// Overrides must leave it in the same position, because ReadFrom does not call Read
			// after this hook.
			reader.Skip();
		}

		/// <summary>
		/// Called after serialize/deserialize.
		/// </summary>
		protected virtual void OnAfterParse(Hashtable context)
		{
		}

		/// <summary>
		/// Called when append attributes to the node.
		/// </summary>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{
		}

		/// <summary>
		/// Called when append child nodes to the node.
		/// </summary>
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{
		}

		#endregion
	}
}
