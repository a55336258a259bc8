/*
 * Maps an XML result element carrying one code attribute to and from an object, through DOM nodes,
 * XmlReader and XmlWriter streams, files and strings. The Load overloads and LoadXml wrap their
 * input in an XmlTextReader, move it onto the root element and pass it to ReadFrom; FromXmlNode
 * does the same work over an XmlNode. Each parse builds one Hashtable context, seeded with the
 * element name under "_NodeName", and calls the protected hooks in this order: OnBeforeParse,
 * OnReadAttribute for each attribute other than code, OnReadChildNode for each child, then
 * OnAfterParse. Result is the concrete subclass and adds nothing.
 */
using System;
using System.IO;
using System.Collections;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.Logout.Response
{
	[Serializable()]
	public abstract class ResultBase : IXmlDocument
	{
		/// <summary>
		/// With no document given, the instance acts as its own document, which it can do because
		/// the class implements IXmlDocument.
		/// </summary>
		public ResultBase()
		{
			this._document = this;
		}

		public ResultBase( IXmlDocument document )
		{
			this._document = document;
		}

		public ResultBase( IXmlDocument document, IXmlNode parent )
		{
			this._document = document;
			this._parent = parent;
		}

		#region IXmlNode Members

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

		public virtual void FromXmlNode( XmlNode node )
		{
			// The node must be an element: for other node types Attributes is null and the loop
			// below throws.
			if (node == null)
				throw new ArgumentNullException("node");
			// The context lives for this one parse and is passed to every hook, so a subclass can
			// keep values in it and use them in OnAfterParse.
			Hashtable hashtable = new Hashtable();
			hashtable["_NodeName"] = node.Name;

			this.OnBeforeParse( hashtable );
			foreach (XmlAttribute attribute in node.Attributes)
			{
				switch (attribute.Name)
				{
					// Only code is handled here; any other attribute, including a prefixed name
					// such as x:code, goes to OnReadAttribute. If code is absent, the earlier
					// _code value stays.
					case "code":
						this._code = attribute.Value;
						break;
					default:
						this.OnReadAttribute( attribute.Name, attribute.Value, hashtable );
						break;
				}
			}

			// ChildNodes holds every node type, including text and comments, so this hook can see
			// non-element nodes that the reader path never passes on.
			foreach (XmlNode node2 in node.ChildNodes)
			{
				switch (node2.Name)
				{
					default:
						this.OnReadChildNode( node2, hashtable );
						break;
				}
			}

			this.OnAfterParse( hashtable );
		}

		public virtual XmlNode ToXmlNode( XmlDocument doc, string name )
		{
			if (name == null || name.Length <= 0)
				name = "result";
			XmlElement element;
			// With no document, the element becomes the root of a new one; with a caller's
			// document it is only created, so the caller must append it, as ToXmlDocument does.
			if (doc == null)
			{
				doc = new XmlDocument();
				element = doc.CreateElement( name );
				doc.AppendChild( element );
			}
			else
			{
				element = doc.CreateElement( name );
			}
			// The append hooks run only in WriteTo, so attributes or children added by a subclass
			// do not appear in the DOM output.
			DomHelper.AddAttribute( element, "code", TypeConvert.ToString( this._code ) );
			return element;
		}

		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument document = new XmlDocument();
			document.AppendChild( this.ToXmlNode( document, null ) );
			return document;
		}

		public virtual void ReadFrom( XmlReader reader )
		{
			if (reader == null)
				throw new ArgumentNullException("reader");
			// Read before the attribute loop, because once the reader is on an attribute,
			// IsEmptyElement and Name describe that attribute instead of the element.
			bool isEmptyElement = reader.IsEmptyElement;
			string currentName = reader.Name;
			Hashtable hashtable = new Hashtable();
			hashtable["_NodeName"] = currentName;

			this.OnBeforeParse( hashtable );

			while (reader.MoveToNextAttribute())
			{
				switch (reader.Name)
				{
					case "code":
						this._code = reader.Value;
						break;
					default:
						this.OnReadAttribute( reader.Name, reader.Value, hashtable );
						break;
				}
			}
			// For an element like <result code="x"/> there is no content or end tag, so the loop
			// is skipped and the reader is not moved past the element.
			if (isEmptyElement)
			{
				this.OnAfterParse( hashtable );
			}
			else
			{
				// After a child hook runs, the reader is already on the next node, because the
				// default hook calls Skip. abortRead stops the loop from calling Read and jumping
				// over that node. An override of OnReadChildNode(XmlReader) must also leave the
				// reader just past the child.
				bool abortRead = false;
				while (abortRead || reader.Read())
				{
					abortRead = false;
					// The hooks consume whole children, so the first EndElement found here closes
					// this element, and the reader stops on that closing tag.
					if (reader.NodeType == XmlNodeType.EndElement)
						break;
					if (reader.NodeType != XmlNodeType.Element)
						continue;
					string name = reader.Name;
					switch (name)
					{
						default:
							this.OnReadChildNode( reader, hashtable );
							abortRead = true;
							break;
					}
				}

				this.OnAfterParse( hashtable );
			}
		}

		public virtual void WriteTo( XmlWriter writer, string name )
		{
			if (writer == null)
				throw new ArgumentNullException("writer");
			if (name == null || name.Length <= 0)
				name = "result";
			writer.WriteStartElement( name );
			XmlWriterHelper.AddAttribute( writer, "code", TypeConvert.ToString( this._code ) );
			// The hooks run after code. A subclass must write all its attributes in
			// OnAppendAttributes, because XmlWriter rejects attributes once child content has
			// started.
			this.OnAppendAttributes( writer );
			this.OnAppendChildNodes( writer );
			writer.WriteEndElement();
		}

		/// <summary>
		/// The caller keeps ownership of the stream, so neither the reader nor the stream is closed
		/// here.
		/// </summary>
		public virtual void Load( Stream stream )
		{
			XmlTextReader reader = new XmlTextReader( stream );
			// With no resolver, the reader does not fetch external DTDs or entities that the input
			// refers to.
			reader.XmlResolver = null;
			// Moves past the declaration, comments and whitespace onto the root element, which
			// ReadFrom expects as its current node.
			reader.MoveToContent();
			this.ReadFrom( reader );
		}

		public virtual void Load( string fileName )
		{
			using (System.IO.FileStream fileStream = new System.IO.FileStream( fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1024 * 1024 ))
			{
				XmlTextReader reader = new XmlTextReader( fileStream );
				try
				{
					reader.XmlResolver = null;
					reader.MoveToContent();
					this.ReadFrom( reader );
				}
				finally
				{
					// Closing the reader in finally releases it even when ReadFrom throws; the
					// using block then disposes the file stream.
					reader.Close();
				}
			}
		}

		public virtual void Load( TextReader txtReader )
		{
			XmlTextReader reader = new XmlTextReader( txtReader );
			reader.XmlResolver = null;
			reader.MoveToContent();
			this.ReadFrom( reader );
		}

		public virtual void LoadXml( string xml )
		{
			XmlTextReader reader = new XmlTextReader( new System.IO.StringReader( xml ) );
			reader.XmlResolver = null;
			reader.MoveToContent();
			this.ReadFrom( reader );
		}

		public override string ToString()
		{
			System.Xml.XmlWriterSettings conf = new System.Xml.XmlWriterSettings();
			conf.Indent = false;
			conf.OmitXmlDeclaration = true;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create( sb, conf );
			this.WriteTo( writer, null );
			// Close flushes the writer; before that, the StringBuilder may not hold the finished
			// element.
			writer.Close();
			return sb.ToString();
		}

		#endregion

		private IXmlDocument _document = null;

		private IXmlNode _parent = null;

		/// <summary>
		/// Stays null until it is set or parsed; a parse without a code attribute does not clear
		/// it.
		/// </summary>
		private string _code = null;

		public string Code
		{
			get
			{
				return this._code;
			}
			set
			{
				this._code = value;
			}
		}


		#region 预留，子类扩充接口

		protected virtual void OnBeforeParse( Hashtable context )
		{
		}

		protected virtual void OnReadAttribute( string name, string value, Hashtable context )
		{
		}

		protected virtual void OnReadChildNode( XmlNode node, Hashtable context )
		{
		}

		protected virtual void OnReadChildNode( XmlReader reader, Hashtable context )
		{
			reader.Skip();
		}

		protected virtual void OnAfterParse( Hashtable context )
		{
		}

		protected virtual void OnAppendAttributes( XmlWriter writer )
		{
		}

		protected virtual void OnAppendChildNodes( XmlWriter writer )
		{
		}

		#endregion

	}

	[Serializable()]
	public class Result : ResultBase
	{
		public Result()
		{
		}

		public Result( IXmlDocument document )
			: base( document )
		{
		}

		public Result( IXmlDocument document, IXmlNode parent )
			: base( document, parent )
		{
		}

	}
}
