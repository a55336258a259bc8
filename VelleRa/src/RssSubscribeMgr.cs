/*
 * Handles the RSS commands and events for a single shared instance and keeps the subscription tree
 * in memory as _rssDoc. Initialize must run first, because it stores the controller, registers the
 * handlers, creates the RssIOAdapter and loads the document that every other member uses. Each
 * edit command changes _rssDoc, then calls OnRssDataChanged, which saves the tree through the
 * adapter and raises EVT_RssDataChanged with a RssDataChangePkg naming the operation. A
 * thread-pool timer and the check-update command both call RssIOAdapter.CheckUpdate for every feed
 * item. A logon change replaces the adapter, the document and the roaming helper.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Threading;

using VelleRa.Base;
using VelleRa.Common;

namespace VelleRa
{
    /// <summary>
    /// Rss订阅管理类
    /// </summary>
    public class RssSubscribeMgr : MarshalByRefObject, ICommandHandler, IEventHandler
    {
        /// <summary>
        /// Set only in Initialize. Events are raised and commands are sent through it.
        /// </summary>
        private PrimaryController _ctrller;
        // 双重锁定机制，避免生成两个实例
        private volatile static RssSubscribeMgr _rssSubscribeMgr;
        // 读取文档的锁对象
        private static object _synRoot = new object();

        // Rss订阅的所有文档
        private RssDocument _rssDoc = new RssDocument();
        /// <summary>
        /// Holds the adapter for the current user. Initialize creates it with an empty name, which
        /// selects the common data folder, and LogonUserChanged replaces it.
        /// </summary>
        private RssIOAdapter _rssIO;
        private RssRoaming _rssRoaming;
        private string _userName = string.Empty;        
        /// <summary>
        /// Stays null while automatic search is off at startup. Handle uses null to decide whether
        /// to create a timer or to change the existing one.
        /// </summary>
        private Timer _timer; // 检查更新的计时器

        #region Rss消息管理成员
        /// <summary>
        /// Rss订阅管理的单态对象
        /// </summary>
        public static RssSubscribeMgr Instance
        {
            get
            {
                // Double-checked locking. The field is volatile, so the outer test without a lock
                // sees a fully built instance, and the inner test under _synRoot stops two threads
                // from each creating one.
                if (_rssSubscribeMgr == null)
                {
                    lock (_synRoot)
                    {
                        if (_rssSubscribeMgr == null)
                        {
                            _rssSubscribeMgr = new RssSubscribeMgr();
                        }
                    }
                }
                return _rssSubscribeMgr;
            }
        }

        /// <summary>
        /// 当前的Rss订阅文档的版本
        /// </summary>
        internal int RssDocumentVersion
        {
            get
            {
                return _rssDoc.Version;
            }
            // Setting the version saves the whole document to disk at once, but no change event is
            // raised.
            set
            {
                _rssDoc.Version = value;
                _rssIO.SaveRssDocument(_rssDoc);
            }
        }

        /// <summary>
        /// 获取订阅的Rss文档
        /// </summary>
        /// <returns></returns>
        internal RssDocument GetRssDocument()
        {
            // Returns the live object rather than a copy, so changes made by the caller affect the
            // managed tree without being saved or announced.
            return _rssDoc;
        }

        /// <summary>
        /// 从磁盘上加载数据到订阅服务中
        /// </summary>
        internal void ReloadRssDocument()
        {
            ReloadRssDocument(_rssIO.LoadRssDocument());
        }

        /// <summary>
        /// 重新加载订阅
        /// </summary>
        /// <param name="rssDoc">Rss订阅的文档</param>
        internal void ReloadRssDocument(RssDocument rssDoc)
        {
            // Replaces the tree and announces it with ReloadData. Unlike OnRssDataChanged, this
            // path does not write the new document back to disk.
            _rssDoc = rssDoc;
            RssDataChangePkg rssDataPkg = new RssDataChangePkg();
            rssDataPkg.CommandType = RssDataChangeCmdType.ReloadData;
            rssDataPkg.Value = rssDoc;

            PushChangeData(rssDataPkg);
        }
        #endregion

        #region IModule 成员
        /// <summary>
        /// 模块初始化方法，用来注册命令和消息
        /// </summary>
        public void Initialize(PrimaryController Controller)
        {
            _ctrller = Controller;

            this.RegisterCmd();
            this.RegisterEvent();
            // _userName is still empty here, so the first load reads the shared subscription file
            // until a logon event switches users.
            _rssIO = new RssIOAdapter(_userName);
            _rssDoc = _rssIO.LoadRssDocument();

            InitCheckUpdateTimer();
        }

        /// <summary>
        /// 命令处理
        /// </summary>
        public void Excute(AppCommand appCmd)
        {
            try
            {
                // Each handler catches its own errors and writes its result into appCmd. For a
                // known ID the reply is therefore a "res", "title" or "rsshtmldoc" entry, and
                // unknown IDs complete with no data.
                switch (appCmd.CommandID)
                {
                    case XmlDef.CMD_RssCheckUpdate:
                        this.RssCheckUpdate(appCmd);
                        break;
                    case XmlDef.CMD_RssGetDocument:
                        appCmd.AddData("res", _rssDoc);
                        break;
                    case XmlDef.CMD_RssPreview:
                        this.OpenRssSubscribe(appCmd);
                        break;
                    case XmlDef.CMD_RssImport:
                        this.RssImport(appCmd);
                        break;
                    case XmlDef.CMD_RssExport:
                        this.RssExport(appCmd);
                        break;
                    case XmlDef.CMD_RssAdd:
                        this.AddRssSubscribe(appCmd);
                        break;
                    case XmlDef.CMD_RssEdit:
                        this.EditRssSubscribe(appCmd);
                        break;
                    case XmlDef.CMD_RssDelete:
                        this.DeleteRssSubscribe(appCmd);
                        break;
                    case XmlDef.CMD_RssMove:
                        this.MoveRssSubscribe(appCmd);
                        break;
                    default: break;
                }

                appCmd.Complete();
            }
            catch (Exception e)
            {
                BrinovikTrace.Error(e.ToString());
            }
        }
        #endregion

        #region IEventHandler 成员
        /// <summary>
        /// 消息处理
        /// </summary>
        public void Handle(AppEvent appEvent)
        {
            switch (appEvent.EventID)
            {
                case XmlDef.EVT_LogonUserChanged:
                    this.LogonUserChanged();
                    break;
                // After a configuration save, the timer is created if it does not exist yet, so
                // turning on automatic search takes effect without a restart.
                case XmlDef.EVT_AfterClientConfigSave:
                    {
                        if (_timer != null)
                        {
                            ChangeCheckUpdateParam();
                        }
                        else
                        {
                            InitCheckUpdateTimer();
                        }
                    }
                    break;
                // A settings change only adjusts a timer that already exists and never creates
                // one.
                case XmlDef.EVT_AfterCustomSettingChange:
                    {
                        if (_timer != null)
                        {
                            ChangeCheckUpdateParam();
                        }
                    }
                    break;
            }
        }
        #endregion

        #region
        /// <summary>
        /// 当前登陆用户改变了
        /// </summary>
        private void LogonUserChanged()
        {
            // Asks the controller for the current logon name synchronously, and reads the answer
            // from the command's "name" data after Send returns.
            AppCommand appCmd = new AppCommand(this, XmlDef.CMD_GetLogonUser, AppCommandArgs.Empty);
            _ctrller.Send(appCmd);
            string loginUser = (string)appCmd.GetData("name");
            // 如果用户未变，则不必进行切换
            if (loginUser != _userName)
            {
                RssDataChangePkg rssDataPkg = new RssDataChangePkg();
                _userName = loginUser;
                _rssIO = new RssIOAdapter(_userName);
                // The document just loaded is saved back through OnRssDataChanged, which also
                // raises a LoadData notification for the new user.
                _rssDoc = _rssIO.LoadRssDocument();
                rssDataPkg.CommandType = RssDataChangeCmdType.LoadData;
                rssDataPkg.Value = _rssDoc;

                this.OnRssDataChanged(rssDataPkg);
                // The previous user's roaming stops before any new roaming starts. After a logout
                // (empty name) none is started.
                if (_rssRoaming != null)
                {
                    _rssRoaming.Stop();
                }
                
                // 当前有用户登陆时
                if (!string.IsNullOrEmpty(_userName))
                {
                    _rssRoaming = new RssRoaming(_ctrller, _userName);
                    _rssRoaming.Start();
                }
            }
        }

        /// <summary>
        /// 初始化检查更新的时间对象
        /// </summary>
        private void InitCheckUpdateTimer()
        {
            if (ClientConfigrationMgr.Instance.CustomSettingMgr.AutoSearchRss)
            {
                // 同时启动更新
                long dueTime = 30 * 1000; // 30秒的延迟
                // The interval setting is in minutes. For example, 15 becomes 15 * 60 * 1000 =
                // 900000 ms, and the first check runs 30 seconds after start.
                long period = ClientConfigrationMgr.Instance.CustomSettingMgr.RssAutoSearchInterval * 60 * 1000L;

                _timer = new Timer(new TimerCallback(RssFeedUpdateThread), null, dueTime, period);
            }
        }
        
        /// <summary>
        /// 改变检查更新的配置参数
        /// </summary>
        private void ChangeCheckUpdateParam()
        {
            if (_timer != null)
            {
                // -1 is Timeout.Infinite, so turning automatic search off stops the timer without
                // disposing of it.
                long dueTime = -1;
                long period = -1;
                
                // 同时启动更新
                if (ClientConfigrationMgr.Instance.CustomSettingMgr.AutoSearchRss)
                {
                    // After a settings change, the first check waits a full interval rather than
                    // the 30-second startup delay.
                    dueTime = ClientConfigrationMgr.Instance.CustomSettingMgr.RssAutoSearchInterval * 60 * 1000L;
                    period = dueTime;
                    _timer.Change(dueTime, period);
                }
                else
                {
                    _timer.Change(dueTime, period);
                }
            }
        }

        /// <summary>
        /// 定时更新线程
        /// </summary>
        /// <param name="obj"></param>
        private void RssFeedUpdateThread(object obj)
        {
            try
            {
                // Runs on a thread-pool thread and reads _rssDoc while commands may be changing
                // it. An exception ends the pass and is logged at Info level, and the timer's next
                // tick tries again.
                foreach (RssItem item in _rssDoc)
                {
                    if (item.ItemType == RssItemType.Rss)
                    {
                        _rssIO.CheckUpdate(item.Url);
                    }
                }
            }
            catch (Exception e)
            {
                BrinovikTrace.Info(e.ToString());
            }
        }

        /// <summary>
        /// 注册命令
        /// </summary>
        private void RegisterCmd()
        {
            // This ID list has to match the cases in Excute. An ID that is not registered never
            // reaches the switch.
            _ctrller.RegisterCmdAsyncHandler(
                new uint[]{
                        XmlDef.CMD_RssGetDocument,
                        XmlDef.CMD_RssPreview,
                        XmlDef.CMD_RssImport,
                        XmlDef.CMD_RssExport,
                        XmlDef.CMD_RssAdd,
                        XmlDef.CMD_RssEdit,
                        XmlDef.CMD_RssDelete,
                        XmlDef.CMD_RssMove,
                        XmlDef.CMD_RssCheckUpdate
                }, this);
        }

        /// <summary>
        /// 注册消息
        /// </summary>
        private void RegisterEvent()
        {
            _ctrller.RegisterEventAsyncHandler(
                new uint[]{
                    XmlDef.EVT_LogonUserChanged,
                    XmlDef.EVT_AfterClientConfigSave,
                    XmlDef.EVT_AfterCustomSettingChange
                    }, this);
        }
        
        /// <summary>
        /// 当Rss数据发生改变后触发。
        /// </summary>
        /// <remarks>
        /// 1) 此方法用于保存Rss数据到磁盘；
        /// 2) 将向全局抛出一个XmlDef.EVT_RssDataChanged消息，订阅此消息的感兴趣的对象可以取出
        /// RssDataChangePkg.Document得到内存中Rss数据的对象。
        /// 比如，动态菜单管理，查找感兴趣的数据，相应自己的模块更新。
        /// </remarks>
        private void OnRssDataChanged(RssDataChangePkg dataPkg)
        {
            // 保存Rss数据
            _rssIO.SaveRssDocument(_rssDoc);
            this.PushChangeData(dataPkg);
        }

        /// <summary>
        /// Always attaches the current _rssDoc as Document, whatever the operation, so listeners
        /// can rebuild from the full tree. The package is sent under the "res" key.
        /// </summary>
        private void PushChangeData(RssDataChangePkg dataPkg)
        {
            dataPkg.Document = _rssDoc;
            AppEventArgs eventArgs = new AppEventArgs();
            eventArgs.AddData("res", dataPkg);
            AppEvent appEvent = new AppEvent(this, XmlDef.EVT_RssDataChanged, eventArgs);
            _ctrller.Raise(appEvent);
        }

        /// <summary>
        /// 更新指定的RSS订阅
        /// </summary>
        private void RssCheckUpdate(AppCommand appCmd)
        {
            string Key = string.Empty;
            // The "key" argument is optional. Without it, or with an empty value, every feed is
            // checked.
            if (appCmd.TestArgumentsData("key"))
            {
                Key = (string)appCmd.Arguments.GetData("key");
            }

            // 更新指定Rss节点的信息
            if (!string.IsNullOrEmpty(Key))
            {
                RssItem rssNode = _rssDoc.Find(Key);
                // An unknown key, or a key that names a folder, does nothing.
                if (rssNode != null && rssNode.ItemType == RssItemType.Rss)
                {
                    _rssIO.CheckUpdate(rssNode.Url);
                }
            }
            else // 更新所有Rss节点的信息
            {
                foreach (RssItem rssNode in _rssDoc)
                {
                    if (rssNode.ItemType == RssItemType.Rss)
                    {
                        _rssIO.CheckUpdate(rssNode.Url);
                    }
                }
            }
        }

        /// <summary>
        /// 打开指定的Rss订阅
        /// </summary>
        /// <param name="appCmd"></param>
        private void OpenRssSubscribe(AppCommand appCmd)
        {
            string rssHtmlDoc = string.Empty;
            string title = string.Empty;
            try
            {
                // The "discover" flag only needs to be present. It suppresses the error page and
                // is passed to the HTML formatter.
                bool isDiscover = appCmd.TestArgumentsData("discover");

                string url = (string)appCmd.Arguments.GetData("url");
                XmlDocument rssDoc = _rssIO.GetRssFeedInfo(url);
                if (rssDoc == null)
                {
                    if (!isDiscover)
                    {
                        rssHtmlDoc = string.Format("<html><head><title>加载Rss出错</title></head><body>未能加载Rss feed: {0}！</body></html>", System.Net.WebUtility.HtmlEncode(url));
                    }
                }
                else
                {
                    XmlNamespaceManager nsmgr = null;
                    string xpath = @"rss/channel/title";
                    // A root element named "feed" (compared in lower case) is treated as Atom. Its
                    // title is selected through the namespace given in the root's xmlns attribute,
                    // and if that attribute is missing the lookup throws and both results stay
                    // empty.
                    if (rssDoc.DocumentElement.Name.ToLower() == @"feed")
                    {
                        NameTable nt = new NameTable();
                        nsmgr = new XmlNamespaceManager(nt);
                        nsmgr.AddNamespace("atom", rssDoc.DocumentElement.Attributes["xmlns"].Value);
                        xpath = "atom:feed/atom:title";
                    }
                    title = rssDoc.SelectSingleNode(xpath, nsmgr).InnerText;
                    rssHtmlDoc = RssFormatter.FormatRssToHtml(rssDoc, isDiscover);
                }
            }
            catch (Exception e)
            {
                BrinovikTrace.Error(e.ToString());
            }
            
            // Both keys are always set, so callers get empty strings after a failure instead of
            // missing data.
            appCmd.AddData("title", title);
            appCmd.AddData("rsshtmldoc", rssHtmlDoc);
        }

        /// <summary>
        /// 导入Rss订阅
        /// </summary>
        /// <param name="appCmd">命令对象</param>
        private void RssImport(AppCommand appCmd)
        {
            // 返回是否成功
            string result = "0";
            try
            {
                string filePath = (string)appCmd.Arguments.GetData("filePath");
                string parentKey = (string)appCmd.Arguments.GetData("key");

                XmlDocument opmlDoc = new XmlDocument();
                opmlDoc.XmlResolver = null;
                opmlDoc.Load(filePath);
                // The OPML file is converted to the subscription XML format, and each child of the
                // converted root becomes a new RssItem.
                XmlDocument rssDoc = RssFormatter.FormatOpmlToRssDocument(opmlDoc);

                RssDataChangePkg rssDataPkg = new RssDataChangePkg();
                rssDataPkg.CommandType = RssDataChangeCmdType.ImportData;

                List<RssItem> items = new List<RssItem>();
                // 文档根节点添加
                if (string.IsNullOrEmpty(parentKey))
                {
                    foreach (XmlNode cNode in rssDoc.DocumentElement.ChildNodes)
                    {
                        RssItem rssItem = _rssDoc.CreateRssItem();
                        rssItem.LoadItem(cNode);
                        _rssDoc.AppendChild(rssItem);

                        items.Add(rssItem);
                    }
                }
                else // 指定父节点添加
                {
                    // An unknown parent key returns null, so the first AppendChild throws before
                    // anything is added, and the result stays "0".
                    RssItem parentRssItem = _rssDoc.Find(parentKey);
                    foreach (XmlNode cNode in rssDoc.DocumentElement.ChildNodes)
                    {
                        RssItem item = _rssDoc.CreateRssItem();
                        item.LoadItem(cNode);
                        parentRssItem.AppendChild(item);

                        items.Add(item);
                    }

                    rssDataPkg.OperItem = parentRssItem;
                }
                // Value holds the list of new items, and OperItem is the parent, or stays unset
                // for an import at the root.
                rssDataPkg.Value = items;
            
                this.OnRssDataChanged(rssDataPkg);

                result = "1";
            }
            catch (Exception e)
            {
                BrinovikTrace.Error(e.ToString());
            }

            appCmd.AddData("res", result);
        }

        /// <summary>
        /// 导出Rss订阅
        /// </summary>
        /// <param name="appCmd">命令对象</param>
        private void RssExport(AppCommand appCmd)
        {
            // 返回是否成功
            string result = "0";
            try
            {
                string dest = (string)appCmd.Arguments.GetData("dest");
                string parentKey = (string)appCmd.Arguments.GetData("key");
                
                XmlDocument rssExpDoc = null;
                // 当前文档根节点
                if (string.IsNullOrEmpty(parentKey))
                {
                    rssExpDoc = new XmlDocument();
                    // Reparsing OuterXml gives the formatter a standalone copy of the whole tree
                    // or of one subtree, so _rssDoc is not touched by the export.
                    rssExpDoc.LoadXml(_rssDoc.OuterXml);
                }
                else // 指定父节点
                {
                    RssItem item = _rssDoc.Find(parentKey);
                    if (item != null)
                    {
                        rssExpDoc = new XmlDocument();
                        rssExpDoc.LoadXml(item.OuterXml);
                    }
                }

                // An unknown key leaves rssExpDoc null, so nothing is written and the result is
                // "0".
                if (rssExpDoc != null)
                {
                    XmlDocument opmlDoc = RssFormatter.FormatRssDocumentToOpml(rssExpDoc);
                    opmlDoc.Save(dest);

                    result = "1";
                }
            }
            catch (Exception e)
            {
                BrinovikTrace.Error(e.ToString());
            }

            appCmd.AddData("res", result);
        }

        /// <summary>
        /// 添加Rss订阅
        /// </summary>
        private void AddRssSubscribe(AppCommand appCmd)
        {            
            // 返回是否成功
            string result = "0";
            try
            {
                RssItem newItem = null;

                string parentKey = (string)appCmd.Arguments.GetData("key");
                if (appCmd.TestArgumentsData("item"))
                {
                    newItem = (RssItem)appCmd.Arguments.GetData("item");
                }
                else
                {
                    string title = (string)appCmd.Arguments.GetData("title");
                    string link = (string)appCmd.Arguments.GetData("link");
                    newItem = _rssDoc.CreateRssItem();
                    newItem.Name = title;
                    newItem.Url = link;
                    newItem.TooltipText = title;
                    if (!string.IsNullOrEmpty(link))
                    {
                        newItem.TooltipText = newItem.TooltipText + "\n" + link;
                    }
                }
                
                bool addItem = true;
                RssItem existItem = null;
                if (newItem != null)
                {
                    // An item with an existing ID is first taken out of its current parent or the
                    // root, and then added again below, so the call replaces or relocates it
                    // instead of creating a duplicate. A null item makes the next test throw, and
                    // the result is "0".
                    existItem = _rssDoc.Find(newItem.ID);
                    if (existItem != null)
                    {
                        if (existItem.ParentItem != null)
                        {
                            existItem.ParentItem.RemoveChild(existItem);
                        }
                        else
                        {
                            _rssDoc.RemoveChild(existItem);
                        }
                    }
                }

                // The feed check runs only for new feed items, and only when "checkRss" is true. A
                // feed that cannot be loaded leaves the tree unchanged and returns "0".
                if (newItem.ItemType == RssItemType.Rss && existItem == null)
                {
                    bool checkRss = (bool)appCmd.Arguments.GetData("checkRss");
                    if (checkRss)
                    {
                        XmlDocument rssDoc = _rssIO.GetRssFeedInfo(newItem.Url);
                        if (rssDoc == null)
                        {
                            addItem = false;
                        }
                        else
                        {
                            // A name equal to the URL means no real title was given, so the
                            // channel title is used. Both RSS and Atom titles are looked up.
                            if (newItem.Name == newItem.Url)
                            {
                                // The first XPath matches RSS 2.0. The second uses local-name() so
                                // an Atom root and title match whatever their namespace.
                                XmlNode titleNode = rssDoc.SelectSingleNode(@"rss/channel/title") ?? rssDoc.SelectSingleNode(@"/*[local-name()='feed']/*[local-name()='title']");
                                if (titleNode != null)
                                {
                                    newItem.Name = titleNode.InnerText;
                                }
                            }
                        }
                    }
                }

                if( addItem )
                {
                    RssDataChangePkg rssDataPkg = new RssDataChangePkg();
                    rssDataPkg.CommandType = RssDataChangeCmdType.AddItem;

                    // 文档根节点添加
                    if (string.IsNullOrEmpty(parentKey))
                    {
                        _rssDoc.AppendChild(newItem);
                    }
                    else // 指定父节点添加
                    {
                        // An unknown parent key throws on AppendChild and returns "0". If the item
                        // replaced an existing one, that item has already been removed.
                        RssItem parentRssItem = _rssDoc.Find(parentKey);
                        parentRssItem.AppendChild(newItem);

                        rssDataPkg.OperItem = parentRssItem;
                    }
                    rssDataPkg.Value = newItem;
                    OnRssDataChanged(rssDataPkg);
                    
                    result = "1";
                }
            }
            catch (Exception e)
            {
                BrinovikTrace.Error(e.ToString());
            }

            appCmd.AddData("res", result);
        }

        /// <summary>
        /// 编辑指定Rss订阅
        /// </summary>
        private void EditRssSubscribe(AppCommand appCmd)
        {
            // 返回是否成功
            string result = "0";
            try
            {
                string nodeKey = (string)appCmd.Arguments.GetData("key");                
                string newName = (string)appCmd.Arguments.GetData("newName");
                string newUrl = string.Empty;
                // A new URL, when supplied, must load through GetRssFeedInfo, which also caches
                // it, or the edit is rejected with "0". Without "newUrl" the item's Url is set to
                // the empty string.
                if (appCmd.TestArgumentsData("newUrl"))
                {
                    newUrl = (string)appCmd.Arguments.GetData("newUrl");

                    XmlDocument rssDoc = _rssIO.GetRssFeedInfo(newUrl);
                    if (rssDoc == null)
                    {
                        appCmd.AddData("res", result);
                        return;
                    }
                }
                
                RssDataChangePkg rssDataPkg = new RssDataChangePkg();
                rssDataPkg.CommandType = RssDataChangeCmdType.EditItem;

                RssItem rssItem = _rssDoc.Find(nodeKey);
                if (rssItem != null)
                {
                    rssItem.Name = newName;
                    rssItem.Url = newUrl;
                    rssItem.TooltipText = newName;
                    // Only feed items get the URL on a second line of the tooltip. Folders show
                    // just the name.
                    if( rssItem.ItemType == RssItemType.Rss )
                    {
                        rssItem.TooltipText = rssItem.TooltipText + "\n" + newUrl;
                    }
                    rssDataPkg.OperItem = rssItem;
                    OnRssDataChanged(rssDataPkg);

                    result = "1";
                }

            }
            catch (Exception e)
            {
                BrinovikTrace.Error(e.ToString());
            }

            appCmd.AddData("res", result);
        }

        /// <summary>
        /// 删除指定Rss订阅
        /// </summary>
        private void DeleteRssSubscribe(AppCommand appCmd)
        {
            // 返回是否成功
            string result = "0";
            try
            {
                string nodeKey = (string)appCmd.Arguments.GetData("key");
                
                RssDataChangePkg rssDataPkg = new RssDataChangePkg();
                rssDataPkg.CommandType = RssDataChangeCmdType.DeleteItem;

                RssItem rssItem = _rssDoc.Find(nodeKey);
                if (rssItem != null)
                {
                    // A top-level item is removed from the document itself, and a nested one from
                    // its parent. OperItem carries the removed item so listeners can drop it.
                    if (rssItem.ParentItem == null)
                    {
                        _rssDoc.RemoveChild(rssItem);
                    }
                    else
                    {
                        rssItem.ParentItem.RemoveChild(rssItem);
                    }

                    rssDataPkg.OperItem = rssItem;
                    OnRssDataChanged(rssDataPkg);
                    result = "1";
                }
            }
            catch (Exception e)
            {
                BrinovikTrace.Error(e.ToString());
            }
            
            appCmd.AddData("res", result);
        }

        /// <summary>
        /// 移动指定Rss订阅
        /// </summary>
        private void MoveRssSubscribe(AppCommand appCmd)
        {
            // 返回是否成功
            string result = "0";
            try
            {
                string sNodeKey = (string)appCmd.Arguments.GetData("source");
                string dNodeKey = (string)appCmd.Arguments.GetData("dest");
                
                RssDataChangePkg rssDataPkg = new RssDataChangePkg();
                rssDataPkg.CommandType = RssDataChangeCmdType.MoveItem;

                // 获取源对象
                RssItem srcItem = _rssDoc.Find(sNodeKey);
                rssDataPkg.OperItem = srcItem;
                if (srcItem != null)
                {
                    // 移动到根节点
                    if (string.IsNullOrEmpty(dNodeKey))
                    {
                        // 源对象的直接父节点存在
                        if (srcItem.ParentItem != null)
                        {
                            srcItem.ParentItem.RemoveChild(srcItem);
                            _rssDoc.AppendChild(srcItem);
                        }
                        else
                        {
                            rssDataPkg.OperItem = null;
                        }
                        result = "1";
                    }
                    else // 目的对象存在
                    {
                        // 获取目的对象
                        RssItem dstItem = _rssDoc.Find(dNodeKey);
                        bool dstInSrc = false;
                        // Walks up from the destination to the root. For example, moving folder A
                        // into its own subfolder A/B reaches A on the second step and sets
                        // dstInSrc.
                        for (RssItem p = dstItem; p != null; p = p.ParentItem)
                        {
                            if (p.Equals(srcItem))
                            {
                                dstInSrc = true;
                                break;
                            }
                        }
                        // Only folders can be targets. Moving to a feed, an unknown key, the item
                        // itself or one of its own subfolders gives "0" and raises nothing.
                        if (dstItem != null && dstItem.ItemType == RssItemType.Folder && !dstInSrc)
                        {
                            // 源对象的父对象不存在
                            if (srcItem.ParentItem == null)
                            {
                                _rssDoc.RemoveChild(srcItem);
                            }
                            else if (!srcItem.ParentItem.Equals(dstItem))// 目的对象不是源对象的父对象
                            {
                                srcItem.ParentItem.RemoveChild(srcItem);
                            }
                            else
                            {
                                // When the destination is already the parent, OperItem is cleared
                                // and no removal happens before AppendChild.
                                rssDataPkg.OperItem = null;
                            }

                            dstItem.AppendChild(srcItem);
                            result = "1";

                            rssDataPkg.Value = dstItem;
                        }
                    }

                    // The change is saved and announced only after a successful move. A failed
                    // move leaves the result at "0" and raises nothing.
                    if ("1" == result)
                    {
                        OnRssDataChanged(rssDataPkg);
                    }
                }
            }
            catch (Exception e)
            {
                BrinovikTrace.Error(e.ToString());
            }

            appCmd.AddData("res", result);
        }
        #endregion
    }
}
