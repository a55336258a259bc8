/*
 * Reads and writes a patch element that holds a list of file children, kept in a FileCollection
 * created with the object and exposed through Files. During FromXmlNode and ReadFrom, each child
 * named file becomes a File built with this object's document and this object as parent. That File
 * parses the child and is added in document order. Every other attribute and child goes to the
 * hooks. ToXmlNode and WriteTo emit the files in collection order; WriteTo places them between the
 * attribute hook and the child hook.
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
	/// Patch的基礎類別。
	/// </summary>
	[Serializable()]
	public abstract class PatchBase : IXmlNode
	{
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		/// <summary>
		/// Created once per instance, and Files exposes it without a setter; parsing adds to it
		/// without clearing it, so reading twice into one instance appends the files again.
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

		public PatchBase()
		{
		}

		public PatchBase (IXmlDocument document)
		{
			this._document = document;
		}

		public PatchBase (IXmlDocument document, IXmlNode parent)
		{
			this._document = document;
			this._parent = parent;
		}
    
		public virtual void FromXmlNode (XmlNode node)
		{
			if (node == null)
				throw new ArgumentNullException("node");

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
				case "file":
					// Each File shares this patch's document and takes this patch as its parent.
					File file = new File(this._document, this);
					file.FromXmlNode(child);
					this._files.Add(file);
					
					break;
				// Children other than file, including text and whitespace nodes, go to the hook.
				default:
					this.OnReadChildNode(child, context);
					break;
				}
			}

			// Call OnAfterParse.
			this.OnAfterParse(context);
		}

		public virtual XmlNode ToXmlNode (XmlDocument doc, string name)
		{
			if (name == null || name.Length < 1)
				name = "patch";

			XmlElement elmRoot;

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
				
			// Files are converted with the same doc, so their elements belong to the same document
			// as the root.
			foreach (File item in this._files)
				elmRoot.AppendChild(item.ToXmlNode(doc, "file"));

			return elmRoot;
		}
        
		public virtual void ReadFrom (XmlReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");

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

			if (isEmptyElement)
				this.OnAfterParse(context);
			else
			{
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
					// skip stays false here, so the next Read moves on from wherever File.ReadFrom
					// left the reader.
					case "file":
						File file = new File(this._document, this);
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

			if (name == null || name.Length < 1)
				name = "patch";

			writer.WriteStartElement(name);

			// Call OnAppendAttributes.
			this.OnAppendAttributes(writer);

			// Files are written after the hook's attributes, because the writer accepts attributes
			// only before child content, and before any children the hook adds.
			foreach (File item in this._files)
				item.WriteTo(writer, "file");

			// Call OnAppendChildNodes.
			this.OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		// Return the xml string.
		public override string ToString ()
		{
			// Compact output with no declaration, so only the element is produced.
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			XmlWriter writer = XmlWriter.Create(builder, settings);
			
			this.WriteTo(writer, null);
			
			// Flushes the writer into the builder before the builder is read.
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
}
