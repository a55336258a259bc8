/*
 * Concrete item type that adds nothing to ItemBase; each constructor forwards its document and
 * parent to the matching base constructor.
 */
using System;

namespace Brinovik.Platform.Share.GaldeVel.GetFunctions.Response
{
    [Serializable]
    public class Item: ItemBase
    {
        #region Item Ç÷ÇÃà⁄çsèàóù

        public Item()
            : base()
        {
        }

        public Item(Kumaraji.Xml.Stxd.IXmlDocument document)
            : base(document)
        {
        }

        public Item(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent)
            : base(document, parent)
        {
        }
       #endregion
    }
}
