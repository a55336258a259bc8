using System;
using System.Collections;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

using Kumaraji.Xml.Stxd;

namespace Brinovik.LiveUpdater.GeneralSetting // OverTimeAlert:over-time-alert
{
	/// <summary>
	/// A base class of <see cref="Brinovik.LiveUpdater.GeneralSetting.OverTimeAlert" />.
	/// </summary>
	/// <remarks>
	/// This class has a constructor having some parameters for serializing with <see cref="Kumaraji.Xml.Stxd.StxdSerializer" /> class, but the class didn't derive from <see cref="Kumaraji.Xml.Stxd.StxdSerializableObject" /> class.
	/// And this class implements <see cref="Kumaraji.Xml.Stxd.IXmlNode" /> interface more than <see cref="Kumaraji.Xml.Stxd.StxdSerializableObject" /> class.
	/// </remarks>
	[Serializable()]
	public abstract partial class OverTimeAlertBase : IXmlNode
	{
		#region Fields 

		// Available as 'PropertyExpression'
		private IXmlDocument _document;
		// Available as 'PropertyExpression'
		private IXmlNode _parent;

		// Available as 'PropertyExpression'
		private bool _isAlert = true;

		// Available as 'PropertyExpression'
		private TimeSpan _overTime = TimeSpan.Parse("23:00:00");

		// Available as 'PropertyExpression'
		private string _promptText = "时间到了！";

		// Available as 'PropertyExpression'
		private bool _replaceAlert = true;
		#endregion

		#region Properties

		public virtual IXmlDocument Document
			{
				get
					{
						return _document;
					}
				set
					{
						_document = value;
					}
			}

		public virtual IXmlNode Parent
			{
				get
					{
						return _parent;
					}
				set
					{
						_parent = value;
					}
			}

		/// <summary>
		/// Gets or sets the attribute <c>is-alert</c> of <c>bool</c> type which belongs to the node <c>over-time-alert</c> of <c>Brinovik.LiveUpdater.GeneralSetting.OverTimeAlert</c> type like a below :
		/// <code>
		/// &lt;xsd:element name="over-time-alert">
		/// 	&lt;xsd:complexType>
		/// 		&lt;xsd:attribute name="is-alert" type="xsd:boolean"/>
		/// </code>
		/// </summary>
		public bool IsAlert
			{
				get
					{
						return _isAlert;
					}
				set
					{
						_isAlert = value;
					}
			}

		/// <summary>
		/// Gets or sets the attribute <c>over-time</c> of <c>System.TimeSpan</c> type which belongs to the node <c>Brinovik.LiveUpdater.GeneralSetting.OverTimeAlert</c> type like a below :
		/// <code>
		/// &lt;xsd:element name="over-time-alert">
		/// 	&lt;xsd:complexType>
		/// 		&lt;xsd:attribute name="over-time" type="xsd:time"/>
		/// </code>
		/// </summary>
		public TimeSpan OverTime
			{
				get
					{
						return _overTime;
					}
				set
					{
						_overTime = value;
					}
			}

		/// <summary>
		/// Gets or sets the attribute <c>prompt-text</c> of <c>System.String</c> type which belongs to the node <c>Brinovik.LiveUpdater.GeneralSetting.OverTimeAlert</c> type like a below :
		/// <code>
		/// &lt;xsd:element name="over-time-alert">
		/// 	&lt;xsd:complexType>
		/// 		&lt;xsd:attribute name="prompt-text" type="xsd:string"/>
		/// </code>
		/// </summary>
		public string PromptText
			{
				get
					{
						return _promptText;
					}
				set
					{
						_promptText = value;
					}
			}

		/// <summary>
		/// Gets or sets the attribute <c>replace-alert</c> of <c>bool</c> type which belongs to the node <c>Brinovik.LiveUpdater.GeneralSetting.OverTimeAlert</c> type like a below :
		/// <code>
		/// &lt;xsd:element name="over-time-alert">
		/// 	&lt;xsd:complexType>
		/// 		&lt;xsd:attribute name="replace-alert" type="xsd:boolean"/>
		/// </code>
		/// </summary>
		public bool ReplaceAlert
			{
				get
					{
						return _replaceAlert;
					}
				set
					{
						_replaceAlert = value;
					}
			}
		#endregion

