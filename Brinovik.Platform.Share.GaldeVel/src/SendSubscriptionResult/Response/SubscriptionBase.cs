/*
 * Reads and writes a subscription element with a single string attribute, seq-no, through an
 * XmlNode tree, a forward-only XmlReader, DOM creation or an XmlWriter. The seq-no value is stored
 * as raw text; other attributes and all children go to protected virtual hooks that do nothing,
 * except the reader child hook, which skips the child. Parsing runs OnBeforeParse, attributes,
 * children, then OnAfterParse, with a shared Hashtable context holding the element name under
 * "_NodeName". With only IXmlNode implemented and no Load methods, the caller supplies a parsed
 * node or a reader already on the element.
 */
using System;
using System.Xml;
using System.Collections;
using System.Text;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.SendSubscriptionResult.Response
{
	[Serializable]	
	public abstract class SubscriptionBase: IXmlNode
	{
		public virtual IXmlDocument Document
		{
			get
			{
				return this.document;
			}
			set
			{
				this.document = value;
			}
		}

		public virtual IXmlNode Parent
		{
			get
			{
				return this.parent;
			}
			set
			{
				this.parent = value;
			}
		}

		private IXmlDocument document = null;
		private IXmlNode parent = null;
		/// <summary>
		/// Stays null until parsed or set; parsing input that lacks seq-no leaves any earlier value
		/// in place.
		/// </summary>
		private string _seqNo = null;

		public string SeqNo
		{
			get
			{
				return this._seqNo;
			}
			set
			{
				this._seqNo = value;
			}
		}

		/// <summary>
		/// Document stays null with this constructor.
		/// </summary>
		public SubscriptionBase()
		{
		}

		public SubscriptionBase(IXmlDocument document)
		{
			this.document = document;
		}

		public SubscriptionBase(IXmlDocument document, IXmlNode parent)
		{
			this.document = document;
			this.parent = parent;
		}

		#region Xml Node

		public virtual void FromXmlNode(XmlNode node)
		{
			if(node == null)
				throw new ArgumentNullException("node");

			Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;

			this.OnBeforeParse(context);

			foreach(XmlAttribute attr in node.Attributes)
			{
				switch(attr.Name)
				{
					
					case "seq-no":
						this._seqNo = attr.Value as string;
						break;
					
					default:
						this.OnReadAttribute(attr.Name, attr.Value, context);
						break;
				}
			}

			// Every child node, text and whitespace included, reaches OnReadChildNode, which
			// ignores it by default.
			foreach(XmlNode child in node.ChildNodes)
			{
				switch(child.Name)
				{
					
					default:
						this.OnReadChildNode(child, context);
						break;
				}
			}
			
			this.OnAfterParse(context);
		}

		/// <summary>
		/// Falls back to the name "subscription". With a null doc the element becomes a new
		/// document's root; otherwise the caller appends it. No hook runs here.
		/// </summary>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if(name == null || name.Length < 1)
				name = "subscription";
			
			XmlElement node = null;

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

            DomHelper.AddAttribute(node, "seq-no", TypeConvert.ToString(this._seqNo),null);

			return node;
		}

		
		#endregion

		#region Xml Reader
		
		/// <summary>
		/// The reader must be on the subscription start tag; IsEmptyElement and Name are captured
		/// before moving onto attributes.
		/// </summary>
		public virtual void ReadFrom(XmlReader reader)
		{
			if(reader == null)
				throw new ArgumentNullException("reader");

			bool isEmpty = reader.IsEmptyElement;

			string nodeName = reader.Name;

			Hashtable context = new Hashtable();
			context["_NodeName"] = nodeName;

			this.OnBeforeParse(context);

			while(reader.MoveToNextAttribute())
			{
				switch(reader.Name)
				{
					
					case "seq-no":
						this._seqNo = reader.Value as string;
						break;
					
					default:
						this.OnReadAttribute(reader.Name, reader.Value, context);
						break;
				}
			}

			// A self-closing <subscription seq-no="..."/> has no end tag, so reading on would
			// consume the siblings that follow.
			if(isEmpty)
			{
				this.OnAfterParse(context);
			}
			else
			{
				bool forceReadNext = false;

				// After the default Skip the reader already sits on the next node, so
				// forceReadNext inspects it instead of reading past it.
				while(forceReadNext || reader.Read())
				{
					forceReadNext = false;

					if(reader.NodeType == XmlNodeType.EndElement)
					{
						break;
					}
					else if(reader.NodeType == XmlNodeType.Element)
					{						
						switch(reader.Name)
						{
							
							default:
								this.OnReadChildNode(reader, context);
								forceReadNext = true;
								break;
						}
					}
				}

				this.OnAfterParse(context);
			}
		}
		#endregion

		#region Xml Writer

		public virtual void WriteTo(XmlWriter writer, string name)
		{
			if(writer == null)
				throw new ArgumentNullException("writer");

			if(name == null || name.Length < 1)
				name = "subscription";		

			writer.WriteStartElement(name);
            
            // seq-no is written before OnAppendAttributes, and all attributes are written before
            // any child content.
            XmlWriterHelper.AddAttribute(writer, "seq-no", TypeConvert.ToString(this._seqNo), null);
			this.OnAppendAttributes(writer);		
			
			this.OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		#endregion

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

		#region Extend Functions
		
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
		/// An override must move past the whole child element, or the loop sees it again.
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
