/*
 * Supplies the client's default settings as read-only properties, most of them fixed constants,
 * and every collection-valued property builds a new collection on each read, so callers may change
 * what they get. A few defaults come from other state: nickname URLs, short-cut keys and tool
 * lists are read from ClientSettingMgr and CustomSettingMgr of ClientConfigrationMgr.Instance,
 * mouse-move entries and browser keys are derived from enum members, and the side bar list is
 * fetched by sending a command through the PrimaryController passed to the constructor. Those
 * getters redo their work on every read.
 */
using System;
using System.Collections.Generic;
using VelleRa.ExtensionSetting;
using VelleRa.ApplySetting;
using VelleRa.GeneralSetting;
using VelleRa.CustomSetting;
using VelleRa.ClientSetting;
using VelleRa.Common;

namespace VelleRa
{
	public class DefaultSetting
	{
		/// <summary>
		/// Assigned only by the constructor and dereferenced only in SideBarShowTools.
		/// </summary>
		private PrimaryController _ctrller;

		public AdslCollection AdslUsersInfo
		{
			// A new, empty collection on every read; adding to it changes nothing held here.
			get { return new AdslCollection(); }
		}

		public bool IsClearRecordWhenExit
		{
			get { return false; }
		}

		public bool ClearCookiesWhenExit
		{
			get { return false; }
		}

		public bool ClearBrowserHistroyWhenExit
		{
			get { return false; }
		}

		public bool ClearSearchHistroyWhenExit
		{
			get { return false; }
		}

		public bool ClearInputWebAddressWhenExit
		{
			get { return false; }
		}

		public StartupTabsTypes StartUpPage
		{
			get { return StartupTabsTypes.InternetOptionTab; }
		}

		public bool AlwaysCheckDefaultExplorer
		{
			get { return true; }
		}

		public bool AutoDialUp
		{
			get { return false; }
		}

		public bool AutoDialUpAtStart
		{
			get { return false; }
		}

		public Language ClientLanguage
		{
			get { return Language.Chinese; }
		}

		public bool IsShowSideBar
		{
			get { return true; }
		}

		public bool ActiveToHide
		{
			get { return true; }
		}

		public string UIProviderName
		{
			get { return string.Empty; }
		}

		public string UIProviderType
		{
			get { return string.Empty; }
		}

		public bool ShowScriptErrorDialog
		{
			get { return false; }
		}

		public bool IsOverTimeAlert
		{
			get { return false; }
		}

		public TimeSpan OverTime
		{
			get { return TimeSpan.Zero; }
		}

		public string OverTimeAlertText
		{
			get { return "请注意休息！"; }
		}

		public bool ReplaceAlert
		{
			get { return false; }
		}

		public ProxyCollection ProxyList
		{
			get { return new ProxyCollection(); }
		}

		public ExcludeSitesCollection ProxyExcludeSideList
		{
			get { return new ExcludeSitesCollection(); }
		}

		public bool LocalHostWithoutProxy
		{
			get { return true; }
		}

		public bool IsPopupBlock
		{
			get { return true; }
		}

		public AllowCollection AllowUrlList
		{
			get { return new AllowCollection(); }
		}

		public bool IsAllowHttps
		{
			get { return true; }
		}

		public bool IsBlockPlaySound
		{
			get { return true; }
		}

		public bool IsUseBand
		{
			get { return true; }
		}

		public PopupBlockLevel PopupLevel
		{
			get { return PopupBlockLevel.MidLevel; }
		}

		public PakeCollection UrlNickName
		{
			get
			{
				PakeCollection pakes = new PakeCollection();
				DefaultNickNameItemCollection DefaultPakes;
				// Each default nickname item becomes a Pake whose Name is the item's Name and
				// whose Value is its Url, in the stored order.
				DefaultPakes = ClientConfigrationMgr.Instance.ClientSettingMgr.DefaultNickNameList;
				foreach (DefaultNickNameItem item in DefaultPakes)
				{
					Pake pake = new Pake();
					pake.Name = item.Name;
					pake.Value = item.Url;
					pakes.Add(pake);
				}
				return pakes;
			}
		}

		public OutSideToolCollection ClientToolsList
		{
			get { return new OutSideToolCollection(); }
		}

		public bool ActivationNew
		{
			get { return true; }
		}

		public bool OpenInputAtNew
		{
			get { return true; }
		}

		public OpenNewLink OpenLinkPosition
		{
			get { return OpenNewLink.CurrentTab; }
		}

		public int MaxPageCount
		{
			get { return 150; }
		}

		public bool MouseMoveControlActivation
		{
			get { return false; }
		}

		public bool MouseMoveControlNewPage
		{
			get { return false; }
		}

		public int NewPageZoomPercent
		{
			get { return 100; }
		}

		public bool IsFixedPicturePosition
		{
			get { return false; }
		}

		public string PictureSavePath
		{
			// Resolved through Environment.GetFolderPath on each read, so it follows the current
			// user's My Pictures folder.
			get { return Environment.GetFolderPath(Environment.SpecialFolder.MyPictures); }
		}

