namespace VelleRa.CustomSetting
{
    using System;
    using System.Collections;
    using System.Xml;
    using Kumaraji.Xml.Stxd;


	///<summary>
	/// Class TabBase
	///</summary>
	[Serializable ()]
	public abstract class TabBase : IXmlNode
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

		// This parameter has a default value of True
		private bool _activationNew = true;

		///<summary>
		/// Gets and sets ActivationNew 
		///</summary>
		public bool ActivationNew
		{
			get { return _activationNew; }
			set {_activationNew=value;}
		}

		// This parameter has a default value of True
		private bool _openInputAtNew = true;

		///<summary>
		/// Gets and sets OpenInputAtNew 
		///</summary>
		public bool OpenInputAtNew
		{
			get { return _openInputAtNew; }
			set {_openInputAtNew=value;}
		}

		private string _openPositionAtNew;

		///<summary>
		/// Gets and sets OpenPositionAtNew 
		///</summary>
		public string OpenPositionAtNew
		{
			get { return _openPositionAtNew; }
			set {_openPositionAtNew=value;}
		}

		// This parameter has a default value of 150
		private int _maxpagecount = 150;

		///<summary>
		/// Gets and sets Maxpagecount 
		///</summary>
		public int Maxpagecount
		{
			get { return _maxpagecount; }
			set {_maxpagecount=value;}
		}

		// This parameter has a default value of 100
		private int _zoomPercent = 100;

		///<summary>
		/// Gets and sets ZoomPercent 
		///</summary>
		public int ZoomPercent
		{
			get { return _zoomPercent; }
			set {_zoomPercent=value;}
		}

		// This parameter has a default value of True
		private bool _mouseControlActivation = true;

		///<summary>
		/// Gets and sets MouseControlActivation 
		///</summary>
		public bool MouseControlActivation
		{
			get { return _mouseControlActivation; }
			set {_mouseControlActivation=value;}
		}

		// This parameter has a default value of True
		private bool _mouseControlNew = true;

		///<summary>
		/// Gets and sets MouseControlNew 
		///</summary>
		public bool MouseControlNew
		{
			get { return _mouseControlNew; }
			set {_mouseControlNew=value;}
		}

		#region Constructors

			///<summary>
			/// Constructor for TabBase
			///</summary>
			public TabBase()
			{
			}

			///<summary>
			/// Constructor for TabBase
			///</summary>
			///<param name="document">dom document object for owner document</param>
			public TabBase(IXmlDocument document)
			{
				_document=document;
			}

			///<summary>
			/// Constructor for TabBase
			///</summary>
			///<param name="document">dom document object</param>
			///<param name="parent">Reference to the parent node</param>
			public TabBase(IXmlDocument document,IXmlNode parent)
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


