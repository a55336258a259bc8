/*
 * Maps platform statistics settings to and from an XML element with two string attributes,
 * stat-receive-url and stat-domain; the element name defaults to platform-stat. Parsing from a DOM
 * node or an XmlReader sets those fields and passes unknown attributes and all child content to
 * protected hooks. OnBeforeParse and OnAfterParse bracket that work over a shared context table.
 * ToXmlNode and WriteTo emit the two attributes, ToString renders WriteTo output as a string, and
 * PlatformStat is the concrete type that only forwards constructor arguments.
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
			/// 平台统计
			///  </summary>
			[System.Serializable]
			public abstract class PlatformStatBase : IXmlNode
			{
				
				#region Fields

				/// <summary>
				/// Document and parent links supplied by the constructors. The parsing and writing
				/// code here does not use them.
				/// </summary>
				private IXmlDocument _document = null;
				private IXmlNode _parent = null;


				/// <summary>
				/// 统计对象
				/// </summary>
				private string _statReceiveUrl = null;

				/// <summary>
				/// 统计域名
				/// </summary>
				private string _statDomain = null;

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
				/// 统计对象
				/// </summary>
				public string StatReceiveUrl
				{
					get { return _statReceiveUrl; }
					set { _statReceiveUrl= value; }
				}

				/// <summary>
				/// 统计域名
				/// </summary>
				public string StatDomain
				{
					get { return _statDomain; }
					set { _statDomain= value; }
				}

				#endregion // Properties

				#region Constructions
				
				/// <summary>
				/// 构造函数
				/// </summary>
				public PlatformStatBase()
				{

				}

				/// <summary>
				/// 构造函数
				/// </summary>
				/// <param name="document"></param>
				public PlatformStatBase(IXmlDocument document) : base()
				{
					_document = document;
				}

				/// <summary>
				/// 构造函数
				/// </summary>
				/// <param name="document"></param>
				/// <param name="parent"></param>
				public PlatformStatBase(IXmlDocument document, IXmlNode parent) : base()
				{
					_document = document;
					_parent = parent;
				}

				#endregion Constructions
				
				#region Methods

				/// <summary>
				/// Only attributes present in the node overwrite fields, and absent ones keep their
				/// earlier values. Each child node, of any kind, goes to OnReadChildNode, which
				/// does nothing by default.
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
							case "stat-receive-url":
								_statReceiveUrl = attr.Value;
								break;
							case "stat-domain":
								_statDomain = attr.Value;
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
				/// A null doc yields a new document with this element as its root. Otherwise the
				/// element is created in doc but left unattached for the caller to append. The
				/// hooks for extra attributes or children are not called here.
				/// </summary>
				public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
				{
					if (name == null || name.Length < 1)
						name = "platform-stat";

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

					DomHelper.AddAttribute(root, "stat-receive-url", TypeConvert.ToString (_statReceiveUrl), null);
					DomHelper.AddAttribute(root, "stat-domain", TypeConvert.ToString (_statDomain), null);

					return root;
				}

				public virtual void ReadFrom(XmlReader reader)
				{
					if(reader == null)
						throw new ArgumentNullException ("reader");

					// These are read before moving onto attributes, which changes what Name and
					// IsEmptyElement report.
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
							case "stat-receive-url":
								_statReceiveUrl = reader.Value;
								break;
							case "stat-domain":
								_statDomain = reader.Value;
								break;
							default:
								OnReadAttribute(reader.Name, reader.Value, context);
							break;
						}
					}
					
					// An empty element such as <platform-stat stat-domain="x"/> has no end tag to
					// look for, so parsing ends after its attributes.
					if (isEmpty)
					{
						OnAfterParse(context);
						return;
					}
					
					
					// foundNode is set after a child is consumed, because the reader already sits
					// on the following node and calling Read would skip it. Non-element nodes are
					// passed over, and the loop stops on this element's end tag, leaving the
					// reader there.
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
						name = "platform-stat";

					// The known attributes and OnAppendAttributes come before OnAppendChildNodes,
					// because an XmlWriter cannot write attributes after element content.
					writer.WriteStartElement(name);
						
					XmlWriterHelper.AddAttribute(writer, "stat-receive-url", TypeConvert.ToString (_statReceiveUrl), null );
					XmlWriterHelper.AddAttribute(writer, "stat-domain", TypeConvert.ToString (_statDomain), null );

					OnAppendAttributes(writer);

					OnAppendChildNodes(writer);
					writer.WriteEndElement();
				}

				/// <summary>
				/// Uses the default element name, with no indentation and no XML declaration.
				/// </summary>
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
				/// Skip moves past the whole child to the next node, which matches the ReadFrom
				/// loop's expectation that each child is already consumed.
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
			/// 平台统计
			///  </summary>
			[System.Serializable]
			public class PlatformStat : Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response.PlatformStatBase
			{
				/// <summary>
				/// 构造函数
				/// </summary>
				public PlatformStat() : base()
				{
				}

				/// <summary>
				/// 构造函数
				/// </summary>
				/// <param name="document"></param>
				public PlatformStat(IXmlDocument document) : base(document)
				{
				}

				/// <summary>
				/// 构造函数
				/// </summary>
				/// <param name="document"></param>
				/// <param name="parent"></param>
				public PlatformStat(IXmlDocument document, IXmlNode parent) : base(document, parent)
				{
				}
			}
		}
	}
}
