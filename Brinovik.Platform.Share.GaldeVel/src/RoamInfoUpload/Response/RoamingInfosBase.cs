/*
 * Maps a roaming-infos element to and from XML as an ordered collection of roaming-info children.
 * FromXmlNode and ReadFrom build each roaming-info child as a RoamingInfo with this node's
 * document and this node as parent, parse it, and append it. Other children and all attributes go
 * to the hooks, between OnBeforeParse and OnAfterParse, over a shared Hashtable context. ToXmlNode
 * and WriteTo write the children back in collection order.
 */
using System;
using System.IO;
using System.Collections;
using System.Text;
using System.Xml;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.RoamInfoUpload.Response
{
	/// <summary>
	/// RoamingInfos の抽象基本クラスです。
	/// </summary>
	[Serializable]
	public abstract class RoamingInfosBase : IXmlNode
	{
		private IXmlDocument _document = null;
		public virtual IXmlDocument Document
		{
			get
			{
				return this._document;
			}
			set
			{
				this._document = value;
			}
		}

		private IXmlNode _parent = null;
		public virtual IXmlNode Parent
		{
			get
			{
				return this._parent;
			}
			set
			{
				this._parent = value;
			}
		}


		/// <summary>
		/// roaming-info コレクションの取得を行います。
		/// </summary>
		private RoamingInfoCollection _roamingInfos
			= new RoamingInfoCollection();
		public RoamingInfoCollection RoamingInfos
		{
			get
			{
				return this._roamingInfos;
			}
		}
		/// <summary>
		/// The default constructor leaves Document null, and children parsed later receive that
		/// null document.
		/// </summary>
		public RoamingInfosBase() {}

		public RoamingInfosBase(IXmlDocument document)
		{
			this._document = document;
		}

		public RoamingInfosBase(IXmlDocument document, IXmlNode parent)
		{
			this._document = document;
			this._parent = parent;
		}

		public virtual void FromXmlNode(XmlNode node)
		{
			if(node == null)
				throw new ArgumentNullException("node");

			Hashtable ctx = new Hashtable();
			ctx["_NodeName"] = node.Name;
			this.OnBeforeParse(ctx);

			foreach(XmlAttribute attr in node.Attributes)
			{
				this.OnReadAttribute(attr.Name, attr.Value, ctx);
			}

			foreach(XmlNode child in node.ChildNodes)
			{
				switch(child.Name)
				{
					case "roaming-info":
						RoamingInfo _roamingInfo;
						_roamingInfo = 
							new RoamingInfo(this._document, this);
						_roamingInfo.FromXmlNode(child);
						// Items are added in document order, and that order is kept on output.
						this._roamingInfos.Add(_roamingInfo);
						break;
					default:						
						this.OnReadChildNode(child, ctx);
						break;
				}
			}

			this.OnAfterParse(ctx);
		}

		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if(name == null || name.Length < 1)
				name = "roaming-infos";
			XmlElement node;
			// With no document, a new one holds this element as its root; otherwise the element is
			// returned unattached for the caller to append.
			if(doc == null)
			{
				doc = new XmlDocument();
				node = doc.CreateElement(name);
				doc.AppendChild(node);
			}
			else
			{
				node = doc.CreateElement(name);
			}

			foreach(RoamingInfo _roamingInfo in this._roamingInfos)
				node.AppendChild(_roamingInfo.ToXmlNode(doc, "roaming-info"));

			return node;
		}

		public virtual void ReadFrom(XmlReader reader)
		{
			if(reader == null)
				throw new ArgumentNullException("reader");

			// Captured before attribute navigation moves the reader off the element.
			bool isEmpty = reader.IsEmptyElement;
			string nodeName = reader.Name;

			Hashtable ctx = new Hashtable();
			ctx["_NodeName"] = nodeName;			
			this.OnBeforeParse(ctx);
			while(reader.MoveToNextAttribute())
			{
				this.OnReadAttribute(reader.Name, reader.Value, ctx);
			}

			if(isEmpty)
				this.OnAfterParse(ctx);			
			else
			{
				// Set after the hook handles a child, because the default Skip already lands on
				// the next node and a further Read would skip a sibling.
				bool nextNode = false;
				while(nextNode ||  reader.Read())
				{					
					nextNode = false;
					// The element's own end tag ends the loop, and text or whitespace nodes are
					// passed over.
					if(reader.NodeType == XmlNodeType.EndElement)
					{
						break;
					}
					else if(reader.NodeType == XmlNodeType.Element)
					{
							switch(reader.Name)
							{
								case "roaming-info":
									RoamingInfo _roamingInfo;

									_roamingInfo = 
										new RoamingInfo(this._document, this);
									_roamingInfo.ReadFrom(reader);

									// After a roaming-info child nextNode stays false, so the loop
									// calls Read before checking again.
									this._roamingInfos.Add(_roamingInfo);
									break;
								default:
									this.OnReadChildNode(reader, ctx);
									nextNode = true;
									break;
							}
					}
				}
				this.OnAfterParse(ctx);
			}
		}

		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if(writer == null)
				throw new ArgumentNullException("writer");

			if(name == null || name.Length < 1)
				name = "roaming-infos";

			writer.WriteStartElement(name);

			// Attributes must precede child content on an XmlWriter, so the attribute hook runs
			// before the roaming-info items and any extra children.
			this.OnAppendAttributes(writer);
			foreach(RoamingInfo _roamingInfo in this._roamingInfos)
				_roamingInfo.WriteTo(writer, "roaming-info");
			this.OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;
			StringBuilder strBuilder = new StringBuilder();
			XmlWriter xmlWriter = XmlWriter.Create(strBuilder, settings);
			this.WriteTo(xmlWriter, null);
			xmlWriter.Close();

			return strBuilder.ToString();
		}

		protected virtual void OnBeforeParse(Hashtable context)
		{
		}
		protected virtual void OnReadAttribute(string name, 
			string value, Hashtable context)
		{
		}
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
		}
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			// Skip moves past the entire unknown element, and overrides must also leave the reader
			// after the child.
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
	}
}
