using System;
using System.Text;
using System.Collections;
using System.Xml;
using Kumaraji.Xml.Stxd;
using VelleRa.Common;
using System.IO;
using System.Xml.Serialization;
using System.ComponentModel;

namespace VelleRa.GeneralSetting
{
    //
    // 注：生成的源代码可能需要至少 .NET Framework 2.0 版。
    //  
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute("page", IsNullable = false)]
    public class Page : GeneralSetting.PageBase
    {

        public Page()
        {
        }
        public Page(IXmlDocument document) : base(document)
        {
        }
        public Page(IXmlDocument document, IXmlNode parent) : base(document, parent)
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
    public abstract class PageBase : Kumaraji.Xml.Stxd.IXmlNode
    {

        private Kumaraji.Xml.Stxd.IXmlDocument _document;
        private Kumaraji.Xml.Stxd.IXmlNode _parent;
        private string _url;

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
        public string Url
        {
            get
            {
                return this._url;
            }
            set
            {
                this._url = value;
            }
        }
        public PageBase()
        {
        }
        public PageBase(Kumaraji.Xml.Stxd.IXmlDocument document)
        {
            this._document = document;
        }
        public PageBase(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent)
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
            bool hasUrl = false;
            foreach (System.Xml.XmlAttribute attribute in node.Attributes)
            {
                switch (attribute.Name)
                {
                    case "url":
                        {
                            this._url = attribute.Value;
                            hasUrl = true;
                            break;
                        }
                    default:
                        {
                            this.OnReadAttribute(attribute.Name, attribute.Value, context);
                            break;
                        }
                }
            }
            if (!hasUrl) throw Kumaraji.Xml.Stxd.StxdParsingException.CreateAbsenceOfAttribute(node.Name, "url");
            foreach (System.Xml.XmlNode child in node.ChildNodes)
            {
                switch (child.Name)
                {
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
            if (name == null || name.Length < 1) name = "page";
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
            Kumaraji.Xml.Stxd.DomHelper.AddAttribute(node, "url", Kumaraji.Xml.Stxd.TypeConvert.ToString(this._url));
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
            bool hasUrl = false;
            while (reader.MoveToNextAttribute())
            {
                switch (reader.Name)
                {
                    case "url":
                        {
                            this._url = reader.Value;
                            hasUrl = true;
                            break;
                        }
                    default:
                        {
                            this.OnReadAttribute(reader.Name, reader.Value, context);
                            break;
                        }
                }
            }
            if (!hasUrl) throw Kumaraji.Xml.Stxd.StxdParsingException.CreateAbsenceOfAttribute(nodeName, "url");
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
            if (name == null || name.Length < 1) name = "page";
            writer.WriteStartElement(name);
            Kumaraji.Xml.Stxd.XmlWriterHelper.AddAttribute(writer, "url", Kumaraji.Xml.Stxd.TypeConvert.ToString(this._url));
            this.OnAppendAttributes(writer);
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
