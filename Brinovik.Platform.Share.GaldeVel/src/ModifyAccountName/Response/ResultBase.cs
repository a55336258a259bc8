/*
 * Gives the response of this operation an XML element with a single code attribute, readable from
 * a DOM node, an XmlReader, a stream, a file, a TextReader or a string, and writable to a DOM node
 * or an XmlWriter. Every load path turns its input into a reader positioned on the root element
 * and ends in ReadFrom. Both parse paths pass one per-parse Hashtable, holding "_NodeName",
 * through OnBeforeParse, then OnReadAttribute for attributes other than code, then
 * OnReadChildNode, then OnAfterParse. XmlNodeName holds the element name as a constant.
 */
using System;
using System.IO;
using System.Collections;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.ModifyAccountName.Response
{
	public abstract class XmlNodeNameBase
	{
		/// <summary>
		/// Matches the literal default name that ToXmlNode and WriteTo below fall back to when
		/// given a null or empty name.
		/// </summary>
		public const string Result = "result";
		protected XmlNodeNameBase()
		{
		}
	}

	[Serializable()]
	public class XmlNodeName : XmlNodeNameBase
	{
		public XmlNodeName()
		{
		}
	}

	[Serializable()]
	public abstract class ResultBase : IXmlDocument
	{
		public ResultBase()
		{
			// A default-constructed instance is its own document, since the class implements
			// IXmlDocument.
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
			// Only element nodes have a non-null Attributes collection; passing any other node
			// type makes the attribute loop throw.
			if (node == null)
				throw new ArgumentNullException("node");
			Hashtable hashtable = new Hashtable();
			hashtable["_NodeName"] = node.Name;

			this.OnBeforeParse( hashtable );
			foreach (XmlAttribute attribute in node.Attributes)
			{
				switch (attribute.Name)
				{
					// Only code is assigned here, by exact, case-sensitive name; other attributes
					// go to the hook. A missing code leaves the value from an earlier parse or
					// set.
					case "code":
						this._code = attribute.Value;
						break;
					default:
						this.OnReadAttribute( attribute.Name, attribute.Value, hashtable );
						break;
				}
			}

			// Text, comment and whitespace children also reach OnReadChildNode here, whereas
			// ReadFrom passes elements only.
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
			// A null document yields a new document with this element as its root; otherwise the
			// element is returned unattached, and the caller must append it.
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
			// Only code is emitted; OnAppendAttributes and OnAppendChildNodes are called from
			// WriteTo alone.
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
			// Both values are taken before MoveToNextAttribute, which moves the reader onto
			// attribute nodes whose Name and IsEmptyElement differ from the element's.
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
			// A self-closing element has no end tag to read, so only OnAfterParse runs, and the
			// reader stays on the element.
			if (isEmptyElement)
			{
				this.OnAfterParse( hashtable );
			}
			else
			{
				// Set once a child hook has run, because the default Skip already leaves the
				// reader on the following node; one more Read would lose that node. Overrides must
				// keep the reader in this position.
				bool abortRead = false;
				while (abortRead || reader.Read())
				{
					abortRead = false;
					// Since each child is consumed whole, this EndElement is the element's own
					// closing tag; the reader stays on it.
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
			this.OnAppendAttributes( writer );
			this.OnAppendChildNodes( writer );
			writer.WriteEndElement();
		}

		public virtual void Load( Stream stream )
		{
			XmlTextReader reader = new XmlTextReader( stream );
			// External DTDs and entities named in the input are not resolved.
			reader.XmlResolver = null;
			// Skips anything before the root element, so ReadFrom starts on it.
			reader.MoveToContent();
			this.ReadFrom( reader );
		}

		public virtual void Load( string fileName )
		{
			using (System.IO.FileStream fileStream = new System.IO.FileStream( fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1024 * 1024 ))
			{
				// The reader is not closed here; leaving the using block closes the file stream
				// once ReadFrom returns or throws.
				XmlTextReader reader = new XmlTextReader( fileStream );
				reader.XmlResolver = null;
				reader.MoveToContent();
				this.ReadFrom( reader );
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
			// A null name makes WriteTo use "result", and the settings drop the XML declaration
			// and indentation.
			this.WriteTo( writer, null );
			// Flushes buffered output into the StringBuilder before it is read.
			writer.Close();
			return sb.ToString();
		}

		#endregion

		private IXmlDocument _document = null;

		private IXmlNode _parent = null;

		/// <summary>
		/// Null until set or parsed, and not cleared by a parse that lacks the code attribute.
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
}
