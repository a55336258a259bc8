using System;
using System.Collections;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

using Kumaraji.Xml.Stxd;

namespace Brinovik.LiveUpdater.ClientSetting // Configuration:configuration
{
	/// <summary>
	/// A base class of <see cref="Brinovik.LiveUpdater.ClientSetting.Configuration" />.
	/// </summary>
	/// <remarks>
	/// This class has a constructor having some parameters for serializing with <see cref="Kumaraji.Xml.Stxd.StxdSerializer" /> class, but the class didn't derive from <see cref="Kumaraji.Xml.Stxd.StxdSerializableObject" /> class.
	/// And this class implements <see cref="Kumaraji.Xml.Stxd.IXmlDocument" /> and <see cref="Kumaraji.Xml.Stxd.IXmlNode" /> interfaces more than <see cref="Kumaraji.Xml.Stxd.StxdSerializableObject" /> class.
	/// </remarks>
	[Serializable()]
	public abstract partial class ConfigurationBase : IXmlDocument, IXmlNode
	{
		#region Fields 

		// Available as 'PropertyExpression'
		private IXmlDocument _document;
		// Available as 'PropertyExpression'
		private IXmlNode _parent;

		// Available as 'PropertyExpression'
		private CncmaxIm _cncmaxIm;

		// Available as 'PropertyExpression'
		private FixedName _fixedName;

		// Available as 'PropertyExpression'
		private Base _base;

		// Available as 'PropertyExpression'
		private SearchEngine _searchEngine;

		/// <summary>
		/// Read paths only append to this list and never clear it, so loading twice into one
		/// instance keeps the entries from the first load. The list has no setter: callers change
		/// its contents, not the reference.
		/// </summary>
		private RssReaderCollection _rssReaders = new RssReaderCollection();

		// Available as 'PropertyExpression'
		private UserCareList _userCareList;

		// Available as 'PropertyExpression'
		private Liveupdate _liveupdate;
		#endregion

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

		/// <summary>
		/// Gets or sets the node <c>cncmax-im</c> of <c>Brinovik.LiveUpdater.ClientSetting.CncmaxIm</c> type in the schema <c>configuration</c> :
		/// <code>
		/// &lt;!--ネットラジオの情報-->
		/// &lt;xsd:element ref="cncmax-im"/>
		/// </code>
		/// </summary>
		public CncmaxIm CncmaxIm
			{
				get
					{
						return _cncmaxIm;
					}
				set
					{
						_cncmaxIm = value;
					}
			}

		/// <summary>
		/// Gets or sets the node <c>fixed-name</c> of <c>Brinovik.LiveUpdater.ClientSetting.FixedName</c> type in the schema <c>configuration</c> :
		/// <code>
		/// &lt;!--ノードの名前情報-->
		/// &lt;xsd:element ref="fixed-name"/>
		/// </code>
		/// </summary>
		public FixedName FixedName
			{
				get
					{
						return _fixedName;
					}
				set
					{
						_fixedName = value;
					}
			}

		/// <summary>
		/// Gets or sets the node <c>base</c> of <c>Brinovik.LiveUpdater.ClientSetting.Base</c> type in the schema <c>configuration</c> :
		/// <code>
		/// &lt;!--基本機能情報-->
		/// &lt;xsd:element ref="base"/>
		/// </code>
		/// </summary>
		public Base Base
			{
				get
					{
						return _base;
					}
				set
					{
						_base = value;
					}
			}

		/// <summary>
		/// Gets or sets the node <c>search-engine</c> of <c>Brinovik.LiveUpdater.ClientSetting.SearchEngine</c> type in the schema <c>configuration</c> :
		/// <code>
		/// &lt;!--サーチエンジンコレクションの情報--&gt;
		/// &lt;xsd:element ref="search-engine"/&gt;
		/// </code>
		/// </summary>
		public SearchEngine SearchEngine
			{
				get
					{
						return _searchEngine;
					}
				set
					{
						_searchEngine = value;
					}
			}

		/// <summary>
		/// Gets the node <c>rss-reader</c> list of <c>Brinovik.LiveUpdater.ClientSetting.RssReader</c> type in the schema <c>configuration</c> :
		/// <code>
		/// &lt;!--RSSリーダーの情報-->
		/// &lt;xsd:element name="rss-reader" maxOccurs="unbounded">
		/// </code>
		/// </summary>
		public RssReaderCollection RssReaders
			{
				get
					{
						return _rssReaders;
					}
			}

