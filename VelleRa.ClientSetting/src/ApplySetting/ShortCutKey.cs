/*
 * Declares ShortCutKey, a shortcut-key binding type whose three constructors only pass the Stxd
 * document and parent node to ShortCutKeyBase.
 */
using System;
using System.Xml;
using System.Windows.Forms;

using VelleRa.Common;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ApplySetting
{
    #region ShortCutKey
    /// <summary>
	/// 快捷键绑定类
	/// </summary>
	[Serializable]
	public class ShortCutKey : ShortCutKeyBase 
	{
		public ShortCutKey() 
		{ 
		}

		public ShortCutKey(Kumaraji.Xml.Stxd.IXmlDocument document) : base(document) 
		{ 
		}

		public ShortCutKey(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : base(document, parent) 
		{ 
		}
	}
    #endregion
}
