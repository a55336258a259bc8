/*
 * Maps a validate-code element, whose only built-in datum is the value attribute, to and from XML
 * through the DOM (FromXmlNode, ToXmlNode) or streaming (ReadFrom, WriteTo). Parsing runs
 * OnBeforeParse, attribute handling, child handling and OnAfterParse in that order, sharing one
 * context table that carries the element name; unrecognised attributes and children are passed to
 * overridable hooks.
 */
using System;
using System.Text;
using System.Xml;
using System.Collections;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.RegisterAccount.Request
{
	[Serializable()]
	public abstract class ValidateCodeBase : IXmlNode  
	{
		#region Members

		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		/// <summary>
		/// Stays null when no value attribute has been parsed or set; a parse without the attribute
		/// keeps the previous value.
		/// </summary>
		private string _value = null;

		#endregion Members

		#region Properties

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

		public string Value
		{
			get
			{
				return _value;
			}
			set
			{
				_value = value;
			}
		}


		#endregion Properties
	
		#region Construction

		public ValidateCodeBase()
		{
		}

		public ValidateCodeBase(IXmlDocument document)
		{
			_document = document;
		}

		public ValidateCodeBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}

		#endregion Construction

		#region Operations

		public virtual void FromXmlNode(XmlNode node)
		{
			if ( node == null )
				throw new ArgumentNullException("node");

			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);

			// Only an attribute named exactly "value" is captured; others, such as namespace
			// declarations, reach OnReadAttribute.
			foreach (XmlAttribute attr in node.Attributes)
			{
				string name = attr.Name;
				switch (name)
				{
					case "value":
						_value = attr.Value;
						break;

					default:
						OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}

			}

			foreach (XmlNode child in node.ChildNodes)
			{
				string name = child.Name;
				switch (name)
				{
					default:
						OnReadChildNode(child, context);
						break;
				}

			}

			OnAfterParse(context);

		}

		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if ( name == null || name.Length < 1 )
				name = "validate-code";

			XmlElement node;
			// A null doc produces a standalone document rooted at the new element; a supplied doc
			// gets a detached element that the caller has to append.
			if ( doc == null )
			{
				doc = new XmlDocument();
				node = doc.CreateElement(name);  // These 2 lines wrapped in brace so no one can reference the root element using XmlDocument.LastChild
				doc.AppendChild(node);           // elsewhere and break the linkage of the parent document.
			}
			else
			{
				node = doc.CreateElement(name);
			}

			// Subclass hooks are not called here, so only the value attribute reaches the DOM
			// output.
			DomHelper.AddAttribute(node, "value", TypeConvert.ToString(_value));

			return node;

		}

		public virtual void ReadFrom(XmlReader reader)
		{
			if ( reader == null )
				throw new ArgumentNullException("reader");

			// Captured before attributes are visited, since IsEmptyElement is false while the
			// reader is positioned on an attribute.
			bool isEmpty = reader.IsEmptyElement;
			string defName = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = defName;
			OnBeforeParse(context);

			while ( reader.MoveToNextAttribute() )
			{
				string name = reader.Name;
				switch (name)
				{
					case "value":
						_value = reader.Value;
						break;

					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}

			if (isEmpty)
			{
				OnAfterParse(context);
			}
			else
			{
				bool explicitRead = false;
				// explicitRead is set after each child element because the hook has already moved
				// past it; calling Read again would skip the following sibling.
				while ( explicitRead || reader.Read() )
				{
					explicitRead = false;

					// With children consumed by the hook, the first EndElement seen is this
					// element's own, and the reader is left on it.
					if (reader.NodeType == XmlNodeType.EndElement)
					{
						break;   // break out of the End Element
					}

					else if (reader.NodeType == XmlNodeType.Element)
					{
						string name = reader.Name;
						switch (name)
						{
							default:
								OnReadChildNode(reader, context);
								explicitRead = true;  // In case the reader was overread, in which case we don't want the next reader.Read() to be preformed.
								break;
						}
					}
				}

				OnAfterParse(context);
			}

		}

		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if ( writer == null )
				throw new ArgumentNullException("writer");
			if ( name == null || name.Length < 1 )
				name = "validate-code";

			writer.WriteStartElement(name);

			// Written before the hooks, since XmlWriter rejects attributes once child content has
			// started.
			XmlWriterHelper.AddAttribute(writer, "value", TypeConvert.ToString(_value));

			OnAppendAttributes(writer);
			OnAppendChildNodes(writer);

			writer.WriteEndElement();

		}

		public override string ToString()
		{
			System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			System.Text.StringBuilder txt = new System.Text.StringBuilder();
			System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(txt, settings);
			// Passing null selects the "validate-code" element name.
			this.WriteTo(writer, null);
			writer.Close();
			return txt.ToString();
		}

		#endregion Operations

		#region Abstracts

		protected virtual void OnBeforeParse(Hashtable context)
		{
		}

		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{
		}

		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
		}

		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			// Skip moves the reader to the node after the child's end tag, which is the position
			// ReadFrom expects every override to leave.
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

		#endregion Abstracts
  
	}
}
