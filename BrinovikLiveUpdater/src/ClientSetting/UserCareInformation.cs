using System;
using System.Collections;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

using Kumaraji.Xml.Stxd;

namespace Brinovik.LiveUpdater.ClientSetting // UserCareInformation:user-care-information
{
	/// <summary>
	/// A base class of <see cref="Brinovik.LiveUpdater.ClientSetting.UserCareInformation" />.
	/// </summary>
	/// <remarks>
	/// This class has a constructor having some parameters for serializing with <see cref="Kumaraji.Xml.Stxd.StxdSerializer" /> class, but the class didn't derive from <see cref="Kumaraji.Xml.Stxd.StxdSerializableObject" /> class.
	/// And this class implements <see cref="Kumaraji.Xml.Stxd.IXmlNode" /> interface more than <see cref="Kumaraji.Xml.Stxd.StxdSerializableObject" /> class.
	/// </remarks>
	[Serializable()]
	public abstract partial class UserCareInformationBase : IXmlNode
	{
		#region Fields 

		// Available as 'PropertyExpression'
		private IXmlDocument _document;
		// Available as 'PropertyExpression'
		private IXmlNode _parent;

		// Available as 'PropertyExpression'
		private string _id;

		// Available as 'PropertyExpression'
		private string _name;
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
		/// Gets or sets the attribute <c>id</c> of <c>string</c> type which belongs to the node <c>Brinovik.LiveUpdater.ClientSetting.UserCareInformation</c> type like a below :
		/// <code>
		/// &lt;xsd:element name="user-care-information">
		/// 	&lt;xsd:complexType>
		/// 		&lt;xsd:attribute name="id" type="xsd:string"/>
		/// </code>
		/// </summary>
		public string Id
			{
				get
					{
						return _id;
					}
				set
					{
						_id = value;
					}
			}

		/// <summary>
		/// Gets or sets the attribute <c>name</c> of <c>string</c> type which belongs to the node <c>Brinovik.LiveUpdater.ClientSetting.UserCareInformation</c> type like a below :
		/// <code>
		/// &lt;xsd:element name="user-care-information">
		/// 	&lt;xsd:complexType>
		/// 		&lt;xsd:attribute name="name" type="xsd:string"/>
		/// </code>
		/// </summary>
		public string Name
			{
				get
					{
						return _name;
					}
				set
					{
						_name = value;
					}
			}
		#endregion

		/// <summary>
		/// Creates a new instance of <c>Brinovik.LiveUpdater.ClientSetting.UserCareInformationBase</c> class.
		/// </summary>
		public UserCareInformationBase()
			{
				// id and name start null. Only the read paths or the setters give them values.
				;
			}

		/// <summary>
		/// Creates a new instance of <c>Brinovik.LiveUpdater.ClientSetting.UserCareInformationBase</c> class.
		/// </summary>
		/// <param name="document">A value to set the <see cref="Brinovik.LiveUpdater.ClientSetting.UserCareInformationBase.Document" />. Must be a same instance with a root node instance you use.</param>
		public UserCareInformationBase(IXmlDocument document)
			{
				// Pass the root instance, the one the rest of the tree shares.
				_document = document;
			}

		/// <summary>
		/// Creates a new instance of <c>Brinovik.LiveUpdater.ClientSetting.UserCareInformationBase</c> class.
		/// </summary>
		/// <param name="document">A value to set the <see cref="Brinovik.LiveUpdater.ClientSetting.UserCareInformationBase.Document" />. Must be a same instance with a root node instance you use.</param>
		/// <param name="parent">A value to set the <see cref="Brinovik.LiveUpdater.ClientSetting.UserCareInformationBase.Parent" />.</param>
		public UserCareInformationBase(IXmlDocument document, IXmlNode parent)
			{
				_document = document;
				_parent = parent;
			}

		#region IXmlNode Members

		#region DOM Members