		/// <summary>
		/// Gets or sets the node <c>user-care-list</c> of <c>Brinovik.LiveUpdater.ClientSetting.UserCareList</c> type in the schema <c>configuration</c> :
		/// <code>
		/// &lt;!--お気に入り一覧を含んだノード--&gt;
		/// &lt;xsd:element ref="user-care-list"/&gt;
		/// </code>
		/// </summary>
		public UserCareList UserCareList
			{
				get
					{
						return _userCareList;
					}
				set
					{
						_userCareList = value;
					}
			}

		/// <summary>
		/// Gets or sets the node <c>liveupdate</c> of <c>Brinovik.LiveUpdater.ClientSetting.Liveupdate</c> type in the schema <c>configuration</c> :
		/// <code>
		/// &lt;!--自動更新機能の情報--&gt;
		/// &lt;xsd:element ref="liveupdate"/&gt;
		/// </code>
		/// </summary>
		public Liveupdate Liveupdate
			{
				get
					{
						return _liveupdate;
					}
				set
					{
						_liveupdate = value;
					}
			}
		#endregion

		/// <summary>
		/// Creates a new instance of <c>Brinovik.LiveUpdater.ClientSetting.ConfigurationBase</c> class.
		/// </summary>
		public ConfigurationBase()
			{
				// With no document given, the root acts as its own document. Every child built
				// during a read receives this same reference.
				_document = this;
			}

		/// <summary>
		/// Creates a new instance of <c>Brinovik.LiveUpdater.ClientSetting.ConfigurationBase</c> class.
		/// </summary>
		/// <param name="document">A value to set the <see cref="Brinovik.LiveUpdater.ClientSetting.ConfigurationBase.Document" />. Must be a same instance with a root node instance you use.</param>
		public ConfigurationBase(IXmlDocument document)
			{
				// Pass the root instance here. FromXmlNode and ReadFrom hand this document, not
				// this object, to every child they create.
				_document = document;
			}

		/// <summary>
		/// Creates a new instance of <c>Brinovik.LiveUpdater.ClientSetting.ConfigurationBase</c> class.
		/// </summary>
		/// <param name="document">A value to set the <see cref="Brinovik.LiveUpdater.ClientSetting.ConfigurationBase.Document" />. Must be a same instance with a root node instance you use.</param>
		/// <param name="parent">A value to set the <see cref="Brinovik.LiveUpdater.ClientSetting.ConfigurationBase.Parent" />.</param>
		public ConfigurationBase(IXmlDocument document, IXmlNode parent)
			{
				_document = document;
				_parent = parent;
			}

		#region IXmlNode Members

		#region DOM Members

		/// <summary>
		/// Initializes the current instance based on <c>configuration</c> XML node.
		/// </summary>
		/// <param name="node">A XML node(configuration) to load this instance state from.</param>
		public virtual void FromXmlNode(XmlNode node)
			{
				if ( node == null )
					throw new ArgumentNullException("node");

				// Each call gets a fresh context. "_NodeName" is preset so a hook can tell which
				// element it is serving, and every hook of this one parse sees the same table.
				Hashtable context = new Hashtable();
				context["_NodeName"] = node.Name;

				OnBeforeParse(context);

				// The root defines no attributes of its own, so every attribute goes to
				// OnReadAttribute. The node must be an element, because Attributes is null for
				// other node types.
				XmlAttributeCollection atts = node.Attributes;
				for ( int i = 0; i < atts.Count; ++ i )
					{
						XmlAttribute att = atts[i];

						string attName = att.Name;

						OnReadAttribute(att.Name, att.Value, context);

					}
				// ChildNodes also holds text, whitespace and comment nodes. Their names, such as
				// "#comment", match no case and fall to OnReadChildNode.
				XmlNodeList childNodes = node.ChildNodes;
				for ( int i = 0; i < childNodes.Count; ++ i )
					{
						XmlNode childNode = childNodes[i];

						string childNodeName = childNode.Name;

						switch ( childNodeName )
							{
							// A single-valued element that appears twice replaces the earlier
							// instance, so the last one in the file wins.
							case XmlNodeNameBase.CncmaxIm:		// Element
								{
									_cncmaxIm = new CncmaxIm(_document, this);
									_cncmaxIm.FromXmlNode(childNode);
								} break;
							case XmlNodeNameBase.FixedName:		// Element
								{
									_fixedName = new FixedName(_document, this);
									_fixedName.FromXmlNode(childNode);
								} break;
							case XmlNodeNameBase.Base:		// Element
								{
									_base = new Base(_document, this);
									_base.FromXmlNode(childNode);
								} break;
							case XmlNodeNameBase.SearchEngine:		// Element
								{
									_searchEngine = new SearchEngine(_document, this);
									_searchEngine.FromXmlNode(childNode);
								} break;
							// rss-reader may repeat. Each occurrence adds one entry, in document
							// order.
							case XmlNodeNameBase.RssReader:		// Element (Multiple)
								{
									RssReader _RssReaders = new RssReader(_document, this);
									_RssReaders.FromXmlNode(childNode);
									_rssReaders.Add(_RssReaders);
								} break;
							case XmlNodeNameBase.UserCareList:		// Element
								{
									_userCareList = new UserCareList(_document, this);
									_userCareList.FromXmlNode(childNode);
								} break;
							case XmlNodeNameBase.Liveupdate:		// Element
								{
									_liveupdate = new Liveupdate(_document, this);
									_liveupdate.FromXmlNode(childNode);
								} break;
							default:
								{
									OnReadChildNode(childNode, context);
								} break;
							}
					}

				// Not reached when a child throws, so the hook only ever sees a complete parse.
				OnAfterParse(context);
			}

