namespace VelleRa.GeneralSetting
{
	using System;
	using System.IO;
	using System.Collections;
	using Kumaraji.Xml.Stxd;
	using System.Xml;
	using System.Text;

	///<summary>
	///Class ConfigurationBase
	///</summary>
	[Serializable ()]
	public abstract class ConfigurationBase : IXmlDocument, IXmlNode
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

		private ClearWhenExit _clearWhenExit;
		///<summary>
		/// Gets and sets ClearWhenExit 
		///</summary>
		public ClearWhenExit ClearWhenExit
		{
			get { return _clearWhenExit; }
			set {_clearWhenExit=value;}
		}

		private OverTimeAlert _overTimeAlert;
		///<summary>
		/// Gets and sets OverTimeAlert 
		///</summary>
		public OverTimeAlert OverTimeAlert
		{
			get { return _overTimeAlert; }
			set {_overTimeAlert=value;}
		}
		
		private AdslCollection _adsls = new AdslCollection();
		///<summary>
		/// Gets Adsls 
		///</summary>
		public AdslCollection Adsls
		{
			get { return _adsls; }
		}

		private Genernal _general;
		///<summary>
		/// Gets and sets Genernal 
		///</summary>
		public Genernal General
		{
			get { return _general; }
			set {_general=value;}
		}

		private UiProvider _uiProvider;
		///<summary>
		/// Gets and sets UiProvider 
		///</summary>
		public UiProvider UiProvider
		{
			get { return _uiProvider; }
			set {_uiProvider=value;}
		}
		
		private LastPagesCollection _lastPagess = new LastPagesCollection();
		///<summary>
		/// Gets LastPagess 
		///</summary>
		public LastPagesCollection LastPagess
		{
			get { return _lastPagess; }
		}

		#region Constructors

			///<summary>
			/// Constructor for ConfigurationBase
			///</summary>
			public ConfigurationBase()
			{
				// A root built without an owner document is its own owner, so sections created
				// while parsing receive this instance as their document.
				_document=this;
			}

			///<summary>
			/// Constructor for ConfigurationBase
			///</summary>
			///<param name="document">dom document object for owner document</param>
			public ConfigurationBase(IXmlDocument document)
			{
				_document=document;
			}

			///<summary>
			/// Constructor for ConfigurationBase
			///</summary>
			///<param name="document">dom document object</param>
			///<param name="parent">Reference to the parent node</param>
			public ConfigurationBase(IXmlDocument document,IXmlNode parent)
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

				// One table per parse is shared by every hook call, so an override can carry state
				// from OnBeforeParse to OnAfterParse. It starts with the element name under
				// "_NodeName".
				Hashtable context = new Hashtable();
				context["_NodeName"]=node.Name;
				OnBeforeParse(context);


				foreach (XmlAttribute attr in node.Attributes)
				{
					string local_name=attr.Name;

					{
						OnReadAttribute(attr.Name,attr.Value,context);
					}
				}

