/*
 * Maps two small XML elements, update-service and pay-card-block-address, each carrying a url
 * attribute, to objects and back. Each abstract base parses either an XmlNode (FromXmlNode) or a
 * forward-only XmlReader (ReadFrom). Parsing runs OnBeforeParse, hands each unrecognized attribute
 * and child to virtual hooks along with a per-parse Hashtable, and ends with OnAfterParse. Writing
 * goes through ToXmlNode for the DOM or WriteTo for a writer; only WriteTo also calls the
 * OnAppendAttributes and OnAppendChildNodes hooks. The concrete classes only forward constructors.
 * The update-service form requires url and throws when it is missing, while the pay-card-block
 * form accepts its absence.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
	#region 自動更新伺服器服務

	/// <summary>
	/// 自動更新服務
	/// </summary>
	[Serializable]
	public abstract class UpdateServiceBase: IXmlDocument, IXmlNode
	{
		#region Document
		/// <summary>
		/// Owning document. The parameterless constructor points it at the object itself, so a
		/// standalone instance acts as its own root.
		/// </summary>
		private IXmlDocument _document=null;
		public virtual IXmlDocument Document
		{
			get
			{
				return _document;
			}
			set
			{
				_document=value;
			}
		}
		#endregion

		#region Parent
		/// <summary>
		/// Enclosing node when this object is nested in a larger tree. It stays null for objects
		/// built with the first two constructors.
		/// </summary>
		private IXmlNode _parent=null;
		public virtual IXmlNode Parent
		{
			get
			{
				return _parent;
			}
			set
			{
				_parent=value;
			}
		}
		#endregion


		/// <summary>
		/// 自動更新伺服器服務位置
		/// </summary>
		public string Url
		{
			get
			{
				return _url;
			}
			set
			{
				_url=value;
			}
		}
		/// <summary>
		/// Holds the url attribute text exactly as read, with no format check. An empty attribute
		/// value still counts as present for the mandatory check.
		/// </summary>
		private string _url=null;

		#region Porject 建構
		public UpdateServiceBase()
		{
			_document=this;
		}

		public UpdateServiceBase(IXmlDocument document)
		{
			_document=document;
		}

		/// <summary>
		/// Used when this element is created as a child of another object, which passes its own
		/// document and itself.
		/// </summary>
		public UpdateServiceBase(IXmlDocument document,IXmlNode parent)
		{
			_document=document;
			_parent=parent;
		}
		#endregion

		#region IXmlObject パ獆

		#region 負責自XML節點初始化

		public virtual void FromXmlNode(XmlNode node)
		{
			#region parameters validation
			if(node==null)
				throw new ArgumentNullException("node");
			#endregion

			// A fresh context per call lets the hooks share state during this one parse only. The
			// _NodeName key gives them the element's name.
			Hashtable context=new Hashtable();

			context["_NodeName"]=node.Name;
			OnBeforeParse(context);

			bool parsed;

			parsed=false;
			// Only url is consumed here; every other attribute goes to OnReadAttribute so a
			// subclass can claim it. The continue jumps straight to the next attribute.
			foreach(XmlAttribute attr in node.Attributes)
			{
				switch(attr.Name)
				{
					case "url":
					{
						_url=attr.Value;
						// Setting parsed marks url as seen. If no url attribute is found, the
						// parse throws StxdParsingException before any child node or OnAfterParse
						// is handled.
						parsed=true;

						continue;
					}

					default:
					{
						OnReadAttribute (attr.Name, attr.Value, context);
						break;
					}
				}
			}

			// Mandatory check
			if(!parsed) throw StxdParsingException.CreateAbsenceOfAttribute(node.Name,"url");

			// All child nodes reach OnReadChildNode, since no name or node type is matched here.
			// That includes text, whitespace and comments, and the base version ignores them all.
			foreach(XmlNode subNode in node.ChildNodes)
			{
				switch(subNode.Name)
				{
					default:
					{
						OnReadChildNode (subNode, context);
						break;
					}
				}
			}

			OnAfterParse(context);
		}
		#endregion

		#region 產生XmlNode

		/// <summary>
		/// 產生XmlNode
		/// </summary>
		/// <param name="doc">對應的XmlDocument</param>
		/// <param name="name">節點名稱</param>
		/// <returns>XmlNode</returns>
		public virtual XmlNode ToXmlNode(XmlDocument doc,string name)
		{
			// A null or empty name falls back to update-service.
			if(name==null || name.Length<1) name="update-service";

			XmlElement node;

			// Without a document, a new one is made and the element becomes its root. With a given
			// document, the element is created but not attached, so the caller must append it, as
			// ToXmlDocument does.
			if(doc==null)
			{
				doc=new XmlDocument();
				node=doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else
			{
				node=doc.CreateElement(name);
			}

			// Only url is written on this DOM path. The OnAppendAttributes and OnAppendChildNodes
			// hooks run only in WriteTo.
			DomHelper.AddAttribute(node,"url",TypeConvert.ToString(_url));
			return node;
		}

		/// <summary>
		/// 產生XmlDocument
		/// </summary>
		/// <returns>XmlDocument</returns>
		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument doc=new XmlDocument();
			// Passing null for the name yields the default update-service root.
			doc.AppendChild(ToXmlNode(doc,null));
			return doc;
		}
		#endregion

		#region 負責自XmlReader初始化

		/// <summary>
		/// 負責自XmlReader初始化
		/// </summary>
		/// <param name="reader">XmlReader</param>
		public virtual void ReadFrom(XmlReader reader)
		{
			#region parameters validation
			if(reader==null)
				throw new ArgumentNullException("reader");
			#endregion

			// IsEmptyElement and Name are captured before the attribute loop because
			// MoveToNextAttribute moves the reader onto attributes, after which these describe the
			// attribute instead of the element. The reader must already be on the element start,
			// which the Load methods ensure with MoveToContent.
			bool isEmpty=reader.IsEmptyElement;

			string nodeName=reader.Name;
			Hashtable context=new Hashtable();

			context["_NodeName"]=nodeName;

			OnBeforeParse(context);

			bool parsed;

			parsed=false;
			while(reader.MoveToNextAttribute())
			{
				switch(reader.Name)
				{
					case "url":
					{
						// As in FromXmlNode, url is required and other attributes go to the hook.
						_url=reader.Value;
						parsed=true;

						continue;
					}

					default:
					{
						OnReadAttribute (reader.Name,reader.Value,context);
						break;
					}
				}
			}

			// Mandatory check
			if(!parsed) throw StxdParsingException.CreateAbsenceOfAttribute(nodeName,"url");

			// A self-closing element has no children or end tag to read, so parsing ends here with
			// OnAfterParse.
			if(isEmpty)
			{
				OnAfterParse(context);
				return;
			}

			// readed tells the loop that a hook has already moved the reader past a child, so the
			// node it now sits on is examined without another Read. For example, given an
			// update-service element with children x and y, both empty, Skip on x lands on y. Then
			// y is handled directly instead of being passed over by a Read.
			bool readed=false;
			while(readed || reader.Read())
			{
				readed=false;
				// Every child is consumed whole, so the first end tag met is this element's own,
				// and the reader stays on it when the loop stops.
				if(reader.NodeType==XmlNodeType.EndElement)
				{
					break;
				}
				else if(reader.NodeType==XmlNodeType.Element)
				{
					switch(reader.Name)
					{
						default:
						{
							OnReadChildNode (reader, context);
							readed=true;
							break;
						}
					}

				}
			}
			OnAfterParse(context);
		}
		#endregion

		#region 輸出XML內容

		/// <summary>
		/// Url is written first, then whatever OnAppendAttributes adds, then OnAppendChildNodes.
		/// This order matters because an XmlWriter accepts attributes only before any child
		/// content.
		/// </summary>
		public virtual void WriteTo(XmlWriter writer,string name)
		{
			#region parameters validation
			if(writer==null)
				throw new ArgumentNullException("writer");
			#endregion

			if(name==null || name.Length<1) name="update-service";
			writer.WriteStartElement(name);

			XmlWriterHelper.AddAttribute(writer,"url",TypeConvert.ToString(_url));

			OnAppendAttributes(writer);
			OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		#endregion

		#region 自方便操作來看的一些API

		/// <summary>
		/// 自數據流讀入數據，將會以xml的方式解析
		/// </summary>
		/// <param name="stream">數據流</param>
		public virtual void Load(Stream stream)
		{
			// MoveToContent skips the declaration, whitespace and comments so ReadFrom starts on
			// the root element. DTD declarations are ignored rather than processed.
			XmlTextReader reader=new XmlTextReader(stream);
			reader.DtdProcessing=DtdProcessing.Ignore;
			reader.MoveToContent();
			ReadFrom(reader);
		}

		/// <summary>
		/// 自檔案讀取數據流，將會以xml的方式解析
		/// </summary>
		/// <param name="fileName">數據流</param>
		public virtual void Load(string fileName)
		{
			// The 1024*1024 buffer is 1,048,576 bytes. The using block closes the file even if
			// ReadFrom throws.
			using(FileStream stream=new FileStream(fileName,FileMode.Open,FileAccess.Read,FileShare.Read,1024*1024))
			{
				XmlTextReader reader=new XmlTextReader(stream);
				reader.DtdProcessing=DtdProcessing.Ignore;
				reader.MoveToContent();
				ReadFrom(reader);
			}
		}

		public virtual void Load(TextReader txtReader)
		{
			XmlTextReader reader=new XmlTextReader(txtReader);
			reader.DtdProcessing=DtdProcessing.Ignore;
			reader.MoveToContent();
			ReadFrom(reader);
		}

		public virtual void LoadXml(string xml)
		{
			XmlTextReader reader=new XmlTextReader(new StringReader(xml));
			reader.DtdProcessing=DtdProcessing.Ignore;
			reader.MoveToContent();
			ReadFrom(reader);
		}
		#endregion

		#region ToString
		public override string ToString()
		{
			// Renders the element through WriteTo with its default name, no indentation and no XML
			// declaration. Close flushes the writer into the StringBuilder before the string is
			// taken.
			XmlWriterSettings settings=new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;

			StringBuilder strBdr = new StringBuilder();
			XmlWriter write = XmlWriter.Create(strBdr,settings);
			WriteTo(write,null);
			write.Close();
			return strBdr.ToString();
		}
		#endregion

		#endregion

		#region 共用 (parse 與 persistency)

		/// <summary>
		/// 負責於解析前被呼叫
		/// </summary>
		/// <param name="context">解析當中所需使用的上下文</param>
		protected virtual void OnBeforeParse(Hashtable context)
		{}

		/// <summary>
		/// 當解析XML時週到無法處理的屬性，將會呼叫此方法
		/// </summary>
		/// <param name="name">屬性名稱</param>
		/// <param name="value">屬性值</param>
		/// <param name="context">解析當中所需使用的上下文</param>
		protected virtual void OnReadAttribute(string name,string value,Hashtable context)
		{}

		/// <summary>
		/// 當解析XML時週到無法處理的節點(Xml)，將會呼叫此方法
		/// </summary>
		/// <param name="node">XML節點</param>
		/// <param name="context">解析當中所需使用的上下文</param>
		protected virtual void OnReadChildNode(XmlNode node,Hashtable context)
		{}

		/// <summary>
		/// 當解析XML時週到無法處理的節點(XmlReader)，將會呼叫此方法
		/// </summary>
		/// <param name="reader">XmlReader</param>
		/// <param name="context">解析當中所需使用的上下文</param>
		protected virtual void OnReadChildNode(XmlReader reader,Hashtable context)
		{
			// Skip consumes the whole unknown child, subtree included, and leaves the reader on
			// the next node. An override that reads the child itself must also leave the reader
			// after it, because ReadFrom does not call Read before examining the next node.
			reader.Skip();
		}

		/// <summary>
		/// 負責於解析結希後被呼叫
		/// </summary>
		/// <param name="context">解析當中所需使用的上下文</param>
		protected virtual void OnAfterParse(Hashtable context)
		{}

		/// <summary>
		/// 負責於持久化(產生xml)時，當填入屬性宣告(attribute )前被呼叫
		/// </summary>
		/// <param name="writer">XmlWriter</param>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{}

		/// <summary>
		/// 負責於持久化(產生xml)時，當填入屬子節點宣告(attribute )前被呼叫
		/// </summary>
		/// <param name="writer">XmlWriter</param>
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{}

		#endregion
	}

	[Serializable]
	public class UpdateService: UpdateServiceBase
	{
		public UpdateService()
		{}

		public UpdateService(IXmlDocument document):base(document)
		{}

		public UpdateService(IXmlDocument document,IXmlNode parent):base(document,parent)
		{}
	}
	#endregion

	#region 儲值卡封鎖伺服器服務

	/// <summary>
	/// 儲值卡封鎖服務
	/// </summary>
	[Serializable]
	public abstract class PayCardBlockAddressBase: IXmlNode
	{
		#region Document
		private IXmlDocument _document=null;
		public virtual IXmlDocument Document
		{
			get
			{
				return _document;
			}
			set
			{
				_document=value;
			}
		}
		#endregion

		#region Parent
		private IXmlNode _parent=null;
		public virtual IXmlNode Parent
		{
			get
			{
				return _parent;
			}
			set
			{
				_parent=value;
			}
		}
		#endregion


		/// <summary>
		/// 更新封鎖包服務位置
		/// </summary>
		public string Url
		{
			get
			{
				return _url;
			}
			set
			{
				_url=value;
			}
		}
		/// <summary>
		/// Optional here: a missing url attribute causes no error.
		/// </summary>
		private string _url=null;

		#region Porject 建構
		/// <summary>
		/// Unlike UpdateServiceBase, this class is not an IXmlDocument, and this constructor leaves
		/// Document null.
		/// </summary>
		public PayCardBlockAddressBase()
		{}

		public PayCardBlockAddressBase(IXmlDocument document)
		{
			_document=document;
		}

		public PayCardBlockAddressBase(IXmlDocument document,IXmlNode parent)
		{
			_document=document;
			_parent=parent;
		}
		#endregion

		#region IXmlObject パ獆

		#region 負責自XML節點初始化

		public virtual void FromXmlNode(XmlNode node)
		{
			#region parameters validation
			if(node==null)
				throw new ArgumentNullException("node");
			#endregion

			// Follows the same parse sequence as UpdateServiceBase.FromXmlNode, but without the
			// mandatory url check.
			Hashtable context=new Hashtable();

			context["_NodeName"]=node.Name;
			OnBeforeParse(context);

			foreach(XmlAttribute attr in node.Attributes)
			{
				switch(attr.Name)
				{
					case "url":
					{
						_url=attr.Value;
						break;
					}

					default:
					{
						OnReadAttribute (attr.Name, attr.Value, context);
						break;
					}
				}
			}

			foreach(XmlNode subNode in node.ChildNodes)
			{
				switch(subNode.Name)
				{
					default:
					{
						OnReadChildNode (subNode, context);
						break;
					}
				}
			}

			OnAfterParse(context);
		}
		#endregion

		#region 產生XmlNode

		/// <summary>
		/// 產生XmlNode
		/// </summary>
		/// <param name="doc">對應的XmlDocument</param>
		/// <param name="name">節點名稱</param>
		/// <returns>XmlNode</returns>
		public virtual XmlNode ToXmlNode(XmlDocument doc,string name)
		{
			// A null or empty name falls back to pay-card-block-address. A null doc gives a new
			// document rooted at this element.
			if(name==null || name.Length<1) name="pay-card-block-address";

			XmlElement node;

			if(doc==null)
			{
				doc=new XmlDocument();
				node=doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else
			{
				node=doc.CreateElement(name);
			}

			DomHelper.AddAttribute(node,"url",TypeConvert.ToString(_url),null);
			return node;
		}
		#endregion

		#region 負責自XmlReader初始化

		/// <summary>
		/// 負責自XmlReader初始化
		/// </summary>
		/// <param name="reader">XmlReader</param>
		public virtual void ReadFrom(XmlReader reader)
		{
			#region parameters validation
			if(reader==null)
				throw new ArgumentNullException("reader");
			#endregion

			bool isEmpty=reader.IsEmptyElement;

			string nodeName=reader.Name;
			Hashtable context=new Hashtable();

			context["_NodeName"]=nodeName;

			OnBeforeParse(context);

			// Reading url sets no flag, so an element without url parses without error, and Url
			// keeps whatever value the object already held.
			while(reader.MoveToNextAttribute())
			{
				switch(reader.Name)
				{
					case "url":
					{
						_url=reader.Value;
						continue;
					}

					default:
					{
						OnReadAttribute (reader.Name,reader.Value,context);
						break;
					}
				}
			}

			if(isEmpty)
			{
				OnAfterParse(context);
				return;
			}

			bool readed=false;
			// Same child loop as UpdateServiceBase.ReadFrom: readed avoids an extra Read after a
			// hook has skipped a child.
			while(readed || reader.Read())
			{
				readed=false;
				if(reader.NodeType==XmlNodeType.EndElement)
				{
					break;
				}
				else if(reader.NodeType==XmlNodeType.Element)
				{
					switch(reader.Name)
					{
						default:
						{
							OnReadChildNode (reader, context);
							readed=true;
							break;
						}
					}

				}
			}

			OnAfterParse(context);
		}
		#endregion

		#region 輸出XML內容

		public virtual void WriteTo(XmlWriter writer,string name)
		{
			#region parameters validation
			if(writer==null)
				throw new ArgumentNullException("writer");
			#endregion

			if(name==null || name.Length<1) name="pay-card-block-address";
			writer.WriteStartElement(name);

			XmlWriterHelper.AddAttribute(writer,"url",TypeConvert.ToString(_url),null);

			OnAppendAttributes(writer);
			OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		#endregion

		#region ToString
		public override string ToString()
		{
			XmlWriterSettings settings=new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;

			StringBuilder strBdr = new StringBuilder();
			XmlWriter write = XmlWriter.Create(strBdr,settings);
			WriteTo(write,null);
			write.Close();
			return strBdr.ToString();
		}
		#endregion

		#endregion

		#region 共用 (parse 與 persistency)

		/// <summary>
		/// 負責於解析前被呼叫
		/// </summary>
		/// <param name="context">解析當中所需使用的上下文</param>
		protected virtual void OnBeforeParse(Hashtable context)
		{}

		/// <summary>
		/// 當解析XML時週到無法處理的屬性，將會呼叫此方法
		/// </summary>
		/// <param name="name">屬性名稱</param>
		/// <param name="value">屬性值</param>
		/// <param name="context">解析當中所需使用的上下文</param>
		protected virtual void OnReadAttribute(string name,string value,Hashtable context)
		{}

		/// <summary>
		/// 當解析XML時週到無法處理的節點(Xml)，將會呼叫此方法
		/// </summary>
		/// <param name="node">XML節點</param>
		/// <param name="context">解析當中所需使用的上下文</param>
		protected virtual void OnReadChildNode(XmlNode node,Hashtable context)
		{}

		/// <summary>
		/// 當解析XML時週到無法處理的節點(XmlReader)，將會呼叫此方法
		/// </summary>
		/// <param name="reader">XmlReader</param>
		/// <param name="context">解析當中所需使用的上下文</param>
		protected virtual void OnReadChildNode(XmlReader reader,Hashtable context)
		{
			// Same contract as the UpdateServiceBase version: consume the child and leave the
			// reader on the node after it.
			reader.Skip();
		}

		/// <summary>
		/// 負責於解析結希後被呼叫
		/// </summary>
		/// <param name="context">解析當中所需使用的上下文</param>
		protected virtual void OnAfterParse(Hashtable context)
		{}

		/// <summary>
		/// 負責於持久化(產生xml)時，當填入屬性宣告(attribute )前被呼叫
		/// </summary>
		/// <param name="writer">XmlWriter</param>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{}

		/// <summary>
		/// 負責於持久化(產生xml)時，當填入屬子節點宣告(attribute )前被呼叫
		/// </summary>
		/// <param name="writer">XmlWriter</param>
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{}

		#endregion
	}

	[Serializable]
	public class PayCardBlockAddress: PayCardBlockAddressBase
	{
		public PayCardBlockAddress()
		{}

		public PayCardBlockAddress(IXmlDocument document):base(document)
		{}

		public PayCardBlockAddress(IXmlDocument document,IXmlNode parent):base(document,parent)
		{}
	}
	#endregion
}
