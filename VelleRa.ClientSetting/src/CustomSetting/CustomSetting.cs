/*
 * Declares a status-bar tool list, which is a plain List<StatusbarToolItem> reached through an
 * abstract base with a protected constructor. It also declares the Downloader node type, whose
 * constructors only forward the Stxd document and parent to DownloaderBase.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;

using VelleRa.Base; 
using VelleRa.Common;

namespace VelleRa.CustomSetting
{
    #region StatusbarToolItems
    
    [Serializable]
    public abstract class StatusbarToolItemCollectionBase : List<StatusbarToolItem>
    {
        protected StatusbarToolItemCollectionBase()
        {
        }
    }

	/// <summary>
	/// 状态栏工具列表
	/// </summary>
	[Serializable]
	public class StatusbarToolItemCollection : StatusbarToolItemCollectionBase
	{
		public StatusbarToolItemCollection()
		{
		}
	}


    #endregion

    #region Downloader

    /// <summary>
	/// 下载管理器
	/// </summary>
	[Serializable]
	public class Downloader : DownloaderBase
	{
		public Downloader()
		{
		}

		public Downloader(Kumaraji.Xml.Stxd.IXmlDocument document) : base(document)
		{
		}

		public Downloader(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : base(document, parent)
		{
		}
    }
    #endregion
}