				foreach (XmlNode child in node.ChildNodes)
				{
					string local_name=child.Name;

					switch (local_name)
					{
						// Single sections are replaced if they repeat, so the last one in the file
						// wins. Adsl and last-pages entries accumulate instead.
						case "clear-when-exit" :
						{
							_clearWhenExit = new ClearWhenExit(_document,this);

							_clearWhenExit.FromXmlNode(child);
						}
						break;

						case "over-time-alert" :
						{
							_overTimeAlert = new OverTimeAlert(_document,this);

							_overTimeAlert.FromXmlNode(child);
						}
						break;

						case "adsl" :
						{
							Adsl element=new Adsl(_document,this);

							element.FromXmlNode(child);

							// Appended to the existing list, which is not cleared here, so parsing
							// into an instance that already holds entries keeps the old ones ahead
							// of the new.
							_adsls.Add(element);
						}
						break;

						case "general" :
						{
							_general = new Genernal(_document,this);

							_general.FromXmlNode(child);
						}
						break;

						case "ui-provider" :
						{
							_uiProvider = new UiProvider(_document,this);

							_uiProvider.FromXmlNode(child);
						}
						break;

						case "last-pages" :
						{
							LastPages element=new LastPages(_document,this);

							element.FromXmlNode(child);

							_lastPagess.Add(element);
						}
						break;

						default:
						{
							// Unknown children reach the hook, which ignores them by default, so
							// they are dropped and not written back out unless a subclass keeps
							// them.
							OnReadChildNode(child,context);
						}
						break;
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
					name = "configuration";
				}

				XmlElement node;
				// With no document supplied, a new one is created and the element becomes its
				// root. With one supplied, the element is returned detached and the caller must
				// append it, as ToXmlDocument does.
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

				// Null sections are omitted, and output order is fixed here rather than taken from
				// the source file. This path calls neither OnAppendAttributes nor
				// OnAppendChildNodes, so subclass extras appear only through WriteTo.
				if (_clearWhenExit!=null)
				{
					node.AppendChild(_clearWhenExit.ToXmlNode(doc,"clear-when-exit"));
				}

				if (_overTimeAlert!=null)
				{
					node.AppendChild(_overTimeAlert.ToXmlNode(doc,"over-time-alert"));
				}

				foreach (Adsl elem in _adsls)
				{
					node.AppendChild(elem.ToXmlNode(doc,"adsl"));
				}

				if (_general!=null)
				{
					node.AppendChild(_general.ToXmlNode(doc,"general"));
				}

				if (_uiProvider!=null)
				{
					node.AppendChild(_uiProvider.ToXmlNode(doc,"ui-provider"));
				}

				foreach (LastPages elem in _lastPagess)
				{
					node.AppendChild(elem.ToXmlNode(doc,"last-pages"));
				}

				return node;
			}

