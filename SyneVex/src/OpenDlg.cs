/*
 * Shows a modal dialog where the user types or browses for an address and opens it as a new page.
 * The constructor creates the controls through the UI factory, then wires handlers, tab order and
 * the history list, sets the texts, and adds and themes the controls. OK trims the combo box text
 * into Address, sends a new-page command carrying it as "url" and ends the dialog with OK. Cancel
 * clears Address and ends with Cancel. ShowDlg returns that result so the caller can read Address
 * afterwards.
 */
using System;
using System.Windows.Forms;
using VelleRa.Common;
using VelleRa.Base;
using SolsaVio;

namespace SyneVex
{
    internal class OpenDlg
    {
        #region 变量
        private IPrimaryController _explorerController;
        private VelleRa.ClientConfigrationMgr _configMgr;

        //窗口
        private ICompactWindow _openDlg;

        //控件
        private ILabel _labelPrompt;
        private ILabel _labelPrompt2;
        private ILabel _labelOpen;

        private IButton _btnOk;
        private IButton _btnCancel;
        private IButton _btnBrowse;

        private IComboBox _cbbAddress;
        #endregion

        #region 属性
        /// <summary>
        /// Starts empty, so Address is empty until OK is clicked and again after a Cancel.
        /// </summary>
        private string _address = string.Empty;
        public string Address
        {
            get
            {
                return _address;
            }
        }
        #endregion

        #region 构造
        public OpenDlg(IPrimaryController clientController, IUIFactory iUIFactory, VelleRa.ClientConfigrationMgr ccm)
        {
            _explorerController = clientController;
            _configMgr = ccm;

            _openDlg = iUIFactory.CreateCompactWindow("compact-win-open");
            _labelPrompt = iUIFactory.CreateLabel("label-prompt");
            _labelPrompt2 = iUIFactory.CreateLabel("label-prompt2");
            _labelOpen = iUIFactory.CreateLabel("label-open");
            _btnOk = iUIFactory.CreateButton("button-ok");
            _btnCancel = iUIFactory.CreateButton("button-cancel");
            _btnBrowse = iUIFactory.CreateButton("button-browser");

            _cbbAddress = iUIFactory.CreateComboBox("combox-address");

            // InitializeComponent reads _configMgr for the history list, so the fields must be
            // assigned before it runs.
            InitializeComponent();
            InitializeUI();
            CreateDlg();
        }
        #endregion

        #region 方法
        /// <summary>
        /// 显示窗口
        /// </summary>
        /// <returns></returns>
        public DialogResult ShowDlg()
        {
            // Shown modally over the current main window; setting DialogResult in the OK or Cancel
            // handler is what ends this call.
            return this._openDlg.ShowDialog(SyneVexCtrlr.Instance.CurrentMainWindowCtrlr.MainWindow);
        }
        #endregion

        #region 事件 < _btnBrowse >
        /// <summary>
        /// 浏览按钮点击
        /// </summary>
        private void OnbtnBrowseClick(object sender, EventArgs e)
        {
            try
            {
                // If the file dialog is cancelled its FileName is empty, so the address box is
                // cleared. Focus then moves to OK so Enter confirms the chosen file.
                this._cbbAddress.Text = this.OpenFile();
                this._btnOk.Focus();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region 事件 < _btnOk >
        /// <summary>
        /// 确定按钮点击
        /// </summary>
        private void OnbtnOkClick(object sender, EventArgs e)
        {
            try
            {
                // Whitespace-only input becomes an empty address and is still sent as the url.
                _address = this._cbbAddress.Text.Trim();

                AppCommandArgs ac_args = new AppCommandArgs();
                ac_args.AddData("url", _address);

                AppCommand ac = new AppCommand(this, ClientCommandIDs.CmdNewPage, ac_args);
                _explorerController.Send(ac);

                // DialogResult is set only after Send; if building or sending the command throws,
                // the error is logged and the dialog stays open.
                this._openDlg.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region 事件 < _btnCancel >
        /// <summary>
        /// 取消按钮点击
        /// </summary>
        private void OnbtnCancelClick(object sender, EventArgs e)
        {
            try
            {
                this._address = string.Empty;
                this._openDlg.DialogResult = DialogResult.Cancel;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region 组件初始化
        /// <summary>
        /// OK gets tab index 0 so it comes first in tab order. The combo box lists each saved
        /// history URL from the apply settings, while its autocomplete suggests entries from the
        /// URL history list.
        /// </summary>
        private void InitializeComponent()
        {
            //打开窗口
            this._openDlg.AcceptButton = this._btnOk;
            this._openDlg.CancelButton = this._btnCancel;
            this._openDlg.ShowInTaskbar = false;

            this._labelPrompt.TabIndex = 1;
            this._labelOpen.TabIndex = 2;

            this._btnOk.TabIndex = 0;
            this._btnOk.Click += new EventHandler(this.OnbtnOkClick);
            this._btnCancel.TabIndex = 5;
            this._btnCancel.Click += new EventHandler(this.OnbtnCancelClick);
            this._btnBrowse.TabIndex = 6;
            this._btnBrowse.Click += new EventHandler(this.OnbtnBrowseClick);

            //_cbbAddress
            _cbbAddress.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            _cbbAddress.AutoCompleteSource = AutoCompleteSource.HistoryList;
            VelleRa.ApplySetting.BrowserHistroyCollection list = this._configMgr.ApplySettingMgr.BrowserHistroyList;
            foreach (VelleRa.ApplySetting.BrowserHistroy his in list)
            {
                this._cbbAddress.Items.Add(his.Url);
            }
        }
        #endregion

        #region 初始化界面
        private void InitializeUI()
        {
            this._labelPrompt.Text = "请键入文档或文件夹的Internet地址，";
            this._labelPrompt2.Text = "宽带我世界浏览器会为你打开它。";

            this._labelOpen.Text = "打开";
            this._btnOk.Text = "确定";
            this._btnCancel.Text = "取消";
            this._btnBrowse.Text = "浏览";

            this._openDlg.Text = "打开";
        }
        #endregion

        #region 创建窗口
        private void CreateDlg()
        {
            this._openDlg.AddChild(this._cbbAddress);
            this._openDlg.AddChild(this._btnBrowse);
            this._openDlg.AddChild(this._btnCancel);
            this._openDlg.AddChild(this._btnOk);
            this._openDlg.AddChild(this._labelOpen);
            this._openDlg.AddChild(this._labelPrompt);
            this._openDlg.AddChild(this._labelPrompt2);

            this._openDlg.TopMost = true;
            this._openDlg.SetTheme();
        }
        #endregion

        #region 打开文件
        private string OpenFile()
        {
            OpenFileDialog opFileDlg = new OpenFileDialog();
            // FilterIndex is 1-based, so 2 preselects the second filter, the .htm one, rather than
            // All Files. The dialog's own result is ignored and FileName is returned, empty when
            // nothing was chosen.
            opFileDlg.InitialDirectory = "C:\\";
            opFileDlg.Filter = "All Files|*.*|htm Files|*.htm|html Files|*.html|TXT Files|*.TXT|GIF Files|*.GIF|JPEGs Files|*.jpg|PNG Files|*.PNG|ART Files|*.ART|AU Files|*.AU|AIFF Files|*.AIFF|XBM Files|*.XBM";
            opFileDlg.FilterIndex = 2;
            opFileDlg.ShowDialog();

            return opFileDlg.FileName;
        }
        #endregion
    }
}
