/*
 * Declares the client-setting node types: default drop-down nickname, default shortcut manager,
 * default shortcut key, ADSL edition and CncmaxIm. Each is a serializable subclass whose
 * constructors only forward the Stxd document and parent node to its base type; none adds fields
 * or behaviour. The parameterless constructors pass nothing, so document and parent keep whatever
 * defaults the base types give them.
 */
using System;
using System.Xml;
using System.Windows.Forms;

using VelleRa.Base;

using VelleRa.Common;

namespace VelleRa.ClientSetting
{
    #region DefaultUrlNickName
    /// <summary>
	/// 默认下拉框
	/// </summary>
	[Serializable]
	public class DefaultUrlNickName : DefaultUrlNickNameBase
	{
		public DefaultUrlNickName()
		{
		}

		/// <summary>
		/// Used when the owning document is known but the parent is not; the base type stores what
		/// it receives.
		/// </summary>
		public DefaultUrlNickName(Kumaraji.Xml.Stxd.IXmlDocument document) : base(document)
		{
		}

		public DefaultUrlNickName(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : base(document, parent)
		{
		}
    }
    #endregion

    #region DefaultShortKey
    /// <summary>
	/// 默认快捷键管理器
	/// </summary>
	[Serializable]
	public class DefaultShortKey : DefaultShortKeyBase
	{
		public DefaultShortKey()
		{
		}

		public DefaultShortKey(Kumaraji.Xml.Stxd.IXmlDocument document) : base(document)
		{
		}

		public DefaultShortKey(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : base(document, parent)
		{
		}
    }
    #endregion

    #region DefaultShortCutKey
    /// <summary>
	/// 默认快捷键
	/// </summary>
	[Serializable]
	public class DefaultShortCutKey : DefaultShortCutKeyBase
	{
		public DefaultShortCutKey()
		{
		}

		public DefaultShortCutKey(Kumaraji.Xml.Stxd.IXmlDocument document) : base(document)
		{
		}

		public DefaultShortCutKey(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : base(document, parent)
		{
		}
    }
    #endregion

    #region Adsl
    /// <summary>
    /// Adsl
    /// </summary>
    [Serializable]
    public class AdslEdition : AdslEditionBase
    {
        public AdslEdition()
        {
        }

        public AdslEdition(Kumaraji.Xml.Stxd.IXmlDocument document)
            : base(document)
        {
        }

        public AdslEdition(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent)
            : base(document, parent)
        {
        }
    }
    #endregion

    #region CncmaxIm
	/// <summary>
    /// 超级话务通设置
	/// </summary>
	[Serializable]
	public class CncmaxIm : CncmaxImBase
	{
		public CncmaxIm()
		{
		}

		public CncmaxIm(Kumaraji.Xml.Stxd.IXmlDocument document) : base(document)
		{
		}

		public CncmaxIm(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : base(document, parent)
		{
		}
	}
    #endregion
}
