using System;
using System.Collections.Generic;
using System.Threading;
using SolsaVio;
using VelleRa.Base;
using VelleRa.Common;
using VelleRa.CustomSetting;
using VelleRa.ExtensionSetting;

namespace VelleRa
{
    /// <summary>
    /// 系统界面 - 界面设置: which bars the browser window shows, and which tools its main toolbar
    /// carries and in what order (customsetting.date). The toolbar tools are the client's own
    /// (type 0), the pushed ones (type 1, asked of the controller) and the outside tools of the
    /// tools page (type 2), which tells this page of every tool it adds, renames or removes.
    /// </summary>
    internal class ScreenSettingUIMgr
    {
        private IUIFactory _factory = null;

        private GenernalSettingMgr _genernalSettingMgr = null;
        private ApplySettingMgr _applySettingMgr = null;
        private CustomSettingMgr _customSettingMgr = null;
        private ExtensionSettingMgr _extensionSettingMgr = null;

        private PrimaryController _ctrller = null;

        private IPanel _pnlScreenSetting;
        private ILabel _lblShowBars;
        private ICheckBox _chkShowMenuBar;
        private ICheckBox _chkShowMainToolBar;
        private ICheckBox _chkShowFavoriteBar;
        private ICheckBox _chkShowBrowserToolBar;
        private ICheckBox _chkShowStatusBar;
        private ILabel _lblToolBarTools;
        private ILabel _lblCanUseTools;
        private ILabel _lblShowTools;
        private IListBox _lstCanUseTools;
        private IListBox _lstShowTools;
        private IButton _btnAddTool;
        private IButton _btnRemoveTool;
        private IButton _btnMoveUp;
        private IButton _btnMoveDown;

        /// <summary>
        /// The outside tools the tools page holds now; type 2 entries of the lists are kept to these.
        /// </summary>
        private OutSideToolCollection _outSideTools;

        /// <summary>
        /// Set when the toolbar lists were edited, so Update rewrites them and tells the browser.
        /// </summary>
        private bool _toolsChanged = false;

        private bool _hasChanged = false;

        #region Properties / Events

        /// <summary>
        /// 界面设置窗口
        /// </summary>
        public IPanel PnlScreenSetting
        {
            get { return _pnlScreenSetting; }
        }

        /// <summary>
        /// InputChanged is raised only when the flag first goes from false to true.
        /// </summary>
        public bool HasChanged
        {
            get { return _hasChanged; }
            set
            {
                if (_hasChanged != value)
                {
                    _hasChanged = value;
                    if (_hasChanged && InputChanged != null)
                    {
                        InputChanged(this, new EventArgs());
                    }
                }
            }
        }

        public event EventHandler InputChanged;
        #endregion

        public ScreenSettingUIMgr(IUIFactory factory, GenernalSettingMgr genernalSettingMgr,
            CustomSettingMgr customSettingMgr, ApplySettingMgr applySettingMgr,
            ExtensionSettingMgr extensionSettingMgr, PrimaryController ctrller)
        {
            _factory = factory;
            _genernalSettingMgr = genernalSettingMgr;
            _applySettingMgr = applySettingMgr;
            _customSettingMgr = customSettingMgr;
            _extensionSettingMgr = extensionSettingMgr;
            _ctrller = ctrller;
            _outSideTools = _extensionSettingMgr.ClientToolsList;

            InitForm();
            Load();
            HasChanged = false;
        }

        /// <summary>
        /// 加载
        /// </summary>
        public void Load()
        {
            _chkShowMenuBar.Checked = _customSettingMgr.IsShowMenuBar;
            _chkShowMainToolBar.Checked = _customSettingMgr.IsShowMainToolBar;
            _chkShowFavoriteBar.Checked = _customSettingMgr.IsShowFavoriteBar;
            _chkShowBrowserToolBar.Checked = _customSettingMgr.IsShowBrowserToolBar;
            _chkShowStatusBar.Checked = _customSettingMgr.IsShowStatusBar;

            FillTools(_customSettingMgr.ToolBarShowTools);
            _toolsChanged = false;
        }

