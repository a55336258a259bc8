/*
 * XML-object classes that add only constructors forwarding to their base classes. AtomicTaskList
 * can be built empty, from an IXmlDocument, or from a document plus a parent node.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace VelleRa.XmlObject
{
    [Serializable]
    public class AtomicTaskList:AtomicTaskListBase
    {
        public AtomicTaskList()
            : base()
        {
        }

        public AtomicTaskList(IXmlDocument document)
            : base(document)
        {
        }

        public AtomicTaskList(IXmlDocument document, IXmlNode parent)
            : base(document, parent)
        {
        }
    }

    [Serializable]
    public class XmlNodeName:XmlNodeNameBase
    {
        public XmlNodeName()
            : base()
        {
        }
    }
}