				// All seven attributes are required, so the field defaults (150 pages, 100
				// percent, true flags) apply only to tabs built in code. A parsed tab always takes
				// every value from the file.
				bool has_activationnew_attr = false;
				bool has_openinputatnew_attr = false;
				bool has_openpositionatnew_attr = false;
				bool has_maxpagecount_attr = false;
				bool has_zoompercent_attr = false;
				bool has_mousecontrolactivation_attr = false;
				bool has_mousecontrolnew_attr = false;
				foreach (XmlAttribute attr in node.Attributes)
				{
					string local_name=attr.Name;

					// Any conversion error, including one thrown by an OnReadAttribute override,
					// is rethrown with the element name, attribute name and raw value, so a bad
					// setting can be traced in the file.
					try
					{
						switch (local_name)
						{
							case "activation-new" :
							{
								// bool.Parse accepts "true" or "false" in any letter case with
								// surrounding spaces. "1", "yes" or an empty value throw.
								_activationNew = bool.Parse(attr.Value);
								has_activationnew_attr = true;
							}
							break;

							case "open-input-at-new" :
							{
								_openInputAtNew = bool.Parse(attr.Value);
								has_openinputatnew_attr = true;
							}
							break;

							case "open-position-at-new" :
							{
								// Stored as raw text, so any string passes, the empty one
								// included.
								_openPositionAtNew = attr.Value;
								has_openpositionatnew_attr = true;
							}
							break;

							case "maxpagecount" :
							{
								// No range check is made, so zero or negative page counts are kept
								// as read. A value beyond Int32, such as "3000000000", throws an
								// OverflowException that is reported as an invalid attribute.
								// Parsing uses the current culture.
								_maxpagecount = int.Parse(attr.Value);
								has_maxpagecount_attr = true;
							}
							break;

							case "zoom-percent" :
							{
								// Read as an integer percent, so "125" is kept but "125.5" or
								// "125%" fail. Any integer, including 0, is accepted.
								_zoomPercent = int.Parse(attr.Value);
								has_zoompercent_attr = true;
							}
							break;

							case "mouse-control-activation" :
							{
								_mouseControlActivation = bool.Parse(attr.Value);
								has_mousecontrolactivation_attr = true;
							}
							break;

							case "mouse-control-new" :
							{
								_mouseControlNew = bool.Parse(attr.Value);
								has_mousecontrolnew_attr = true;
							}
							break;

							default:
							{
								OnReadAttribute(attr.Name,attr.Value,context);
							}
							break;
						}
					}
					catch (System.Exception ex)
					{
						throw StxdParsingException.CreateInvalidAttribute(node.Name,attr.Name,attr.Value,ex);
					}
				}
				// Presence checks run in this fixed order after all attributes are read. With
				// several missing, the error names the first in this list, not the first in the
				// document.
				if (!has_activationnew_attr)
				{
					throw StxdParsingException.CreateAbsenceOfAttribute(node.Name,"activation-new");
				}
				if (!has_openinputatnew_attr)
				{
					throw StxdParsingException.CreateAbsenceOfAttribute(node.Name,"open-input-at-new");
				}
				if (!has_openpositionatnew_attr)
				{
					throw StxdParsingException.CreateAbsenceOfAttribute(node.Name,"open-position-at-new");
				}
				if (!has_maxpagecount_attr)
				{
					throw StxdParsingException.CreateAbsenceOfAttribute(node.Name,"maxpagecount");
				}
				if (!has_zoompercent_attr)
				{
					throw StxdParsingException.CreateAbsenceOfAttribute(node.Name,"zoom-percent");
				}
				if (!has_mousecontrolactivation_attr)
				{
					throw StxdParsingException.CreateAbsenceOfAttribute(node.Name,"mouse-control-activation");
				}
				if (!has_mousecontrolnew_attr)
				{
					throw StxdParsingException.CreateAbsenceOfAttribute(node.Name,"mouse-control-new");
				}
				foreach (XmlNode child in node.ChildNodes)
				{
					string local_name=child.Name;

					{
						// Child nodes go only to the hook, which ignores them by default, so they
						// are not written back unless a subclass keeps them.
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
					name = "tab";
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

				// These string forms must stay readable by bool.Parse and int.Parse in the
				// readers, or a saved file will fail to load.
				DomHelper.AddAttribute(node,"activation-new",TypeConvert.ToString(_activationNew));
				DomHelper.AddAttribute(node,"open-input-at-new",TypeConvert.ToString(_openInputAtNew));
				DomHelper.AddAttribute(node,"open-position-at-new",TypeConvert.ToString(_openPositionAtNew));
				DomHelper.AddAttribute(node,"maxpagecount",TypeConvert.ToString(_maxpagecount));
				DomHelper.AddAttribute(node,"zoom-percent",TypeConvert.ToString(_zoomPercent));
				DomHelper.AddAttribute(node,"mouse-control-activation",TypeConvert.ToString(_mouseControlActivation));
				DomHelper.AddAttribute(node,"mouse-control-new",TypeConvert.ToString(_mouseControlNew));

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

				// Captured before the attribute loop, because IsEmptyElement no longer describes
				// the element once the reader is on an attribute.
				bool empty=reader.IsEmptyElement;
				string local_name=reader.Name;

				Hashtable context = new Hashtable();
				context["_NodeName"]=local_name;
				OnBeforeParse(context);


				bool has_activationnew_attr = false;
				bool has_openinputatnew_attr = false;
				bool has_openpositionatnew_attr = false;
				bool has_maxpagecount_attr = false;
				bool has_zoompercent_attr = false;
				bool has_mousecontrolactivation_attr = false;
				bool has_mousecontrolnew_attr = false;
				while (reader.MoveToNextAttribute())
				{
					string local_name_string=reader.Name;

					try
					{
						switch (local_name_string)
						{
							case "activation-new" :
							{
								_activationNew = bool.Parse(reader.Value);
								has_activationnew_attr = true;
							}
							break;

							case "open-input-at-new" :
							{
								_openInputAtNew = bool.Parse(reader.Value);
								has_openinputatnew_attr = true;
							}
							break;

							case "open-position-at-new" :
							{
								_openPositionAtNew = reader.Value;
								has_openpositionatnew_attr = true;
							}
							break;

							case "maxpagecount" :
							{
								_maxpagecount = int.Parse(reader.Value);
								has_maxpagecount_attr = true;
							}
							break;

							case "zoom-percent" :
							{
								_zoomPercent = int.Parse(reader.Value);
								has_zoompercent_attr = true;
							}
							break;

							case "mouse-control-activation" :
							{
								_mouseControlActivation = bool.Parse(reader.Value);
								has_mousecontrolactivation_attr = true;
							}
							break;

							case "mouse-control-new" :
							{
								_mouseControlNew = bool.Parse(reader.Value);
								has_mousecontrolnew_attr = true;
							}
							break;

							default:
							{
								OnReadAttribute(reader.Name,reader.Value,context);
							}
							break;
						}
					}
					catch (System.Exception ex)
					{
						// The reader is on the failing attribute here, so reader.Name and
						// reader.Value describe it. local_name still holds the element name
						// captured before the loop.
						throw StxdParsingException.CreateInvalidAttribute(local_name,reader.Name,reader.Value,ex);
					}
				}
				if (!has_activationnew_attr)
				{
					throw StxdParsingException.CreateAbsenceOfAttribute(local_name,"activation-new");
				}
				if (!has_openinputatnew_attr)
				{
					throw StxdParsingException.CreateAbsenceOfAttribute(local_name,"open-input-at-new");
				}
				if (!has_openpositionatnew_attr)
				{
					throw StxdParsingException.CreateAbsenceOfAttribute(local_name,"open-position-at-new");
				}
				if (!has_maxpagecount_attr)
				{
					throw StxdParsingException.CreateAbsenceOfAttribute(local_name,"maxpagecount");
				}
				if (!has_zoompercent_attr)
				{
					throw StxdParsingException.CreateAbsenceOfAttribute(local_name,"zoom-percent");
				}
				if (!has_mousecontrolactivation_attr)
				{
					throw StxdParsingException.CreateAbsenceOfAttribute(local_name,"mouse-control-activation");
				}
				if (!has_mousecontrolnew_attr)
				{
					throw StxdParsingException.CreateAbsenceOfAttribute(local_name,"mouse-control-new");
				}
				// The required checks run first, so a self-closing tab must carry all seven
				// attributes too. Without this return the loop would read past the element, which
				// has no end tag.
				if (empty)
				{
					OnAfterParse(context);
					return;
				}
				bool lookAhead = false;
				// Skip leaves the reader on the node after the child, so lookAhead prevents a
				// second Read that would pass over it, possibly this tab's own end tag.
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
							// An override must leave the reader positioned just past the child, as
							// the default Skip does.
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
					name = "tab";
				}

				writer.WriteStartElement(name);
				XmlWriterHelper.AddAttribute(writer,"activation-new",TypeConvert.ToString(_activationNew));
				XmlWriterHelper.AddAttribute(writer,"open-input-at-new",TypeConvert.ToString(_openInputAtNew));
				XmlWriterHelper.AddAttribute(writer,"open-position-at-new",TypeConvert.ToString(_openPositionAtNew));
				XmlWriterHelper.AddAttribute(writer,"maxpagecount",TypeConvert.ToString(_maxpagecount));
				XmlWriterHelper.AddAttribute(writer,"zoom-percent",TypeConvert.ToString(_zoomPercent));
				XmlWriterHelper.AddAttribute(writer,"mouse-control-activation",TypeConvert.ToString(_mouseControlActivation));
				XmlWriterHelper.AddAttribute(writer,"mouse-control-new",TypeConvert.ToString(_mouseControlNew));
				// Extension attributes follow the seven fixed ones and must be written before
				// OnAppendChildNodes adds any element.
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
				// Skip consumes the whole child subtree and moves to the next sibling, which the
				// caller's lookAhead relies on.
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
	} // class TabBase
} // namespace VelleRa.CustomSetting