        /// <summary>
        /// 加载为缺省值: every bar as the defaults say; on the toolbar the client's own tools, then
        /// the pushed ones.
        /// </summary>
        public void LoadDefault()
        {
            _chkShowMenuBar.Checked = ClientConfigrationMgr.Instance.DefaultSetting.IsShowMenuBar;
            _chkShowMainToolBar.Checked = ClientConfigrationMgr.Instance.DefaultSetting.IsShowMainToolBar;
            _chkShowFavoriteBar.Checked = ClientConfigrationMgr.Instance.DefaultSetting.IsShowFavoriteBar;
            _chkShowBrowserToolBar.Checked = ClientConfigrationMgr.Instance.DefaultSetting.IsShowBrowserToolBar;
            _chkShowStatusBar.Checked = ClientConfigrationMgr.Instance.DefaultSetting.IsShowStatusBar;

            List<ToolbarToolItem> tools = new List<ToolbarToolItem>();
            foreach (ClientTools cTool in ClientInsideTools.ToolBarClientTools)
            {
                tools.Add(NewTool(0, cTool.Id, cTool.Text, false, false));
            }
            foreach (BaseToolInfo info in GetPushingTools())
            {
                tools.Add(NewTool(1, info.Id, info.Text, info.ForceDisplay, info.ForceSeq));
            }
            FillTools(tools);
            ToolsEdited();
        }

        /// <summary>
        /// 更新: the bars through their setters (each raises ShowWindowChnaged when it changes); the
        /// toolbar, when it was edited, as the shown list and the pushed tools left off it (so the
        /// next refresh of the pushed tools does not put them back), then MainTooBarChanged.
        /// </summary>
        public void Update()
        {
            try
            {
                _customSettingMgr.IsShowMenuBar = _chkShowMenuBar.Checked;
                _customSettingMgr.IsShowMainToolBar = _chkShowMainToolBar.Checked;
                _customSettingMgr.IsShowFavoriteBar = _chkShowFavoriteBar.Checked;
                _customSettingMgr.IsShowBrowserToolBar = _chkShowBrowserToolBar.Checked;
                _customSettingMgr.IsShowStatusBar = _chkShowStatusBar.Checked;

                if (!_toolsChanged)
                {
                    return;
                }
                List<ToolbarToolItem> showTools = new List<ToolbarToolItem>();
                foreach (ToolbarToolItem item in _lstShowTools.Items)
                {
                    showTools.Add(item);
                }
                ToolBarHideToolItemCollection hideTools = new ToolBarHideToolItemCollection();
                foreach (ToolbarToolItem item in _lstCanUseTools.Items)
                {
                    if (item.Type == 1)
                    {
                        ToolBarHideToolItem hideItem = new ToolBarHideToolItem();
                        hideItem.Id = item.Id;
                        hideTools.Add(hideItem);
                    }
                }
                _customSettingMgr.ToolBarShowTools = showTools;
                _customSettingMgr.ToolBarHideTools = hideTools;
                _toolsChanged = false;

                new Thread(new ThreadStart(_customSettingMgr.ThreadProcMainToolBarToolsChanged)).Start();
            }
            catch (Exception exc)
            {
                BrinovikTrace.Error(exc.ToString());
            }
        }

        /// <summary>
        /// The tools page's list changed (a tool renamed or removed): type 2 entries follow it, new
        /// ones are offered, gone ones leave both lists.
        /// </summary>
        public void ReloadCanUseTools(OutSideToolCollection tools)
        {
            _outSideTools = tools;
            bool edited = false;
            foreach (IListBox list in new IListBox[] { _lstShowTools, _lstCanUseTools })
            {
                for (int i = list.Items.Count - 1; i >= 0; i--)
                {
                    ToolbarToolItem item = (ToolbarToolItem)list.Items[i];
                    if (item.Type != 2)
                    {
                        continue;
                    }
                    OutSideTool tool = FindOutSideTool(item.Id);
                    if (tool == null)
                    {
                        list.Items.RemoveAt(i);
                        edited = true;
                    }
                    else if (item.Name != tool.Name)
                    {
                        item.Name = tool.Name;
                        // Setting the item again makes the list draw its new name.
                        list.Items[i] = item;
                        edited = true;
                    }
                }
            }
            foreach (OutSideTool tool in tools)
            {
                if (FindListTool(tool.Id) == null)
                {
                    _lstCanUseTools.Items.Add(NewTool(2, tool.Id, tool.Name, false, false));
                }
            }
            if (edited)
            {
                ToolsEdited();
            }
        }

