using System;
using Kumaraji.Xml.Stxd;

namespace SolsaVio.Xml
{
    /// <summary>
    /// A schema entry of meta.fct (the "meta" element); all of its state is in SchemaMetaBase.
    /// </summary>
    [Serializable]
    public class SchemaMeta : SchemaMetaBase
    {
        public SchemaMeta() : base() { }
        public SchemaMeta(IXmlDocument document) : base(document) { }
        public SchemaMeta(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
    }
}
