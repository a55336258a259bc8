/*
 * Concrete tool node that adds no members and only passes document and parent on to the ToolBase
 * constructors.
 */
using System;

using Kumaraji.Xml.Stxd;

namespace VelleRa.GaldeVel.Tool
{
    [Serializable]
    public class Tool : ToolBase
    {
        public Tool()
        {
        }

        public Tool(IXmlDocument document) : base(document)
        {
        }

        public Tool(IXmlDocument document, IXmlNode parent) : base(document, parent)
        {
        }
    }
}
