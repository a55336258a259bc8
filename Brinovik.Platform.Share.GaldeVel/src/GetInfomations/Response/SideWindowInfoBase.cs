using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetInfomations.Response
{
  #region SideWindowInfoCollectionBase
  /// <summary>
	/// 形式：<br />
	/// &lt;&lt;node>side-window-info&lt;/node> id="side-window-info-id" &gt;<br />
		/// target-url="xxxxx"<br />
		/// last-time=""<br />
		/// &lt;/side-window-info&gt;
	/// </summary>
	/// <seealso cref="SideWindowInfo" />
	/// <stereotype>vObject</stereotype>
	[Serializable]
  public abstract class SideWindowInfoCollectionBase : 
    System.Collections.Generic.List<SideWindowInfo>
  {
		#region Constants
		#endregion
    
		#region Class Members
		#endregion
  
    #region Private Fields
    #endregion

		#region Constructors
		/// <summary>Default constructor.</summary>
		protected SideWindowInfoCollectionBase()
		{
		}
		#endregion
	}
  #endregion

  
  #region SideWindowInfoBase
  /// <summary>
	/// 形式：<br />
	/// &lt;&lt;node>side-window-info&lt;/node> id="side-window-info-id" &gt;<br />
		/// target-url="xxxxx"<br />
		/// last-time=""<br />
		/// &lt;/side-window-info&gt;
	/// </summary>
	/// <seealso cref="SideWindowInfoCollection" />
	/// <stereotype>vObject</stereotype>
	[Serializable]
  public abstract class SideWindowInfoBase : 
		IXmlNode
  {
		#region Constants
		#endregion
    
		#region Class Members
		#endregion
  
    #region Private Fields
		/// <summary>
		/// Fields stay null until set or parsed. Re-parsing into the same instance leaves
		/// attributes that are missing from the new input at their old values.
		/// </summary>
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		/// <summary>
		/// All four values are held as raw strings. last-time and seq-no are neither parsed nor
		/// checked, so any text round-trips unchanged.
		/// </summary>
		private string _id = null;
		private string _targetUrl = null;
		private string _lastTime = null;
		private string _seqNo = null;
    #endregion

		#region Constructors
    /// <summary>Default constructor.</summary>
    public SideWindowInfoBase() 
    {
    }
		
    /// <summary>Constructor.</summary>
    /// <param name="document">The player may be null.</param>
    public SideWindowInfoBase(IXmlDocument document) 
    {
			_document = document;
    }
		
    /// <summary>Constructor.</summary>
    /// <param name="document">The player may be null.</param>
    /// <param name="parent">The containter may be null.</param>
    public SideWindowInfoBase(IXmlDocument document, IXmlNode parent) 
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
      // This context belongs to this parse alone and is passed to each hook. "_NodeName" carries
      // the element's tag name.
      Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);
			foreach (XmlAttribute tAttr in node.Attributes) 
			{
				// The four known attributes are stored and skipped past the hook. Only other
				// attribute names reach OnReadAttribute.
				switch(tAttr.Name) 
				{
					case "id":
						_id = tAttr.Value;
						continue;
					case "target-url":
						_targetUrl = tAttr.Value;
						continue;
					case "last-time":
						_lastTime = tAttr.Value;
						continue;
					case "seq-no":
						_seqNo = tAttr.Value;
						continue;
				}
				OnReadAttribute(tAttr.Name, tAttr.Value, context);
			}
			// Text and comment nodes count as children here too and are passed to the hook, which
			// ignores them by default.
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
			// With no name given, the tag is "side-window-info".
			if(name == null || name.Length < 1)
				name = "side-window-info";
			XmlElement node;
			// A null document yields a new document with this element as root. Otherwise the
			// element is detached, and placing it is up to the caller.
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
			DomHelper.AddAttribute(node, "target-url", TypeConvert.ToString(this._targetUrl), null);
			DomHelper.AddAttribute(node, "last-time", TypeConvert.ToString(this._lastTime), null);
			DomHelper.AddAttribute(node, "seq-no", TypeConvert.ToString(this._seqNo), null);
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
      // Capture these before moving to attributes; afterwards the reader describes the current
      // attribute instead of the element.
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
					case "target-url":
						_targetUrl = reader.Value;
						continue;
					case "last-time":
						_lastTime = reader.Value;
						continue;
					case "seq-no":
						_seqNo = reader.Value;
						continue;
				}
				OnReadAttribute(reader.Name, reader.Value, context);
			}
      #region _After Parse
      // A self-closed element has no content or end tag to read, so parsing ends here after the
      // final hook.
      if (isEmptyEle)
      {
      	OnAfterParse(context);
        return;
      }
      #endregion

      // After OnReadChildNode the reader already sits on the next node, so haveRead skips one
      // Read. Without it every node after a child element would be lost, including the end tag
      // that stops the loop.
      bool haveRead = false;
			while(haveRead || reader.Read()) 
			{
				haveRead = false;
				// Child elements are read whole by the hook, so this end tag closes the element
				// being parsed.
				if (reader.NodeType == XmlNodeType.EndElement) 
				{
					break;
				}
				// Non-element nodes such as whitespace and comments are passed over.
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
				name = "side-window-info";
			writer.WriteStartElement(name);
			XmlWriterHelper.AddAttribute(writer, "id", TypeConvert.ToString(this._id), null);
			XmlWriterHelper.AddAttribute(writer, "target-url", TypeConvert.ToString(this._targetUrl), null);
			XmlWriterHelper.AddAttribute(writer, "last-time", TypeConvert.ToString(this._lastTime), null);
			XmlWriterHelper.AddAttribute(writer, "seq-no", TypeConvert.ToString(this._seqNo), null);
			// Attributes come first in a fixed order: id, target-url, last-time, seq-no, then the
			// hook's own. An XmlWriter rejects attributes once child content has been written.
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
			// Closing flushes the writer, so sb holds the full single-line element only after this
			// call.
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
			// The default skips the child and its subtree, moving the reader to the next node.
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

		/// <summary>Gets or sets the value of attribute/element with XML representation name as pattern <<attr>target-url</attr>></summary>
		/// <value>A System.String object</value>
		/// <stereotype>property</stereotype>
		public string TargetUrl
		{
			get { return _targetUrl; }
			set { _targetUrl = value; }
		}

		/// <summary>Gets or sets the value of attribute/element with XML representation name as pattern <<attr>last-time</attr>></summary>
		/// <value>A System.String object</value>
		/// <stereotype>property</stereotype>
		public string LastTime
		{
			get { return _lastTime; }
			set { _lastTime = value; }
		}

		/// <summary>Gets or sets the value of attribute/element with XML representation name as pattern <<attr>seq-no</attr>></summary>
		/// <value>A System.String object</value>
		/// <stereotype>property</stereotype>
		public string SeqNo
		{
			get { return _seqNo; }
			set { _seqNo = value; }
		}
		#endregion

	}
	#endregion
}