		/// <summary>
		/// Converts the current instance state into <c>configuration</c> XML node.
		/// </summary>
		/// <param name="doc">A XmlDocument instance if not null. The method call <c>XmlDocument.CreateElement</c> method of the document and return the result instance, otherwise create a new instance of XmlNode class which has no child node, but doesn't return <c>relation</c> attribute too.</param>
		/// <param name="name">The name for XML node the method creates. If null or a empty string, the method uses a default name.</param>
		/// <returns>
		/// A result of converted XML node.
		/// </returns>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
			{
				// A null or empty name falls back to the schema's root name.
				if ( name == null || name.Length < 1 )
					name = "configuration";

				XmlElement node;

				// Without a document, a new one is made and the element becomes its root, so the
				// returned node already has an owner. When a document is passed, the caller must
				// attach the returned element.
				if ( doc == null )
					{
						doc = new XmlDocument();
						node = doc.CreateElement(name);
						doc.AppendChild(node);
					}
				else
					node = doc.CreateElement(name);

				// Null members are left out rather than written empty. Children go out in this
				// fixed order, the same as in WriteTo. Reading accepts any order.
				if ( _cncmaxIm != null )		// Element
					node.AppendChild(_cncmaxIm.ToXmlNode(doc, XmlNodeNameBase.CncmaxIm));
				if ( _fixedName != null )		// Element
					node.AppendChild(_fixedName.ToXmlNode(doc, XmlNodeNameBase.FixedName));
				if ( _base != null )		// Element
					node.AppendChild(_base.ToXmlNode(doc, XmlNodeNameBase.Base));
				if ( _searchEngine != null )		// Element
					node.AppendChild(_searchEngine.ToXmlNode(doc, XmlNodeNameBase.SearchEngine));
				foreach ( RssReader child in _rssReaders )		// Element
					node.AppendChild(child.ToXmlNode(doc, XmlNodeNameBase.RssReader));
				if ( _userCareList != null )		// Element
					node.AppendChild(_userCareList.ToXmlNode(doc, XmlNodeNameBase.UserCareList));
				if ( _liveupdate != null )		// Element
					node.AppendChild(_liveupdate.ToXmlNode(doc, XmlNodeNameBase.Liveupdate));

				return node;
			}

		/// <summary>
		/// Converts the current instance state into XML document.
		/// </summary>
		/// <returns>
		/// A root node(configuration) is added to and returned <see cref="XmlDocument" /> instance.
		/// </returns>
		public virtual XmlDocument ToXmlDocument()
			{
				XmlDocument doc = new XmlDocument();
				// ToXmlNode only creates the element when a document is passed, so it is attached
				// here.
				doc.AppendChild(ToXmlNode(doc, null));
				return doc;
			}

		#endregion

		#region I/O Members

