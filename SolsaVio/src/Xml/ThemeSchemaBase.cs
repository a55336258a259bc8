using System;
using System.Collections;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace SolsaVio.Xml
{
    #region ThemeSchemaBase
    //------------------------------------------------------------------
    //	Stxd Code Generating Tool
    //
    //	This code is generated with the tool Stxdgen.(version 1.1)
    //	And it's the core part of generated code.
    //		You could customize this code but don't modify it.
    //		If you modify, this code will be replaced entirely
    //		when you generate code with the same option next time.
    //	Please add your own feature by partial-class etc.
    //
    //	Schema  : ThemeSchema
    //	NodeName: theme-schema
    //------------------------------------------------------------------

    #region ThemeSchemaBase

    /// <summary>
    /// ThemeSchema class.
    /// </summary>
    /// <remarks>
    /// Auto generated code.(Generated date : 2006/06/20 08:41:28)
    /// </remarks>
    [Serializable]
    public abstract class ThemeSchemaBase : IXmlNode
    {
        #region construction

        /// <summary>
        /// 配置用コンストラクタ．(自動生成)
        /// </summary>
        /// <remarks>
        /// This code is generated automatically. You can improve
        /// behavior customizing this code.
        /// </remarks>
        public ThemeSchemaBase()
        {
        }

        /// <summary>
        /// Document を指定してインスタンスを初期化します．(自動生成)
        /// </summary>
        /// <param name="document">Document オブジェクトです．</param>
        /// <remarks>
        /// This code is generated automatically. You can improve
        /// behavior customizing this code.
        /// </remarks>
        public ThemeSchemaBase(IXmlDocument document)
        {
            // This constructor leaves Parent null. FromXmlNode and ReadFrom give each map this
            // node as its parent.
            this._document = document;
        }

        /// <summary>
        /// Document, Parent を指定してインスタンスを初期化します．(自動生成)
        /// </summary>
        /// <param name="document">Document オブジェクトです．</param>
        /// <param name="parent">親 XmlNode オブジェクトです．</param>
        /// <remarks>
        /// This code is generated automatically. You can improve
        /// behavior customizing this code.
        /// </remarks>
        public ThemeSchemaBase(IXmlDocument document, IXmlNode parent)
        {
            this._document = document;
            this._parent = parent;
        }
        #endregion

        #region IXmlNode Members

        IXmlDocument _document;
        /// <summary>
        /// XmlDocument オブジェクトを取得および設定します．
        /// </summary>
        /// <remarks>
        /// This code is generated automatically. You can improve
        /// behavior customizing this code.
        /// </remarks>
        public virtual IXmlDocument Document
        {
            get { return this._document; }
            set { this._document = value; }
        }

        IXmlNode _parent;
        /// <summary>
        /// 親 IXmlNode オブジェクトを取得および設定します．
        /// </summary>
        /// <remarks>
        /// This code is generated automatically. You can improve
        /// behavior customizing this code.
        /// </remarks>
        public virtual IXmlNode Parent
        {
            get { return this._parent; }
            set { this._parent = value; }
        }

        #endregion

        #region properties

        string _id;
        /// <summary>
        /// id を取得および設定します．
        /// </summary>
        /// <remarks>
        /// This code is generated automatically. You can improve
        /// behavior customizing this code.
        /// </remarks>
        public string Id
        {
            get { return this._id; }
            set { this._id = value; }
        }

        /// <summary>
        /// Created once and never replaced, which is why Maps has no setter. Parsing only appends
        /// to it, so reading twice into one instance keeps the maps from both reads.
        /// </summary>
        MapCollection _maps = new MapCollection();
        /// <summary>
        /// maps を取得します．
        /// </summary>
        /// <remarks>
        /// This code is generated automatically. You can improve
        /// behavior customizing this code.
        /// </remarks>
        /// <seealso cref="SolsaVio.Xml.Map" />
        public MapCollection Maps
        {
            get { return this._maps; }
        }
    #endregion

        #region methods



        /// <summary>
        /// XmlNode から XML 解析を行います．
        /// </summary>
        /// <param name="node">XmlNode オブジェクト．</param>
        /// <remarks>
        /// This code is generated automatically. You can improve
        /// behavior customizing this code.
        /// </remarks>
        public virtual void FromXmlNode(XmlNode node)
        {
            // ノードの確認
            if (node == null) { throw new ArgumentNullException("node"); }

            // 拡張用コンテキスト
            Hashtable stxd_context = new Hashtable();
            // A new context is made for each parse and passed to every hook of that call, so hooks
            // share state for this one element only. _NodeName holds the element's own name.
            stxd_context["_NodeName"] = node.Name; // 現在のノード名

            // 解析前処理
            this.OnBeforeParse(stxd_context);

            #region Read Attributes
            // 必須属性姿勢フラグ
            bool attr_id = false;

            // Only id is read here. Every other attribute goes to OnReadAttribute, which does
            // nothing unless a subclass overrides it. After the loop a missing id throws
            // StxdParsingException. Only its presence is checked, so id="" passes.
            foreach (XmlAttribute attr in node.Attributes)
            {

                switch (attr.Name)
                {
                    // id --> String
                    case "id":
                        this._id = attr.Value;
                        attr_id = true; // 必須属性設定
                        break;
                    default:
                        // Default
                        this.OnReadAttribute(attr.Name, attr.Value, stxd_context);
                        break;
                }
            }

            // 必須属性の検査
            if (!attr_id) { throw StxdParsingException.CreateAbsenceOfAttribute(node.Name, "id"); }

            #endregion

            #region Read Child Nodes
            // 子ノードの解析
            foreach (XmlNode child_node in node.ChildNodes)
            {

                // Matching is by Name, prefix included. Text, comment and whitespace nodes also
                // reach OnReadChildNode, and its XmlNode version ignores them by default.
                switch (child_node.Name)
                {
                    // map
                    case "map":
                        {
                            // Document and parent are set on the map before it parses its node.
                            Map stxd_alm_maps = new Map(this._document, this);
                            stxd_alm_maps.FromXmlNode(child_node);
                            this._maps.Add(stxd_alm_maps);
                        }
                        break;
                    default:
                        this.OnReadChildNode(child_node, stxd_context);
                        break;
                }
            }
            #endregion

            // 解析後処理
            this.OnAfterParse(stxd_context);
        }

        /// <summary>
        /// XmlNode に変換します．
        /// </summary>
        /// <param name="doc">XmlDocument オブジェクト．</param>
        /// <param name="name">ノード名．</param>
        /// <remarks>
        /// This code is generated automatically. You can improve
        /// behavior customizing this code.
        /// </remarks>
        public virtual XmlNode ToXmlNode(XmlDocument doc, string name)
        {
            // ノード名が確定していなければ theme-schema で作成
            if (name == null || name.Length < 1) { name = "theme-schema"; }

            // ドキュメントオブジェクトの確認
            XmlElement ownerNode;
            // With no document, a new one is made and the element becomes its root. With a given
            // document the element is created but not attached, and the caller must append it.
            if (doc == null)
            {
                doc = new XmlDocument();
                ownerNode = doc.CreateElement(name);
                doc.AppendChild(ownerNode);
            }
            else
            {
                ownerNode = doc.CreateElement(name);
            }

            // Unlike WriteTo, this path never calls OnAppendAttributes or OnAppendChildNodes, so
            // anything a subclass writes through those hooks appears only in WriteTo output.
            DomHelper.AddAttribute(ownerNode, "id", TypeConvert.ToString(this._id));

            foreach (Map child in this._maps)
            {
                ownerNode.AppendChild(child.ToXmlNode(doc, "map"));
            }
            return ownerNode;
        }

        /// <summary>
        /// XmlReader から XML 解析を行います．
        /// </summary>
        /// <param name="reader">XmlReader オブジェクトです．</param>
        /// <remarks>
        /// This code is generated automatically. You can improve
        /// behavior customizing this code.
        /// </remarks>
        public virtual void ReadFrom(XmlReader reader)
        {
            // ノードの確認
            if (reader == null) { throw new System.ArgumentNullException("reader"); }

            // リーダーに IsEmpty プロパティがあるか？
            // XmlReader にはこのプロパティがないので一時変数に滞避

            bool hasChild = !reader.IsEmptyElement;
            // Name and IsEmptyElement must be read before MoveToNextAttribute moves the reader
            // onto the attributes, where both describe the attribute instead of the element.
            string space = reader.Name;

            // 拡張用コンテキスト
            Hashtable stxd_context = new Hashtable();
            stxd_context["_NodeName"] = space;  // 現在のノード

            // 解析前処理
            this.OnBeforeParse(stxd_context);

            #region Read Attributes
            // 必須属性姿勢フラグ
            bool attr_id = false;

            // 属性の読み込み
            while (reader.MoveToNextAttribute())
            {
                switch (reader.Name)
                {
                    // id --> String
                    case "id":
                        this._id = reader.Value;
                        attr_id = true;	// 必須属性設定
                        break;
                    default:
                        // Default
                        this.OnReadAttribute(reader.Name, reader.Value, stxd_context);
                        break;
                }
            }

            // 必須属性の検査
            if (!attr_id) { throw StxdParsingException.CreateAbsenceOfAttribute(space, "id"); }
            #endregion

            #region Read Child Nodes
            // 子ノードの解析
            if (!hasChild)
            {
                // 解析後処理
                this.OnAfterParse(stxd_context);
                // An empty element such as <theme-schema id="a"/> has no end tag. Reading on from
                // here would consume the following sibling, so return now.
                return;
            }

            bool retainOnReadChild = false;
            // OnReadChildNode leaves the reader already on the next node; the default Skip moves
            // past the whole element. retainOnReadChild skips one Read so that node is not lost,
            // and an override must leave the reader in the same place.
            while (retainOnReadChild || reader.Read())
            {
                retainOnReadChild = false;
                // When Skip lands on this element's end tag, the retained pass stops the loop here
                // without another Read.
                if (reader.NodeType == XmlNodeType.EndElement) { break; }
                // Text, comments and whitespace are read past without any hook, unlike
                // FromXmlNode, which passes them to OnReadChildNode.
                if (reader.NodeType == XmlNodeType.Element)
                {

                    switch (reader.Name)
                    {
                        // map
                        case "map":
                            {
                                Map stxd_alm_maps = new Map(this._document, this);
                                stxd_alm_maps.ReadFrom(reader);
                                this._maps.Add(stxd_alm_maps);
                            }
                            break;
                        default:
                            this.OnReadChildNode(reader, stxd_context);
                            retainOnReadChild = true; // NextSibilings

                            break;
                    }
                }
            }
            #endregion

            // 解析後処理
            this.OnAfterParse(stxd_context);
        }

        /// <summary>
        /// XmlWriter への変換を行います．
        /// </summary>
        /// <param name="writer">XmlWriter オブジェクト．</param>
        /// <param name="name">ノード名．</param>
        /// <remarks>
        /// This code is generated automatically. You can improve
        /// behavior customizing this code.
        /// </remarks>
        public virtual void WriteTo(XmlWriter writer, string name)
        {
            // ノードの確認
            if (writer == null) { throw new ArgumentNullException("writer"); }

            // ノード名が確定していない場合の決定
            if (name == null || name.Length < 1) { name = "theme-schema"; }

            // スキーマの名間
            writer.WriteStartElement(name);
            // Attributes must be written before any child element. OnAppendAttributes therefore
            // runs after id and before the maps, and an override may only write attributes there.
            XmlWriterHelper.AddAttribute(writer, "id", TypeConvert.ToString(this._id));

            this.OnAppendAttributes(writer);

            foreach (Map child in this._maps)
            {
                child.WriteTo(writer, "map");
            }

            this.OnAppendChildNodes(writer);

            writer.WriteEndElement();
        }

        /// <summary>
        /// オブジェクトを表す文字列を返します．
        /// </summary>
        /// <returns>オブジェクトを表す文字列．</returns>
        public override string ToString()
        {
            // With no declaration and no indentation, the result is a single-line XML fragment.
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            XmlWriter writer = XmlWriter.Create(sb, settings);
            this.WriteTo(writer, null);
            // Close flushes the writer into sb, so it has to come before sb.ToString().
            writer.Close();
            return sb.ToString();
        }
        #region Overridable members
        /// <summary>
        /// 解析前に呼び出されます．
        /// </summary>
        /// <param name="context">解析コンテキスト．</param>
        protected virtual void OnBeforeParse(Hashtable context) {}

        /// <summary>
        /// 属性が見つかったときに呼び出されます．
        /// </summary>
        /// <param name="name">属性名．</param>
        /// <param name="value">値．</param>
        /// <param name="context">解析コンテキスト．</param>
        protected virtual void OnReadAttribute(string name, string value, Hashtable context) {}

        /// <summary>
        /// 未処理なノードが見つかったときに呼び出されます．
        /// </summary>
        /// <param name="node">現在見つかっているノード．</param>
        /// <param name="context">解析コンテキスト．</param>
        protected virtual void OnReadChildNode(XmlNode node, Hashtable context) {}

        /// <summary>
        /// 未処理なノードが見つかったときに呼び出されます．
        /// </summary>
        /// <param name="reader">現在見つかっているノード．</param>
        /// <param name="context">解析コンテキスト．</param>
        protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
        {
            // Skip moves past the unknown element and all its children, leaving the reader on the
            // next node. ReadFrom depends on that position.
            reader.Skip();	// for default
        }
        

        /// <summary>
        /// 解析後に呼び出されます．
        /// </summary>
        /// <param name="context">解析コンテキスト．</param>
        protected virtual void OnAfterParse(Hashtable context) {}

        /// <summary>
        /// 属性を追加するときに呼び出されます．
        /// </summary>
        /// <param name="writer">XmlWriter オブジェクト．</param>
        protected virtual void OnAppendAttributes(XmlWriter writer) {}

        /// <summary>
        /// 子ノードを追加するときに呼び出されます．
        /// </summary>
        /// <param name="writer">XmlWriter オブジェクト．</param>
        protected virtual void OnAppendChildNodes(XmlWriter writer) {}
        #endregion
    #endregion
    #endregion
    #endregion
        //-----------------------------------------------
        //	End of generated class.
        //-----------------------------------------------
}}
