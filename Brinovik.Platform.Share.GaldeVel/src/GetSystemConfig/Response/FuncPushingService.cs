/*
 * Maps a service element with a required url attribute to and from XML, through either a DOM
 * XmlNode or a forward-only XmlReader/XmlWriter. FromXmlNode and ReadFrom follow the same steps.
 * They build a per-call Hashtable context holding the element name and call OnBeforeParse. They
 * store url, hand every other attribute to OnReadAttribute, and throw if url never appeared. Then
 * they pass each child to OnReadChildNode and finish with OnAfterParse. The Load overloads and
 * LoadXml put an XmlTextReader on the root element and delegate to ReadFrom, while WriteTo,
 * ToString, ToXmlNode and ToXmlDocument produce output.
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
	/// FuncPushing服務回應的基礎類別。
	/// </summary>
	[Serializable()]
	public abstract class FuncPushingServiceBase : IXmlDocument, IXmlNode
	{
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		/// <summary>
		/// Holds the url attribute; null until it is set or parsed, and it goes through
		/// TypeConvert.ToString on output.
		/// </summary>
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

		public FuncPushingServiceBase()
		{
			// A standalone instance acts as its own document, because the class itself implements
			// IXmlDocument; the other constructors take the document from the caller.
			this._document = this;
		}

		public FuncPushingServiceBase (IXmlDocument document)
		{
			this._document = document;
		}

		public FuncPushingServiceBase (IXmlDocument document, IXmlNode parent)
		{
			this._document = document;
			this._parent = parent;
		}
    
		public virtual void FromXmlNode (XmlNode node)
		{
			if (node == null)
				throw new ArgumentNullException("node");

			// Created fresh on each call and passed to every hook, so overrides can share state
			// within one parse; _NodeName tells them which element they are in.
			Hashtable context = new Hashtable();

			// 加入目前這個XmlNode的名稱。
			context["_NodeName"] = node.Name;

			// Call OnBeforeParse.
			this.OnBeforeParse(context);

			// The presence check runs after the loop, so the position of url among the attributes
			// does not matter.
			bool parsedUrl = false;
			foreach (XmlAttribute attribute in node.Attributes)
			{
				string strName = attribute.Name;

				switch (strName)
				{
				case "url":
					this._url = attribute.Value;
					parsedUrl = true;
					// continue bypasses OnReadAttribute, so hooks only ever receive attributes
					// other than url.
					continue;
				}
				this.OnReadAttribute(attribute.Name, attribute.Value, context);
			}
			
			// 驗證url是否存在。
			if (parsedUrl == false)
				throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "url");

			// Every child node, including text, whitespace and comments, reaches OnReadChildNode,
			// whose base version ignores it.
			foreach (XmlNode child in node.ChildNodes)
			{
				string strName = child.Name;

				this.OnReadChildNode(child, context);
			}

			// Call OnAfterParse.
			this.OnAfterParse(context);
		}

		/// <summary>
		/// Builds the element in a DOM; unlike WriteTo it does not call OnAppendAttributes or
		/// OnAppendChildNodes, so anything those hooks add appears only in WriteTo and ToString
		/// output.
		/// </summary>
		public virtual XmlNode ToXmlNode (XmlDocument doc, string name)
		{
			if (name == null || name.Length < 1)
				name = "func-pushing-service";

			XmlElement elmRoot;

			// With no document, a new one is created and the element becomes its root; with a
			// given document, the element is only created and the caller must append it, as
			// ToXmlDocument does.
			if (doc == null)
			{
				doc = new XmlDocument();
				elmRoot = doc.CreateElement(name);
				doc.AppendChild(elmRoot);
				DomHelper.AddAttribute(elmRoot, "url", TypeConvert.ToString(this._url));
			}
			else
			{
				elmRoot = doc.CreateElement(name);
				DomHelper.AddAttribute(elmRoot, "url", TypeConvert.ToString(this._url));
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

			// Captured before MoveToNextAttribute moves the reader onto the attributes, where
			// IsEmptyElement and Name no longer describe the element.
			bool isEmptyElement = reader.IsEmptyElement;
			string nodeName = reader.Name;

			Hashtable context = new Hashtable();

			// 加入目前這個XmlNode的名稱。
			context["_NodeName"] = nodeName;

			// Call OnBeforeParse.
			this.OnBeforeParse(context);

			bool parsedUrl = false;
			// Leaves the reader on the last attribute; the first Read in the child loop then moves
			// to the element's first content node.
			while (reader.MoveToNextAttribute())
			{
				string strName = reader.Name;

				switch (strName)
				{
				case "url":
					this._url = reader.Value;
					parsedUrl = true;
					continue;
				}
				this.OnReadAttribute(reader.Name, reader.Value, context);
			}
			
			// 驗證url是否存在。
			if (parsedUrl == false)
				throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, "url");
			
			// An empty element has no content and no end tag, so reading on would consume the
			// parent's following nodes.
			if (isEmptyElement)
				this.OnAfterParse(context);
			else
			{
				// After OnReadChildNode the reader already rests on the node after the child,
				// because the base hook calls Skip, so skip suppresses one Read. For <e
				// url="a"><x/><y/></e>: Read reaches x, Skip lands on y, y is tested without a
				// Read, Skip lands on </e>, and the loop breaks. An override must advance the
				// reader in the same way, or the loop revisits the same child forever.
				bool skip = false;
				while (skip || reader.Read())
				{
					skip = false;
					// Only this element's end tag can be met here, because each child element is
					// consumed whole.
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
				name = "func-pushing-service";

			writer.WriteStartElement(name);

			// url is written before the hook, so it is the first attribute in the start tag.
			XmlWriterHelper.AddAttribute(writer, "url", TypeConvert.ToString(_url));
			// Call OnAppendAttributes.
			this.OnAppendAttributes(writer);
			
			// Call OnAppendChildNodes.
			this.OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		public virtual void Load (Stream stream)
		{
			// The reader is not closed here, so the stream stays open for the caller. A null
			// XmlResolver stops the reader from fetching external resources such as a referenced
			// DTD, and MoveToContent skips the declaration, whitespace and comments so that
			// ReadFrom starts on the root element.
			XmlTextReader xtr = new XmlTextReader(stream);
			xtr.XmlResolver = null;
			xtr.MoveToContent();
			this.ReadFrom(xtr);
		}

		public virtual void Load (string fileName)
		{
			// Opens the file read-only with a 1 MiB buffer and FileShare.Read, so other readers
			// may open it at the same time; finally and using close the reader and the file even
			// when parsing throws.
			using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1048576))
			{
				XmlTextReader xtr = new XmlTextReader(fs);
				try
				{
					xtr.XmlResolver = null;
					xtr.MoveToContent();
					this.ReadFrom(xtr);
				}
				finally
				{
					xtr.Close();
				}
			}
		}

		public virtual void Load (TextReader txtReader)
		{
			// Same steps as the Stream overload, and the TextReader is likewise left open for the
			// caller.
			XmlTextReader xtr = new XmlTextReader(txtReader);
			xtr.XmlResolver = null;
			xtr.MoveToContent();
			this.ReadFrom(xtr);
		}

		public virtual void LoadXml (string xml)
		{
			// Wraps the string in a StringReader, and then follows the same steps as the Stream
			// overload.
			XmlTextReader xtr = new XmlTextReader(new StringReader(xml));
			xtr.XmlResolver = null;
			xtr.MoveToContent();
			this.ReadFrom(xtr);
		}

		// Return the xml string.
		public override string ToString ()
		{
			// With no indentation and no XML declaration, the result is just the element markup on
			// one line.
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			XmlWriter writer = XmlWriter.Create(builder, settings);
			
			this.WriteTo(writer, null);
			
			// Close flushes buffered output into the builder; reading the builder before this
			// could return partial text.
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
	/// 這個類別代表FuncPushing服務回應。
	/// </summary>
	[Serializable()]
	public class FuncPushingService : FuncPushingServiceBase
	{
		/// <summary>
		/// Implicitly runs the base constructor, which makes this instance its own document.
		/// </summary>
		public FuncPushingService()
		{
		}

		public FuncPushingService (IXmlDocument document) : base(document)
		{
		}

		public FuncPushingService (IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
	}
}