		/// <summary>
		/// Initializes the current instance with a XML node(configuration) read from XML stream specified by a parameter.
		/// </summary>
		/// <param name="reader">A XML stream reader to load this instance state from.</param>
		public virtual void ReadFrom(XmlReader reader)
			{
				if ( reader == null )
					throw new ArgumentNullException("reader");

				// Taken before the attribute loop. Once the reader sits on an attribute,
				// IsEmptyElement and Name describe the attribute, not the element.
				bool isEmptyElement = reader.IsEmptyElement;
				string nodeName = reader.Name;

				Hashtable context = new Hashtable();
				context["_NodeName"] = nodeName;

				OnBeforeParse(context);

				while ( reader.MoveToNextAttribute() )
					{
						string attName = reader.Name;
						OnReadAttribute(reader.Name, reader.Value, context);
					}
				// A self-closing element has no end tag, so reading on would walk into the
				// parent's content.
				if ( isEmptyElement )
					{
						OnAfterParse(context);
						return;
					}

				// After OnReadChildNode skips a child, the reader already rests on the next node.
				// recursed stops the loop from calling Read again and passing over a sibling.
				bool recursed = false;
				while ( recursed || reader.Read() )
					{
						recursed = false;

						// Each child consumes its own end tag, so the first end tag met at this
						// level belongs to this element.
						if ( reader.NodeType == XmlNodeType.EndElement )
							break;

						if ( reader.NodeType == XmlNodeType.Element )
							{
								switch ( reader.Name )
									{
									// A child ReadFrom leaves the reader on that child's end tag
									// or last attribute. continue bypasses recursed, so Read moves
									// past it.
									case XmlNodeNameBase.CncmaxIm:		// Element
										{
											_cncmaxIm = new CncmaxIm(_document, this);
											_cncmaxIm.ReadFrom(reader);
											continue;
										}
									case XmlNodeNameBase.FixedName:		// Element
										{
											_fixedName = new FixedName(_document, this);
											_fixedName.ReadFrom(reader);
											continue;
										}
									case XmlNodeNameBase.Base:		// Element
										{
											_base = new Base(_document, this);
											_base.ReadFrom(reader);
											continue;
										}
									case XmlNodeNameBase.SearchEngine:		// Element
										{
											_searchEngine = new SearchEngine(_document, this);
											_searchEngine.ReadFrom(reader);
											continue;
										}
									case XmlNodeNameBase.RssReader:		// Element (Multiple)
										{
											RssReader _RssReaders = new RssReader(_document, this);
											_RssReaders.ReadFrom(reader);
											_rssReaders.Add(_RssReaders);
											continue;
										}
									case XmlNodeNameBase.UserCareList:		// Element
										{
											_userCareList = new UserCareList(_document, this);
											_userCareList.ReadFrom(reader);
											continue;
										}
									case XmlNodeNameBase.Liveupdate:		// Element
										{
											_liveupdate = new Liveupdate(_document, this);
											_liveupdate.ReadFrom(reader);
											continue;
										}
									default:
										{
											// The hook must move the reader past the whole child.
											// If it leaves the reader on the start tag, the same
											// element is met again and the loop never ends.
											OnReadChildNode(reader, context);
										} break;
									}

								// In order to start with recursive processing on any element, the reader get back inside an element node.
								recursed = true;
							}

					}

				OnAfterParse(context);
			}

		/// <summary>
		/// Converts the current instance state into XML stream.
		/// </summary>
		/// <param name="writer">A XML stream writer to retrieve this instance state to.</param>
		/// <param name="name">The name for XML node is written. <c>configuration</c> if is null or a empty string.</param>
		public virtual void WriteTo(XmlWriter writer, string name)
			{
				if ( writer == null )
					throw new ArgumentNullException("writer");

				if ( name == null || name.Length < 1 )
					name = "configuration";

				writer.WriteStartElement(name);
			
				// Attributes must follow the start tag before any child element, since XmlWriter
				// rejects attributes once content has begun.
				OnAppendAttributes(writer);

				if ( _cncmaxIm != null )		// Element
					_cncmaxIm.WriteTo(writer, XmlNodeNameBase.CncmaxIm);
				if ( _fixedName != null )		// Element
					_fixedName.WriteTo(writer, XmlNodeNameBase.FixedName);
				if ( _base != null )		// Element
					_base.WriteTo(writer, XmlNodeNameBase.Base);
				if ( _searchEngine != null )		// Element
					_searchEngine.WriteTo(writer, XmlNodeNameBase.SearchEngine);
				foreach ( RssReader child in _rssReaders )		// Element
					child.WriteTo(writer, XmlNodeNameBase.RssReader);
				if ( _userCareList != null )		// Element
					_userCareList.WriteTo(writer, XmlNodeNameBase.UserCareList);
				if ( _liveupdate != null )		// Element
					_liveupdate.WriteTo(writer, XmlNodeNameBase.Liveupdate);
				
				// Nodes from this hook come after all the known children.
				OnAppendChildNodes(writer);

				writer.WriteEndElement();
			}

