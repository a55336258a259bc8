/*
 * Maps a simple-infomations element to and from XML and keeps its version attribute as a string.
 * FromXmlNode and ReadFrom take the version attribute themselves, pass every other attribute to
 * OnReadAttribute and every child to OnReadChildNode, and run these steps between OnBeforeParse
 * and OnAfterParse with a shared Hashtable context holding the element name. ToXmlNode and WriteTo
 * write version back through helper calls, and ToString serializes through WriteTo.
 */
using System;
using System.IO;
using System.Collections;
using System.Text;
using System.Xml;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.KeepAlive.Response
{
	/// <summary>
	/// SimpleInfomations の抽象基本クラスです。
	/// </summary>
	[Serializable]
	public abstract class SimpleInfomationsBase : IXmlNode
	{
		/// <summary>
		/// No constructor points this at the instance itself; the default constructor leaves it
		/// null.
		/// </summary>
		private IXmlDocument _document = null;
		public virtual IXmlDocument Document
		{
			get
			{
				return this._document;
			}
			set
			{
				this._document = value;
			}
		}

		private IXmlNode _parent = null;
		public virtual IXmlNode Parent
		{
			get
			{
				return this._parent;
			}
			set
			{
				this._parent = value;
			}
		}


		/// <summary>
		/// version の取得および設定を行います。
		/// </summary>
		private string _version = null;
		public string Version
		{
			get
			{
				return this._version;
			}
			set
			{
				this._version = value;
			}
		}
		public SimpleInfomationsBase() 
		{}

		public SimpleInfomationsBase(IXmlDocument document)
		{
			this._document = document;
		}

		public SimpleInfomationsBase(IXmlDocument document, IXmlNode parent)
		{
			this._document = document;
			this._parent = parent;
		}

		public virtual void FromXmlNode(XmlNode node)
		{
			if(node == null)
				throw new ArgumentNullException("node");

			Hashtable ctx = new Hashtable();
			ctx["_NodeName"] = node.Name;
			this.OnBeforeParse(ctx);

			foreach(XmlAttribute attr in node.Attributes)
			{
						switch(attr.Name)
						{
							// The version attribute is consumed here and is not passed to
							// OnReadAttribute, so overrides never see it.
							case "version":
								this._version = attr.Value;
								break;
							default:
								this.OnReadAttribute(attr.Name, attr.Value, ctx);
								break;
						}
			}

			foreach(XmlNode child in node.ChildNodes)
			{
				this.OnReadChildNode(child, ctx);
			}

			this.OnAfterParse(ctx);
		}

		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if(name == null || name.Length < 1)
				name = "simple-infomations";
			XmlElement node;
			// With no document, a new one is created with this element as its root; otherwise the
			// element comes back unattached for the caller to append.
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

			DomHelper.AddAttribute(node, "version", 
			                       TypeConvert.ToString(this._version), 
			                        null);

			return node;
		}

		public virtual void ReadFrom(XmlReader reader)
		{
			if(reader == null)
				throw new ArgumentNullException("reader");

			// Captured before attribute navigation moves the reader off the element node.
			bool isEmpty = reader.IsEmptyElement;
			string nodeName = reader.Name;

			Hashtable ctx = new Hashtable();
			ctx["_NodeName"] = nodeName;			
			this.OnBeforeParse(ctx);
			while(reader.MoveToNextAttribute())
			{
						switch(reader.Name)
						{
							case "version":
								this._version = reader.Value;
								break;
							default:
								this.OnReadAttribute(reader.Name, reader.Value, ctx);
								break;
						}
			}

			if(isEmpty)
				this.OnAfterParse(ctx);			
			else
			{
				bool nextNode = false;
				// nextNode is set after the hook handles a child, because the default Skip already
				// leaves the reader on the following node and a Read would step over a sibling.
				while(nextNode ||  reader.Read())
				{					
					nextNode = false;
					// The loop stops at this element's own end tag; non-element nodes such as text
					// are passed over.
					if(reader.NodeType == XmlNodeType.EndElement)
					{
						break;
					}
					else if(reader.NodeType == XmlNodeType.Element)
					{
								this.OnReadChildNode(reader, ctx);
								nextNode = true;
					}
				}
				this.OnAfterParse(ctx);
			}
		}

		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if(writer == null)
				throw new ArgumentNullException("writer");

			if(name == null || name.Length < 1)
				name = "simple-infomations";

			writer.WriteStartElement(name);

			// Version is written before the hooks, because attributes must come before child
			// content on an XmlWriter.
			XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(this._version), null);

			this.OnAppendAttributes(writer);
			this.OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			StringBuilder strBuilder = new StringBuilder();
			// Closing the writer flushes its output into the builder before the string is taken.
			XmlWriter xmlWriter = XmlWriter.Create(strBuilder, settings);
			this.WriteTo(xmlWriter, null);
			xmlWriter.Close();

			return strBuilder.ToString();
		}

		protected virtual void OnBeforeParse(Hashtable context)
		{
		}
		protected virtual void OnReadAttribute(string name, 
			string value, Hashtable context)
		{
		}
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
		}
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			// Skip moves past the whole child element; an override must likewise leave the reader
			// after the child.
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
	}

	/// <summary>
	/// simple-infomations
	/// </summary>
	[Serializable]
	public class SimpleInfomations : SimpleInfomationsBase
	{
		public SimpleInfomations() {}
		public SimpleInfomations(IXmlDocument document) : base(document){}
		public SimpleInfomations(IXmlDocument document, IXmlNode parent) : base(document, parent){}
	}
}
