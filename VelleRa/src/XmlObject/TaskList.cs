/*
 * Concrete TaskList type. Its constructors only pass the document and the parent to TaskListBase,
 * which parses and writes the TaskItem children.
 */
using System;

namespace VelleRa.XmlObject
{
    using Kumaraji.Xml.Stxd;
    #region TaskList
    /// <summary>
    /// A subtype of <see cref="TaskListBase"/>.
    /// </summary>
    [Serializable]
    public class TaskList : TaskListBase
    {
        public TaskList() { }

        public TaskList(IXmlDocument document)
            : base(document) { }

        public TaskList(IXmlDocument document, IXmlNode parent)
            : base(document, parent)
        { }
    }

    #endregion
}