		public PictureForm PictureSaveForm
		{
			get { return PictureForm.JPG; }
		}
		/// <summary>
		/// 是否采用下载程序来下载图片
		/// </summary>
		public bool UseEnhancedDownloader
		{
			get { return false; }

		}
		/// <summary>
		/// 当前使用的搜索引擎
		/// </summary>
		public string CurrentSearchEngine
		{
			get { return "Baidu"; }
		}

		public bool AutoSearchRss
		{
			get { return true; }
		}

		public int RssAutoSearchInterval
		{
			// Matches the first choice listed by RssAutoSearchIntervalTimeSpan.
			get { return 30; }
		}

		public List<int> RssAutoSearchIntervalTimeSpan
		{
			get
			{
				// A fresh list of the six offered choices in ascending order, from 30 to 720.
				List<int> fre = new List<int>();
				fre.Add(30);
				fre.Add(60);
				fre.Add(120);
				fre.Add(240);
				fre.Add(480);
				fre.Add(720);
				return fre;
			}
		}

		public bool IsShowMenuBar
		{
			get { return true; }
		}

		public bool IsShowMainToolBar
		{
			get { return true; }
		}

		public bool IsShowFavoriteBar
		{
			get { return true; }
		}

		public bool IsShowBrowserToolBar
		{
			get { return true; }
		}

		public bool IsShowStatusBar
		{
			get { return true; }
		}

		public List<StatusbarToolItem> StatusBarShowTools
		{
			get
			{
				List<StatusbarToolItem> tsi = new List<StatusbarToolItem>();
				// Forced entries from the custom settings come first, in their stored order; the
				// list holds those configured objects themselves rather than new items.
				foreach (StatusbarToolItem item in ClientConfigrationMgr.Instance.CustomSettingMgr.StatusBarShowTools)
				{
					if (item.ForceDisplay)
					{
						tsi.Add(item);
					}
				}
				foreach (ClientTools ct in ClientInsideTools.StatusBarClientTools)
				{
					// Looks for an already listed entry carrying this built-in tool's Id.
					bool isAdd = false;
					foreach (StatusbarToolItem item in tsi)
					{
						if (item.Id == ct.Id)
						{
							isAdd = true;
							break;
						}
					}
					if (isAdd)
					{
						break;
					}

					// A built-in tool is added as a non-forced ClientTool entry whose Name is the
					// tool's Text.
					StatusbarToolItem item1 = new StatusbarToolItem();
					item1.ForceDisplay = false;
					item1.ForceSeq = false;
					item1.Id = ct.Id;
					item1.Name = ct.Text;
					item1.Type = StatusbarToolItemType.ClientTool;
					tsi.Add(item1);
				}
				return tsi;
			}
		}

		public List<ToolbarToolItem> ToolBarShowTools
		{
			get
			{
				List<ToolbarToolItem> tsi = new List<ToolbarToolItem>();
				// Same scheme as StatusBarShowTools: forced configured toolbar entries first, then
				// built-in toolbar tools.
				foreach (ToolbarToolItem item in ClientConfigrationMgr.Instance.CustomSettingMgr.ToolBarShowTools)
				{
					if (item.ForceDisplay)
					{
						tsi.Add(item);
					}
				}
				foreach (ClientTools ct in ClientInsideTools.ToolBarClientTools)
				{
					bool isAdd = false;
					foreach (ToolbarToolItem item in tsi)
					{
						if (item.Id == ct.Id)
						{
							isAdd = true;
							break;
						}
					}
					if (isAdd)
					{
						break;
					}
					ToolbarToolItem item1 = new ToolbarToolItem();
					item1.ForceDisplay = false;
					item1.ForceSeq = false;
					item1.Id = ct.Id;
					item1.Name = ct.Text;
					// Type is an int on this item, so the enum member is cast.
					item1.Type = (int)ToolbarToolType.ClientTools;
					tsi.Add(item1);
				}
				return tsi;
			}
		}

		public List<SideBarToolItem> SideBarShowTools
		{
			get
			{
				List<SideBarToolItem> sideTools = new List<SideBarToolItem>();
				// Sends command 4002u with empty arguments through the controller and, after Send
				// returns, reads the list stored under "tablist" in the command's data.
				AppCommand appcommand = new AppCommand(this, 4002u, AppCommandArgs.Empty);

				_ctrller.Send(appcommand);

				List<BaseSideTabInfo> tablist = (List<BaseSideTabInfo>)(appcommand.GetData("tablist"));
				foreach (BaseSideTabInfo baseSidebarTab in tablist)
				{
					SideBarToolItem baseSideTool = new SideBarToolItem();

					baseSideTool.ForceDisplay = baseSidebarTab.ForceDisplay;
					baseSideTool.ForceSeq = baseSidebarTab.ForceSeq;
					baseSideTool.Id = baseSidebarTab.Id;
					baseSideTool.Name = baseSidebarTab.Text;
					// Tabs with ForceSeq are inserted at their index in tablist, the others
					// appended; e.g. tablist [A, B] with only B forced gives A at 0, then B
					// inserted at IndexOf(B) = 1, so [A, B].
					if (baseSidebarTab.ForceSeq)
					{
						sideTools.Insert(tablist.IndexOf(baseSidebarTab), baseSideTool);
					}
					else
					{
						sideTools.Add(baseSideTool);
					}
				}

				return sideTools;
			}
		}