		/// <summary>
		/// Initializes the current instance based on <c>user-care-information</c> XML node.
		/// </summary>
		/// <param name="node">A XML node(user-care-information) to load this instance state from.</param>
		public virtual void FromXmlNode(XmlNode node)
			{
				if ( node == null )
					throw new ArgumentNullException("node");

				Hashtable context = new Hashtable();
				context["_NodeName"] = node.Name;

				OnBeforeParse(context);

				// Both attributes are required, but only their presence is checked, so an empty
				// value passes.
				bool id = false;
				bool name = false;

				XmlAttributeCollection atts = node.Attributes;
				for ( int i = 0; i < atts.Count; ++ i )
					{
						XmlAttribute att = atts[i];

						string attName = att.Name;

							{
								// There is no try block here. Errors thrown by OnReadAttribute
								// reach the caller unwrapped.
								switch ( attName )
									{
									case XmlNodeAttrBase.Id:
										{
											_id = att.Value;
											id = true;
										} break;
									case XmlNodeAttrBase.Name:
										{
											_name = att.Value;
											name = true;
										} break;

									default:
										{
											OnReadAttribute(att.Name, att.Value, context);
										} break;
									}
							}
					}

				// A missing id is reported before a missing name. OnAfterParse is not called when
				// this throws.
				if ( ! id )
					throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, XmlNodeAttrBase.Id);
				if ( ! name )
					throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, XmlNodeAttrBase.Name);

				XmlNodeList childNodes = node.ChildNodes;
				for ( int i = 0; i < childNodes.Count; ++ i )
					{
						XmlNode childNode = childNodes[i];

						string childNodeName = childNode.Name;

						// No children are defined, so every child node, text and comments
						// included, goes to the hook.
						OnReadChildNode(childNode, context);
					}

				OnAfterParse(context);
			}

		/// <summary>
		/// Converts the current instance state into <c>user-care-information</c> XML node.
		/// </summary>
		/// <param name="doc">A XmlDocument instance if not null. The method call <c>XmlDocument.CreateElement</c> method of the document and return the result instance, otherwise create a new instance of XmlNode class which has no child node, but doesn't return <c>relation</c> attribute too.</param>
		/// <param name="name">The name for XML node the method creates. If null or a empty string, the method uses a default name.</param>
		/// <returns>
		/// A result of converted XML node.
		/// </returns>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
			{
				if ( name == null || name.Length < 1 )
					name = "user-care-information";

				XmlElement node;

				if ( doc == null )
					{
						doc = new XmlDocument();
						node = doc.CreateElement(name);
						doc.AppendChild(node);
					}
				else
					node = doc.CreateElement(name);

				// Both attributes are written on every call, matching the required-attribute
				// checks on reading.
				DomHelper.AddAttribute(node,
					XmlNodeAttrBase.Id, TypeConvert.ToString(_id));
				DomHelper.AddAttribute(node,
					XmlNodeAttrBase.Name, TypeConvert.ToString(_name));

				return node;
			}

		#endregion

		#region I/O Members

		/// <summary>
		/// Initializes the current instance with a XML node(user-care-information) read from XML stream specified by a parameter.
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
				bool id = false;
				bool name = false;

				while ( reader.MoveToNextAttribute() )
					{
						string attName = reader.Name;
							{
								switch ( attName )
									{
									case XmlNodeAttrBase.Id:
										{
											_id = reader.Value;
											id = true;
										} break;
									case XmlNodeAttrBase.Name:
										{
											_name = reader.Value;
											name = true;
										} break;

									default:
										{
											OnReadAttribute(reader.Name, reader.Value, context);
										} break;
									}
							}
					}

				if ( ! id )
					throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, XmlNodeAttrBase.Id);
				if ( ! name )
					throw StxdParsingException.CreateAbsenceOfAttribute(nodeName, XmlNodeAttrBase.Name);
				// This comes after the attribute checks, so a self-closing element must still
				// carry id and name.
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
		/// <param name="name">The name for XML node is written. <c>user-care-information</c> if is null or a empty string.</param>
		public virtual void WriteTo(XmlWriter writer, string name)
			{
				if ( writer == null )
					throw new ArgumentNullException("writer");

				if ( name == null || name.Length < 1 )
					name = "user-care-information";

				writer.WriteStartElement(name);
			
				// id and name go out first. Attributes from OnAppendAttributes follow and must not
				// reuse these names.
				XmlWriterHelper.AddAttribute(writer,
					XmlNodeAttrBase.Id, TypeConvert.ToString(_id));
				XmlWriterHelper.AddAttribute(writer,
					XmlNodeAttrBase.Name, TypeConvert.ToString(_name));

				OnAppendAttributes(writer);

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
		/// &lt;user-care-information id="1" name="Lineage2" />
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