        /// <summary>
        /// A tool the tools page has just added is offered for the toolbar.
        /// </summary>
        public void AddOutSideTools(string id, string name)
        {
            if (FindListTool(id) == null)
            {
                _lstCanUseTools.Items.Add(NewTool(2, id, name, false, false));
            }
        }

        #region private functions

        /// <summary>
        /// Shows the given tools, and offers every other tool: the client's own, the pushed ones
        /// and the outside tools. A type 2 entry whose outside tool is gone is dropped.
        /// </summary>
        private void FillTools(List<ToolbarToolItem> showTools)
        {
            _lstShowTools.Items.Clear();
            _lstCanUseTools.Items.Clear();
            foreach (ToolbarToolItem item in showTools)
            {
                if (item.Type == 2 && FindOutSideTool(item.Id) == null)
                {
                    continue;
                }
                _lstShowTools.Items.Add(NewTool(item.Type, item.Id, item.Name, item.ForceDisplay, item.ForceSeq));
            }
            foreach (ClientTools cTool in ClientInsideTools.ToolBarClientTools)
            {
                if (FindListTool(cTool.Id) == null)
                {
                    _lstCanUseTools.Items.Add(NewTool(0, cTool.Id, cTool.Text, false, false));
                }
            }
            foreach (BaseToolInfo info in GetPushingTools())
            {
                if (FindListTool(info.Id) == null)
                {
                    _lstCanUseTools.Items.Add(NewTool(1, info.Id, info.Text, info.ForceDisplay, info.ForceSeq));
                }
            }
            foreach (OutSideTool tool in _outSideTools)
            {
                if (FindListTool(tool.Id) == null)
                {
                    _lstCanUseTools.Items.Add(NewTool(2, tool.Id, tool.Name, false, false));
                }
            }
            OnListSelectedIndexChanged(null, null);
        }