		public int UserSettingDefaultVersion
		{
			get { return -1; }

		}

		public bool PromptWhenExit
		{
			get { return true; }

		}

		public bool PromptWhenCloseAllTabs
		{
			get { return true; }

		}

		public bool PromptWhenDisConnected
		{
			get { return true; }

		}
		#region DataRoam
		public bool UseDataRoam
		{
			get { return false; }
		}
		public bool IsFavoriteRoam
		{
			get { return false; }
		}

		public bool IsRssRoam
		{
			get { return false; }
		}

		public bool IsUserSettingRoam
		{
			get { return false; }
		}
		#endregion
		#region MouseMove
		public bool UseMouseMove
		{
			get { return false; }
		}

		public MouseMoveCollection MouseMoveUseableList
		{
			get 
			{
				MouseMoveCollection dm = new MouseMoveCollection();
				// One disabled entry per MouseMoveAct member with an empty Function; GetNames and
				// GetValues share one order, so Index is the member's position and the first name
				// gets Index 0.
				string[] names=Enum.GetNames(typeof(MouseMoveAct));
				for (int i = 0; i < Enum.GetValues(typeof(MouseMoveAct)).Length ; i++)
				{
					MouseMove m = new MouseMove();
					m.Function = string.Empty;
					m.Index = i;
					m.Name = names[i];
					m.Value = false;
					dm.Add(m);
				}
					return dm; 
			}
		}
		#endregion
		#region ShortCut Keys
		public KeyCollection ShortCutKeyList
		{
			get
			{
				KeyCollection keys = new KeyCollection();
				DefaultShortKeyCollection DefaultKeys;
				// Each default key becomes a Key with Name from KeyName and Value from KeyValue,
				// in stored order.
				DefaultKeys = ClientConfigrationMgr.Instance.ClientSettingMgr.DefaultShortCutKey;
				foreach (DefaultShortKey item in DefaultKeys)
				{
					Key key = new Key();
					key.Name = item.KeyName;
					key.Value = item.KeyValue;
					keys.Add(key);
				}
				return keys;

			}
		}
		public	Dictionary<string,string> BrowserShortCutKeyList
		{
			get
			{
				Dictionary<string, string> keyDic = new Dictionary<string, string>();
				DefaultNickNameItemCollection DefaultPakes;
				DefaultPakes = ClientConfigrationMgr.Instance.ClientSettingMgr.DefaultNickNameList;
				// Only the count of BrowserShortCutKeyEnum names is used: entry i gets key
				// "1+0+0+" followed by 49+i and the Url of the i-th default nickname item, so i =
				// 0 gives "1+0+0+49" and i = 2 gives "1+0+0+51".
				string[] names = Enum.GetNames(typeof(BrowserShortCutKeyEnum));
				for(int i=0;i<names.Length;i++)
				{
				int num=49+i;
				keyDic.Add("1+0+0+"+num.ToString(),DefaultPakes[i].Url);
				}
				return keyDic;
			}
		}
		public Dictionary<string, string> SystemShortCutKeyList
		{
			get
			{
				Dictionary<string, string> keyDic = new Dictionary<string, string>();
				// Fixed table from four-part key strings of the same "a+b+c+n" form to Chinese
				// action labels, rebuilt as a new dictionary on every read.
				keyDic.Add("0+0+0+38", "页面向上滚动");
				keyDic.Add("0+0+0+33", "向上翻页");
				keyDic.Add("0+0+0+34", "向下滚动");
				keyDic.Add("1+0+0+40", "向下翻页");
				keyDic.Add("1+0+0+90", "撤销");
				keyDic.Add("1+0+0+88", "剪切");

				keyDic.Add("1+0+0+67", "复制");
				keyDic.Add("1+0+0+86", "粘贴");
				keyDic.Add("1+0+0+70", "查找");
				keyDic.Add("1+0+0+80", "打印");
				keyDic.Add("0+0+0+116", "刷新");
				keyDic.Add("1+0+0+116", "强制刷新");
				keyDic.Add("0+1+0+37", "后退");
				keyDic.Add("0+1+0+39", "前进");
				keyDic.Add("0+0+0+36", "首页");
				keyDic.Add("0+0+0+35", "转到尾部");
				return keyDic;
			}
		}
		#endregion
		/// <summary>
		/// Stores the controller for later SideBarShowTools reads; no other property here depends
		/// on it.
		/// </summary>
		public DefaultSetting(PrimaryController ctrller)
		{
			_ctrller = ctrller;
		}
	}
}
