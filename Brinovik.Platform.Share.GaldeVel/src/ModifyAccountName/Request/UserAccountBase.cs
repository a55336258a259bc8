/*
 * Maps an account element with name and password attributes to and from XML, either through DOM
 * nodes with FromXmlNode and ToXmlNode or through a streaming reader and writer with ReadFrom and
 * WriteTo. Both parsers set the two known attributes directly and send every other attribute and
 * child to protected hooks. The hooks share one Hashtable per parse, which starts with the element
 * name under _NodeName. Only WriteTo, and so ToString, calls the append hooks.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.ModifyAccountName.Request
{
	[Serializable]
	public abstract class UserAccountBase : IXmlNode
	{
		public virtual Kumaraji.Xml.Stxd.IXmlDocument Document
		{
			get {return _document;}
			set {_document = value;}
		}
		private IXmlDocument _document = null;
		public virtual Kumaraji.Xml.Stxd.IXmlNode Parent
		{
			get {return _parent;}
			set {_parent = value;}
		}
		private IXmlNode _parent = null;

		public string Name
		{
			get {return _name;}
			set {_name = value;}
		}
		private string _name = null;

		public string Password
		{
			get {return _password;}
			set {_password = value;}
		}
		private string _password = null;


		public UserAccountBase()
		{}

		public UserAccountBase(IXmlDocument document)
		{
			_document = document;
		}

		public UserAccountBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}


		/// <summary>
		/// Fields are not reset first, so an attribute missing from node leaves the old value in
		/// place.
		/// </summary>
		public virtual void FromXmlNode(XmlNode node)
		{
			if(node == null)
			{
				throw new ArgumentNullException("node");
			}

			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);

			foreach(XmlAttribute child in node.Attributes)
			{
				switch(child.Name)
				{
					case "name":
						_name = child.Value;
						break;

					case "password":
						_password = child.Value;
						break;

					default:
						OnReadAttribute(child.Name, child.Value, context);
						break;
				}
			}

			// ChildNodes is not filtered by type, so text, whitespace and comment nodes reach the
			// hook as well.
			foreach(XmlNode child in node.ChildNodes)
			{
				switch(child.Name)
				{
					default:
						OnReadChildNode(child, context);
						break;
				}
			}

			OnAfterParse(context);
		}


		/// <summary>
		/// A null or empty name becomes user-account. With a null doc the element becomes the root
		/// of a new document; otherwise it is returned unattached for the caller to append. No hook
		/// is called here.
		/// </summary>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if((name == null) || (name.Length < 1)) name = "user-account";

			XmlElement output;
			if(doc == null)
			{
				doc = new XmlDocument();
				output = doc.CreateElement(name);
				doc.AppendChild(output);
			}
			else
			{
				output = doc.CreateElement(name);
			}

			DomHelper.AddAttribute(output, "name", TypeConvert.ToString(_name));
			DomHelper.AddAttribute(output, "password", TypeConvert.ToString(_password));

			return output;
		}


		public virtual void ReadFrom(XmlReader reader)
		{
			if(reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			// This is read before the attribute walk, because on an attribute node IsEmptyElement
			// is false.
			bool empty = reader.IsEmptyElement;
			string nodeName = reader.Name;
			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;
			OnBeforeParse(context);

			// next stays false, so this walks the attributes until MoveToNextAttribute returns
			// false, leaving the reader on the last one.
			for(bool next=false; next|reader.MoveToNextAttribute();)
			{
				next = false;
				switch(reader.Name)
				{
					case "name":
						_name = reader.Value;
						break;

					case "password":
						_password = reader.Value;
						break;

					default:
						OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}

			// An empty element has no end tag, so reading on would take the next sibling as a
			// child.
			if(empty) {OnAfterParse(context); return;}

			// After a hook call, next skips Read, since the hook has already moved past the child;
			// the first EndElement reached is then this element's own end tag.
			for(bool next=false; (next)||reader.Read();)
			{
				next = false;

				if(reader.NodeType == XmlNodeType.EndElement)
				{
					break;
				}

				if(reader.NodeType != XmlNodeType.Element) continue;

				switch(reader.Name)
				{
					default:
						OnReadChildNode(reader, context);
						next = true;
						break;
				}
			}

			OnAfterParse(context);
		}


		/// <summary>
		/// An XmlWriter accepts attributes only before child content, so OnAppendAttributes runs
		/// before OnAppendChildNodes and may write only attributes.
		/// </summary>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if(writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			if((name == null) || (name.Length < 1)) name = "user-account";

			writer.WriteStartElement(name);
			XmlWriterHelper.AddAttribute(writer, "name", TypeConvert.ToString(_name));
			XmlWriterHelper.AddAttribute(writer, "password", TypeConvert.ToString(_password));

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



		protected virtual void OnBeforeParse(Hashtable context)
		{}

		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{}

		/// <summary>
		/// FromXmlNode
		/// </summary>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{}

		/// <summary>
		/// ReadFrom
		/// </summary>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			// An override must also move past the child, because ReadFrom skips its own Read
			// afterwards and would otherwise meet the same element forever.
			reader.Skip();
		}

		protected virtual void OnAfterParse(Hashtable context)
		{}


		protected virtual void OnAppendAttributes(XmlWriter writer)
		{}

		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{}
	}
}