        /// <summary>
        /// The pushed tools, as the controller has them now; none when nobody answers.
        /// </summary>
        private List<BaseToolInfo> GetPushingTools()
        {
            List<BaseToolInfo> tools = null;
            try
            {
                AppCommand command = new AppCommand(this, AppCommands.ToolBarToolInfomation, AppCommandArgs.Empty);
                _ctrller.Send(command);
                tools = command.GetData("toollist") as List<BaseToolInfo>;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
            return tools ?? new List<BaseToolInfo>();
        }

        private static ToolbarToolItem NewTool(int type, string id, string name, bool forceDisplay, bool forceSeq)
        {
            ToolbarToolItem item = new ToolbarToolItem();
            item.Type = type;
            item.Id = id;
            item.Name = name;
            item.ForceDisplay = forceDisplay;
            item.ForceSeq = forceSeq;
            return item;
        }

        private OutSideTool FindOutSideTool(string id)
        {
            foreach (OutSideTool tool in _outSideTools)
            {
                if (tool.Id == id)
                {
                    return tool;
                }
            }
            return null;
        }

        private ToolbarToolItem FindListTool(string id)
        {
            foreach (IListBox list in new IListBox[] { _lstShowTools, _lstCanUseTools })
            {
                foreach (ToolbarToolItem item in list.Items)
                {
                    if (item.Id == id)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        private void ToolsEdited()
        {
            _toolsChanged = true;
            HasChanged = true;
        }

        private void OnControlsChanged(object sender, EventArgs e)
        {
            try
            {
                HasChanged = true;
            }
            catch (Exception exc)
            {
                BrinovikTrace.Error(exc.ToString());
            }
        }

        /// <summary>
        /// A force-display tool cannot leave the toolbar, and a force-sequence one keeps its place.
        /// </summary>
        private void OnListSelectedIndexChanged(object sender, EventArgs e)
        {
            ToolbarToolItem shown = _lstShowTools.SelectedItem as ToolbarToolItem;
            int index = _lstShowTools.SelectedIndex;
            _btnAddTool.Enabled = _lstCanUseTools.SelectedItem != null;
            _btnRemoveTool.Enabled = shown != null && !shown.ForceDisplay;
            _btnMoveUp.Enabled = shown != null && !shown.ForceSeq && index > 0;
            _btnMoveDown.Enabled = shown != null && !shown.ForceSeq && index < _lstShowTools.Items.Count - 1;
        }

        private void OnbtnAddToolClick(object sender, EventArgs e)
        {
            try
            {
                object item = _lstCanUseTools.SelectedItem;
                if (item == null)
                {
                    return;
                }
                _lstCanUseTools.Items.Remove(item);
                _lstShowTools.Items.Add(item);
                _lstShowTools.SelectedItem = item;
                ToolsEdited();
                OnListSelectedIndexChanged(null, null);
            }
            catch (Exception exc)
            {
                BrinovikTrace.Error(exc.ToString());
            }
        }

        private void OnbtnRemoveToolClick(object sender, EventArgs e)
        {
            try
            {
                ToolbarToolItem item = _lstShowTools.SelectedItem as ToolbarToolItem;
                if (item == null || item.ForceDisplay)
                {
                    return;
                }
                _lstShowTools.Items.Remove(item);
                _lstCanUseTools.Items.Add(item);
                _lstCanUseTools.SelectedItem = item;
                ToolsEdited();
                OnListSelectedIndexChanged(null, null);
            }
            catch (Exception exc)
            {
                BrinovikTrace.Error(exc.ToString());
            }
        }

        private void OnbtnMoveUpClick(object sender, EventArgs e)
        {
            MoveShownTool(-1);
        }

        private void OnbtnMoveDownClick(object sender, EventArgs e)
        {
            MoveShownTool(1);
        }

        private void MoveShownTool(int step)
        {
            try
            {
                int index = _lstShowTools.SelectedIndex;
                int newIndex = index + step;
                if (index < 0 || newIndex < 0 || newIndex >= _lstShowTools.Items.Count)
                {
                    return;
                }
                object item = _lstShowTools.Items[index];
                _lstShowTools.Items.RemoveAt(index);
                _lstShowTools.Items.Insert(newIndex, item);
                _lstShowTools.SelectedIndex = newIndex;
                ToolsEdited();
                OnListSelectedIndexChanged(null, null);
            }
            catch (Exception exc)
            {
                BrinovikTrace.Error(exc.ToString());
            }
        }

        private void InitForm()
        {
            _pnlScreenSetting = _factory.CreateSettingDlgPanel("panel-screen-setting");
            _lblShowBars = _factory.CreateLabel("label-screen-show-bars");
            _chkShowMenuBar = _factory.CreateCheckBox("check-box-show-menu-bar");
            _chkShowMainToolBar = _factory.CreateCheckBox("check-box-show-main-tool-bar");
            _chkShowFavoriteBar = _factory.CreateCheckBox("check-box-show-favorite-bar");
            _chkShowBrowserToolBar = _factory.CreateCheckBox("check-box-show-browser-tool-bar");
            _chkShowStatusBar = _factory.CreateCheckBox("check-box-show-status-bar");
            _lblToolBarTools = _factory.CreateLabel("label-screen-tool-bar-tools");
            _lblCanUseTools = _factory.CreateLabel("label-screen-can-use-tools");
            _lblShowTools = _factory.CreateLabel("label-screen-show-tools");
            _lstCanUseTools = _factory.CreateListBox("list-box-screen-can-use-tools");
            _lstShowTools = _factory.CreateListBox("list-box-screen-show-tools");
            _btnAddTool = _factory.CreateButton("button-screen-add-tool");
            _btnRemoveTool = _factory.CreateButton("button-screen-remove-tool");
            _btnMoveUp = _factory.CreateButton("button-screen-move-up");
            _btnMoveDown = _factory.CreateButton("button-screen-move-down");

            _pnlScreenSetting.AddChild(_lblShowBars);
            _pnlScreenSetting.AddChild(_chkShowMenuBar);
            _pnlScreenSetting.AddChild(_chkShowMainToolBar);
            _pnlScreenSetting.AddChild(_chkShowFavoriteBar);
            _pnlScreenSetting.AddChild(_chkShowBrowserToolBar);
            _pnlScreenSetting.AddChild(_chkShowStatusBar);
            _pnlScreenSetting.AddChild(_lblToolBarTools);
            _pnlScreenSetting.AddChild(_lblCanUseTools);
            _pnlScreenSetting.AddChild(_lblShowTools);
            _pnlScreenSetting.AddChild(_lstCanUseTools);
            _pnlScreenSetting.AddChild(_lstShowTools);
            _pnlScreenSetting.AddChild(_btnAddTool);
            _pnlScreenSetting.AddChild(_btnRemoveTool);
            _pnlScreenSetting.AddChild(_btnMoveUp);
            _pnlScreenSetting.AddChild(_btnMoveDown);

            _lblShowBars.Text = ResUtil.GetString(ResEnum.ClientConfigSetting, "ScreenSetting_ShowBars");
            _chkShowMenuBar.Text = ResUtil.GetString(ResEnum.ClientConfigSetting, "ScreenSetting_MenuBar");
            _chkShowMainToolBar.Text = ResUtil.GetString(ResEnum.ClientConfigSetting, "ScreenSetting_MainToolBar");
            _chkShowFavoriteBar.Text = ResUtil.GetString(ResEnum.ClientConfigSetting, "ScreenSetting_FavoriteBar");
            _chkShowBrowserToolBar.Text = ResUtil.GetString(ResEnum.ClientConfigSetting, "ScreenSetting_BrowserToolBar");
            _chkShowStatusBar.Text = ResUtil.GetString(ResEnum.ClientConfigSetting, "ScreenSetting_StatusBar");
            _lblToolBarTools.Text = ResUtil.GetString(ResEnum.ClientConfigSetting, "ScreenSetting_ToolBarTools");
            _lblCanUseTools.Text = ResUtil.GetString(ResEnum.ClientConfigSetting, "ScreenSetting_CanUseTools");
            _lblShowTools.Text = ResUtil.GetString(ResEnum.ClientConfigSetting, "ScreenSetting_ShowTools");
            _btnAddTool.Text = ResUtil.GetString(ResEnum.ClientConfigSetting, "ScreenSetting_AddTool");
            _btnRemoveTool.Text = ResUtil.GetString(ResEnum.ClientConfigSetting, "ScreenSetting_RemoveTool");
            _btnMoveUp.Text = ResUtil.GetString(ResEnum.ClientConfigSetting, "ScreenSetting_MoveUp");
            _btnMoveDown.Text = ResUtil.GetString(ResEnum.ClientConfigSetting, "ScreenSetting_MoveDown");

            _btnAddTool.UseDefaultStyle = true;
            _btnRemoveTool.UseDefaultStyle = true;
            _btnMoveUp.UseDefaultStyle = true;
            _btnMoveDown.UseDefaultStyle = true;
            _lstCanUseTools.DisplayMember = "Name";
            _lstShowTools.DisplayMember = "Name";

            _chkShowMenuBar.CheckedChanged += OnControlsChanged;
            _chkShowMainToolBar.CheckedChanged += OnControlsChanged;
            _chkShowFavoriteBar.CheckedChanged += OnControlsChanged;
            _chkShowBrowserToolBar.CheckedChanged += OnControlsChanged;
            _chkShowStatusBar.CheckedChanged += OnControlsChanged;
            _lstCanUseTools.SelectedIndexChanged += OnListSelectedIndexChanged;
            _lstShowTools.SelectedIndexChanged += OnListSelectedIndexChanged;
            _btnAddTool.Click += OnbtnAddToolClick;
            _btnRemoveTool.Click += OnbtnRemoveToolClick;
            _btnMoveUp.Click += OnbtnMoveUpClick;
            _btnMoveDown.Click += OnbtnMoveDownClick;
        }
        #endregion
    }
}
