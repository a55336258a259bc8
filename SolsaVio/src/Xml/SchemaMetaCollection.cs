/*
 * Serializable list types of SchemaMeta that add no members beyond List<SchemaMeta>.
 */
using System;
using System.Collections.Generic;
using Kumaraji.Xml.Stxd;

namespace SolsaVio.Xml 
{
    [Serializable]
    public abstract class SchemaMetaCollectionBase : List<SchemaMeta> { }
    [Serializable]
    public class SchemaMetaCollection : SchemaMetaCollectionBase { }

}
