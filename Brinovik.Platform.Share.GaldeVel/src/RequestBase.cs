/*
 * Maps a request document whose root element, named request by default, has no known attributes
 * and holds an optional user-account child parsed into a UserAccount. The instance can be its own
 * document, and the Load overloads and LoadXml position an XmlTextReader on the root element
 * before calling ReadFrom. Parsing through a DOM node or a reader builds a new UserAccount for
 * each user-account child, linked to the same document and to this request as parent. Every other
 * attribute and child goes to the protected hooks. ToXmlNode, ToXmlDocument, WriteTo and ToString
 * write the child back only when it is set.
 */
using System;
using System.Collections;
using System.Xml;
using System.Text;
using System.IO;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel
{
	namespace PlatformOrientedAuth
	{
		namespace Request
		{
			///  <summary>
			/// 请求登录请求
			///  </summary>
			[System.Serializable]
			public abstract class RequestBase : IXmlDocument, IXmlNode
			{
				
				#region Fields

				/// <summary>
				/// _document is handed to each UserAccount created while parsing, so the request
				/// and its child share one document.
				/// </summary>
				private IXmlDocument _document = null;
				private IXmlNode _parent = null;

				/// <summary>
				/// 账户资料
				/// </summary>
				private Brinovik.Platform.Share.GaldeVel.PlatformOrientedAuth.Request.UserAccount _userAccount;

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
				/// 账户资料
				/// </summary>
				public Brinovik.Platform.Share.GaldeVel.PlatformOrientedAuth.Request.UserAccount UserAccount
				{
					get { return _userAccount; }
					set { _userAccount= value; }
				}

				#endregion // Properties

				#region Constructions
				
				/// <summary>
				/// 构造函数
				/// </summary>
				public RequestBase()
				{
					_document = this;
				}

				/// <summary>
				/// 构造函数
				/// </summary>
				/// <param name="document"></param>
				public RequestBase(IXmlDocument document) : base()
				{
					_document = document;
				}

				/// <summary>
				/// 构造函数
				/// </summary>
				/// <param name="document"></param>
				/// <param name="parent"></param>
				public RequestBase(IXmlDocument document, IXmlNode parent) : base()
				{
					_document = document;
					_parent = parent;
				}

				#endregion Constructions
				
				#region Methods

				/// <summary>
				/// Every attribute goes to OnReadAttribute because this element has none of its
				/// own. When user-account children repeat, each one replaces the previous, so the
				/// last one wins. With no such child, _userAccount keeps its earlier value.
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
						OnReadAttribute(attr.Name, attr.Value, context);
					}
					foreach (XmlNode child in node.ChildNodes)
					{
						string name = child.Name;
						switch(name)
						{
							case "user-account":
								_userAccount = new Brinovik.Platform.Share.GaldeVel.PlatformOrientedAuth.Request.UserAccount(_document, this);
								_userAccount.FromXmlNode(child);
								break;
							default:
								OnReadChildNode(child, context);
							break;
						}
					}
					OnAfterParse(context);					
				}

				public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
				{
					if (name == null || name.Length < 1)
						name = "request";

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

					// A null account produces an element with no user-account child.
					if(_userAccount != null)
                       root.AppendChild(_userAccount.ToXmlNode(doc, "user-account"));

					return root;
				}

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

					// Captured before MoveToNextAttribute moves the reader onto attributes.
					bool isEmpty = reader.IsEmptyElement;
					string nodeName = reader.Name;
					Hashtable context = new Hashtable();
					context["_NodeName"] = nodeName;

					OnBeforeParse(context);

					while(reader.MoveToNextAttribute())
					{
						string name = reader.Name;
						OnReadAttribute(reader.Name, reader.Value, context);
					}
					
					if (isEmpty)
					{
						OnAfterParse(context);
						return;
					}
					
					
					bool foundNode = false;
					while(foundNode || reader.Read())
					{
						foundNode = false;
						// Each child is consumed whole, so only this element's own end tag is
						// reached here.
						if(reader.NodeType == XmlNodeType.EndElement)  
							break;
						if(reader.NodeType != XmlNodeType.Element)
							continue;
						string name = reader.Name;
						switch(name)
						{
							// foundNode stays false here, so the loop calls Read to move on from
							// wherever UserAccount.ReadFrom stops. The default branch sets it
							// because Skip already leaves the reader on the next node.
							case "user-account":
								_userAccount = new Brinovik.Platform.Share.GaldeVel.PlatformOrientedAuth.Request.UserAccount(_document, this);
								_userAccount.ReadFrom(reader);
								break;
							default:
								OnReadChildNode(reader, context);
								foundNode = true;
								break;
						}
					}

					OnAfterParse(context);						
				}

				public virtual void WriteTo(XmlWriter writer, string name)
				{
					if(writer == null)
						throw new ArgumentNullException ("writer");

					if (name == null || name.Length < 1)
						name = "request";

					writer.WriteStartElement(name);
						
					// Hook attributes go first, because no attributes can be written once the
					// user-account child has started.
					OnAppendAttributes(writer);
					if(_userAccount != null)
                       _userAccount.WriteTo(writer, "user-account");

					OnAppendChildNodes(writer);
					writer.WriteEndElement();
				}

				/// <summary>
				/// The caller keeps ownership of the stream. XmlResolver is null so that no
				/// external resources are resolved, and MoveToContent puts the reader on the root
				/// start tag that ReadFrom expects.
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
					// using disposes the file stream even if parsing throws. The stream is opened
					// read-only with a 1 MiB buffer.
					using (FileStream stream = new FileStream(fileName,FileMode.Open,FileAccess.Read, FileShare.Read, 1048576))
					{
						XmlTextReader reader = new XmlTextReader(stream);
						reader.XmlResolver = null;
						reader.MoveToContent();
						this.ReadFrom(reader);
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
				/// Skip consumes the unknown child and leaves the reader on the next node, which
				/// the ReadFrom loop relies on.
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
		}
	}
}
