/*
 * Builds a download side panel and keeps it in step with a download engine reached through
 * DownloaderCmdProxy. The panel holds a toolbar, a list of DownloadItem entries and a six-row
 * detail view, all created through the UI factory. User actions come from toolbar buttons, a
 * context menu, double-clicks and links handed over by the browser, and each becomes a proxy call.
 * The proxy reports back through four events, whose handlers update the TaskInfo stored inside
 * each list item. Every task is keyed by one guid string that the proxy, the TaskInfo and the list
 * item all share. Initilize must run before any other member, and Dispose saves the task list
 * before it disposes the proxy.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Web;
using System.IO;
using System.Diagnostics;
using System.Drawing;

using VelleRa.Common;
using SolsaVio;
using VelleRa.Base;
using CommonType = VelleRa.Common.CommonType;

namespace SyneVex
{
    /// <summary>
    /// Most actions work on _dsblTasks.SelectedItem, and the detail rows and toolbar are redrawn
    /// from that item's TaskInfo after clicks and after proxy events that touch it.
    /// </summary>
    public class DownloadSideTab : IDisposable
    {
        #region Field及Property
        private IPanel _pnlDownload;    //窗体Panel
        private IToolStrip _tsCmdBar;   //图标命令的工具条
        private IToolStripButton _tsbNew, _tsbStart, _tsbPause, _tsbDelete, _tsbSetting;

        private IDownloadStateBoxList _dsblTasks;   //下载列表
        private IListView _lvTaskDetail;            //任务详细信息
        private IUIFactory _uiFactory;
        /// <summary>
        /// Neither controller is used directly here: both go to the proxy in Initilize, and the
        /// client one also goes to OperationSelectForm.
        /// </summary>
        private IPrimaryController _clientCtrlr,_mainWindowCtrlr;

        /// <summary>
        /// Created in Initilize. Every start, pause, remove, save and info request goes through it,
        /// and its four events are the only path by which progress and state changes reach this
        /// panel.
        /// </summary>
        private DownloaderCmdProxy _cmdProxy;
        /// <summary>
        /// Owner window for the modal dialogs shown here.
        /// </summary>
        private IMainWindow _mainwindow;

        /// <summary>
        /// InitilizeUI replaces whatever panel was assigned through the setter before that call.
        /// </summary>
        public IPanel DownloadPanel
        {
            get { return _pnlDownload; }
            set { _pnlDownload = value; }
        }

        #endregion

        #region I


        /// <summary>
        /// The proxy is created and its handlers subscribed before the controls are built.
        /// InitilizeTask runs after InitilizeUI because it adds to _dsblTasks and writes to the
        /// detail view and toolbar, which InitilizeUI creates. The shared extension list is
        /// refilled last.
        /// </summary>
        public void Initilize(IUIFactory uiFactory, IPrimaryController clientCtrlr, IPrimaryController mainWindowCtrlr, IMainWindow mainwindow)
        {
            _uiFactory = uiFactory;
            _clientCtrlr = clientCtrlr;
            _mainWindowCtrlr = mainWindowCtrlr;
            _mainwindow = mainwindow;

            _cmdProxy = new DownloaderCmdProxy();

            // The proxy receives this instance as well as both controllers.
            _cmdProxy.Initialize(clientCtrlr, mainWindowCtrlr, this);
            _cmdProxy.DownLoadProcessChanged += new DownloaderCmdProxy.ProcessInfo(OnDownLoadProcessChanged);

            _cmdProxy.DownloadStatusChanged += new DownloaderCmdProxy.StateInfo(OnDownloadStatusChanged);

            _cmdProxy.DownloadListChanged += new DownloaderCmdProxy.ListInfo(OnDownloadListChanged);

            _cmdProxy.GetDownloadTaskDescriptionComplete += new DownloaderCmdProxy.GetDownloadTaskDescription(OnGetDownloadTaskDescriptionComplete);

            InitilizeUI();
            InitilizeTask();
            InitScrutinyExtNameList();
        }

        #endregion

        #region UI EVENT Handle
        private void On_DsblTasks_SelectedItemChanged(object sender, SelectedItemChangeEventArgs e)
        {
        }

        /// <summary>
        /// The dictionary maps task guid to bytes finished. For each guid found in the list,
        /// progress is finished over size, rounded to four places and scaled to the item's Maximum.
        /// For example, 1536 of 4096 bytes gives 0.375, and with a Maximum of 100 the bar value
        /// becomes 37. Guids with no list item are skipped, and a size of zero gives zero progress
        /// instead of a division.
        /// </summary>
        private void OnDownLoadProcessChanged(object sender, Dictionary<string, long> dic)
        {
            Dictionary<string, long>.Enumerator it = dic.GetEnumerator();
            DownloadItem item = null;
            TaskInfo task = null;

            while (it.MoveNext())
            {
                item = GetDownloadItem(it.Current.Key);
                if (item == null)
                    continue;

                task = item.Item as TaskInfo;
                task.FinishedSize = it.Current.Value;
                if (task.Size == 0)
                    task.Progress = 0.0;
                else
                    task.Progress = Math.Round(((double)task.FinishedSize / (double)task.Size), 4);

                item.DownloadState.Value = (int)(task.Progress * (double)item.Maximum);
            }

            // The selected item's progress is then recomputed from its integer bar value, so the
            // detail row shows the truncated figure: a value of 37 out of 100 shows as 37%, not
            // 37.5%.
            DownloadItem item2 = _dsblTasks.SelectedItem;
            if (item2 == null)
                return;

            TaskInfo task2 = item2.Item as TaskInfo;
            task2.Progress = Math.Round((item2.DownloadState.Value / (double)item2.DownloadState.Maximum), 4);
            SetTaskDetailInfo(task2.Progress);
        }

        /// <summary>
        /// After the item's text and state are refreshed, the task list is saved so the new state
        /// persists.
        /// </summary>
        private void OnDownloadStatusChanged(object sender, RemoteTaskInfo info)
        {
            RefreshDownloadItem(info);

            _cmdProxy.SaveTaskList();
        }

        /// <summary>
        /// A finished description lookup always sets the task to Ready before the refresh, whatever
        /// state the proxy put in info.
        /// </summary>
        private void OnGetDownloadTaskDescriptionComplete(object ender, string url, RemoteTaskInfo info)
        {
            info.State = CommonType.TaskState.Ready;
            RefreshDownloadItem(info);
        }

        /// <summary>
        /// The proxy's full guid-to-task dictionary goes to RefreshTaskList, which adds and removes
        /// list items to match it.
        /// </summary>
        private void OnDownloadListChanged(object sender, Dictionary<string, RemoteTaskInfo> list)
        {
            RefreshTaskList(list);
        }

        private void On_TsbNew_Click(object sender, EventArgs e)
        {
            this.OpenAddTaskDialog();
        }

        /// <summary>
        /// Public entry with no url: the dialog opens empty and no cookie is sent.
        /// </summary>
        public void OpenAddTaskDialog()
        {
            this.OpenAddTaskDialog(string.Empty, string.Empty);
        }

        /// <summary>
        /// Returns false when the dialog closes without AddOk. The default folder comes from the
        /// proxy's settings and stays empty when they are null. A non-empty remotePath preloads the
        /// form with that url. Url, folder and name lose trailing whitespace before they reach
        /// AddTask.
        /// </summary>
        private bool OpenAddTaskDialog(string remotePath, string cookie)
        {
            string defaultPath = string.Empty;
            DownloadSetting setting = _cmdProxy.GetDownloadSetting();

            if (setting!=null)
            {
                defaultPath = setting.DefaultFolder;
            }
            AddTaskForm addForm = null;
            if (string.IsNullOrEmpty(remotePath))
            {
                addForm = new AddTaskForm(_uiFactory, defaultPath);
            }
            else
            {
                addForm = new AddTaskForm(_uiFactory, defaultPath, remotePath);
            }

            if (addForm == null)
                return false;

            addForm.ShowDialog(_mainwindow);
            if (!addForm.AddOk)
            {
                return false;
            }
            string url = addForm.Url.TrimEnd();
            string localPath = addForm.LocalPath.TrimEnd();
            string filename = addForm.FileName.TrimEnd();

            AddTask(url, localPath, filename, addForm.AutoDelete, addForm.AutoOpen, cookie);
            return true;
        }

        /// <summary>
        /// One new guid ties together the proxy's task, the TaskInfo and the list item. The full
        /// path is the folder, a backslash and the filename, so C:\dl with a.zip gives C:\dl\a.zip.
        /// The list is saved right after the proxy adds the task. The item is added before
        /// GetDownloadTaskInfo is sent, so RefreshDownloadItem can find it by guid when the reply
        /// arrives; until then the size text shows it is still being fetched.
        /// </summary>
        private void AddTask(string url, string location, string filename, bool autoDelete, bool autoOpen, string cookie)
        {
            string guid = Guid.NewGuid().ToString();

            //通过代理调用(custom dll)的下载功能，并实现进度和状态的报告
            _cmdProxy.AddDownloadTask(url, location + "\\" + filename, guid, autoDelete, autoOpen, cookie);
            this._cmdProxy.SaveTaskList();

            TaskInfo task = new TaskInfo();
            task.Guid = guid;
            task.LocalPath = location + "\\" + filename;
            task.Filename = filename;
            task.State = CommonType.TaskState.Ready;
            task.Url = url;
            task.CreateTime = DateTime.Now;
            task.AutoDelete = autoDelete;
            task.AutoOpen = autoOpen;

            DownloadItem item = new DownloadItem();

            item.DownloadIcon = DownloadCommon.GetFileIcon((location + "\\" + filename), false).ToBitmap();
            item.DownloadTitle = filename;
            item.DownloadDesc = "准备就绪 大小:正在获取中";

            item.Guid = guid;
            item.Item = task;
            _dsblTasks.Add(item);
            // The new item is the last in the list, so selecting ItemCount - 1 selects it and
            // later progress reaches the detail view.
            _dsblTasks.SelectedIndex = _dsblTasks.ItemCount - 1;
            _cmdProxy.GetDownloadTaskInfo(url, guid, cookie);

        }

        /// <summary>
        /// Handles a link passed over by the browser. It returns false when no url argument is
        /// given or the user picks neither Open nor Save. A missing cookie becomes an empty
        /// string.
        /// </summary>
        public bool OpenOperationSelectForm(AppCommand appCmd)
        {
            object objurl = appCmd.Arguments.GetData("url");
            object objcookie = appCmd.Arguments.GetData("cookie");
            if(objurl==null)
            {
                return false;
            }
            string realUrl = objurl.ToString();
            string cookie = string.Empty;
            if (objcookie != null)
                cookie = objcookie.ToString().Length > 0 ? "Cookie: " + objcookie : string.Empty;

            OperationSelectForm osf = new OperationSelectForm(_uiFactory, _clientCtrlr);
            OperationSelectForm.Result result = osf.ShowSelectForm(_mainwindow, realUrl, cookie);
            // The return value reports only whether Open or Save was chosen; the add dialog's own
            // result is not passed on.
            if (result == OperationSelectForm.Result.Open)
            {
                string filename = DownloadCommon.ParseFileName(objurl.ToString());
                // "Open" saves into the TEMP folder. The name is passed through CheckFileExist
                // with that folder, and auto-delete and auto-open are both on.
                string tempPath = Environment.GetEnvironmentVariable("TEMP");
                
                // The result of CheckFileExist for the name and the TEMP folder is used as the
                // file name.
                AddTask(realUrl, tempPath, DownloadCommon.CheckFileExist(filename, tempPath),
                                true, true, cookie);
            }
            else if (result == OperationSelectForm.Result.Save)
            {
                this.OpenAddTaskDialog(realUrl, cookie);
            }
            else
            {
                return false;
            }
            return true;
        }

        private void On_TsbStart_Click(object sender, EventArgs e)
        {
            StartTask();
        }

        /// <summary>
        /// Ready and Error tasks are started fresh and paused ones are resumed. For any other state
        /// nothing is sent, but the Start and Pause buttons are still toggled.
        /// </summary>
        private void StartTask()
        {
            DownloadItem item = _dsblTasks.SelectedItem;
            if (item == null)
                return;

            TaskInfo task = item.Item as TaskInfo;

            if (task.State == CommonType.TaskState.Ready || task.State == CommonType.TaskState.Error)
                _cmdProxy.StartDownload(task.Guid);
            else if (task.State == CommonType.TaskState.Pause)
                _cmdProxy.ResumeDownload(task.Guid);

            _tsbStart.Enabled = false;
            _tsbPause.Enabled = true;
        }

        private void On_TsbPause_Click(object sender, EventArgs e)
        {
            PauseTask();
        }

        /// <summary>
        /// Pause is sent whatever the task's state, and the buttons flip so Start can be pressed
        /// again.
        /// </summary>
        private void PauseTask()
        {
            DownloadItem item = _dsblTasks.SelectedItem;
            if (item == null)
                return;

            TaskInfo task = item.Item as TaskInfo;
            _cmdProxy.PauseDownload(task.Guid);

            _tsbStart.Enabled = true;
            _tsbPause.Enabled = false;
        }

        private void On_TsbDelete_Click(object sender, EventArgs e)
        {
            DelTask();
        }

        /// <summary>
        /// Nothing happens unless the confirm dialog sets DeleteOK. Its DeleteFile choice goes to
        /// the proxy with the guid. The proxy is told first, then the item at SelectedIndex leaves
        /// the list. When the list becomes empty, the task buttons are disabled and the detail view
        /// is cleared, with -1 blanking the progress row.
        /// </summary>
        private void DelTask()
        {
            DownloadItem item = _dsblTasks.SelectedItem;
            if (item == null)
                return;

            DeleteTaskForm form = new DeleteTaskForm(_uiFactory);
            form.ShowDialog(_mainwindow);

            if (form.DeleteOK == false)
                return;

            bool delFile = form.DeleteFile;
            TaskInfo task = item.Item as TaskInfo;

            _cmdProxy.RemoveDownload(task.Guid, delFile);

            _dsblTasks.RemoveAt(_dsblTasks.SelectedIndex);
            if (_dsblTasks.ItemCount == 0)
            {
                _tsbDelete.Enabled = false;
                _tsbStart.Enabled = false;
                _tsbPause.Enabled = false;

                SetTaskDetailInfo(string.Empty, -1, string.Empty, string.Empty, string.Empty, string.Empty);
            }
        }

        /// <summary>
        /// Matches the list to the proxy's guid-keyed dictionary. Tasks missing from the list are
        /// built and appended, and list items whose guid is no longer in the dictionary are
        /// removed. When the counts are equal the whole comparison is skipped.
        /// </summary>
        private void RefreshTaskList(Dictionary<string, RemoteTaskInfo> infos)
        {
            if (infos.Count == _dsblTasks.Items.Count)
                return;

            List<RemoteTaskInfo> newInfos = new List<RemoteTaskInfo>();
            List<string> oldguids = new List<string>();

            // Collects the guids already shown, skipping null items and items without a TaskInfo.
            for (int i = 0; i < _dsblTasks.Items.Count; i++)
            {
                DownloadItem item = (DownloadItem)_dsblTasks.Items[i];
                if (item == null)
                    continue;

                TaskInfo taskinfo = (TaskInfo)item.Item;
                if (taskinfo == null)
                    continue;

                oldguids.Add(taskinfo.Guid);
            }

            foreach (KeyValuePair<string, RemoteTaskInfo> kv in infos)
            {
                string guid = kv.Key;
                if (!oldguids.Contains(guid))
                {
                    newInfos.Add(infos[guid]);
                }
            }

            // Each new task is built the same way as in InitilizeTask. One that throws is logged
            // and skipped so the rest still load.
            foreach (RemoteTaskInfo rinfo in newInfos)
            {
                try
                {
                    TaskInfo task = new TaskInfo();
                    task.Guid = rinfo.Guid;
                    task.Filename = rinfo.Name;
                    task.LocalPath = rinfo.LocalPath;
                    task.Url = rinfo.Url;
                    task.Size = rinfo.Size;
                    task.FinishedSize = rinfo.Progress;
                    if (task.Size == 0)
                        task.Progress = 0.0;
                    else
                        task.Progress = (double)task.FinishedSize / (double)task.Size;
                    task.State = rinfo.State;
                    task.CreateTime = rinfo.CreateTime;

                    DownloadItem item = new DownloadItem();

                    item.DownloadIcon = DownloadCommon.GetFileIcon((task.LocalPath + "\\" + task.Filename), false).ToBitmap();
                    item.DownloadTitle = task.Filename;

                    StateInfo state = GetStateInfo(task.State);

                    item.DownloadDesc = state.StateText;
                    item.DownloadItemState = state.State;
                    item.Value = (int)((double)task.Progress * item.Maximum);
                    item.Guid = rinfo.Guid;
                    item.Item = task;
                    _dsblTasks.Add(item);
                }
                catch (Exception ee)
                {
                    BrinovikTrace.Error(ee.ToString());
                    continue;
                }
            }

            // The last item is selected only when something was added.
            if (newInfos.Count > 0 && _dsblTasks.ItemCount > 0)
                _dsblTasks.SelectedIndex = _dsblTasks.ItemCount - 1;

            List<string> deletedGuids = new List<string>();

            // This pass runs after the additions, so it also sees the items just added; those come
            // from infos and always match.
            for (int i = 0; i < _dsblTasks.Items.Count; i++)
            {
                DownloadItem item = (DownloadItem)_dsblTasks.Items[i];
                if (item == null)
                    continue;

                TaskInfo taskinfo = (TaskInfo)item.Item;
                if (taskinfo == null)
                    continue;

                if(!infos.ContainsKey(taskinfo.Guid))
                {
                    deletedGuids.Add(taskinfo.Guid);
                }
            }

            if(deletedGuids.Count > 0)
            {
                // Each stale guid is removed through RemoveByTaskGuid. An emptied list then gets
                // the same reset as in DelTask.
                foreach(string guid in deletedGuids)
                {
                    _dsblTasks.RemoveByTaskGuid(guid);
                }

                if(_dsblTasks.ItemCount == 0)
                {
                    _tsbDelete.Enabled = false;
                    _tsbStart.Enabled = false;
                    _tsbPause.Enabled = false;

                    SetTaskDetailInfo(string.Empty, -1, string.Empty, string.Empty, string.Empty, string.Empty);
                }
            }
        }


        private void On_TsbSetting_Click(object sender, EventArgs e)
        {
            DownloadSettingForm form = new DownloadSettingForm(_uiFactory, _cmdProxy);
            form.ShowDialog(_mainwindow);
        }

        /// <summary>
        /// The label column gets a third of the width and the value column the rest, so integer
        /// division leaves the remainder to the value column: 301 px gives 100 and 201.
        /// </summary>
        private void On_LvTaskDetail_Resize(object sender, EventArgs e)
        {
            int width = _lvTaskDetail.Size.Width;
            _lvTaskDetail.Columns[0].Width = width / 3;
            _lvTaskDetail.Columns[1].Width = width - _lvTaskDetail.Columns[0].Width;
        }
        #endregion

        #region Private Method

        #region Ui Handle

        /// <summary>
        /// Start, Pause and Delete begin disabled; RefreshMenu enables them once a task is shown
        /// through RefreshUiStatus.
        /// </summary>
        private void InitilizeUI()
        {
            _pnlDownload = _uiFactory.CreatePanel("download-panel");

            _tsCmdBar = _uiFactory.CreateSideTabToolStrip("download-toolstrip");

            _tsbNew = _uiFactory.CreateToolStripButton("download-newTask");
            _tsbNew.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _tsbNew.ToolTipText = _tsbNew.Text = "新建";
            _tsbNew.Click += new EventHandler(On_TsbNew_Click);

            _tsbStart = _uiFactory.CreateToolStripButton("download-startTask");
            _tsbStart.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _tsbStart.ToolTipText = _tsbStart.Text = "开始";
            _tsbStart.Enabled = false;
            _tsbStart.Click += new EventHandler(On_TsbStart_Click);

            _tsbPause = _uiFactory.CreateToolStripButton("download-pause");
            _tsbPause.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _tsbPause.ToolTipText = _tsbPause.Text = "暂停";
            _tsbPause.Enabled = false;
            _tsbPause.Click += new EventHandler(On_TsbPause_Click);

            _tsbDelete = _uiFactory.CreateToolStripButton("download-delete");
            _tsbDelete.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _tsbDelete.ToolTipText = _tsbDelete.Text = "删除";
            _tsbDelete.Enabled = false;
            _tsbDelete.Enabled = false;
            _tsbDelete.Click += new EventHandler(On_TsbDelete_Click);

            _tsbSetting = _uiFactory.CreateToolStripButton("download-setting");
            _tsbSetting.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _tsbSetting.ToolTipText = _tsbSetting.Text = "设置";
            _tsbSetting.Click += new EventHandler(On_TsbSetting_Click);

            // Buttons join the strip through their underlying Item, in display order.
            _tsCmdBar.Items.Add(_tsbNew.Item);
            _tsCmdBar.Items.Add(_tsbStart.Item);
            _tsCmdBar.Items.Add(_tsbPause.Item);
            _tsCmdBar.Items.Add(_tsbDelete.Item);
            _tsCmdBar.Items.Add(_tsbSetting.Item);

            _dsblTasks = _uiFactory.CreateDownloadStateBoxList("task-list");

            _dsblTasks.ItemMouseDoubleClicked += new EventHandler<SelectedItemChangeEventArgs>(OnItemDoubleClicked);

            _dsblTasks.ItemMouseClick += new EventHandler<ItemClickedEventArgs>(OnItemMouseClick);

            _lvTaskDetail = _uiFactory.CreateListView("detail-listview");
            _lvTaskDetail.View = global::System.Windows.Forms.View.Details;
            _lvTaskDetail.HeaderStyle = global::System.Windows.Forms.ColumnHeaderStyle.None;
            _lvTaskDetail.FullRowSelect = true;
            _lvTaskDetail.Resize += new EventHandler(On_LvTaskDetail_Resize);
            _lvTaskDetail.Scrollable = false;

            // Two columns, label and value, with headers hidden by HeaderStyle None.
            global::System.Windows.Forms.ColumnHeader columnHeader1 = new global::System.Windows.Forms.ColumnHeader();
            columnHeader1.Text = "属性";

            global::System.Windows.Forms.ColumnHeader columnHeader2 = new global::System.Windows.Forms.ColumnHeader();
            columnHeader2.Text = "值";
            _lvTaskDetail.Columns.AddRange(new global::System.Windows.Forms.ColumnHeader[] {columnHeader1, columnHeader2});

            // Six rows in a fixed order: state, progress, file name, location, url and creation
            // time, in alternating colours. SetTaskDetailInfo writes them by index 0 to 5, so
            // reordering or inserting rows here would put values in the wrong rows.
            global::System.Windows.Forms.ListViewItem listViewItem1 = new global::System.Windows.Forms.ListViewItem(new string[] {"状态", ""});
            listViewItem1.BackColor = global::System.Drawing.Color.LightBlue;
            global::System.Windows.Forms.ListViewItem listViewItem2 = new global::System.Windows.Forms.ListViewItem(new string[] {"完成进度", ""});
            listViewItem2.BackColor = global::System.Drawing.Color.White;
            global::System.Windows.Forms.ListViewItem listViewItem3 = new global::System.Windows.Forms.ListViewItem(new string[] {"文件名", ""});
            listViewItem3.BackColor = global::System.Drawing.Color.LightBlue;
            global::System.Windows.Forms.ListViewItem listViewItem4 = new global::System.Windows.Forms.ListViewItem(new string[] {"存放位置", ""});
            listViewItem4.BackColor = global::System.Drawing.Color.White;
            global::System.Windows.Forms.ListViewItem listViewItem5 = new global::System.Windows.Forms.ListViewItem(new string[] {"网址", ""});
            listViewItem5.BackColor = global::System.Drawing.Color.LightBlue;
            global::System.Windows.Forms.ListViewItem listViewItem6 = new global::System.Windows.Forms.ListViewItem(new string[] {"创建时间", ""});
            listViewItem6.BackColor = global::System.Drawing.Color.White;
            _lvTaskDetail.Items.AddRange(new global::System.Windows.Forms.ListViewItem[] {listViewItem1, listViewItem2, listViewItem3, listViewItem4, listViewItem5, listViewItem6});

            _pnlDownload.AddChild(_lvTaskDetail);
            _pnlDownload.AddChild(_dsblTasks);
            _pnlDownload.AddChild(_tsCmdBar);
        }

        /// <summary>
        /// Progress is taken from the control's bar value over its Maximum, or 0 when there is no
        /// DownloadState. Then all six rows and the toolbar are refreshed for the task's state,
        /// with the creation time formatted as yyyy-MM-dd HH:mm:ss.
        /// </summary>
        private void RefreshUiStatus(DownloadItem item)
        {
            if (item == null)
                return;

            TaskInfo task = item.Item as TaskInfo;
            if (item.DownloadState != null)
                task.Progress = (double)item.DownloadState.Value / (double)item.DownloadState.Maximum;
            else
                task.Progress = 0.0;

            SetTaskDetailInfo(GetStateInfo(task.State).StateText, task.Progress,
                task.Filename, task.LocalPath, task.Url, task.CreateTime.ToString("yyyy-MM-dd HH:mm:ss"));
            RefreshMenu(task.State);
        }

        /// <summary>
        /// A left click shows the item's details. Any other button builds a new context menu with
        /// start, pause, delete, a separator and four file actions. The menu handlers act on the
        /// list's SelectedItem, not on e.Item.
        /// </summary>
        private void OnItemMouseClick(object sender, ItemClickedEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                RefreshUiStatus(e.Item);
                return;
            }

            IContextMenuStrip cms = _uiFactory.CreateContextMenuStrip("downloadContextMenuStrip");

            try
            {
                IToolStripMenuItem item;

                IToolStripMenuItem startTaskItem = _uiFactory.CreateToolStripMenuItem("TabControlcontextMenuStrip_StartTask");
                startTaskItem.Text = "开始任务";
                startTaskItem.Click += new EventHandler(OnStartTaskClick);
                startTaskItem.Item.Enabled = true;
                cms.Items.Add(startTaskItem.Item);

                IToolStripMenuItem pauseTaskItem = _uiFactory.CreateToolStripMenuItem("TabControlcontextMenuStrip_PauseTask");
                pauseTaskItem.Text = "暂停任务";
                pauseTaskItem.Click += new EventHandler(OnPauseTaskClick);
                pauseTaskItem.Item.Enabled = true;
                cms.Items.Add(pauseTaskItem.Item);

                IToolStripMenuItem delTaskItem = _uiFactory.CreateToolStripMenuItem("TabControlcontextMenuStrip_DelTask");
                delTaskItem.Text = "删除任务";
                delTaskItem.Click += new EventHandler(OnDelTaskClick);
                delTaskItem.Item.Enabled = true;
                cms.Items.Add(delTaskItem.Item);

                IToolStripItem tsItem = _uiFactory.CreateToolStripSeparator("");
                cms.Items.Add(tsItem.Item);

                item = _uiFactory.CreateToolStripMenuItem("TabControlcontextMenuStrip_OpenFile");
                item.Text = "打开文件";
                item.Click += new EventHandler(OnOpenFileClick);
                cms.Items.Add(item.Item);

                item = _uiFactory.CreateToolStripMenuItem("TabControlcontextMenuStrip_OpenFolder");
                item.Text = "打开文件夹";
                item.Click += new EventHandler(OnOpenFolderClick);
                cms.Items.Add(item.Item);

                item = _uiFactory.CreateToolStripMenuItem("TabControlcontextMenuStrip_FileMove");
                item.Text = "文件复制到";
                item.Click += new EventHandler(OnFileMoveClick);
                cms.Items.Add(item.Item);

                item = _uiFactory.CreateToolStripMenuItem("TabControlcontextMenuStrip_CopyUrl");
                item.Text = "复制下载地址";
                item.Click += new EventHandler(OnCopyUrlClick);
                cms.Items.Add(item.Item);

                // Uses the same rules as RefreshMenu: Pause off for paused, Start off while
                // working, Delete off for deleted, Start and Pause both off for error and
                // complete. Ready leaves every item on, and so does a click with no item under it.
                if (e.Item != null)
                {
                    TaskInfo task = e.Item.Item as TaskInfo;
                    switch (task.State)
                    {
                        case CommonType.TaskState.Pause:
                            {
                                pauseTaskItem.Item.Enabled = false;
                                break;
                            }
                        case CommonType.TaskState.Working:
                            {
                                startTaskItem.Item.Enabled = false;
                                break;
                            }
                        case CommonType.TaskState.Deleted:
                            {
                                delTaskItem.Item.Enabled = false;
                                break;
                            }
                        case CommonType.TaskState.Error:
                        case CommonType.TaskState.Complete:
                            {
                                startTaskItem.Item.Enabled = false;
                                pauseTaskItem.Item.Enabled = false;
                                break;
                            }
                    }
                }
                // The menu opens at the click point.
                cms.Show((System.Windows.Forms.Control)sender, e.Location.X, e.Location.Y, (int)ToolStripDropDownDirection.AboveLeft);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// The menu wrappers log exceptions instead of letting them leave the click handler.
        /// </summary>
        private void OnStartTaskClick(object sender, EventArgs e)
        {
            try
            {
                StartTask();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnPauseTaskClick(object sender, EventArgs e)
        {
            try
            {
                PauseTask();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnDelTaskClick(object sender, EventArgs e)
        {
            try
            {
                DelTask();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Opens the file at LocalPath, which for tasks added in AddTask is the full path including
        /// the name.
        /// </summary>
        private void OnOpenFileClick(object sender, EventArgs e)
        {
            try
            {
                DownloadItem item = _dsblTasks.SelectedItem;
                if (item == null)
                    return;

                TaskInfo task = (TaskInfo)item.Item;
                CommonMethodsDefine.OpenFile(task.LocalPath);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Opens Explorer at the directory part of LocalPath, e.g. C:\dl for C:\dl\a.zip.
        /// </summary>
        private void OnOpenFolderClick(object sender, EventArgs e)
        {
            try
            {
                DownloadItem item = _dsblTasks.SelectedItem;
                if (item == null)
                    return;

                TaskInfo task = (TaskInfo)item.Item;
                string path = Path.GetDirectoryName(task.LocalPath);
                Process.Start("explorer.exe", path);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Copies rather than moves. The folder is asked for first, then the selected task's file
        /// is copied under the same name, overwriting a file already there. Cancel, an empty path
        /// or no selection does nothing.
        /// </summary>
        private void OnFileMoveClick(object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog dialog = new FolderBrowserDialog();
                DialogResult dr = dialog.ShowDialog();

                if (dr != DialogResult.OK)
                    return;

                if (string.IsNullOrEmpty(dialog.SelectedPath))
                    return;

                DownloadItem item = _dsblTasks.SelectedItem;
                if (item == null)
                    return;

                TaskInfo task = (TaskInfo)item.Item;
                string filename = Path.GetFileName(task.LocalPath);
                File.Copy(task.LocalPath, dialog.SelectedPath + "\\" + filename, true);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Puts the selected task's url on the clipboard; any error is logged.
        /// </summary>
        private void OnCopyUrlClick(object sender, EventArgs e)
        {
            try
            {
                DownloadItem item = _dsblTasks.SelectedItem;
                if (item == null)
                    return;

                TaskInfo task = (TaskInfo)item.Item;
                Clipboard.SetText(task.Url);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Only items whose list state is Complete are opened. That state is set from GetStateInfo,
        /// so an item counts as complete only after a Complete task state has been applied to it.
        /// </summary>
        private void OnItemDoubleClicked(object sender, SelectedItemChangeEventArgs e)
        {
            try
            {
                if (e.Item == null || e.Item.Item == null)
                    return;

                TaskInfo task = (TaskInfo)e.Item.Item;
                string fileName = task.LocalPath;
                if (string.IsNullOrEmpty(fileName))
                    return;

                if (e.Item.DownloadItemState != DownloadItemState.Complete)
                    return;

                CommonMethodsDefine.OpenFile(fileName);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }

        }

        #endregion

        #region Download Logic

        /// <summary>
        /// Loads the saved tasks from the proxy once at startup. Each becomes a TaskInfo and a
        /// DownloadItem with progress as finished over size, or 0 for a zero size. For example,
        /// 2048 of 8192 bytes is 0.25, and with a Maximum of 100 the bar starts at 25. A task that
        /// throws is logged and skipped.
        /// </summary>
        private void InitilizeTask()
        {
            List<RemoteTaskInfo> infos = _cmdProxy.GetTaskList();

            foreach (RemoteTaskInfo rinfo in infos)
            {
                try
                {
                    TaskInfo task = new TaskInfo();
                    task.Guid = rinfo.Guid;
                    task.Filename = rinfo.Name;
                    task.LocalPath = rinfo.LocalPath;
                    task.Url = rinfo.Url;
                    task.Size = rinfo.Size;
                    task.FinishedSize = rinfo.Progress;
                    if (task.Size == 0)
                        task.Progress = 0.0;
                    else
                        task.Progress = (double)task.FinishedSize / (double)task.Size;
                    task.State = rinfo.State;
                    task.CreateTime = rinfo.CreateTime;

                    DownloadItem item = new DownloadItem();

                    item.DownloadIcon = DownloadCommon.GetFileIcon((task.LocalPath + "\\" + task.Filename), false).ToBitmap();
                    item.DownloadTitle = task.Filename;

                    StateInfo state = GetStateInfo(task.State);

                    item.DownloadDesc = state.StateText;
                    item.DownloadItemState = state.State;
                    item.Value = (int)((double)task.Progress * item.Maximum);
                    item.Guid = rinfo.Guid;
                    item.Item = task;
                    _dsblTasks.Add(item);
                }
                catch (Exception ee)
                {
                    BrinovikTrace.Error(ee.ToString());
                    continue;
                }

            }

            // The first item is selected here, while AddTask and RefreshTaskList select the last.
            if (_dsblTasks.ItemCount > 0)
                _dsblTasks.SelectedIndex = 0;

            DownloadItem item2 = _dsblTasks.SelectedItem;
            if (item2 == null)
                return;

            TaskInfo task2 = item2.Item as TaskInfo;
            RefreshUiStatus(item2);
        }

        /// <summary>
        /// Every button is enabled first and then only what the state forbids is disabled. Ready,
        /// and any state not listed, leaves all five enabled.
        /// </summary>
        private void RefreshMenu(CommonType.TaskState state)
        {
            _tsbNew.Enabled = true;
            _tsbPause.Enabled = true;
            _tsbStart.Enabled = true;
            _tsbDelete.Enabled = true;
            _tsbSetting.Enabled = true;

            switch (state)
            {
                case CommonType.TaskState.Pause:
                    {
                        _tsbPause.Enabled = false;
                        break;
                    }
                case CommonType.TaskState.Working:
                    {
                        _tsbStart.Enabled = false;
                        break;
                    }
                case CommonType.TaskState.Deleted:
                    {
                        _tsbDelete.Enabled = false;
                        break;
                    }
                case CommonType.TaskState.Complete:
                case CommonType.TaskState.Error:
                    {
                        _tsbStart.Enabled = false;
                        _tsbPause.Enabled = false;
                        break;
                    }
            }
        }


        //对任务信息进行刷新
        private void RefreshDownloadItem(RemoteTaskInfo remoteInfo)
        {
            DownloadItem item = GetDownloadItem(remoteInfo.Guid);
            if (item == null)
                return;

            string sizeStr = string.Empty;
            if (remoteInfo.Size > 1048576)
            {
                float size2 = (float)remoteInfo.Size / 1048576.0f;
                sizeStr = size2.ToString("N2") + "MB";
            }
            else
            {
                float size2 = (float)remoteInfo.Size / 1024.0f;
                sizeStr = size2.ToString("N2") + "KB";
            }

            TaskInfo task = item.Item as TaskInfo;
            task.State = remoteInfo.State;
            task.Size = remoteInfo.Size;

            StateInfo state = GetStateInfo(remoteInfo.State);

            item.DownloadDesc = state.StateText + " 大小: " + sizeStr;
            item.DownloadItemState = state.State;

            item.DownloadState.UpdateState();

            if (item == _dsblTasks.SelectedItem)
            {
                SetTaskDetailInfo(state.StateText, task.Progress, task.Filename, task.LocalPath, task.Url, task.CreateTime.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        /// <summary>
        /// Writes the six rows by index to match the order built in InitilizeUI. Progress is a
        /// fraction shown as a percent, so 0.375 gives 37.5%. A negative value blanks the row, and
        /// callers pass -1 to clear it.
        /// </summary>
        private void SetTaskDetailInfo(string stateTxt, double progress, string filename,
            string location, string url, string createTime)
        {
            _lvTaskDetail.Items[0].SubItems[1].Text = stateTxt;
            if (progress < 0.0)
            {
                _lvTaskDetail.Items[1].SubItems[1].Text = "";
            }
            else
            {
                _lvTaskDetail.Items[1].SubItems[1].Text = (progress * 100.0).ToString() + "%";
            }
            _lvTaskDetail.Items[2].SubItems[1].Text = filename;
            _lvTaskDetail.Items[3].SubItems[1].Text = location;
            _lvTaskDetail.Items[4].SubItems[1].Text = url;
            _lvTaskDetail.Items[5].SubItems[1].Text = createTime;
        }

        /// <summary>
        /// Updates only the progress row, with the same percent and negative-value rules as the
        /// six-row overload.
        /// </summary>
        private void SetTaskDetailInfo(double progress)
        {
            if (progress < 0.0)
            {
                _lvTaskDetail.Items[1].SubItems[1].Text = "";
                return;
            }

            _lvTaskDetail.Items[1].SubItems[1].Text = (progress * 100.0).ToString() + "%";

        }

        /// <summary>
        /// Linear scan that returns the first item whose TaskInfo.Guid matches, or null when none
        /// does. Entries that are not DownloadItem are skipped.
        /// </summary>
        private DownloadItem GetDownloadItem(string guid)
        {
            DownloadItem item = null;
            int num = _dsblTasks.Items.Count;
            for (int i = 0; i < num; i++)
            {
                item = _dsblTasks.Items[i] as DownloadItem;
                if (item == null)
                    continue;

                if ((item.Item as TaskInfo).Guid == guid)
                    return item;
            }

            return null;
        }

        /// <summary>
        /// Maps a task state to its display text and list-item state. Deleted and unlisted states
        /// set text only, so State keeps whatever a new StateInfo holds.
        /// </summary>
        private StateInfo GetStateInfo(CommonType.TaskState state)
        {
            StateInfo si = new StateInfo();
            switch (state)
            {
                case CommonType.TaskState.Ready:    //准备就绪
                    {
                        si.StateText = "准备就绪";
                        // The list control has no separate Ready look, so Ready tasks are drawn
                        // with the New state.
                        si.State = DownloadItemState.New;
                        break;
                    }
                case CommonType.TaskState.Working:  //正在下载
                    {
                        si.StateText = "正在下载";
                        si.State = DownloadItemState.Downloading;
                        break;
                    }
                case CommonType.TaskState.Complete:         //完成
                    {
                        si.StateText = "下载完成";
                        si.State = DownloadItemState.Complete;
                        break;
                    }
                case CommonType.TaskState.Pause:
                    {
                        si.StateText = "暂停";
                        si.State = DownloadItemState.Pause;
                        break;
                    }
                case CommonType.TaskState.Error:
                    {
                        si.StateText = "下载失败";
                        si.State = DownloadItemState.Fail;
                        break;
                    }
                case CommonType.TaskState.Deleted:         //已经删除
                    {
                        si.StateText = "已删除";
                        break;
                    }
                default:
                    {
                        si.StateText = "未知状态";
                        break;
                    }
            }
            return si;
        }

        #region 检查文件格式


        /// <summary>
        /// An extension already present is not added again, so the list stays free of duplicates.
        /// </summary>
        private void AddList(string ext)
        {
            if (!DownloadCommon.ScrutinyExtNameList.Contains(ext))
            {
                DownloadCommon.ScrutinyExtNameList.Add(ext);
            }
        }


        /// <summary>
        /// The static list on DownloadCommon is cleared and refilled with lowercase extensions that
        /// start with a dot, on every Initilize call.
        /// </summary>
        private void InitScrutinyExtNameList()
        {
            DownloadCommon.ScrutinyExtNameList.Clear();
            AddList(".asf");
            AddList(".avi");
            AddList(".exe");
            AddList(".iso");
            AddList(".mp3");
            AddList(".mpeg");
            AddList(".mpg");
            AddList(".mpga");
            AddList(".ra");
            AddList(".rar");
            AddList(".rm");
            AddList(".rmvb");
            AddList(".tar");
            AddList(".wma");
            AddList(".wmp");
            AddList(".wmv");
            AddList(".mov");
            AddList(".zip");
            AddList(".3gp");
            AddList(".svc");
            AddList(".chm");
            AddList(".mdf");
            AddList(".torrent");
            AddList(".mp4");
            AddList(".ta");
            AddList(".7z");
            AddList(".bz");
            AddList(".gz");
            AddList(".msi");
        }
        #endregion
        #endregion

        #endregion


        #region IDisposeable 成员

        /// <summary>
        /// Initilize must have run, since both calls go through _cmdProxy. The list is saved before
        /// the proxy is disposed because the proxy does the saving.
        /// </summary>
        public void Dispose()
        {
            _cmdProxy.SaveTaskList();

            _cmdProxy.Dispose();
        }

        #endregion
    }


}
