using System;
using System.Collections;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.SendPaymentResult.Request
{
  #region PaymentBase
  /// <summary>
  /// 支付结果交易
  /// </summary>
  /// <remarks>
  /// 形式：<br />
  /// &lt;&lt;node>payment&lt;/node> seq-no="交易序号" <br />
  /// &gt;<br />
  /// amount="交易金额" <br />
  /// state="交易状态" <br />
  /// time="交易执行时间" <br />
  /// &lt;/payment&gt;
  /// </remarks>
  /// <seealso cref="Payment" />
  /// <stereotype>vObject</stereotype>
  [Serializable]
  public abstract class PaymentBase : 
		IXmlNode
  {
		#region Constants
		#endregion
    
		#region Class Members
		#endregion
  
    #region Private Fields
		/// <summary>
		/// Fields start null, and a parse sets only the attributes present. Reusing an instance can
		/// mix values from earlier parses or setters.
		/// </summary>
		private IXmlDocument _document = null;
		private IXmlNode _parent = null;
		/// <summary>
		/// All four values are kept as raw strings with no parsing. An amount of "12.50" comes back
		/// as exactly "12.50", with no rounding or culture conversion, and state and time are not
		/// checked.
		/// </summary>
		private string _seqNo = null;
		private string _amount = null;
		private string _state = null;
		private string _time = null;
    #endregion

		#region Constructors
    /// <summary>Default constructor.</summary>
    public PaymentBase() 
    {
    }
		
    /// <summary>Constructor.</summary>
    /// <param name="document">The player may be null.</param>
    public PaymentBase(IXmlDocument document) 
    {
			_document = document;
    }
		
    /// <summary>Constructor.</summary>
    /// <param name="document">The player may be null.</param>
    /// <param name="parent">The containter may be null.</param>
    public PaymentBase(IXmlDocument document, IXmlNode parent) 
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
      // Fresh per parse and passed to each hook. "_NodeName" gives hooks the element's tag name.
      Hashtable context = new Hashtable();
			context["_NodeName"] = node.Name;
			OnBeforeParse(context);
			foreach (XmlAttribute tAttr in node.Attributes) 
			{
				// The four known attributes are stored and bypass the hook. Only unknown names
				// reach OnReadAttribute.
				switch(tAttr.Name) 
				{
					case "seq-no":
						_seqNo = tAttr.Value;
						continue;
					case "amount":
						_amount = tAttr.Value;
						continue;
					case "state":
						_state = tAttr.Value;
						continue;
					case "time":
						_time = tAttr.Value;
						continue;
				}
				OnReadAttribute(tAttr.Name, tAttr.Value, context);
			}
			// Every child node, including text, whitespace and comments, is given to the hook. The
			// default ignores them.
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
			// Null or empty falls back to "payment".
			if(name == null || name.Length < 1)
				name = "payment";
			XmlElement node;
			// A null document gets replaced by a new one holding this element as root. With a
			// supplied document the element is not appended anywhere, and the caller must place
			// it.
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
			// Unlike WriteTo, this path skips OnAppendAttributes and OnAppendChildNodes, so
			// hook-added content appears only in writer output.
			DomHelper.AddAttribute(node, "seq-no", TypeConvert.ToString(this._seqNo), null);
			DomHelper.AddAttribute(node, "amount", TypeConvert.ToString(this._amount), null);
			DomHelper.AddAttribute(node, "state", TypeConvert.ToString(this._state), null);
			DomHelper.AddAttribute(node, "time", TypeConvert.ToString(this._time), null);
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
      // Take these while still on the element. After MoveToNextAttribute the reader reports the
      // attribute, and IsEmptyElement becomes false.
      bool isEmptyEle = reader.IsEmptyElement;
      string name = reader.Name;
      #region _Before Parse
      Hashtable context = new Hashtable();
      context["_NodeName"] = name;
			OnBeforeParse(context);
      #endregion
			// The reader must start on the payment start tag.
			while(reader.MoveToNextAttribute()) 
			{
				switch(reader.Name) 
				{
					case "seq-no":
						_seqNo = reader.Value;
						continue;
					case "amount":
						_amount = reader.Value;
						continue;
					case "state":
						_state = reader.Value;
						continue;
					case "time":
						_time = reader.Value;
						continue;
				}
				OnReadAttribute(reader.Name, reader.Value, context);
			}
      #region _After Parse
      // A self-closed element has no content or end tag, so parsing ends after the attributes and
      // the final hook.
      if (isEmptyEle)
      {
      	OnAfterParse(context);
        return;
      }
      #endregion

      // The child hook leaves the reader on the following node, as Skip does, so haveRead skips
      // one Read. An extra Read would lose a sibling or the closing tag that ends the loop, and
      // overrides must keep that position.
      bool haveRead = false;
			while(haveRead || reader.Read()) 
			{
				haveRead = false;
				// Children are consumed whole, so the first end tag here closes this element. The
				// reader is left on it.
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
				name = "payment";
			// Attributes are written in a fixed order: seq-no, amount, state, time, then those
			// from the hook. All must come before OnAppendChildNodes, since an XmlWriter rejects
			// attributes after content.
			writer.WriteStartElement(name);
			XmlWriterHelper.AddAttribute(writer, "seq-no", TypeConvert.ToString(this._seqNo), null);
			XmlWriterHelper.AddAttribute(writer, "amount", TypeConvert.ToString(this._amount), null);
			XmlWriterHelper.AddAttribute(writer, "state", TypeConvert.ToString(this._state), null);
			XmlWriterHelper.AddAttribute(writer, "time", TypeConvert.ToString(this._time), null);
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
			// Close flushes the writer, so sb holds the whole single-line element only after this.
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
			// The default skips the child with its subtree, leaving the reader on the next node.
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

		/// <summary>Gets or sets the value of attribute/element with XML representation name as pattern <<attr>seq-no</attr>></summary>
		/// <value>A System.String object</value>
		/// <stereotype>property</stereotype>
		public string SeqNo
		{
			get { return _seqNo; }
			set { _seqNo = value; }
		}

		/// <summary>Gets or sets the value of attribute/element with XML representation name as pattern <<attr>amount</attr>></summary>
		/// <value>A System.String object</value>
		/// <stereotype>property</stereotype>
		public string Amount
		{
			get { return _amount; }
			set { _amount = value; }
		}

		/// <summary>Gets or sets the value of attribute/element with XML representation name as pattern <<attr>state</attr>></summary>
		/// <value>A System.String object</value>
		/// <stereotype>property</stereotype>
		public string State
		{
			get { return _state; }
			set { _state = value; }
		}

		/// <summary>Gets or sets the value of attribute/element with XML representation name as pattern <<attr>time</attr>></summary>
		/// <value>A System.String object</value>
		/// <stereotype>property</stereotype>
		public string Time
		{
			get { return _time; }
			set { _time = value; }
		}
		#endregion

	}
	#endregion

  
	#region Payment
	/// <summary>
	/// 支付结果交易
	/// </summary>
	/// <stereotype>vObject</stereotype>
	[Serializable]
  public class Payment : 
		PaymentBase
  {
		#region Constants
		#endregion
    
		#region Class Members
		#endregion
		#region Constructors
    /// <summary>Default constructor.</summary>
    public Payment() 
    {
    }
		
    /// <summary>Constructor.</summary>
    /// <param name="document">The player may be null.</param>
    public Payment(IXmlDocument document) :
			base(document)
    {
    }
		
    /// <summary>Constructor.</summary>
    /// <param name="document">The player may be null.</param>
    /// <param name="parent">The containter may be null.</param>
    public Payment(IXmlDocument document, IXmlNode parent) :
			base(document, parent)
   {
   }
		#endregion
  }
	#endregion
}
