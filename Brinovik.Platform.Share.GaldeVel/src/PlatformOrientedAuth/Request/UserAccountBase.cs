/*
 * Maps a user-account element with name and password attributes to two string fields, through a
 * DOM route (FromXmlNode and ToXmlNode) and a streaming route (ReadFrom and WriteTo). Both read
 * routes create a per-call context, store the two known attributes, and pass other attributes and
 * every child to protected hooks between OnBeforeParse and OnAfterParse. Two small classes hold
 * the element and attribute names as constants.
 */
namespace Brinovik.Platform.Share.GaldeVel.PlatformOrientedAuth.Request
{
	using System;
	using System.Text;
	using System.Collections;
	using Kumaraji.Xml.Stxd;
	using System.Xml;

	/// <summary>
	/// The methods below spell these names as literals, so changing a constant here does not change
	/// what is read or written.
	/// </summary>
	public abstract class XmlNodeNameBase
	{
		public const string Request = "request";
		public const string UserAccount = "user-account";
	}

	public abstract class XmlNodeAttrBase
	{
		public const string Name = "name";
		public const string Password = "password";
	}

	/// <summary>
	/// Values are kept as raw attribute text; an attribute missing from the input leaves its field
	/// unchanged.
	/// </summary>
	[Serializable]
	public abstract class UserAccountBase: IXmlNode
	{
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		private string _name = null;
		private string _password = null;
		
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

		#region IXmlObject 成員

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
		
		public string Name 
		{ 
			get { return _name; } 
			set { _name = value; } 
		}
		
		public string Password 
		{ 
			get { return _password; } 
			set { _password = value; } 
		}
		

		/// <summary>
		/// Attributes are processed before children, and every child node, including text and
		/// comments, goes to OnReadChildNode because the switch has only a default branch.
		/// </summary>
		public virtual void FromXmlNode(XmlNode node)
		{
			if(node == null) throw(new ArgumentNullException("node"));
			
			// The context holds the element's actual name under _NodeName and is shared by all
			// hooks for this one parse.
			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);

			foreach(XmlAttribute attr in node.Attributes)
			{
				switch(attr.Name)
				{
					case "name": _name = attr.Value; break;
					case "password": _password = attr.Value; break;
					default: OnReadAttribute(attr.Name, attr.Value, context); break;
				}
			}

			foreach(XmlNode subNode in node.ChildNodes)
			{
				switch(subNode.Name)
				{
					default: OnReadChildNode(subNode, context); break;
				}
			}

			OnAfterParse(context);
		}

		/// <summary>
		/// A null doc yields a new document with this element as root; otherwise the element is
		/// created but not appended. The write hooks are called only by WriteTo, so subclass extras
		/// do not appear here.
		/// </summary>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if(name == null || name.Length < 1) name = "user-account";

			XmlElement el;
			
			if(doc == null)
			{
				doc = new XmlDocument();
				el = doc.CreateElement(name);
				doc.AppendChild(el);
			} 
			else 
			{
				el = doc.CreateElement(name);
			}

			DomHelper.AddAttribute(el, "name", TypeConvert.ToString(_name), null);
			
			DomHelper.AddAttribute(el, "password", TypeConvert.ToString(_password), null);
			
			return el;
		}

		public virtual void ReadFrom(XmlReader reader)
		{
			if(reader == null) throw(new ArgumentNullException("reader"));

			// Captured before MoveToNextAttribute, after which Name gives attribute names and
			// IsEmptyElement is false.
			bool isLeaf = reader.IsEmptyElement;
			string rootName = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = rootName;
			OnBeforeParse(context);

			while(reader.MoveToNextAttribute())
			{
				switch(reader.Name)
				{
					case "name": _name = reader.Value; break;
					case "password": _password = reader.Value; break;
					default: OnReadAttribute(reader.Name, reader.Value, context); break;
				}
			}
			// A self-closing user-account has no end tag, so reading further would consume the
			// parent's nodes.
			if(isLeaf)
			{
				OnAfterParse(context);
				return;
			}
			// After a hook skips a child, the reader is already on the next node; skipRead stops
			// the loop from calling Read and missing that node.
			bool skipRead = false;
			while(skipRead || reader.Read())
			{
				skipRead = false;
				// Children are consumed whole, so this end tag is the element's own, and the
				// reader stops on it.
				if(reader.NodeType == XmlNodeType.EndElement)
				{
					break;
				};
				
				if(reader.NodeType != XmlNodeType.Element) continue;

				switch(reader.Name)
				{
					default: OnReadChildNode(reader, context); skipRead = true; break;
				}
			}

			OnAfterParse(context);
		}

		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if(writer == null) throw(new ArgumentNullException("writer"));

			if(name == null || name.Length < 1) name = "user-account";

			writer.WriteStartElement(name);

			XmlWriterHelper.AddAttribute(writer, "name", TypeConvert.ToString(_name), null);

			XmlWriterHelper.AddAttribute(writer, "password", TypeConvert.ToString(_password), null);

			OnAppendAttributes(writer);

			OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Compact output without a declaration under the default element name; Close flushes
		/// before the text is taken.
		/// </summary>
		public override string ToString() 
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			
			StringBuilder sb = new StringBuilder();
			XmlWriter xmlWriter = XmlWriter.Create(sb, settings);
			WriteTo(xmlWriter, null);
			xmlWriter.Close();

			return sb.ToString();
		}


		#endregion
		
		#region 擴充點
		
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
		/// The default skips the child and its subtree; an override must leave the reader just past
		/// the child, because ReadFrom does not call Read after it.
		/// </summary>
		protected virtual void OnReadChildNode(System.Xml.XmlReader reader, Hashtable context)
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
		
		#endregion

	}
}
