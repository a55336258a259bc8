/*
 * Serializes a client-update element that declares no attributes or children of its own, leaving
 * every attribute and child to the protected hooks. FromXmlNode and ReadFrom build a context table
 * holding the element name and call OnBeforeParse. They pass each attribute to OnReadAttribute and
 * each child to OnReadChildNode, then call OnAfterParse. WriteTo and ToString write an element
 * filled only by OnAppendAttributes and OnAppendChildNodes, whereas ToXmlNode returns a bare
 * element.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.LiveUpdate.Request
{
	/// <summary>
	/// ClientUpdate的基礎類別。
	/// </summary>
	[Serializable()]
	public abstract class ClientUpdateBase : IXmlNode
	{
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;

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

		/// <summary>
		/// This class is not an IXmlDocument, so the parameterless constructor leaves Document
		/// null.
		/// </summary>
		public ClientUpdateBase()
		{
		}

		public ClientUpdateBase (IXmlDocument document)
		{
			this._document = document;
		}

		public ClientUpdateBase (IXmlDocument document, IXmlNode parent)
		{
			this._document = document;
			this._parent = parent;
		}
    
		public virtual void FromXmlNode (XmlNode node)
		{
			if (node == null)
				throw new ArgumentNullException("node");

			// Created anew for each parse; hooks read _NodeName from it and may store their own
			// entries.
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

				this.OnReadChildNode(child, context);
			}

			// Call OnAfterParse.
			this.OnAfterParse(context);
		}

		/// <summary>
		/// Builds an empty element; the hooks are not called here, so anything they add appears
		/// only in WriteTo output.
		/// </summary>
		public virtual XmlNode ToXmlNode (XmlDocument doc, string name)
		{
			if (name == null || name.Length < 1)
				name = "client-update";

			XmlElement elmRoot;

			if (doc == null)
			{
				doc = new XmlDocument();
				elmRoot = doc.CreateElement(name);
				// A freshly created document gets the element as its root; with a supplied
				// document, the caller must append it.
				doc.AppendChild(elmRoot);
			}
			else
			{
				elmRoot = doc.CreateElement(name);
			}

			return elmRoot;
		}
        
		public virtual void ReadFrom (XmlReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");

			// Saved before the attribute loop moves the reader onto the attributes.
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

			// An empty element has no content and no end tag to read up to.
			if (isEmptyElement)
				this.OnAfterParse(context);
			else
			{
				// After a hook moves the reader past a child, skip prevents one extra Read that
				// would step over the next sibling. For <client-update><a/><b/></client-update>:
				// Read gives a, Skip gives b, b is tested directly, Skip gives the end tag, and
				// the loop ends.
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
				name = "client-update";

			writer.WriteStartElement(name);

			// Call OnAppendAttributes.
			this.OnAppendAttributes(writer);

			// Call OnAppendChildNodes.
			this.OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		// Return the xml string.
		public override string ToString ()
		{
			// With no indentation and no declaration, the output is the element alone.
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			XmlWriter writer = XmlWriter.Create(builder, settings);
			
			this.WriteTo(writer, null);
			
			// The builder is complete only after Close flushes the writer.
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
