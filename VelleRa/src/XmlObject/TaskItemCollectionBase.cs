using System;
using System.Collections.Generic;

namespace VelleRa.XmlObject
{
    using Kumaraji.Xml.Stxd;

    #region TaskItemCollectionBase
    /// <summary>
    /// A base type of <see cref="TaskItemCollection"/>.
    /// </summary>
    /// <remarks>
    ///<para> This is a code generated type. Generator: Stxd.NET</para>
    ///</remarks>
    [Serializable]
    public abstract class TaskItemCollectionBase : List<TaskItem>
    {
        /// <summary>
        /// A plain List of TaskItem with no null or duplicate checks. Items keep the order they
        /// were added in, which is document order when parsed.
        /// </summary>
        protected TaskItemCollectionBase() { }
    }
    #endregion
}
