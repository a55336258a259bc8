/*
 * Marks TaskItemCollection serializable and gives it a parameterless constructor passing to its
 * base.
 */
using System;
using VelleRa.XmlObject;
using Kumaraji.Xml.Stxd;

namespace VelleRa.XmlObject
{
    [Serializable]
    public class TaskItemCollection : TaskItemCollectionBase
    {
        public TaskItemCollection()
            : base()
        {
        }
    }
}
