/*
 * Concrete subclass of SystemConfigBase adding no members; its three constructors pass nothing, a
 * document, or a document and parent node to the base.
 */
using Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response;
using Kumaraji.Xml.Stxd;
using System;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
    [Serializable]
    public class SystemConfig : SystemConfigBase
    {
        public SystemConfig()
            : base()
        {
        }

        public SystemConfig(IXmlDocument document)
            : base(document)
        {
        }

        public SystemConfig(IXmlDocument document, IXmlNode parent)
            : base(document, parent)
        {
        }
    }
}