			///<summary>
			/// Create a new XmlDocument and convert this node into its Xml representation
			///</summary>
			public virtual XmlDocument ToXmlDocument()
			{
				XmlDocument doc = new XmlDocument();
				doc.AppendChild(ToXmlNode(doc,null));
				return doc;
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

				// Taken before the attribute loop, because once the reader sits on an attribute
				// IsEmptyElement no longer describes the element.
				bool empty=reader.IsEmptyElement;
				string local_name=reader.Name;

				Hashtable context = new Hashtable();
				context["_NodeName"]=local_name;
				OnBeforeParse(context);


				while (reader.MoveToNextAttribute())
				{

					{
						OnReadAttribute(reader.Name,reader.Value,context);
					}
				}

				// A self-closing element has no end tag, so reading on would consume the parent's
				// following content.
				if (empty)
				{
					OnAfterParse(context);
					return;
				}

				// Skip in OnReadChildNode already leaves the reader on the node after the skipped
				// child, so lookAhead suppresses the next Read. Without it that following node,
				// which may be a known section or this element's end tag, would be passed over.
				bool lookAhead = false;
				while (lookAhead || reader.Read())
				{
					lookAhead = false;
					// Nested elements are consumed by the section readers or skipped, so the first
					// end tag met here is this element's own. Text and comments are ignored.
					if (reader.NodeType == System.Xml.XmlNodeType.EndElement)
					{
						break;
					}
					else if (reader.NodeType == System.Xml.XmlNodeType.Element)
					{
						local_name = reader.Name;

						switch (local_name)
						{
							case "clear-when-exit" :
							{
								_clearWhenExit = new ClearWhenExit(_document,this);

								_clearWhenExit.ReadFrom(reader);
							}
							break;

							case "over-time-alert" :
							{
								_overTimeAlert = new OverTimeAlert(_document,this);

								_overTimeAlert.ReadFrom(reader);
							}
							break;

							case "adsl" :
							{
								Adsl element=new Adsl(_document,this);

								element.ReadFrom(reader);

								_adsls.Add(element);
							}
							break;

							case "general" :
							{
								_general = new Genernal(_document,this);

								_general.ReadFrom(reader);
							}
							break;

							case "ui-provider" :
							{
								_uiProvider = new UiProvider(_document,this);

								_uiProvider.ReadFrom(reader);
							}
							break;

							case "last-pages" :
							{
								LastPages element=new LastPages(_document,this);

								element.ReadFrom(reader);

								_lastPagess.Add(element);
							}
							break;

						default:
							{
								// An override must leave the reader on the node that follows the
								// child, as Skip does, because the loop will not call Read before
								// examining it.
								OnReadChildNode(reader,context);
								lookAhead=true;
							}
							break;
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
					name = "configuration";
				}

				writer.WriteStartElement(name);
				// Extra attributes must be written before the first child element.
				OnAppendAttributes(writer);

				if (_clearWhenExit!=null)
				{
					_clearWhenExit.WriteTo(writer,"clear-when-exit");
				}

				if (_overTimeAlert!=null)
				{
					_overTimeAlert.WriteTo(writer,"over-time-alert");
				}

				foreach (Adsl elem in _adsls)
				{
					elem.WriteTo(writer,"adsl");
				}

				if (_general!=null)
				{
					_general.WriteTo(writer,"general");
				}

				if (_uiProvider!=null)
				{
					_uiProvider.WriteTo(writer,"ui-provider");
				}

				foreach (LastPages elem in _lastPagess)
				{
					elem.WriteTo(writer,"last-pages");
				}

				OnAppendChildNodes(writer);
				writer.WriteEndElement();
			}

			///<summary>
			/// Initialize an instance of this class from the document whose Stream is provided
			///</summary>
			public virtual void Load(System.IO.Stream stream)
			{
				// A null resolver stops the reader fetching external DTDs or entities.
				// MoveToContent skips the declaration, whitespace and comments so ReadFrom starts
				// on the root element.
				System.Xml.XmlTextReader reader=new System.Xml.XmlTextReader(stream);
				reader.XmlResolver=null;
				reader.MoveToContent();
				ReadFrom(reader);
			}

			///<summary>
			/// Initialize an instance of this class from the specified file
			///</summary>
			public virtual void Load(string fileName)
			{
				// The file is opened read-only with a 1,048,576-byte (1 MiB) buffer.
				// FileShare.Read lets others read it meanwhile but not write it.
				System.Xml.XmlTextReader reader=new System.Xml.XmlTextReader(
					new System.IO.FileStream(
						fileName,
						System.IO.FileMode.Open,
						System.IO.FileAccess.Read,
						System.IO.FileShare.Read,
						1048576)
					);
				try
				{
					reader.XmlResolver=null;
					reader.MoveToContent();
					ReadFrom(reader);
				}
				finally
				{
					reader.Close();
				}
			}

			///<summary>
			/// Initialize an instance of this class from the document provided
			///</summary>
			public virtual void Load(System.IO.TextReader txtReader)
			{
				System.Xml.XmlTextReader reader=new System.Xml.XmlTextReader(txtReader);
				reader.XmlResolver=null;
				reader.MoveToContent();
				ReadFrom(reader);
			}

			///<summary>
			/// Initialize an instance of this class from the XML specified
			///</summary>
			public virtual void LoadXml(string xml)
			{
				System.Xml.XmlTextReader reader=new System.Xml.XmlTextReader(new StringReader(xml));
				reader.XmlResolver=null;
				reader.MoveToContent();
				ReadFrom(reader);
			}

			///<summary>
			/// Return the xml representation of this instance as a string
			///</summary>
			public override string ToString()
			{
				XmlWriterSettings settings = new XmlWriterSettings();
				settings.Indent = false;
				settings.OmitXmlDeclaration = true;
				StringBuilder builder=new StringBuilder();
				XmlWriter writer=XmlWriter.Create(builder, settings);
				WriteTo(writer,null);
				// Close flushes the writer into the builder; reading the builder before this would
				// return partial output.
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
	} // class ConfigurationBase
} // namespace VelleRa.GeneralSetting
