namespace VelleRa.ConfigReader.ExtensionSetting
{
    using System;
    using System.Collections;
    using System.Xml;
    using Kumaraji.Xml.Stxd;


	///<summary>
	/// Class AllowBase
	///</summary>
	[Serializable ()]
	public abstract class AllowBase : IXmlNode
	{
		private IXmlDocument _document;
		///<summary>
		/// Gets and sets Document 
		///</summary>
		public virtual IXmlDocument Document
		{
			get { return _document; }
			set {_document=value;}
		}

		private IXmlNode _parent;
		///<summary>
		/// Gets and sets Parent 
		///</summary>
		public virtual IXmlNode Parent
		{
			get { return _parent; }
			set {_parent=value;}
		}

		private string _value;
		///<summary>
		/// Gets and sets Value 
		///</summary>
		public string Value
		{
			get { return _value; }
			set {_value=value;}
		}

		#region Constructors

			///<summary>
			/// Constructor for AllowBase
			///</summary>
			public AllowBase()
			{
			}

			///<summary>
			/// Constructor for AllowBase
			///</summary>
			///<param name="document">dom document object for owner document</param>
			public AllowBase(IXmlDocument document)
			{
				_document=document;
			}

			///<summary>
			/// Constructor for AllowBase
			///</summary>
			///<param name="document">dom document object</param>
			///<param name="parent">Reference to the parent node</param>
			public AllowBase(IXmlDocument document,IXmlNode parent)
			{
				_document=document;
				_parent=parent;
			}
		#endregion Constructors

		#region Methods

			///<summary>
			/// Parse from Xml Node
			///</summary>
			public virtual void FromXmlNode(XmlNode node)
			{
				if (node==null)
				{
					throw new System.ArgumentNullException("node");
				}

				Hashtable context = new Hashtable();
				context["_NodeName"]=node.Name;
				OnBeforeParse(context);

				

				bool has_value_attr = false;
				foreach (XmlAttribute attr in node.Attributes)
				{
					string local_name=attr.Name;

					switch (local_name)
					{
						case "value" :
						{
							// Taken as text with no conversion, so unlike the tab attributes it
							// cannot fail to parse.
							_value = attr.Value;
							has_value_attr = true;
						}
						break;

						default:
						{
							OnReadAttribute(attr.Name,attr.Value,context);
						}
						break;
					}
				}
				// The value attribute is required. The check runs after the whole attribute loop,
				// so unknown attributes have already reached OnReadAttribute when a missing value
				// throws. An empty value counts as present.
				if (!has_value_attr)
				{
					throw StxdParsingException.CreateAbsenceOfAttribute(node.Name,"value");
				}
				foreach (XmlNode child in node.ChildNodes)
				{
					string local_name=child.Name;

					{
						// Child nodes go only to the hook, which ignores them by default, so they
						// are lost on write unless a subclass keeps them.
						OnReadChildNode(child,context);
					}
				}

				OnAfterParse(context);
			}

			///<summary>
			/// Convert this node into its Xml representation
			///</summary>
			public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
			{
				if (name == null || name.Length<1)
				{
					name = "allow";
				}

				XmlElement node;
				if (doc == null)
				{
					doc = new XmlDocument();
					node = doc.CreateElement(name);
					doc.AppendChild(node);
				}
				else
				{
					node = doc.CreateElement(name);
				}

				// Written on every call, because both readers reject an allow element without it.
				DomHelper.AddAttribute(node,"value",TypeConvert.ToString(_value));

				return node;
			}

