using System;
using VelleRa.CustomSetting;
using Kumaraji.Xml.Stxd;

namespace VelleRa.CustomSetting
{
    /// <summary>
    /// Represents SideBarTools
    /// </summary>
    [Serializable()]
    public class SideBarTools : SideBarToolsBase
    {

        /// <summary>
        /// Initializes a new instance of the SideBarTools class
        /// </summary>
        public SideBarTools() : base()
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the SideBarTools class
        /// </summary>
        /// <param name="document">The xml document</param>
        public SideBarTools(IXmlDocument document) : base(document)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the SideBarTools class
        /// </summary>
        /// <param name="document">The xml document</param>
        /// <param name="parent">The parent node</param>
        public SideBarTools(IXmlDocument document, IXmlNode parent) : base(document, parent)
        {
        }
    }
}
