/*
 * Maps the user-account element and its single name attribute to and from XML, either through the
 * DOM (FromXmlNode, ToXmlNode) or through a streaming reader and writer (ReadFrom, WriteTo). Both
 * read paths build a fresh Hashtable context holding the element name under "_NodeName" and pass
 * it to the protected hooks in a fixed order: OnBeforeParse, then each unknown attribute, then
 * each child, then OnAfterParse. Subclasses extend the format by overriding those hooks.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.CheckAccount.Request
{
	/// <summary>
	/// 用户名一级节点 对应于：request/user-account
	/// </summary>
	[Serializable]
	public abstract class UserAccountBase : IXmlNode
	{
		#region Variables
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		private string  _name = null;
		#endregion
		#region Properties
		public virtual IXmlDocument Document
		{
			get { return _document; }
			set { _document = value; }
		}
		
		public virtual IXmlNode Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}

		/// <summary>
		/// 用户名
		/// </summary>
		public string Name
		{
			get { return _name;}
			set { _name = value;}
		}
		#endregion //End of Properties
		#region Constructors
		public UserAccountBase()
		{
		}

		public UserAccountBase(IXmlDocument document)
		{
			_document = document;
		}

		public UserAccountBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		#endregion //End of Constructors

		/// <summary>
		/// Expects an element node, whose attribute collection the loop below walks. A name
		/// attribute is stored; any other attribute and every child go to the hooks, all sharing
		/// the same context object.
		/// </summary>
		public virtual void FromXmlNode(XmlNode node)
		{
			if (node==null) {throw new ArgumentNullException("node");}
			Hashtable context =  new Hashtable();
			context["_NodeName"] = node.Name;
			this.OnBeforeParse(context);
			foreach (XmlAttribute attribute in node.Attributes)
			{
				switch (attribute.Name)
				{
					case "name": 
						_name = attribute.Value;
						break;
					default:
						this.OnReadAttribute(attribute.Name, attribute.Value, context);
						break;
				}
            }
			foreach (XmlNode node1 in node.ChildNodes) 
			{
				switch (node1.Name) 
				{
					default:
						this.OnReadChildNode(node1, context);
						break;
				}
			}
			this.OnAfterParse(context);
		}

		/// <summary>
		/// With a null doc a new document is made and the element becomes its root; with a caller's
		/// doc the element is only created, and the caller must append it. Only the name attribute
		/// is added here, and the append hooks are not called.
		/// </summary>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if (name == null || name.Length < 1) name = "user-account";
			XmlElement element;
			if (doc == null)
			{ 
				doc = new XmlDocument();
				element = doc.CreateElement(name);
				doc.AppendChild(element); 
			}
			else
			{
				element = doc.CreateElement(name);
			}
            
			DomHelper.AddAttribute(element, "name", TypeConvert.ToString(this._name), null);
			return element;
		}

		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader==null) {throw new ArgumentNullException("reader");}
			// Read before moving onto the attributes, because once the reader sits on an attribute
			// it no longer describes the element; an empty element then skips the child loop.
			bool isEmpty = reader.IsEmptyElement;
			string nodeName = reader.Name;
			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			this.OnBeforeParse(context);
			while (reader.MoveToNextAttribute())
			{
				switch (reader.Name)
				{
					case "name": 
						_name = reader.Value;
						break;
					default:
						this.OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}
			if (isEmpty) 
			{
				this.OnAfterParse(context);
			} 
			else 
			{
				bool hasReadNode = false; 
				// hasReadNode is set after OnReadChildNode because the default Skip already leaves
				// the reader on the next node, and another Read would pass over a sibling. The
				// loop stops at the first end element, which is this element's closing tag while
				// each child subtree is skipped whole.
				while (hasReadNode || reader.Read())
				{
					hasReadNode = false; 
					if (reader.NodeType == XmlNodeType.EndElement) { break; }
					if (reader.NodeType != XmlNodeType.Element) { continue; }
					switch (reader.Name)
					{
						default:
							this.OnReadChildNode(reader, context);
							hasReadNode = true;
							break;
					}
				}
				this.OnAfterParse(context);
			}
		}


		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if (writer==null) {throw new ArgumentNullException("writer");}
			if (name == null || name.Length < 1) name = "user-account";
			writer.WriteStartElement(name);
			XmlWriterHelper.AddAttribute(writer, "name", TypeConvert.ToString(this._name), null);
			// Hook attributes are written before OnAppendChildNodes, since XmlWriter cannot add
			// attributes to an element after content.
			OnAppendAttributes(writer);
			OnAppendChildNodes(writer);
			writer.WriteEndElement(); 
		}

		public override string ToString() 
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);
			this.WriteTo(writer, null);
			writer.Close();
			return sb.ToString();
		}	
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
		/// Skips the whole unknown subtree, leaving the reader on the node after it, as the
		/// caller's loop expects.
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
		#endregion //End of Events
	}
}
