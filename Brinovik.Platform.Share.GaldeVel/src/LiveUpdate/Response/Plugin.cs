/*
 * Holds the files to update for a plugin and converts them to and from a plugin element, through a
 * DOM node or an XmlReader/XmlWriter. Either parse path turns a file child into a new File tied to
 * this object's document, with this object as parent, and appends it to Files. Every attribute and
 * any other child goes to the protected hooks, which subclasses override. Output writes the files
 * in collection order under the chosen element name. Plugin is the concrete class and only
 * forwards constructors.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.LiveUpdate.Response
{
	/// <summary>
	/// Plugin的基礎類別。
	/// </summary>
	[Serializable()]
	public abstract class PluginBase : IXmlNode
	{
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		/// <summary>
		/// Created with the instance and exposed only through a getter; parsing appends without
		/// clearing, so reusing an instance accumulates files.
		/// </summary>
		private FileCollection _files = new FileCollection();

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

		public FileCollection Files
		{
			get { return this._files; }
		}

		public PluginBase()
		{
		}

		public PluginBase (IXmlDocument document)
		{
			this._document = document;
		}

		public PluginBase (IXmlDocument document, IXmlNode parent)
		{
			this._document = document;
			this._parent = parent;
		}
    
		public virtual void FromXmlNode (XmlNode node)
		{
			if (node == null)
				throw new ArgumentNullException("node");

			// A per-parse table that the hooks share; _NodeName carries the element name.
			Hashtable context = new Hashtable();

			// 加入目前這個XmlNode的名稱。
			context["_NodeName"] = node.Name;

			// Call OnBeforeParse.
			this.OnBeforeParse(context);

			foreach (XmlAttribute attribute in node.Attributes)
			{
				string strName = attribute.Name;

				this.OnReadAttribute(attribute.Name, attribute.Value, context);
			}

			foreach (XmlNode child in node.ChildNodes)
			{
				string strName = child.Name;

				switch (strName)
				{
				// Matching uses Name, which includes any namespace prefix, so a child written as
				// p:file goes to the hook instead.
				case "file":
					File file = new File(this._document, this);
					file.FromXmlNode(child);
					this._files.Add(file);
					
					break;
				// Other children, including whitespace and text nodes, go to OnReadChildNode.
				default:
					this.OnReadChildNode(child, context);
					break;
				}
			}

			// Call OnAfterParse.
			this.OnAfterParse(context);
		}

		/// <summary>
		/// The hooks are not called here; only the file children are added to the element.
		/// </summary>
		public virtual XmlNode ToXmlNode (XmlDocument doc, string name)
		{
			if (name == null || name.Length < 1)
				name = "plugin";

			XmlElement elmRoot;

			// With no doc, a new one is created and this element becomes its root; otherwise the
			// element is left for the caller to attach.
			if (doc == null)
			{
				doc = new XmlDocument();
				elmRoot = doc.CreateElement(name);
				doc.AppendChild(elmRoot);
			}
			else
			{
				elmRoot = doc.CreateElement(name);
			}
				
			foreach (File item in this._files)
				elmRoot.AppendChild(item.ToXmlNode(doc, "file"));

			return elmRoot;
		}
        
		public virtual void ReadFrom (XmlReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");

			// Captured while the reader is still on the element, before the attribute walk moves
			// it.
			bool isEmptyElement = reader.IsEmptyElement;
			string nodeName = reader.Name;

			Hashtable context = new Hashtable();

			// 加入目前這個XmlNode的名稱。
			context["_NodeName"] = nodeName;

			// Call OnBeforeParse.
			this.OnBeforeParse(context);

			while (reader.MoveToNextAttribute())
			{
				string strName = reader.Name;

				this.OnReadAttribute(reader.Name, reader.Value, context);
			}

			// An empty element has neither children nor an end tag to consume.
			if (isEmptyElement)
				this.OnAfterParse(context);
			else
			{
				// skip is set only after a hook has already moved the reader to the next node, so
				// that node is examined without another Read; after a file child, Read is called
				// as usual.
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

					switch (strName)
					{
					case "file":
						File file = new File(this._document, this);
						// The File reads its own element from the shared reader.
						file.ReadFrom(reader);
						this._files.Add(file);

						break;
					default:
						this.OnReadChildNode(reader, context);
						skip = true;
						break;
					}
				}

				// Call OnAfterParse.
				this.OnAfterParse(context);
			}
		}

		public virtual void WriteTo (XmlWriter writer, string name)
		{
			if (writer == null)
				throw new ArgumentNullException("writer");

			// A null or empty name falls back to plugin; for example, WriteTo(w, "") writes a
			// plugin element.
			if (name == null || name.Length < 1)
				name = "plugin";

			writer.WriteStartElement(name);

			// Call OnAppendAttributes.
			this.OnAppendAttributes(writer);

			// Written after the hook's attributes, because the writer accepts no attributes once
			// child content has started.
			foreach (File item in this._files)
				item.WriteTo(writer, "file");

			// Call OnAppendChildNodes.
			this.OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		// Return the xml string.
		public override string ToString ()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			XmlWriter writer = XmlWriter.Create(builder, settings);
			
			this.WriteTo(writer, null);
			
			// Close flushes pending output; the builder holds the full element only after this.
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
	/// 這個類別描述Plugin更新時所要更新的檔案。
	/// </summary>
	[Serializable()]
	public class Plugin : PluginBase
	{
		/// <summary>
		/// Leaves Document and Parent null, since PluginBase is not an IXmlDocument.
		/// </summary>
		public Plugin()
		{
		}

		public Plugin (IXmlDocument document) : base(document)
		{
		}

		public Plugin (IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
	}
}
