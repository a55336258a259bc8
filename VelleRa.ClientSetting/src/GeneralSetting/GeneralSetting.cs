/*
 * Declares general-setting types: a last-pages collection, the UI provider component, an ADSL
 * dial-up entry and an ADSL collection. None adds state or behaviour. The node types forward the
 * Stxd document and parent to their bases, and the two collections only add a public parameterless
 * constructor over their base classes.
 */
using System;
using System.Xml;
using System.Windows.Forms;

using VelleRa.Base;
using VelleRa.Common;

namespace VelleRa.GeneralSetting 
{
    #region GenernalSettingMgr

    [Serializable]
    public class LastPagesCollection : LastPagesCollectionBase 
    {
        public LastPagesCollection() { }
    }
    #endregion

    #region UiProvider
    /// <summary>
    /// UI提供者组件 
    /// </summary>
    [Serializable]
    public class UiProvider : UiProviderBase 
    {
        public UiProvider() 
        { 
        }

        public UiProvider(Kumaraji.Xml.Stxd.IXmlDocument document) : base(document) 
        { 
        }

        public UiProvider(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : base(document, parent) 
        { 
        }
    }
    #endregion

    #region Adsl
    /// <summary>
    /// Adsl拨号
    /// </summary>
    [Serializable]
    public class Adsl : AdslBase 
    {
        public Adsl() 
        { 
        }

        public Adsl(Kumaraji.Xml.Stxd.IXmlDocument document) : base(document) 
        { 
        }

        public Adsl(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : base(document, parent) 
        { 
        }
    }

    [Serializable]
    public class AdslCollection : AdslCollectionBase 
    {
        public AdslCollection() { }
    }

    #endregion

}
