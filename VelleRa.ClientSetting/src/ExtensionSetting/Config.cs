using System;
using System.Text;
using System.Collections;
using System.Xml;
using Kumaraji.Xml.Stxd;
using VelleRa.Common;
using System.IO;
using System.Xml.Serialization;
using System.ComponentModel;

namespace VelleRa.ExtensionSetting
{
    //
    // 注：生成的源代码可能需要至少 .NET Framework 2.0 版。
    //   
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute("popup-blocker", IsNullable = false)]
    public class PopupBlocker : ExtensionSetting.PopupBlockerBase
    {

        public PopupBlocker()
        {
        }
        public PopupBlocker(IXmlDocument document) : base(document)
        {
        }
        public PopupBlocker(IXmlDocument document, IXmlNode parent) : base(document, parent)
        {
        }

    }

    //
    // 注：生成的源代码可能需要至少 .NET Framework 2.0 版。
    //   
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public abstract class PopupBlockerBase : Kumaraji.Xml.Stxd.IXmlNode
    {

        private Kumaraji.Xml.Stxd.IXmlDocument _document;
        private Kumaraji.Xml.Stxd.IXmlNode _parent;

        private bool _isPopupBlock = true;
        private bool _isBlockPlaySound = true;
        private bool _isUseBand = true;
        private string _popupLevel = "mid-level";
        private bool _isAllowHttps;
        private AllowUrl _allowUrl;

        public virtual Kumaraji.Xml.Stxd.IXmlDocument Document
        {
            get
            {
                return this._document;
            }
            set
            {
                this._document = value;
            }
        }
        public virtual Kumaraji.Xml.Stxd.IXmlNode Parent
        {
            get
            {
                return this._parent;
            }
            set
            {
                this._parent = value;
            }
        }
        public bool IsPopupBlock
        {
            get
            {
                return this._isPopupBlock;
            }
            set
            {
                this._isPopupBlock = value;
            }
        }
        public bool IsBlockPlaySound
        {
            get
            {
                return this._isBlockPlaySound;
            }
            set
            {
                this._isBlockPlaySound = value;
            }
        }
        public bool IsUseBand
        {
            get
            {
                return this._isUseBand;
            }
            set
            {
                this._isUseBand = value;
            }
        }
        public string PopupLevel
        {
            get
            {
                return this._popupLevel;
            }
            set
            {
                this._popupLevel = value;
            }
        }
        public bool IsAllowHttps
        {
            get
            {
                return this._isAllowHttps;
            }
            set
            {
                this._isAllowHttps = value;
            }
        }
        public AllowUrl AllowUrl
        {
            get
            {
                return this._allowUrl;
            }
            set
            {
                this._allowUrl = value;
            }
        }
        public PopupBlockerBase()
        {
        }
        public PopupBlockerBase(Kumaraji.Xml.Stxd.IXmlDocument document)
        {
            this._document = document;
        }
        public PopupBlockerBase(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent)
        {
            this._document = document;
            this._parent = parent;
        }
        public virtual void FromXmlNode(System.Xml.XmlNode node)
        {
            if (node == null) throw new System.ArgumentNullException("node");
            System.Collections.Hashtable context = new System.Collections.Hashtable();
            context["_NodeName"] = node.Name;
            this.OnBeforeParse(context);
            bool hasIsPopupBlock = false;
            bool hasIsBlockPlaySound = false;
            bool hasIsUseBand = false;
            bool hasPopupLevel = false;
            bool hasIsAllowHttps = false;
            foreach (System.Xml.XmlAttribute attribute in node.Attributes)
            {
                try
                {
                    switch (attribute.Name)
                    {
                        case "is-popup-block":
                            {
                                this._isPopupBlock = System.Boolean.Parse(attribute.Value);
                                hasIsPopupBlock = true;
                                break;
                            }
                        case "is-block-play-sound":
                            {
                                this._isBlockPlaySound = System.Boolean.Parse(attribute.Value);
                                hasIsBlockPlaySound = true;
                                break;
                            }
                        case "is-use-band":
                            {
                                this._isUseBand = System.Boolean.Parse(attribute.Value);
                                hasIsUseBand = true;
                                break;
                            }
                        case "popup-level":
                            {
                                this._popupLevel = attribute.Value;
                                hasPopupLevel = true;
                                break;
                            }
                        case "is-allow-https":
                            {
                                this._isAllowHttps = System.Boolean.Parse(attribute.Value);
                                hasIsAllowHttps = true;
                                break;
                            }
                        default:
                            {
                                this.OnReadAttribute(attribute.Name, attribute.Value, context);
                                break;
                            }
                    }
                }
                catch (System.Exception xcp)
                {
                    throw Kumaraji.Xml.Stxd.StxdParsingException.CreateInvalidAttribute(node.Name, attribute.Name, attribute.Value, xcp);
                }
            }
            if (!hasIsPopupBlock) throw Kumaraji.Xml.Stxd.StxdParsingException.CreateAbsenceOfAttribute(node.Name, "is-popup-block");
            if (!hasIsBlockPlaySound) throw Kumaraji.Xml.Stxd.StxdParsingException.CreateAbsenceOfAttribute(node.Name, "is-block-play-sound");
            if (!hasIsUseBand) throw Kumaraji.Xml.Stxd.StxdParsingException.CreateAbsenceOfAttribute(node.Name, "is-use-band");
            if (!hasPopupLevel) throw Kumaraji.Xml.Stxd.StxdParsingException.CreateAbsenceOfAttribute(node.Name, "popup-level");
            if (!hasIsAllowHttps) throw Kumaraji.Xml.Stxd.StxdParsingException.CreateAbsenceOfAttribute(node.Name, "is-allow-https");
            foreach (System.Xml.XmlNode child in node.ChildNodes)
            {
                switch (child.Name)
                {
                    case "allow-url":
                        {
                            this._allowUrl = new AllowUrl(this._document, this);
                            this._allowUrl.FromXmlNode(child);
                            break;
                        }
                    default:
                        {
                            this.OnReadChildNode(child, context);
                            break;
                        }
                }
            }
            this.OnAfterParse(context);
        }
        public virtual System.Xml.XmlNode ToXmlNode(System.Xml.XmlDocument doc, string name)
        {
            if (name == null || name.Length < 1) name = "popup-blocker";
            System.Xml.XmlElement node;
            if (doc == null)
            {
                doc = new System.Xml.XmlDocument();
                node = doc.CreateElement(name);
                doc.AppendChild(node);
            }
            else
            {
                node = doc.CreateElement(name);
            }
            Kumaraji.Xml.Stxd.DomHelper.AddAttribute(node, "is-popup-block", Kumaraji.Xml.Stxd.TypeConvert.ToString(this._isPopupBlock));
            Kumaraji.Xml.Stxd.DomHelper.AddAttribute(node, "is-block-play-sound", Kumaraji.Xml.Stxd.TypeConvert.ToString(this._isBlockPlaySound));
            Kumaraji.Xml.Stxd.DomHelper.AddAttribute(node, "is-use-band", Kumaraji.Xml.Stxd.TypeConvert.ToString(this._isUseBand));
            Kumaraji.Xml.Stxd.DomHelper.AddAttribute(node, "popup-level", Kumaraji.Xml.Stxd.TypeConvert.ToString(this._popupLevel));
            Kumaraji.Xml.Stxd.DomHelper.AddAttribute(node, "is-allow-https", Kumaraji.Xml.Stxd.TypeConvert.ToString(this._isAllowHttps));
            if (this._allowUrl != null)
                node.AppendChild(this._allowUrl.ToXmlNode(doc, "allow-url"));
            return node;
        }
        public virtual void ReadFrom(System.Xml.XmlReader reader)
        {
            if (reader == null) throw new System.ArgumentNullException("reader");
            bool isEmptyElement = reader.IsEmptyElement;
            string nodeName = reader.Name;
            System.Collections.Hashtable context = new System.Collections.Hashtable();
            context["_NodeName"] = nodeName;
            this.OnBeforeParse(context);
            bool hasIsPopupBlock = false;
            bool hasIsBlockPlaySound = false;
            bool hasIsUseBand = false;
            bool hasPopupLevel = false;
            bool hasIsAllowHttps = false;
            while (reader.MoveToNextAttribute())
            {
                try
                {
                    switch (reader.Name)
                    {
                        case "is-popup-block":
                            {
                                this._isPopupBlock = System.Boolean.Parse(reader.Value);
                                hasIsPopupBlock = true;
                                break;
                            }
                        case "is-block-play-sound":
                            {
                                this._isBlockPlaySound = System.Boolean.Parse(reader.Value);
                                hasIsBlockPlaySound = true;
                                break;
                            }
                        case "is-use-band":
                            {
                                this._isUseBand = System.Boolean.Parse(reader.Value);
                                hasIsUseBand = true;
                                break;
                            }
                        case "popup-level":
                            {
                                this._popupLevel = reader.Value;
                                hasPopupLevel = true;
                                break;
                            }
                        case "is-allow-https":
                            {
                                this._isAllowHttps = System.Boolean.Parse(reader.Value);
                                hasIsAllowHttps = true;
                                break;
                            }
                        default:
                            {
                                this.OnReadAttribute(reader.Name, reader.Value, context);
                                break;
                            }
                    }
                }
                catch (System.Exception xcp)
                {
                    throw Kumaraji.Xml.Stxd.StxdParsingException.CreateInvalidAttribute(nodeName, reader.Name, reader.Value, xcp);
                }
            }
            if (!hasIsPopupBlock) throw Kumaraji.Xml.Stxd.StxdParsingException.CreateAbsenceOfAttribute(nodeName, "is-popup-block");
            if (!hasIsBlockPlaySound) throw Kumaraji.Xml.Stxd.StxdParsingException.CreateAbsenceOfAttribute(nodeName, "is-block-play-sound");
            if (!hasIsUseBand) throw Kumaraji.Xml.Stxd.StxdParsingException.CreateAbsenceOfAttribute(nodeName, "is-use-band");
            if (!hasPopupLevel) throw Kumaraji.Xml.Stxd.StxdParsingException.CreateAbsenceOfAttribute(nodeName, "popup-level");
            if (!hasIsAllowHttps) throw Kumaraji.Xml.Stxd.StxdParsingException.CreateAbsenceOfAttribute(nodeName, "is-allow-https");
            if (isEmptyElement)
            {
                this.OnAfterParse(context);
                return;
            }
            bool needRead = false;
            while (needRead || reader.Read())
            {
                needRead = false;
                if (reader.NodeType == System.Xml.XmlNodeType.EndElement) break;
                if (reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case "allow-url":
                            {
                                this._allowUrl = new AllowUrl(this._document, this);
                                this._allowUrl.ReadFrom(reader);
                                break;
                            }
                        default:
                            {
                                this.OnReadChildNode(reader, context);
                                needRead = true;
                                break;
                            }
                    }
                }
            }
            this.OnAfterParse(context);
        }
        public virtual void WriteTo(System.Xml.XmlWriter writer, string name)
        {
            if (writer == null) throw new System.ArgumentNullException("writer");
            if (name == null || name.Length < 1) name = "popup-blocker";
            writer.WriteStartElement(name);
            Kumaraji.Xml.Stxd.XmlWriterHelper.AddAttribute(writer, "is-popup-block", Kumaraji.Xml.Stxd.TypeConvert.ToString(this._isPopupBlock));
            Kumaraji.Xml.Stxd.XmlWriterHelper.AddAttribute(writer, "is-block-play-sound", Kumaraji.Xml.Stxd.TypeConvert.ToString(this._isBlockPlaySound));
            Kumaraji.Xml.Stxd.XmlWriterHelper.AddAttribute(writer, "is-use-band", Kumaraji.Xml.Stxd.TypeConvert.ToString(this._isUseBand));
            Kumaraji.Xml.Stxd.XmlWriterHelper.AddAttribute(writer, "popup-level", Kumaraji.Xml.Stxd.TypeConvert.ToString(this._popupLevel));
            Kumaraji.Xml.Stxd.XmlWriterHelper.AddAttribute(writer, "is-allow-https", Kumaraji.Xml.Stxd.TypeConvert.ToString(this._isAllowHttps));
            this.OnAppendAttributes(writer);
            if (this._allowUrl != null)
                this._allowUrl.WriteTo(writer, "allow-url");
            this.OnAppendChildNodes(writer);
            writer.WriteEndElement();
        }
        public override string ToString()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(builder, settings);
            this.WriteTo(writer, null);
            writer.Close();
            return builder.ToString();
        }
        protected virtual void OnBeforeParse(System.Collections.Hashtable context)
        {
        }
        protected virtual void OnReadAttribute(string name, string value, System.Collections.Hashtable context)
        {
        }
        protected virtual void OnReadChildNode(System.Xml.XmlNode node, System.Collections.Hashtable context)
        {
        }
        protected virtual void OnReadChildNode(System.Xml.XmlReader reader, System.Collections.Hashtable context)
        {
            reader.Skip();
        }
        protected virtual void OnAfterParse(System.Collections.Hashtable context)
        {
        }
        protected virtual void OnAppendAttributes(System.Xml.XmlWriter writer)
        {
        }
        protected virtual void OnAppendChildNodes(System.Xml.XmlWriter writer)
        {
        }
    }
}
