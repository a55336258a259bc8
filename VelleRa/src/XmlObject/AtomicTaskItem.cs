/*
 * Concrete AtomicTaskItem type. Its constructors only forward the document and the parent, so all
 * XML reading and writing of its range attributes comes from AtomicTaskItemBase.
 */
using System;

namespace VelleRa.XmlObject
{
    using Kumaraji.Xml.Stxd;
    #region AtomicTaskItem
    /// <summary>
    /// A subtype of <see cref="AtomicTaskItemBase"/>.
    /// </summary>
    [Serializable]
    public class AtomicTaskItem : AtomicTaskItemBase
    {
        public AtomicTaskItem() { }

        public AtomicTaskItem(IXmlDocument document)
            : base(document) { }

        public AtomicTaskItem(IXmlDocument document, IXmlNode parent)
            : base(document, parent) { }

    }
    #endregion
}
