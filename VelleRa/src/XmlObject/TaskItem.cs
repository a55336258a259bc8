/*
 * Gives TaskItemBase's XML mapping a concrete class; the three constructors only pass the document
 * and parent through to the base class.
 */
using System;

namespace VelleRa.XmlObject
{
    using Kumaraji.Xml.Stxd;
    #region TaskItem
    /// <summary>
    /// A subtype of <see cref="TaskItemBase"/>.
    /// </summary>
    [Serializable]
    public class TaskItem : TaskItemBase
    {
        public TaskItem() { }

        public TaskItem(IXmlDocument document)
            : base(document) { }

        public TaskItem(IXmlDocument document, IXmlNode parent)
            : base(document, parent) { }
    }
    #endregion
}