		/// <summary>
		/// Creates a new instance of <c>Brinovik.LiveUpdater.GeneralSetting.OverTimeAlertBase</c> class.
		/// </summary>
		public OverTimeAlertBase()
			{
				// The field initialisers give the defaults: alert on, 23:00:00, the stock prompt
				// text and replace on. They last only for objects built in code, because both read
				// paths require all four attributes.
				;
			}

		/// <summary>
		/// Creates a new instance of <c>Brinovik.LiveUpdater.GeneralSetting.OverTimeAlertBase</c> class.
		/// </summary>
		/// <param name="document">A value to set the <see cref="Brinovik.LiveUpdater.GeneralSetting.OverTimeAlertBase.Document" />. Must be a same instance with a root node instance you use.</param>
		public OverTimeAlertBase(IXmlDocument document)
			{
				// Pass the root instance, the one the rest of the tree shares.
				_document = document;
			}

		/// <summary>
		/// Creates a new instance of <c>Brinovik.LiveUpdater.GeneralSetting.OverTimeAlertBase</c> class.
		/// </summary>
		/// <param name="document">A value to set the <see cref="Brinovik.LiveUpdater.GeneralSetting.OverTimeAlertBase.Document" />. Must be a same instance with a root node instance you use.</param>
		/// <param name="parent">A value to set the <see cref="Brinovik.LiveUpdater.GeneralSetting.OverTimeAlertBase.Parent" />.</param>
		public OverTimeAlertBase(IXmlDocument document, IXmlNode parent)
			{
				_document = document;
				_parent = parent;
			}

		#region IXmlNode Members

		#region DOM Members

