/*
 * Maps a client description to and from an XML element. Its five string attributes (region,
 * edition-type, version, endpoint-id and os-version) fill the matching fields. Reading goes
 * through a DOM node (FromXmlNode) or a forward-only XmlReader (ReadFrom). Both record the element
 * name in a context Hashtable, call OnBeforeParse, send unknown attributes and child content to
 * the protected hooks, and finish with OnAfterParse. Writing goes through ToXmlNode for the DOM or
 * WriteTo for a writer, and ToString renders WriteTo output as a string. Client is the concrete
 * type and only passes its constructor arguments to the base.
 */
using System;
using System.Collections;
using System.Xml;
using System.Text;
using System.IO;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel
{
	namespace LiveUpdate
	{
		namespace Request
		{
			[System.Serializable]
			public abstract class ClientBase : IXmlNode
			{
				
				#region Fields

				/// <summary>
				/// Owning document and parent. The constructors or properties set them, and no
				/// parsing or writing method of this class reads them.
				/// </summary>
				private IXmlDocument _document = null;
				private IXmlNode _parent = null;


				/// <summary>
				/// 地域
				/// </summary>
				private string _region = null;

				/// <summary>
				/// 版本类型
				/// </summary>
				private string _editionType = null;

				/// <summary>
				/// 版本号
				/// </summary>
				private string _version = null;

				/// <summary>
				/// 终端号
				/// </summary>
				private string _endpointId = null;

				private string _osVersion = null;

				#endregion // Fields

				#region Properties

				public virtual IXmlDocument Document 
				{
					get{ return _document;}
					set { _document = value; }
				}

				public virtual IXmlNode Parent 
				{
					get { return _parent; }
					set { _parent = value; }
				}

				/// <summary>
				/// 地域
				/// </summary>
				public string Region
				{
					get { return _region; }
					set { _region= value; }
				}

				/// <summary>
				/// 版本类型
				/// </summary>
				public string EditionType
				{
					get { return _editionType; }
					set { _editionType= value; }
				}

				/// <summary>
				/// 版本号
				/// </summary>
				public string Version
				{
					get { return _version; }
					set { _version= value; }
				}

				/// <summary>
				/// 终端号
				/// </summary>
				public string EndpointId
				{
					get { return _endpointId; }
					set { _endpointId= value; }
				}

				public string OsVersion
				{
					get { return _osVersion; }
					set { _osVersion= value; }
				}

				#endregion // Properties

				#region Constructions
				
				/// <summary>
				/// 构造函数
				/// </summary>
				public ClientBase()
				{

				}

				/// <summary>
				/// 构造函数
				/// </summary>
				/// <param name="document"></param>
				public ClientBase(IXmlDocument document) : base()
				{
					_document = document;
				}

				/// <summary>
				/// 构造函数
				/// </summary>
				/// <param name="document"></param>
				/// <param name="parent"></param>
				public ClientBase(IXmlDocument document, IXmlNode parent) : base()
				{
					_document = document;
					_parent = parent;
				}

				#endregion Constructions
				
				#region Methods

				/// <summary>
				/// Fields whose attribute is absent keep their earlier values rather than being
				/// reset to null. Attribute names match case-sensitively, and any other name goes
				/// to OnReadAttribute.
				/// </summary>
				public virtual void FromXmlNode(XmlNode node)
				{
					if(node == null)
						throw new ArgumentNullException ("node");
					Hashtable context = new Hashtable();
					context["_NodeName"] = node.Name;		
					OnBeforeParse(context);
					foreach (XmlAttribute attr in node.Attributes)
					{
						string name = attr.Name;
						switch(name)
						{
							case "region":
								_region = attr.Value;
								break;
							case "edition-type":
								_editionType = attr.Value;
								break;
							case "version":
								_version = attr.Value;
								break;
							case "endpoint-id":
								_endpointId = attr.Value;
								break;
							case "os-version":
								_osVersion = attr.Value;
								break;
							default:
								OnReadAttribute(attr.Name, attr.Value, context);
							break;
						}
					}
					// Every child node reaches the hook, including text, whitespace and comments.
					// The base hook ignores them all.
					foreach (XmlNode child in node.ChildNodes)
					{
						string name = child.Name;
						{
							OnReadChildNode(child, context);
						}
					}
					OnAfterParse(context);					
				}

				/// <summary>
				/// With a null doc, a new XmlDocument is made and the element becomes its root.
				/// With a given doc, the element is returned unattached and the caller must append
				/// it. The protected append hooks are not called here, so subclass output written
				/// through them appears only through WriteTo.
				/// </summary>
				public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
				{
					if (name == null || name.Length < 1)
						name = "client";

					XmlElement root;
					if(doc == null)
					{
						doc = new XmlDocument();
						root = doc.CreateElement(name);
						doc.AppendChild(root);
					}
					else
					{
						root = doc.CreateElement(name);
					}

					DomHelper.AddAttribute(root, "region", TypeConvert.ToString (_region), null);
					DomHelper.AddAttribute(root, "edition-type", TypeConvert.ToString (_editionType), null);
					DomHelper.AddAttribute(root, "version", TypeConvert.ToString (_version), null);
					DomHelper.AddAttribute(root, "endpoint-id", TypeConvert.ToString (_endpointId), null);
					DomHelper.AddAttribute(root, "os-version", TypeConvert.ToString (_osVersion), null);

					return root;
				}

				public virtual void ReadFrom(XmlReader reader)
				{
					if(reader == null)
						throw new ArgumentNullException ("reader");

					// These are captured before MoveToNextAttribute, because afterwards Name and
					// IsEmptyElement describe the current attribute rather than the element. The
					// reader must start on the element's start tag.
					bool isEmpty = reader.IsEmptyElement;
					string nodeName = reader.Name;
					Hashtable context = new Hashtable();
					context["_NodeName"] = nodeName;

					OnBeforeParse(context);

					while(reader.MoveToNextAttribute())
					{
						string name = reader.Name;
						switch(name)
						{
							case "region":
								_region = reader.Value;
								break;
							case "edition-type":
								_editionType = reader.Value;
								break;
							case "version":
								_version = reader.Value;
								break;
							case "endpoint-id":
								_endpointId = reader.Value;
								break;
							case "os-version":
								_osVersion = reader.Value;
								break;
							default:
								OnReadAttribute(reader.Name, reader.Value, context);
							break;
						}
					}
					
					// A self-closing element has no content and no end tag, so parsing ends here
					// with the reader still on the element or on its last attribute.
					if (isEmpty)
					{
						OnAfterParse(context);
						return;
					}
					
					
					// A child hook consumes the whole child and leaves the reader on the next
					// node, so foundNode stops the loop from calling Read and stepping over that
					// node. For <client><a/><b/></client>: Read reaches <a/>, and Skip moves to
					// <b/>. The loop handles <b/> without another Read, Skip moves to </client>,
					// and the loop ends.
					bool foundNode = false;
					while(foundNode || reader.Read())
					{
						foundNode = false;
						// Children are consumed whole, so the first end tag met is this element's
						// own, and the reader stays on it.
						if(reader.NodeType == XmlNodeType.EndElement)  
							break;
						if(reader.NodeType != XmlNodeType.Element)
							continue;
						string name = reader.Name;
						{
							OnReadChildNode(reader, context);
							foundNode = true;
						}
					}

					OnAfterParse(context);						
				}

				/// <summary>
				/// Attributes, including those from OnAppendAttributes, must be written before
				/// OnAppendChildNodes adds content, because an XmlWriter accepts attributes only
				/// while the start tag is open.
				/// </summary>
				public virtual void WriteTo(XmlWriter writer, string name)
				{
					if(writer == null)
						throw new ArgumentNullException ("writer");

					if (name == null || name.Length < 1)
						name = "client";

					writer.WriteStartElement(name);
						
					XmlWriterHelper.AddAttribute(writer, "region", TypeConvert.ToString (_region), null );
					XmlWriterHelper.AddAttribute(writer, "edition-type", TypeConvert.ToString (_editionType), null );
					XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString (_version), null );
					XmlWriterHelper.AddAttribute(writer, "endpoint-id", TypeConvert.ToString (_endpointId), null );
					XmlWriterHelper.AddAttribute(writer, "os-version", TypeConvert.ToString (_osVersion), null );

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


				#endregion // Methods

				#region Methods for Override

				/// <summary>
				/// Hooks run in this order: OnBeforeParse, then OnReadAttribute for each unknown
				/// attribute, then OnReadChildNode for each child, then OnAfterParse. All of them
				/// share one context table per parse, and the base versions do nothing.
				/// </summary>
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
				/// An override must leave the reader on the node after the child, as Skip does,
				/// because ReadFrom does not call Read after this hook.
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


				#endregion

			}

			/// <summary>
			/// Concrete type with no added behavior; each constructor forwards to the matching base
			/// constructor.
			/// </summary>
			[System.Serializable]
			public class Client : Brinovik.Platform.Share.GaldeVel.LiveUpdate.Request.ClientBase
			{
				/// <summary>
				/// 构造函数
				/// </summary>
				public Client() : base()
				{
				}

				/// <summary>
				/// 构造函数
				/// </summary>
				/// <param name="document"></param>
				public Client(IXmlDocument document) : base(document)
				{
				}

				/// <summary>
				/// 构造函数
				/// </summary>
				/// <param name="document"></param>
				/// <param name="parent"></param>
				public Client(IXmlDocument document, IXmlNode parent) : base(document, parent)
				{
				}
			}
		}
	}
}
