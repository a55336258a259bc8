using System;
using System.Xml.Schema;
using Kumaraji;
using Kumaraji.Xml;
using Kumaraji.Xml.Linq;
using Kumaraji.Xml.Schema;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.KeepAlive.Response
{
    #region Infomations
    /// <summary>
    /// Represents the <c>infomations</c> node.
    /// </summary>
    [Serializable()]
    public class Infomations : InfomationsBase
    {
        #region Instance
        // Constructor
        public Infomations() : base()
        {
        }
        // Constructor
        public Infomations(IXmlDocument document) : base(document)
        {
        }
        // Constructor
        public Infomations(IXmlDocument document, IXmlNode parent) : base(document, parent)
        {
        }
        #endregion

    }
    #endregion
}