		#endregion

		#region Helper Serialization Members

		/// <summary>
		/// Initializes the current instance with XML contents in the specified stream.
		/// </summary>
		/// <param name="stream">The stream to load XML contents from.</param>
		public virtual void Load(System.IO.Stream stream)
			{
				// MoveToContent skips the declaration, comments and whitespace, so ReadFrom starts
				// on the root element as it expects.
				XmlTextReader xreader = new XmlTextReader(stream);
				// External DTDs and entities are not fetched while reading.
				xreader.XmlResolver = null;
				xreader.MoveToContent();
				ReadFrom(xreader);
			}

		/// <summary>
		/// Initializes the current instance with XML contents in the specified file.
		/// </summary>
		/// <param name="fileName">The file name to load XML contents from.</param>
		public virtual void Load(string fileName)
			{
				// The buffer is 4096 * 256 = 1,048,576 bytes (1 MiB). FileShare.Read lets others
				// read the file, but not write it, while it is open.
				XmlTextReader xreader = new XmlTextReader(new System.IO.FileStream(fileName,
					System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read,
					4096 * 256)
					);
				try
					{
						xreader.XmlResolver = null;
						xreader.MoveToContent();
						ReadFrom(xreader);
					}
				finally
					{
						xreader.Close();
					}
			}

		/// <summary>
		/// Initializes the current instance with XML contents in the specified file which has a specified encoding.
		/// </summary>
		/// <param name="txtReader">The source of text for XML.</param>
		public virtual void Load(System.IO.TextReader txtReader)
			{
				XmlTextReader xreader = new XmlTextReader(txtReader);
				xreader.XmlResolver = null;
				xreader.MoveToContent();
				ReadFrom(xreader);
			}

		/// <summary>
		/// Initializes the current instance with XML contents.
		/// </summary>
		/// <param name="xml">A string of XML contents.</param>
		/// <remarks>
		/// Use this method as a trial tool.
		/// </remarks>
		public virtual void LoadXml(string xml)
			{
				XmlTextReader xreader = new XmlTextReader(new System.IO.StringReader(xml));
				xreader.XmlResolver = null;
				xreader.MoveToContent();
				ReadFrom(xreader);
			}
		#endregion

		/// <summary>
		/// Converts the current instance state into XML string.
		/// </summary>
		/// <returns>
		/// A string of XML contents.
		/// </returns>
		/// <remarks>
		/// The converted XML string is like as the following 'xml' except line feeds and one-tab indentations.
		/// <code>
		/// &lt;configuration>
		/// 	&lt;!--ネットラジオの情報-->
		/// 	&lt;cncmax-im />
		/// 	&lt;!--ノードの名前情報-->
		/// 	&lt;fixed-name />
		/// 	&lt;!--基本機能情報-->
		/// 	&lt;base />
		/// 	&lt;!--サーチエンジンコレクションの情報-->
		/// 	&lt;search-engine />
		/// 	&lt;!--RSSリーダーの情報-->
		/// 	&lt;rss-reader />
		/// &lt;/configuration>
		/// </code>
		/// Use this method as a trial tool.
		/// </remarks>
		public override string ToString()
			{
				XmlWriterSettings xset = new XmlWriterSettings();
				// No indentation and no declaration, so the result is the bare element, e.g.
				// "<configuration />" for an empty instance.
				xset.Indent = false;
				xset.OmitXmlDeclaration = true;

				StringBuilder strb = new StringBuilder();

				XmlWriter xw = XmlWriter.Create(strb, xset);
				WriteTo(xw, null);
				// Close flushes the writer into strb. Reading strb before this can give a partial
				// string.
				xw.Close();

				return strb.ToString();
			}
		#endregion
	}
}