		/// <summary>
		/// Initializes the current instance based on <c>over-time-alert</c> XML node.
		/// </summary>
		/// <param name="node">A XML node(over-time-alert) to load this instance state from.</param>
		public virtual void FromXmlNode(XmlNode node)
			{
				if ( node == null )
					throw new ArgumentNullException("node");

				Hashtable context = new Hashtable();
				context["_NodeName"] = node.Name;

				OnBeforeParse(context);

				// Presence flags for the four required attributes. Reading fails if any flag stays
				// false, so the defaults never fill a gap in the file.
				bool isAlert = false;
				bool overTime = false;
				bool promptText = false;
				bool replaceAlert = false;

				XmlAttributeCollection atts = node.Attributes;
				for ( int i = 0; i < atts.Count; ++ i )
					{
						XmlAttribute att = atts[i];

						string attName = att.Name;

						// Parse errors, and errors from OnReadAttribute, are wrapped into one
						// exception naming the element, attribute and value, with the original as
						// the inner exception.
						try
							{
								switch ( attName )
									{
									case XmlNodeAttrBase.IsAlert:
										{
											// bool.Parse takes "true" or "false" in any case. "1"
											// and "0" throw and are reported as an invalid
											// attribute.
											_isAlert = bool.Parse(att.Value);
											isAlert = true;
										} break;
									case XmlNodeAttrBase.OverTime:
										{
											// TimeSpan.Parse also takes a day part, so
											// "1.02:00:00" reads as 26 hours. The value is a
											// duration, not bound to a single day.
											_overTime = TimeSpan.Parse(att.Value);
											overTime = true;
										} break;
									case XmlNodeAttrBase.PromptText:
										{
											_promptText = att.Value;
											promptText = true;
										} break;
									case XmlNodeAttrBase.ReplaceAlert:
										{
											_replaceAlert = bool.Parse(att.Value);
											replaceAlert = true;
										} break;

									default:
										{
											OnReadAttribute(att.Name, att.Value, context);
										} break;
									}
							}
						catch ( Exception ex )
							{
								throw StxdParsingException.CreateInvalidAttribute(
									node.Name, att.Name, att.Value, ex);
							}
					}

				// Checked only after all attributes are read. The first missing one in this order
				// is reported: is-alert, over-time, prompt-text, replace-alert. OnAfterParse is
				// not called when this throws.
				if ( ! isAlert )
					throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, XmlNodeAttrBase.IsAlert);
				if ( ! overTime )
					throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, XmlNodeAttrBase.OverTime);
				if ( ! promptText )
					throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, XmlNodeAttrBase.PromptText);
				if ( ! replaceAlert )
					throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, XmlNodeAttrBase.ReplaceAlert);

				// This element defines no children, so every child node, text and comments
				// included, goes to the hook.
				XmlNodeList childNodes = node.ChildNodes;
				for ( int i = 0; i < childNodes.Count; ++ i )
					{
						XmlNode childNode = childNodes[i];

						string childNodeName = childNode.Name;

						OnReadChildNode(childNode, context);
					}

				OnAfterParse(context);
			}

		/// <summary>
		/// Converts the current instance state into <c>over-time-alert</c> XML node.
		/// </summary>
		/// <param name="doc">A XmlDocument instance if not null. The method call <c>XmlDocument.CreateElement</c> method of the document and return the result instance, otherwise create a new instance of XmlNode class which has no child node, but doesn't return <c>relation</c> attribute too.</param>
		/// <param name="name">The name for XML node the method creates. If null or a empty string, the method uses a default name.</param>
		/// <returns>
		/// A result of converted XML node.
		/// </returns>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
			{
				if ( name == null || name.Length < 1 )
					name = "over-time-alert";

				XmlElement node;

				if ( doc == null )
					{
						doc = new XmlDocument();
						node = doc.CreateElement(name);
						doc.AppendChild(node);
					}
				else
					node = doc.CreateElement(name);

				// All four attributes are always written, so the output passes the
				// required-attribute checks when read back.
				DomHelper.AddAttribute(node,
					XmlNodeAttrBase.IsAlert, TypeConvert.ToString(_isAlert));
				DomHelper.AddAttribute(node,
					XmlNodeAttrBase.OverTime, TypeConvert.ToString(_overTime));
				DomHelper.AddAttribute(node,
					XmlNodeAttrBase.PromptText, TypeConvert.ToString(_promptText));
				DomHelper.AddAttribute(node,
					XmlNodeAttrBase.ReplaceAlert, TypeConvert.ToString(_replaceAlert));

				return node;
			}

		#endregion

		#region I/O Members

		/// <summary>
		/// Initializes the current instance with a XML node(over-time-alert) read from XML stream specified by a parameter.
		/// </summary>
		/// <param name="reader">A XML stream reader to load this instance state from.</param>
		public virtual void ReadFrom(XmlReader reader)
			{
				if ( reader == null )
					throw new ArgumentNullException("reader");

				// Taken before MoveToNextAttribute, which moves the reader off the element.
				bool isEmptyElement = reader.IsEmptyElement;
				string nodeName = reader.Name;

				Hashtable context = new Hashtable();
				context["_NodeName"] = nodeName;

				OnBeforeParse(context);
				bool isAlert = false;
				bool overTime = false;
				bool promptText = false;
				bool replaceAlert = false;

				while ( reader.MoveToNextAttribute() )
					{
						string attName = reader.Name;
						try
							{
								switch ( attName )
									{
									case XmlNodeAttrBase.IsAlert:
										{
											_isAlert = bool.Parse(reader.Value);
											isAlert = true;
										} break;
									case XmlNodeAttrBase.OverTime:
										{
											_overTime = TimeSpan.Parse(reader.Value);
											overTime = true;
										} break;
									case XmlNodeAttrBase.PromptText:
										{
											_promptText = reader.Value;
											promptText = true;
										} break;
									case XmlNodeAttrBase.ReplaceAlert:
										{
											_replaceAlert = bool.Parse(reader.Value);
											replaceAlert = true;
										} break;

									default:
										{
											OnReadAttribute(reader.Name, reader.Value, context);
										} break;
									}
							}
						catch ( Exception ex )
							{
								throw StxdParsingException.CreateInvalidAttribute(
									nodeName, reader.Name, reader.Value, ex);
							}
					}

				// Same order and rule as in FromXmlNode. A missing attribute stops the read before
				// OnAfterParse.
				if ( ! isAlert )
					throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, XmlNodeAttrBase.IsAlert);
				if ( ! overTime )
					throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, XmlNodeAttrBase.OverTime);
				if ( ! promptText )
					throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, XmlNodeAttrBase.PromptText);
				if ( ! replaceAlert )
					throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, XmlNodeAttrBase.ReplaceAlert);
				// This comes after the attribute checks, so even a self-closing element must carry
				// all four attributes.
				if ( isEmptyElement )
					{
						OnAfterParse(context);
						return;
					}

				// The hook leaves the reader on the node after the child, so recursed stops a
				// second Read from passing over a sibling.
				bool recursed = false;
				while ( recursed || reader.Read() )
					{
						recursed = false;

						if ( reader.NodeType == XmlNodeType.EndElement )
							break;

						if ( reader.NodeType == XmlNodeType.Element )
							{
								string nodeChildName = reader.Name;

								{
									OnReadChildNode(reader, context);
								} 

								// In order to start with recursive processing on any element, the reader get back inside an element node.
								recursed = true;
							}

					}

				OnAfterParse(context);
			}

		/// <summary>
		/// Converts the current instance state into XML stream.
		/// </summary>
		/// <param name="writer">A XML stream writer to retrieve this instance state to.</param>
		/// <param name="name">The name for XML node is written. <c>over-time-alert</c> if is null or a empty string.</param>
		public virtual void WriteTo(XmlWriter writer, string name)
			{
				if ( writer == null )
					throw new ArgumentNullException("writer");

				if ( name == null || name.Length < 1 )
					name = "over-time-alert";

				writer.WriteStartElement(name);
			
				// The four attributes go out in a fixed order before OnAppendAttributes.
				// Attributes the hook adds come after them and must not reuse their names.
				XmlWriterHelper.AddAttribute(writer,
					XmlNodeAttrBase.IsAlert, TypeConvert.ToString(_isAlert));
				XmlWriterHelper.AddAttribute(writer,
					XmlNodeAttrBase.OverTime, TypeConvert.ToString(_overTime));
				XmlWriterHelper.AddAttribute(writer,
					XmlNodeAttrBase.PromptText, TypeConvert.ToString(_promptText));
				XmlWriterHelper.AddAttribute(writer,
					XmlNodeAttrBase.ReplaceAlert, TypeConvert.ToString(_replaceAlert));

				OnAppendAttributes(writer);

				// Runs after every attribute is written, because an attribute cannot follow child
				// content.
				OnAppendChildNodes(writer);

				writer.WriteEndElement();
			}

		#endregion

		/// <summary>
		/// Converts the current instance state into XML string.
		/// </summary>
		/// <returns>
		/// A string of XML contents.
		/// </returns>
		/// <remarks>
		/// The converted XML string is like as the following 'xml' except line feeds and one-tab indentations.
		/// <code>
		/// &lt;over-time-alert is-alert="true" over-time="23:00:00" prompt-text="时间到了！" replace-alert="true" />
		/// </code>
		/// Use this method as a trial tool.
		/// </remarks>
		public override string ToString()
			{
				XmlWriterSettings xset = new XmlWriterSettings();
				xset.Indent = false;
				xset.OmitXmlDeclaration = true;

				StringBuilder strb = new StringBuilder();

				XmlWriter xw = XmlWriter.Create(strb, xset);
				WriteTo(xw, null);
				// Close flushes the writer into strb before it is read.
				xw.Close();

				return strb.ToString();
			}
		#endregion
	}
}
