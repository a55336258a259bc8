/*
 * Maps an XML element carrying a single url attribute, and can stand as a document of its own as
 * well as a node. The Load overloads and LoadXml wrap a source in an XmlTextReader and move to the
 * first element. They then hand it to ReadFrom, which fills url and sends everything else to the
 * protected hooks. Output goes through ToXmlNode, ToXmlDocument, WriteTo or ToString, and
 * ProdDescQueryService is the concrete type that only forwards constructor arguments.
 */
using System;
using System.Collections;
using System.Xml;
using System.Text;
using System.IO;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel
{
	namespace GetSystemConfig
	{
		namespace Response
		{
			///  <summary>
			/// 产品描述查询服务
			///  </summary>
			[System.Serializable]
			public abstract class ProdDescQueryServiceBase : IXmlDocument, IXmlNode
			{
				
				#region Fields

				private IXmlDocument _document = null;
				private IXmlNode _parent = null;


				/// <summary>
				/// 服务地址
				/// </summary>
				private string _url = null;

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
				/// 服务地址
				/// </summary>
				public string Url
				{
					get { return _url; }
					set { _url= value; }
				}

				#endregion // Properties

				#region Constructions
				
				/// <summary>
				/// 构造函数
				/// </summary>
				public ProdDescQueryServiceBase()
				{
					// The no-argument constructor makes the instance its own document, for use as
					// a top-level document. The other constructors take the document from the
					// caller.
					_document = this;
				}

				/// <summary>
				/// 构造函数
				/// </summary>
				/// <param name="document"></param>
				public ProdDescQueryServiceBase(IXmlDocument document) : base()
				{
					_document = document;
				}

				/// <summary>
				/// 构造函数
				/// </summary>
				/// <param name="document"></param>
				/// <param name="parent"></param>
				public ProdDescQueryServiceBase(IXmlDocument document, IXmlNode parent) : base()
				{
					_document = document;
					_parent = parent;
				}

				#endregion Constructions
				
				#region Methods

				/// <summary>
				/// url is set only when the attribute is present; otherwise its earlier value
				/// stays. Every attribute other than url, and every child node, goes to the hooks.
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
							case "url":
								_url = attr.Value;
								break;
							default:
								OnReadAttribute(attr.Name, attr.Value, context);
							break;
						}
					}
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
				/// Given a doc, the element is returned unattached; with null, a new document is
				/// made with the element as its root. Only url is written, and the append hooks are
				/// not called.
				/// </summary>
				public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
				{
					if (name == null || name.Length < 1)
						name = "prod-desc-query-service";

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

					DomHelper.AddAttribute(root, "url", TypeConvert.ToString (_url), null);

					return root;
				}

				/// <summary>
				/// Passes a non-null doc so that ToXmlNode returns an unattached element, which is
				/// then appended exactly once as the root.
				/// </summary>
				public virtual XmlDocument ToXmlDocument()
				{
					XmlDocument doc = new XmlDocument();
					doc.AppendChild(this.ToXmlNode(doc, null));
					return doc;
				}
	
				public virtual void ReadFrom(XmlReader reader)
				{
					if(reader == null)
						throw new ArgumentNullException ("reader");

					// Captured before the attribute loop moves the reader off the element.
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
							case "url":
								_url = reader.Value;
								break;
							default:
								OnReadAttribute(reader.Name, reader.Value, context);
							break;
						}
					}
					
					if (isEmpty)
					{
						OnAfterParse(context);
						return;
					}
					
					
					// A consumed child leaves the reader on the next node, so foundNode suppresses
					// Read to avoid skipping that node. The loop ends on this element's end tag.
					bool foundNode = false;
					while(foundNode || reader.Read())
					{
						foundNode = false;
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

				public virtual void WriteTo(XmlWriter writer, string name)
				{
					if(writer == null)
						throw new ArgumentNullException ("writer");

					if (name == null || name.Length < 1)
						name = "prod-desc-query-service";

					writer.WriteStartElement(name);
						
					XmlWriterHelper.AddAttribute(writer, "url", TypeConvert.ToString (_url), null );

					OnAppendAttributes(writer);

					OnAppendChildNodes(writer);
					writer.WriteEndElement();
				}

				/// <summary>
				/// The caller keeps ownership of the stream, and the reader is not closed here.
				/// Setting XmlResolver to null keeps external resources from being resolved.
				/// MoveToContent skips the declaration, whitespace and comments, so ReadFrom starts
				/// on the root element's start tag.
				/// </summary>
				public virtual void Load(Stream stream)
				{
					XmlTextReader reader = new XmlTextReader(stream);
					reader.XmlResolver = null;
					reader.MoveToContent();
					this.ReadFrom(reader);
				}
				
				public virtual void Load(string fileName)
				{
					// The file is opened read-only with shared read access and a 1,048,576-byte (1
					// MiB) buffer. The finally block closes the reader, and with it the file, even
					// when parsing throws.
					XmlTextReader reader = new XmlTextReader(new FileStream(fileName,FileMode.Open,FileAccess.Read, FileShare.Read, 1048576));
					try
					{
						reader.XmlResolver = null;
						reader.MoveToContent();
						this.ReadFrom(reader);
					}
					finally
					{
						reader.Close();
					}
				}

				public virtual void Load(TextReader txtReader)
				{
					XmlTextReader reader = new XmlTextReader(txtReader);
					reader.XmlResolver = null;
					reader.MoveToContent();
					this.ReadFrom(reader);
				}
				
				public virtual void LoadXml(string xml)
				{
					// The string holds the XML text itself, not a file name.
					XmlTextReader reader = new XmlTextReader(new StringReader(xml));
					reader.XmlResolver = null;
					reader.MoveToContent();
					this.ReadFrom(reader);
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
				/// The reader overload must end on the node after the child, as Skip does, because
				/// ReadFrom does not call Read after it.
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

			///  <summary>
			/// 产品描述查询服务
			///  </summary>
			[System.Serializable]
			public class ProdDescQueryService : Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response.ProdDescQueryServiceBase
			{
				/// <summary>
				/// 构造函数
				/// </summary>
				public ProdDescQueryService() : base()
				{
				}

				/// <summary>
				/// 构造函数
				/// </summary>
				/// <param name="document"></param>
				public ProdDescQueryService(IXmlDocument document) : base(document)
				{
				}

				/// <summary>
				/// 构造函数
				/// </summary>
				/// <param name="document"></param>
				/// <param name="parent"></param>
				public ProdDescQueryService(IXmlDocument document, IXmlNode parent) : base(document, parent)
				{
				}
			}
		}
	}
}
