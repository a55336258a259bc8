/*
 * Reads and writes a subscribe-service element whose url attribute is optional, using either a DOM
 * node or an XmlReader/XmlWriter pair. Both parse paths create a per-call context table keyed by
 * _NodeName and call OnBeforeParse. They store url, route every other attribute to OnReadAttribute
 * and give each child to OnReadChildNode, ending with OnAfterParse. The Load overloads and LoadXml
 * position an XmlTextReader on the root element and hand it to ReadFrom. WriteTo and ToString emit
 * output through the writer hooks, while ToXmlNode and ToXmlDocument build DOM output carrying
 * only the url attribute.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
	/// <summary>
	/// Subscribe服務回應的基礎類別。
	/// </summary>
	[Serializable()]
	public abstract class SubscribeServiceBase : IXmlDocument, IXmlNode
	{
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		private string _url = null;

		public virtual IXmlDocument Document
		{
			get { return this._document; }
			set { this._document = value; }
		}

		public virtual IXmlNode Parent
		{
			get { return this._parent; }
			set { this._parent = value; }
		}

		public string Url
		{
			get { return _url; }
			set { _url = value; }
		}

		public SubscribeServiceBase()
		{
			// With no document given, this instance serves as its own document.
			this._document = this;
		}

		public SubscribeServiceBase (IXmlDocument document)
		{
			this._document = document;
		}

		public SubscribeServiceBase (IXmlDocument document, IXmlNode parent)
		{
			this._document = document;
			this._parent = parent;
		}
    
		public virtual void FromXmlNode (XmlNode node)
		{
			if (node == null)
				throw new ArgumentNullException("node");

			// The context lives only for this call and is the one place where hooks can pass state
			// to each other during a parse.
			Hashtable context = new Hashtable();

			// 加入目前這個XmlNode的名稱。
			context["_NodeName"] = node.Name;

			// Call OnBeforeParse.
			this.OnBeforeParse(context);

			foreach (XmlAttribute attribute in node.Attributes)
			{
				string strName = attribute.Name;

				switch (strName)
				{
				// No presence check follows, so a missing url leaves _url unchanged: null on a new
				// instance, or the value from an earlier parse when an instance is reused.
				case "url":
					this._url = attribute.Value;
					continue;
				}
				this.OnReadAttribute(attribute.Name, attribute.Value, context);
			}

			// Text, whitespace and comment children are passed along too; the base hook discards
			// them.
			foreach (XmlNode child in node.ChildNodes)
			{
				string strName = child.Name;

				this.OnReadChildNode(child, context);
			}

			// Call OnAfterParse.
			this.OnAfterParse(context);
		}

		public virtual XmlNode ToXmlNode (XmlDocument doc, string name)
		{
			if (name == null || name.Length < 1)
				name = "subscribe-service";

			XmlElement elmRoot;

			// The element is appended as a document root only when doc is null; otherwise the
			// caller attaches it, as ToXmlDocument does.
			if (doc == null)
			{
				doc = new XmlDocument();
				elmRoot = doc.CreateElement(name);
				doc.AppendChild(elmRoot);
				DomHelper.AddAttribute(elmRoot, "url", TypeConvert.ToString(this._url), null);
			}
			else
			{
				elmRoot = doc.CreateElement(name);
				DomHelper.AddAttribute(elmRoot, "url", TypeConvert.ToString(this._url), null);
			}
				

			return elmRoot;
		}

		public virtual XmlDocument ToXmlDocument ()
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(this.ToXmlNode(doc, null));

			return doc;
		}
        
		public virtual void ReadFrom (XmlReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");

			// Read before the attribute walk, which moves the reader off the element itself.
			bool isEmptyElement = reader.IsEmptyElement;
			string nodeName = reader.Name;

			Hashtable context = new Hashtable();

			// 加入目前這個XmlNode的名稱。
			context["_NodeName"] = nodeName;

			// Call OnBeforeParse.
			this.OnBeforeParse(context);

			// url is taken without being required, and the other attributes reach the hook in
			// document order.
			while (reader.MoveToNextAttribute())
			{
				string strName = reader.Name;

				switch (strName)
				{
				case "url":
					this._url = reader.Value;
					continue;
				}
				this.OnReadAttribute(reader.Name, reader.Value, context);
			}

			// An empty element such as <subscribe-service url="x"/> has no end tag, so the child
			// loop is skipped to avoid reading into the parent.
			if (isEmptyElement)
				this.OnAfterParse(context);
			else
			{
				// skip records that the hook has already moved the reader past a child. For
				// <s><a>t</a><b/></s>: Read lands on a, Skip moves to b, b is tested without a
				// Read, Skip moves to </s>, and the loop exits. Text placed directly inside the
				// element is read and dropped by the NodeType check.
				bool skip = false;
				while (skip || reader.Read())
				{
					skip = false;
					if (reader.NodeType == XmlNodeType.EndElement) {
						break;
					}

					if (reader.NodeType != XmlNodeType.Element) {
						continue;
					}

					string strName = reader.Name;

					this.OnReadChildNode(reader, context);
					skip = true;
				}

				// Call OnAfterParse.
				this.OnAfterParse(context);
			}
		}

		public virtual void WriteTo (XmlWriter writer, string name)
		{
			if (writer == null)
				throw new ArgumentNullException("writer");

			if (name == null || name.Length < 1)
				name = "subscribe-service";

			writer.WriteStartElement(name);

			// url is written ahead of the hooks, so it comes first in the start tag.
			XmlWriterHelper.AddAttribute(writer, "url", TypeConvert.ToString(_url), null);
			// Call OnAppendAttributes.
			this.OnAppendAttributes(writer);
			
			// Call OnAppendChildNodes.
			this.OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		public virtual void Load (Stream stream)
		{
			// The stream is not closed here, so the caller still owns it. The null resolver keeps
			// external entities and DTDs from being fetched, and MoveToContent puts the reader on
			// the root element that ReadFrom expects.
			XmlTextReader xtr = new XmlTextReader(stream);
			xtr.XmlResolver = null;
			xtr.MoveToContent();
			this.ReadFrom(xtr);
		}

		public virtual void Load (string fileName)
		{
			// Uses a 1 MiB read buffer, and FileShare.Read lets others read the file meanwhile;
			// using disposes the file stream even if ReadFrom throws.
			using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1048576))
			{
				XmlTextReader xtr = new XmlTextReader(fs);
				xtr.XmlResolver = null;
				xtr.MoveToContent();
				this.ReadFrom(xtr);
				xtr.Close();
			}
		}

		public virtual void Load (TextReader txtReader)
		{
			XmlTextReader xtr = new XmlTextReader(txtReader);
			xtr.XmlResolver = null;
			xtr.MoveToContent();
			this.ReadFrom(xtr);
		}

		public virtual void LoadXml (string xml)
		{
			// A string source follows the same path as the reader-based overloads.
			XmlTextReader xtr = new XmlTextReader(new StringReader(xml));
			xtr.XmlResolver = null;
			xtr.MoveToContent();
			this.ReadFrom(xtr);
		}

		// Return the xml string.
		public override string ToString ()
		{
			// These settings give compact output with no line breaks and no declaration, so the
			// string holds only the element.
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			XmlWriter writer = XmlWriter.Create(builder, settings);
			
			this.WriteTo(writer, null);
			
			// Closing flushes the writer; the builder holds the full text only after this.
			writer.Close();
			
			return builder.ToString();
		}

		#region Event Handler Mechanism

		// 在parsing之前所呼叫的事件處理函式。
		protected virtual void OnBeforeParse (Hashtable context)
		{
		}

		// 讀入XmlAttribute時所呼叫的事件處理函式。
		protected virtual void OnReadAttribute (string name, string value, Hashtable context)
		{
		}

		// 讀入XmlNode中不認識的子節點時所呼叫的事件處理函式。

		protected virtual void OnReadChildNode (XmlNode node, Hashtable context)
		{
		}

		// 讀入XmlReader中不認識的XmlElement時所呼叫的事件處理函式。
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			// 略過不認識的XmlElement元素。
			reader.Skip();
		}

		// parsing所有資料完成之後所呼叫的事件處理函式。
		protected virtual void OnAfterParse (Hashtable context)
		{
		}

		// 在寫入自己這個元素前所呼叫的事件處理函式。
		protected virtual void OnAppendAttributes (XmlWriter writer)
		{
		}

		// 在寫入自己這個元素後所呼叫的事件處理函式。
		protected virtual void OnAppendChildNodes (XmlWriter writer)
		{
		}

		#endregion
	}

	/// <summary>
	/// 這個類別代表Subscribe服務回應。
	/// </summary>
	[Serializable()]
	public class SubscribeService : SubscribeServiceBase
	{
		/// <summary>
		/// Implicitly runs the base constructor that sets the document to this instance.
		/// </summary>
		public SubscribeService()
		{
		}

		public SubscribeService (IXmlDocument document) : base(document)
		{
		}

		public SubscribeService (IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
	}
}
