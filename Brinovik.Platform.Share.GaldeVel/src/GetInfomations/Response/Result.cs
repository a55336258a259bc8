/*
 * Concrete result type with no members of its own; the parameterless constructor makes the object
 * its own document, and the others forward document and parent to ResultBase.
 */
using System;

namespace Brinovik.Platform.Share.GaldeVel.GetInfomations.Response
{
    [Serializable]
    public class Result : ResultBase
    {
        #region Result Ç÷ÇÃà⁄çsèàóù
        public Result()
            : base()
        {
        }

        public Result(Kumaraji.Xml.Stxd.IXmlDocument document)
            : base(document)
        {
        }

        public Result(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent)
            : base(document, parent)
        {
        }
        #endregion

    }
}
