using System;
using System.Collections;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Request
{
	#region SsoBase
	/// <summary>
	/// 為系統名稱的型態。
	/// </summary>
	/// <seealso cref="Sso" />
	/// <stereotype>vObject</stereotype>
	[Serializable]
  public abstract class SsoBase : 
		IXmlNode
  {
		#region Constants
		#endregion
    
		#region Class Members
		#endregion
  
    #region Private Fields
		/// <summary>
		/// Fields start null. A parse overwrites only what the input carries, so a reused instance
		/// keeps earlier values for any attribute that is absent.
		/// </summary>
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		private string _version = null;
    #endregion

		#region Constructors
    /// <summary>Default constructor.</summary>
    public SsoBase() 
    {
    }
		
    /// <summary>Constructor.</summary>
    /// <param name="document">The player may be null.</param>
    public SsoBase(IXmlDocument document) 
    {
			_document = document;
    }
		
    /// <summary>Constructor.</summary>
    /// <param name="document">The player may be null.</param>
    /// <param name="parent">The containter may be null.</param>
    public SsoBase(IXmlDocument document, IXmlNode parent) 
    {
			_document = document;
      _parent = parent;
   }
		#endregion
    
		#region Public Methods
		/// <summary>Reads attribute and element values from XmlNode</summary>
		/// <param name="node">A XmlNode contains all needed values.</param>
		/// <exception cref="System.ArgumentNullException">When value of node is null value.</exception>
		/// <stereotype>property</stereotype>
		public virtual void FromXmlNode(XmlNode node)
		{
      if (node == null)
        throw new System.ArgumentNullException("node");
      // Each parse gets a fresh context that every hook receives. The "_NodeName" entry tells
      // hooks which element name is being read.
      Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			// Hooks run in a fixed order: OnBeforeParse, then unrecognised attributes, then
			// children, then OnAfterParse.
			OnBeforeParse(context);
			foreach (XmlAttribute tAttr in node.Attributes) 
			{
				switch(tAttr.Name) 
				{
					// The version attribute is consumed here. The continue skips OnReadAttribute,
					// so overrides never receive it.
					case "version":
						_version = tAttr.Value;
						continue;
				}
				OnReadAttribute(tAttr.Name, tAttr.Value, context);
			}
			// Every child node goes to OnReadChildNode, including text, whitespace and comments.
			// The default ignores them all.
			foreach(XmlNode tNode in node.ChildNodes) 
			{
				switch(tNode.Name) 
				{
				}
				OnReadChildNode(tNode, context);
			}
			OnAfterParse(context);
		}
		
		/// <summary>Builds a XmlNode from values of this instance.</summary>
		/// <param name="doc">The owner document used to create XmlNode.</param>
		/// <param name="name">The tag name of build node.</param>
		///	<returns>A XmlNode contains all values of this instance.</returns>
		/// <stereotype>property</stereotype>
		public virtual XmlNode ToXmlNode(XmlDocument doc, string name) 
		{
			// A null or empty name falls back to "sso", so the element always has a tag.
			if(name == null || name.Length < 1)
				name = "sso";
			XmlElement node;
			// Without a document, a new one is made and the element becomes its root. With a given
			// document the element is only created, and the caller must append it.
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
			// Unlike WriteTo, this path calls neither OnAppendAttributes nor OnAppendChildNodes.
			// Content from those hooks therefore appears only in writer output.
			DomHelper.AddAttribute(node, "version", TypeConvert.ToString(this._version), null);
			return node;
		}

		/// <summary>Reads attribute and element values from XmlNode</summary>
		/// <param name="reader">The next content node is positioned with the current value of reader is the node which values are read.</param>
		/// <exception cref="System.ArgumentNullException">When value of reader is null value.</exception>
		/// <stereotype>property</stereotype>
		public virtual void ReadFrom(XmlReader reader) 
		{
      if (reader == null)
        throw new System.ArgumentNullException("reader");
      // IsEmptyElement and Name must be taken while the reader is still on the element. After
      // MoveToNextAttribute they describe an attribute, and IsEmptyElement is false.
      bool isEmptyEle = reader.IsEmptyElement;
      string name = reader.Name;
      #region _Before Parse
      Hashtable context = new Hashtable();
      context["_NodeName"] = name;
			OnBeforeParse(context);
      #endregion
			while(reader.MoveToNextAttribute()) 
			{
				switch(reader.Name) 
				{
					case "version":
						_version = reader.Value;
						continue;
				}
				OnReadAttribute(reader.Name, reader.Value, context);
			}
      #region _After Parse
      // An empty element has no end tag, so reading stops after its attributes. OnAfterParse still
      // runs.
      if (isEmptyEle)
      {
      	OnAfterParse(context);
        return;
      }
      #endregion

      // OnReadChildNode leaves the reader on the node after the child, as Skip does, so haveRead
      // suppresses the next Read. Reading again would pass over a sibling or this element's end
      // tag, and overrides must keep this contract.
      bool haveRead = false;
			while(haveRead || reader.Read()) 
			{
				haveRead = false;
				// Children are consumed whole, so the first end tag met here is this element's
				// own. The reader is left on it.
				if (reader.NodeType == XmlNodeType.EndElement) 
				{
					break;
				}
				if (reader.NodeType != XmlNodeType.Element) 
				{
					continue;
				}
      	switch (reader.Name) 
				{
				}
				OnReadChildNode(reader, context);
        haveRead = true;
			}
			OnAfterParse(context);
		}

		/// <summary>Writes attribute and element values of this instance to a xml output stream which is an XmlWriter instance</summary>
		/// <param name="writer">The output stream to receive the content</param>
		/// <param name="name">The name of element which is written out to writer</param>
		/// <exception cref="System.ArgumentNullException">When value of writer is null value.</exception>
		/// <stereotype>property</stereotype>
		public virtual void WriteTo(XmlWriter writer, string name) 
		{
      if (writer == null)
        throw new System.ArgumentNullException("writer");
			if(name == null || name.Length < 1)
				name = "sso";
			writer.WriteStartElement(name);
			XmlWriterHelper.AddAttribute(writer, "version", TypeConvert.ToString(this._version), null);
			// Attributes must go out before child content, because an XmlWriter cannot add an
			// attribute once element content has started.
			OnAppendAttributes(writer);
			OnAppendChildNodes(writer);
			writer.WriteEndElement();
		}
		

		/// <summary>Writes current element in form of xml text</summary>
		/// <returns>A xml text as string type value.</returns>
		/// <stereotype>property</stereotype>
		public override string ToString() 
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			// There is no declaration and no indentation, so the result is the bare element on one
			// line.
			settings.OmitXmlDeclaration = true;
			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);
			WriteTo(writer, null);
			// Close flushes buffered output into sb. Reading sb earlier could give truncated text.
			writer.Close();
			return sb.ToString();
		}
		#endregion
    
		#region Protected Methods
    /// <stereotype>method</stereotype>
		protected virtual void OnBeforeParse(Hashtable context) {}

    /// <stereotype>method</stereotype>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context) {}

		/// <stereotype>method</stereotype>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context) {}

    /// <stereotype>method</stereotype>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context) 
		{
			// By default each child element is skipped with its whole subtree, leaving the reader
			// on the next node.
			reader.Skip();
		}

    /// <stereotype>method</stereotype>
		protected virtual void OnAfterParse(Hashtable context) {}

    /// <stereotype>method</stereotype>
		protected virtual void OnAppendAttributes(XmlWriter writer) {}

    /// <stereotype>method</stereotype>
		protected virtual void OnAppendChildNodes(XmlWriter writer) {}
		#endregion

		#region Private Methods
		#endregion

		#region Public Properties
		/// <summary>Gets or sets an owner that contains this instance</summary>
		/// <value>A XmlDocument instance.</value>
		/// <stereotype>property</stereotype>
		public virtual IXmlDocument Document
		{
			get { return _document; }
			set { _document = value; }
		}
	
		/// <summary>Gets or sets a container that contains this instance</summary>
		/// <value>A XmlNode instance.</value>
		/// <stereotype>property</stereotype>
		public virtual IXmlNode Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}

		/// <summary>Gets or sets the value of attribute/element with XML representation name as pattern <<attr>version</attr>></summary>
		/// <value>A System.String object</value>
		/// <stereotype>property</stereotype>
		public string Version
		{
			get { return _version; }
			set { _version = value; }
		}
		#endregion

	}
	#endregion

  
	#region Sso
	/// <summary>
	/// 為系統名稱的型態。
	/// </summary>
	/// <stereotype>vObject</stereotype>
	[Serializable]
  public class Sso : 
		SsoBase
  {
		#region Constants
		#endregion
    
		#region Class Members
		#endregion
		#region Constructors
    /// <summary>Default constructor.</summary>
    public Sso() 
    {
    }
		
    /// <summary>Constructor.</summary>
    /// <param name="document">The player may be null.</param>
    public Sso(IXmlDocument document) :
			base(document)
    {
    }
		
    /// <summary>Constructor.</summary>
    /// <param name="document">The player may be null.</param>
    /// <param name="parent">The containter may be null.</param>
    public Sso(IXmlDocument document, IXmlNode parent) :
			base(document, parent)
   {
   }
		#endregion
  }
	#endregion
}
