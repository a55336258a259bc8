using System;
using System.Collections;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.UpdateAccount.Response
{
	#region UserAccountBase
	/// <summary>
	/// 身份证名称的类型。
	/// </summary>
	/// <seealso cref="UserAccount" />
	/// <stereotype>vObject</stereotype>
	[Serializable]
  public abstract class UserAccountBase : 
		IXmlNode
  {
		#region Constants
		#endregion
    
		#region Class Members
		#endregion
  
    #region Private Fields
		/// <summary>
		/// Starts null. Only an id attribute in the input replaces it, so a reused instance may
		/// keep an earlier id.
		/// </summary>
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		private string _id = null;
    #endregion

		#region Constructors
    /// <summary>Default constructor.</summary>
    public UserAccountBase() 
    {
    }
		
    /// <summary>Constructor.</summary>
    /// <param name="document">The player may be null.</param>
    public UserAccountBase(IXmlDocument document) 
    {
			_document = document;
    }
		
    /// <summary>Constructor.</summary>
    /// <param name="document">The player may be null.</param>
    /// <param name="parent">The containter may be null.</param>
    public UserAccountBase(IXmlDocument document, IXmlNode parent) 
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
      // A new context per call, given to every hook. "_NodeName" records the tag name being
      // parsed.
      Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);
			foreach (XmlAttribute tAttr in node.Attributes) 
			{
				switch(tAttr.Name) 
				{
					// id is taken here and never reaches OnReadAttribute. Any other attribute is
					// left to that hook.
					case "id":
						_id = tAttr.Value;
						continue;
				}
				OnReadAttribute(tAttr.Name, tAttr.Value, context);
			}
			// All child nodes, text and whitespace included, go to the hook. The default does
			// nothing with them.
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
			// A null or empty name defaults to "user-account".
			if(name == null || name.Length < 1)
				name = "user-account";
			XmlElement node;
			// When no document is given, one is created with this element as its root. A supplied
			// document only creates the element, and the caller attaches it.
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
			DomHelper.AddAttribute(node, "id", TypeConvert.ToString(this._id), null);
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
      // Read before MoveToNextAttribute. Once on an attribute, IsEmptyElement is false and Name is
      // the attribute's name.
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
					case "id":
						_id = reader.Value;
						continue;
				}
				OnReadAttribute(reader.Name, reader.Value, context);
			}
      #region _After Parse
      // A self-closed element has no end tag, so the loop below must not run. The final hook is
      // still called.
      if (isEmptyEle)
      {
      	OnAfterParse(context);
        return;
      }
      #endregion

      // The hook leaves the reader on the node after the child, as Skip does, and haveRead
      // prevents an extra Read. Dropping it would skip siblings or run past this element's end
      // tag.
      bool haveRead = false;
			while(haveRead || reader.Read()) 
			{
				haveRead = false;
				// Because each child element is consumed whole, this end tag is the parsed
				// element's own, and the reader stops on it.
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
				name = "user-account";
			writer.WriteStartElement(name);
			XmlWriterHelper.AddAttribute(writer, "id", TypeConvert.ToString(this._id), null);
			// Extra attributes must be written before child content; an XmlWriter refuses
			// attributes after content has begun.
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
			settings.OmitXmlDeclaration = true;
			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, settings);
			WriteTo(writer, null);
			// Close flushes output into sb, so the text is complete only after it.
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

		/// <summary>Gets or sets the value of attribute/element with XML representation name as pattern <<attr>id</attr>></summary>
		/// <value>A System.String object</value>
		/// <stereotype>property</stereotype>
		public string Id
		{
			get { return _id; }
			set { _id = value; }
		}
		#endregion

	}
	#endregion
}
