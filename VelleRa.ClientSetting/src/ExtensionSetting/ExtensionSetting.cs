/*
 * Declares extension-setting node types for installed tools, the proxy setting and a proxy entry.
 * Each is a serializable subclass whose three constructors only forward the Stxd document and,
 * when given, the parent node to its base type, with no state of its own.
 */
using System;
using System.Xml;
using System.Windows.Forms;

using VelleRa.Base;
using VelleRa.Common;

namespace VelleRa.ExtensionSetting
{
    #region ExtensionSettingMgr 实现

    #region Tools
    /// <summary>
    /// 安装的工具 
    /// </summary>
    [Serializable]
    public class Tools : ToolsBase 
    {
        public Tools() 
        { 
        }

        public Tools(Kumaraji.Xml.Stxd.IXmlDocument document) : base(document) 
        { 
        }

        public Tools(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : base(document, parent) 
        { 
        }
	}
    #endregion

    #region Proxy
    [Serializable]
    public class ProxySetting : ProxySettingBase 
    {
        public ProxySetting() 
        { 
        }

        public ProxySetting(Kumaraji.Xml.Stxd.IXmlDocument document) : base(document) 
        { 
        }

        public ProxySetting(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : base(document, parent) 
        { 
        }
	}
    #endregion

	#region Proxy
	[Serializable]
    public class Proxy : ProxyBase 
    {
        /// <summary>
        /// Proxy and ProxySetting are separate types built the same way; all of their content comes
        /// from their base types.
        /// </summary>
        public Proxy() 
        { 
        }

        public Proxy(Kumaraji.Xml.Stxd.IXmlDocument document) : base(document) 
        { 
        }

        public Proxy(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : base(document, parent) 
        { 
        }
	}
	#endregion

    #endregion
}
