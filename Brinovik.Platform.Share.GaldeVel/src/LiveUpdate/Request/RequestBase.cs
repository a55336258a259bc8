/*
 * Models a request element that may hold a client child and an update-list child, converting it
 * between XML and objects. FromXmlNode and ReadFrom create a new Client or UpdateList for each
 * matching child, passing this object's document and itself as parent, and let that object read
 * its own subtree. Attributes and other children go to virtual hooks that share a per-parse
 * Hashtable. Writing emits an element named request by default, with whichever children are
 * non-null. The Load and LoadXml helpers position an XmlTextReader on the root and call ReadFrom.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Text;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.LiveUpdate.Request
{
	[Serializable]
	public abstract class RequestBase: IXmlDocument, IXmlNode
	{
		private Client _client;
		private UpdateList _updateList;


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

		public Client Client
		{
			get
			{
				return _client;
			}
			set
			{
				_client = value;
			}
		}

		public UpdateList UpdateList
		{
			get
			{
				return _updateList;
			}
			set
			{
				_updateList = value;
			}
		}

		/// <summary>
		/// A standalone request is its own document and passes that document down to the children
		/// it creates.
		/// </summary>
		public RequestBase()
		{
			_document=this;
		}

		#region instance controllers

		public RequestBase(IXmlDocument document)
		{
			_document=document;
		}

		public RequestBase(IXmlDocument document,IXmlNode parent)
		{
			_document=document;
			_parent=parent;
		}

		#endregion

		#region IXmlObject パ獆

		public virtual void FromXmlNode(XmlNode node)
		{
			#region parameters validation
			if(node==null)
				throw new ArgumentNullException("node");
			#endregion

			Hashtable context=new Hashtable();

			context["_NodeName"]=node.Name;
			OnBeforeParse(context);

			foreach(XmlAttribute attr in node.Attributes)
			{
				switch(attr.Name)
				{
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
					// Each matching child builds a new object, so a repeated client or update-list
					// element replaces the earlier one. The continue skips the OnReadChildNode
					// call below.
					case "client":
					{
						_client=new Client(_document,this);
						_client.FromXmlNode (subNode);
						continue;
					}
					case "update-list":
					{
						_updateList=new UpdateList(_document,this);
						_updateList.FromXmlNode (subNode);
						continue;
					}
				}

				// Any other node reaches the hook, including text and whitespace, and the base
				// version ignores it.
				OnReadChildNode (subNode, context);
			}

			OnAfterParse(context);
		}

		public virtual XmlNode ToXmlNode(XmlDocument doc,string name)
		{
			if(name==null || name.Length<1) name="request";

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

			// Null children are left out, and nothing from OnAppendAttributes is written on this
			// DOM path.
			if(_client!=null)
				node.AppendChild(_client.ToXmlNode(doc,"client"));
			if(_updateList!=null)
				node.AppendChild(_updateList.ToXmlNode(doc,"update-list"));

			return node;
		}

		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument doc=new XmlDocument();
			doc.AppendChild(ToXmlNode(doc,null));
			return doc;
		}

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

			while(reader.MoveToNextAttribute())
			{
				switch(reader.Name)
				{
					default:
					{
						OnReadAttribute (reader.Name, reader.Value, context);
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
						// After this continue, readed stays false, so the loop calls Read again.
						// The child's ReadFrom therefore has to stop at the child's own end for
						// that Read to land on the following node.
						case "client":
						{
							_client=new Client(_document,this);
							_client.ReadFrom (reader);
							continue;
						}
						case "update-list":
						{
							_updateList=new UpdateList(_document,this);
							_updateList.ReadFrom (reader);
							continue;
						}
					}

					// Unknown elements go to the hook, which skips them by default. readed then
					// makes the loop inspect the node the hook left the reader on.
					OnReadChildNode (reader, context);
					readed=true;
				}
			}
			OnAfterParse(context);
		}

		public virtual void WriteTo(XmlWriter writer,string name)
		{
			#region parameters validation
			if(writer==null)
				throw new ArgumentNullException("writer");
			#endregion

			if(name==null || name.Length<1) name="request";
			writer.WriteStartElement(name);

			// An XmlWriter accepts attributes only before child elements, so the hook runs before
			// client and update-list are written.
			OnAppendAttributes(writer);

			if(_client!=null)
				_client.WriteTo (writer, "client");
			if(_updateList!=null)
				_updateList.WriteTo (writer, "update-list");

			OnAppendChildNodes(writer);

			writer.WriteEndElement();
		}

		public virtual void Load(Stream stream)
		{
			XmlTextReader reader=new XmlTextReader(stream);
			reader.DtdProcessing=DtdProcessing.Ignore;
			reader.MoveToContent();
			ReadFrom(reader);
		}

		public virtual void Load(string fileName)
		{
			// Close in the finally block also closes the FileStream the reader was given, even
			// when parsing throws.
			XmlTextReader reader=new XmlTextReader(new FileStream(fileName,FileMode.Open,FileAccess.Read,FileShare.Read,1024*1024));
			try
			{
				reader.DtdProcessing=DtdProcessing.Ignore;
				reader.MoveToContent();
				ReadFrom(reader);
			}
			finally
			{
				reader.Close();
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

		protected virtual void OnBeforeParse(Hashtable context)
		{}

		protected virtual void OnReadAttribute(string name,string value,Hashtable context)
		{}

		protected virtual void OnReadChildNode(XmlNode node,Hashtable context)
		{}

		protected virtual void OnReadChildNode(XmlReader reader,Hashtable context)
		{
			reader.Skip();
		}

		protected virtual void OnAfterParse(Hashtable context)
		{}

		protected virtual void OnAppendAttributes(XmlWriter writer)
		{}

		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{}

		#endregion
	}

}
