using System;

namespace VelleRa.XmlObject
{
    using Kumaraji.Xml.Stxd;
    #region XmlNodeAttr
    /// <summary>
    /// A subtype of <see cref="XmlNodeAttrBase"/>.
    /// </summary>
    [Serializable]
    public class XmlNodeAttr : XmlNodeAttrBase
    {
        /// <summary>
        /// Adds no members of its own.
        /// </summary>
        public XmlNodeAttr() { }
    }
    #endregion
}
