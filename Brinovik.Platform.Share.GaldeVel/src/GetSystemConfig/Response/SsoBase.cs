using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
	/// <summary>
	///   Represents the &lt;sso&gt; XML node.
	/// </summary>
	[Serializable]
	public abstract class SsoBase : IXmlNode
	{
		/// <summary>
		///   Container node document.
		/// </summary>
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
		/// <summary>
		///   Parent node.
		/// </summary>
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
		///   SSO 單一登入功能服務參數
		/// </summary>
		public string Version
		{
			get
			{
				return _version;
			}
			set
			{
				_version = value;
			}
		}
		
		/// <summary>
		///   SSO 服務模式設定，RemoteSSO 於遠端Server執行， LocalSSO 於本機端執行，Standard 不使用 SSO 服務
		/// </summary>
		public SsoLoginService SsoLoginService
		{
			get
			{
				return _ssoLoginService;
			}
			set
			{
				_ssoLoginService = value;
			}
		}
		
		/// <summary>
		///   取得SSO帳號服務設定
		/// </summary>
		public ShareCredentialAcquireService ShareCredentialAcquireService
		{
			get
			{
				return _shareCredentialAcquireService;
			}
			set
			{
				_shareCredentialAcquireService = value;
			}
		}
		
		/// <summary>
		///   搶佔帳號最大容許查詢次數設定
		/// </summary>
		public SsoBlockAddress SsoBlockAddress
		{
			get
			{
				return _ssoBlockAddress;
			}
			set
			{
				_ssoBlockAddress = value;
			}
		}
		
		
		/// <summary>
		///   Represents the node document.
		/// </summary>
		private IXmlDocument _document = null;
		/// <summary>
		///   Represents the parent node.
		/// </summary>
		private IXmlNode _parent = null;
		
		/// <summary>
		///   SSO 單一登入功能服務參數
		/// </summary>
		private string _version = null;
		/// <summary>
		///   SSO 服務模式設定，RemoteSSO 於遠端Server執行， LocalSSO 於本機端執行，Standard 不使用 SSO 服務
		/// </summary>
		private SsoLoginService _ssoLoginService;
		/// <summary>
		///   取得SSO帳號服務設定
		/// </summary>
		private ShareCredentialAcquireService _shareCredentialAcquireService;
		/// <summary>
		///   搶佔帳號最大容許查詢次數設定
		/// </summary>
		private SsoBlockAddress _ssoBlockAddress;
		
		/// <summary>
		///   Constructor.
		/// </summary>
		public SsoBase()
		{
		}
		/// <summary>
		///   Constructor.  Assign document.
		/// </summary>
		/// <param name="document">The container node document.</param>
		public SsoBase(IXmlDocument document)
		{
			_document = document;
		}
		/// <summary>
		///   Constructor.  Assign document and parent.
		/// </summary>
		/// <param name="document">The container node document.</param>
		/// <param name="parent">The parent node.</param>
		public SsoBase(IXmlDocument document, IXmlNode parent)
		{
			_document = document;
			_parent = parent;
		}
		/// <summary>
		///   Deserialize properties (attributes and child nodes).
		/// </summary>
		/// <param name="node">
		///   The node used to initialize the object.
		/// </param>
		public virtual void FromXmlNode(XmlNode node)
		{
			// version is the only attribute handled here. Other attributes and unknown children go
			// to the hooks, which ignore them unless overridden.
			if (node == null) throw new ArgumentNullException("node");
			
			Hashtable context = new Hashtable();
			// The hooks see the element name actually found, which may differ from sso.
			context["_NodeName"] = node.Name;
			
			OnBeforeParse(context);
			
			foreach (XmlAttribute attr in node.Attributes)
			{
				switch (attr.Name)
				{
				case "version":
					_version = attr.Value;
					break;
				default:
					OnReadAttribute(attr.Name, attr.Value, context);
					break;
				}
			}
			
			foreach (XmlNode childNode in node.ChildNodes)
			{
				switch (childNode.Name)
				{
				case "sso-login-service":
					// Each known child is parsed into a new object with this node as parent. If a
					// child name repeats, the last occurrence wins.
					_ssoLoginService = new SsoLoginService(_document, this);
					_ssoLoginService.FromXmlNode(childNode);
					break;
				case "share-credential-acquire-service":
					_shareCredentialAcquireService = new ShareCredentialAcquireService(_document, this);
					_shareCredentialAcquireService.FromXmlNode(childNode);
					break;
				case "sso-block-address":
					_ssoBlockAddress = new SsoBlockAddress(_document, this);
					_ssoBlockAddress.FromXmlNode(childNode);
					break;
				default:
					OnReadChildNode(childNode, context);
					break;
				}
			}
			
			OnAfterParse(context);
		}
		/// <summary>
		///   Create an XML node from this object.
		/// </summary>
		/// <param name="doc">
		///   The document used to create a new node element.  It will create a new
		///   document element if the assigned value is NULL.
		/// </param>
		///	<param name="name">
		///   The root-element name of the returned node.  This should usually
		///   be set to &quot;sso&quot;.  Nevertheless, you may assign the value of the
		///   static constant XML_ROOT to this parameter.  In such context, the root-element name
		///   would be &quot;sso&quot;, but the user is free to change to what they
		///   like without affecting the functionality of this library.
		/// </param>
		/// <returns>An XML node.</returns>
		public virtual System.Xml.XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			// Initialize the name, if not specified.
			if ((name == null) || (name.Length < 1)) name = "sso";
			
			// Create a new document, if document was not specified.
			XmlElement xmlNode;
			
			// With no document, the element becomes the root of a new one. With a supplied
			// document, it is created but not attached, and the caller must append it.
			if (doc == null)
			{
				doc = new XmlDocument();
				xmlNode = doc.CreateElement(name);
				doc.AppendChild(xmlNode);
			}
			else
			{
				xmlNode = doc.CreateElement(name);
			}
			
			// Appending node attributes...
			DomHelper.AddAttribute(xmlNode, "version", TypeConvert.ToString(_version), null);
			
			// Appending child nodes...
			if (_ssoLoginService != null) xmlNode.AppendChild(_ssoLoginService.ToXmlNode(doc, "sso-login-service"));
			// Null children are left out, and the output order is always sso-login-service,
			// share-credential-acquire-service, sso-block-address, whatever order they were read
			// in.
			if (_shareCredentialAcquireService != null) xmlNode.AppendChild(_shareCredentialAcquireService.ToXmlNode(doc, "share-credential-acquire-service"));
			if (_ssoBlockAddress != null) xmlNode.AppendChild(_ssoBlockAddress.ToXmlNode(doc, "sso-block-address"));
			
			// The OnAppend hooks are not called here, so subclass additions appear only in WriteTo
			// output.
			return xmlNode;
		}
		/// <summary>
		///   Deserialize a node using the .NET default XML Reader.
		/// </summary>
		/// <param name="reader">
		///   The .NET default XML reader used to read the current node element and
		///   its children.
		/// </param>
		public virtual void ReadFrom(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");
			
			// Captured before the attribute loop, since on an attribute the reader's Name changes
			// and IsEmptyElement reports false.
			bool IS_EMPTY_NODE = reader.IsEmptyElement;
			string ROOT_NAME = reader.Name;
			
			Hashtable context = new Hashtable();
			context["_NodeName"] = ROOT_NAME;
			
			OnBeforeParse(context);
			
			while (reader.MoveToNextAttribute())
			{
				switch (reader.Name)
				{
				case "version":
					_version = reader.Value;
					break;
				default:
					OnReadAttribute(reader.Name, reader.Value, context);
					break;
				}
			}
			
			// A self-closing sso has no end tag, so the child loop would read on into the
			// following siblings or the parent's end tag.
			if (IS_EMPTY_NODE)
			{
				OnAfterParse(context);
				return;
			}
			
			bool IS_ALREADY_READ = false;
			
			// IS_ALREADY_READ is set only after a hook has moved the reader onto the next node.
			// Calling Read then would skip that node.
			while (IS_ALREADY_READ || reader.Read())
			{
				IS_ALREADY_READ = false;
				
				// If the current node is not an element node, continue.
				if (reader.NodeType != XmlNodeType.Element)
				{
					if (reader.NodeType == XmlNodeType.EndElement)
					{
						// Children are consumed whole, so the first end tag met is the sso
						// element's own. The reader stays on it for the caller.
						break;
					}
					
					continue;
				}
				
				switch (reader.Name)
				{
				case "sso-login-service":
					_ssoLoginService = new SsoLoginService(_document, this);
					// The flag stays false on these paths, so the loop calls Read after the
					// child's ReadFrom. That ReadFrom must return on the child's last node, not
					// beyond it, or the next sibling is lost.
					_ssoLoginService.ReadFrom(reader);
					break;
				case "share-credential-acquire-service":
					_shareCredentialAcquireService = new ShareCredentialAcquireService(_document, this);
					_shareCredentialAcquireService.ReadFrom(reader);
					break;
				case "sso-block-address":
					_ssoBlockAddress = new SsoBlockAddress(_document, this);
					_ssoBlockAddress.ReadFrom(reader);
					break;
				default:
					// An override must move the reader past the whole child, as Skip does, before
					// returning.
					OnReadChildNode(reader, context);
					IS_ALREADY_READ = true;
					break;
				}
			}
			
			OnAfterParse(context);
		}
		/// <summary>
		///   Serialize this object using the .NET default XML Writer.
		/// </summary>
		/// <param name="writer">.NET default XML writer.</param>
		///	<param name="name">
		///   The root-element name of the node to be written.  This should usually
		///   be set to &quot;sso&quot;.  Nevertheless, you may assign the value of the
		///   static constant XML_ROOT to this parameter.  In such context, the root-element name
		///   would be &quot;sso&quot;, but the user is free to change to what they
		///   like without affecting the functionality of this library.
		/// </param>
		public virtual void WriteTo(XmlWriter writer, string name)
		{
			// Attributes, including those from OnAppendAttributes, must come before child
			// elements, because an XmlWriter cannot add attributes once content has started.
			if (writer == null) throw new ArgumentNullException("writer");
			
			// Initialize the name, if not specified.
			if ((name == null) || (name.Length < 1)) name = "sso";
			
			// Start writing node.
			writer.WriteStartElement(name);
			
			// Append node attributes...
			XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(_version), null);
			// Append optional attributes...
			OnAppendAttributes(writer);
			
			// Append child nodes...
			if (_ssoLoginService != null) _ssoLoginService.WriteTo(writer, "sso-login-service");
			if (_shareCredentialAcquireService != null) _shareCredentialAcquireService.WriteTo(writer, "share-credential-acquire-service");
			if (_ssoBlockAddress != null) _ssoBlockAddress.WriteTo(writer, "sso-block-address");
			// Custom children always come after the three known ones.
			OnAppendChildNodes(writer);
			
			// End of writing node.
			writer.WriteEndElement();
		}
		
		/// <summary>
		///   Get the string representation of this node XML element.
		/// </summary>
		/// <returns>String representation of this node element.</returns>
		public override string ToString()
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			
			// Assign settings.
			settings.Indent = false;
			// The result is a single-line fragment under the default name, with no XML
			// declaration.
			settings.OmitXmlDeclaration = true;
			
			// Create string writer.
			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);
			
			// Write this node.
			this.WriteTo(writer, null);
			
			// Close flushes pending output. Reading sb before this may return a truncated element.
			writer.Close();
			
			return sb.ToString();
		}
		/// <summary>
		///   Called prior to deserialization.
		/// </summary>
		/// <param name="context">
		///   A context object, which is shared from OnBeforeParse to OnAfterParse.
		/// </param>
		protected virtual void OnBeforeParse(Hashtable context)
		{
			;
		}
		/// <summary>
		///   Called when an attribute has deserialized.
		/// </summary>
		/// <param name="name">
		///   The deserialized attribute name.
		/// </param>
		/// <param name="value">
		///   The deserialized attribute value.
		/// </param>
		/// <param name="context">
		///   A context object, which is shared from OnBeforeParse to OnAfterParse.
		/// </param>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
		{
			;
		}
		/// <summary>
		///   Called when a child node (.NET XmlNode) needs to deserialize.
		/// </summary>
		/// <param name="node">
		///   The .NET XmlNode.
		/// </param>
		/// <param name="context">
		///   A context object, which is shared from OnBeforeParse to OnAfterParse.
		/// </param>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
		{
			;
		}
		/// <summary>
		///   Called when a child node needs to deserialize.  You are responsible for
		///   movingthe cursor before control return.
		/// </summary>
		/// <param name="reader">
		///   The XML reader.
		/// </param>
		/// <param name="context">
		///   A context object, which is shared from OnBeforeParse to OnAfterParse.
		/// </param>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
		{
			// Move cursor.
			reader.Skip();
		}
		/// <summary>
		///   Called after deserialization is complete.
		/// </summary>
		/// <param name="context">
		///   A context object, which is shared from OnBeforeParse to OnAfterParse.
		/// </param>
		protected virtual void OnAfterParse(Hashtable context)
		{
			;
		}
		/// <summary>
		///   Called for optional XML-writing attributes.
		/// </summary>
		/// <param name="writer">
		///   .NET XML writer.
		/// </param>
		protected virtual void OnAppendAttributes(XmlWriter writer)
		{
			;
		}
		/// <summary>
		///   Called for optional XML-writing child nodes.  You are responsible for
		///   writing all child nodes using the assigned writer.
		/// </summary>
		/// <param name="writer">
		///   .NET XML writer.
		/// </param>
		protected virtual void OnAppendChildNodes(XmlWriter writer)
		{
			;
		}
	}
}