			///<summary>
			/// Sets the properties of this instance from the xmlReader given
			///</summary>
			public virtual void ReadFrom(System.Xml.XmlReader reader)
			{
				if (reader ==null)
				{
					throw new System.ArgumentNullException("reader");
				}

				// Read before the reader moves onto attributes, where IsEmptyElement no longer
				// describes the element.
				bool empty=reader.IsEmptyElement;
				string local_name=reader.Name;

				Hashtable context = new Hashtable();
				context["_NodeName"]=local_name;
				OnBeforeParse(context);

				

				bool has_value_attr = false;
				while (reader.MoveToNextAttribute())
				{
					string local_name_string=reader.Name;

					switch (local_name_string)
					{
						case "value" :
						{
							_value = reader.Value;

							has_value_attr=true;
						}
						break;

						default:
						{
							OnReadAttribute(reader.Name,reader.Value,context);
						}
						break;
					}
				}
				if (!has_value_attr)
				{
					// local_name still holds the element name here, because it is reassigned only
					// inside the child loop below.
					throw StxdParsingException.CreateAbsenceOfAttribute(local_name,"value");
				}
				// The required check comes first, so even a self-closing allow element must carry
				// value. A self-closing element has no end tag, so returning here keeps the reader
				// off the parent's next node.
				if (empty)
				{
					OnAfterParse(context);
					return;
				}
				// Skip leaves the reader on the node after the child, so lookAhead stops the next
				// Read from passing over it, which could be this element's end tag.
				bool lookAhead = false;
				while (lookAhead || reader.Read())
				{
					lookAhead = false;
					if (reader.NodeType == System.Xml.XmlNodeType.EndElement)
					{
						break;
					}
					else if (reader.NodeType == System.Xml.XmlNodeType.Element)
					{
						local_name = reader.Name;
						{
							// An override must leave the reader just past the child, as Skip does.
							OnReadChildNode(reader,context);
							lookAhead=true;
						}
					}
				}
				OnAfterParse(context);
			}

			///<summary>
			/// Write the xml representation of this instance to the xmlWriter given
			///</summary>
			public virtual void WriteTo(XmlWriter writer,string name)
			{
				if (writer==null)
				{
					throw new System.ArgumentNullException("writer");
				}

				if (name == null || name.Length<1)
				{
					name = "allow";
				}

				writer.WriteStartElement(name);
				// The fixed attribute goes first and extension attributes after it, all before any
				// child content.
				XmlWriterHelper.AddAttribute(writer,"value",TypeConvert.ToString(_value));
				OnAppendAttributes(writer);

				OnAppendChildNodes(writer);
				writer.WriteEndElement();
			}

			///<summary>
			/// Return the xml representation of this instance as a string
			///</summary>
			public override string ToString()
			{
				XmlWriterSettings settings = new XmlWriterSettings();
				settings.Indent = false;
				settings.OmitXmlDeclaration = true;
				System.Text.StringBuilder builder=new System.Text.StringBuilder();
				XmlWriter writer=XmlWriter.Create(builder, settings);
				WriteTo(writer,null);
				writer.Close();
				return builder.ToString();
			}

			///<summary>
			/// Called after open element tag has been read, before parsing the attributes
			/// on the tag and before the first child xml node of this element is read
			/// If you are extending this class, override this method to add extra functionality
			///</summary>
			protected virtual void OnBeforeParse(Hashtable context)
			{
			}

			///<summary>
			/// Called when an attribute is read from the xml node of this class
			/// If you are extending this class, override this method to parse extra attributes
			///</summary>
			protected virtual void OnReadAttribute(string name, string value, Hashtable context)
			{
			}
	
			///<summary>
			/// Called when a child xmlnode is read from the xml node of this class
			/// If you are extending this class, override this method to parse extra child nodes
			///</summary>
			protected virtual void OnReadChildNode(XmlNode node,Hashtable context)
			{

			}

			///<summary>
			/// Called when a child node is read from the provided xmlReader
			/// If you are extending this class, override this method to parse extra child nodes
			///</summary>
			protected virtual void OnReadChildNode(XmlReader reader,Hashtable context)
			{
				reader.Skip();
			}

			///<summary>
			/// Called after parsing for this instance has completed
			/// If you are extending this class, override this method to add extra functionality
			///</summary>
			protected virtual void OnAfterParse(Hashtable context)
			{
			}

			///<summary>
			/// Called when appending attributes to the opening tag of this instance
			/// during a call to one of the WriteTo methods
			///</summary>
			protected virtual void OnAppendAttributes(System.Xml.XmlWriter writer)
			{
			}

			///<summary>
			/// Called when appending child nodes to the xml representation of this instance
			/// Override this method if you are extending this class, otherwise any child nodes
			/// will be lost. It is called before the closing tag of this instance is written
			/// during a call to one of the WriteTo methods
			///</summary>
			protected virtual void OnAppendChildNodes(System.Xml.XmlWriter writer)
			{
			}
		#endregion Methods
	} // class AllowBase
} // namespace VelleRa.ConfigReader.ExtensionSetting
