/*
 * Asks the user for a new tool name. The caller creates the dialog, sets NewName to pre-fill the
 * text box, calls ShowDialog and then reads NewName. OK copies the text box into NewName and
 * cancel empties it, and both dispose the window, so an empty result means no rename. Closing the
 * window any other way leaves NewName at the pre-filled value.
 */
using System;
using System.Text;
using SolsaVio;
using VelleRa.Base;

namespace VelleRa
{
    /// <summary>
    /// 修改名称对话框管理器
    /// </summary>
    class ChangeToolNameDialog
    {
        #region 私有变量

        /// <summary>
        /// 修改名称界面层
        /// </summary>
        ICompactWindow _cpwChangeToolName;

        /// <summary>
        /// 对话框文本标签
        /// </summary>
        ILabel _lbldialogText;

        /// <summary>
        /// 新名称  
        /// </summary>
        ITextBox _tbxText;

        /// <summary>
        /// 确认按钮
        /// </summary>
        IButton _btnOk;

        /// <summary>
        /// 取消按钮
        /// </summary>
        IButton _btnCancel;

        /// <summary>
        /// 新名称
        /// </summary>
        private string _newName;

        /// <summary>
        /// UI工厂
        /// </summary>
        private IUIFactory factory;
        #endregion

        #region Property

        /// <summary>
        /// 获取或设置新名称
        /// </summary>
        public string NewName
        {
            get { return _newName; }
            set
            {
                // The setter also writes into the text box, which is how callers pre-fill the
                // current name; it needs the controls InitForm creates, so it works only on a
                // constructed dialog.
                _newName = value;
                _tbxText.Text = value;
            }
        }
        #endregion

        /// <summary>
        /// 修改名称对话框构造方法
        /// </summary>
        /// <param name="factory"></param>
        public ChangeToolNameDialog(IUIFactory factory)
        {
            // The factory is stored first because InitForm builds every control from it.
            this.factory = factory;
            InitForm();
        }

        #region 公共方法

        /// <summary>
        /// Callers read NewName once this returns, as ToolsSettingUIMgr's rename handler does.
        /// </summary>
        public void ShowDialog()
        {
            _cpwChangeToolName.ShowDialog();
        }
        #endregion

        #region 私有事件

        /// <summary>
        /// 点击取消，清空新名称并关闭窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnbtnCancelClick(object sender, EventArgs e)
        {
            try
            {
                // An empty name is the cancel signal; the rename handler skips any change when
                // NewName is null or empty.
                _newName = string.Empty;
                // The window is disposed rather than only closed; the caller creates a fresh
                // dialog for every rename.
                _cpwChangeToolName.Dispose();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 点击确认，保存输入的新名称并关闭窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnbtnOkClick(object sender, EventArgs e)
        {
            try
            {
                // The text is taken exactly as typed. Clearing the box and pressing OK gives an
                // empty name, which the caller treats the same as cancel.
                _newName = _tbxText.Text;

                _cpwChangeToolName.Dispose();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region 私有方法

        /// <summary>
        /// 初始化窗体
        /// </summary>
        private void InitForm()
        {
            #region 定义界面控件
            _cpwChangeToolName = factory.CreateCompactWindow("compact-window-tools-change-name");
            _lbldialogText = factory.CreateLabel("label-window-name");
            _tbxText = factory.CreateTextBox("text-box-tools-name");
            _btnOk = factory.CreateButton("button-tools-ok");
            _btnCancel = factory.CreateButton("button-tools-cancel");
            #endregion

            #region 创建界面以及控件的初始属性
            _lbldialogText.Text = ResUtil.GetString(ResEnum.UICompment,"ToolsSetting_PressToolsName");
            _btnOk.Text = ResUtil.GetString(ResEnum.UICompment, "ToolsSetting_OK");
            _btnCancel.Text = ResUtil.GetString(ResEnum.UICompment, "ToolsSetting_Cancel");
            _cpwChangeToolName.Text = ResUtil.GetString(ResEnum.UICompment, "ToolsSetting_ChangeName");
            _cpwChangeToolName.AddChild(_lbldialogText as IControl);
            _cpwChangeToolName.AddChild(_tbxText as IControl);
            _cpwChangeToolName.AddChild(_btnOk as IControl);
            _cpwChangeToolName.AddChild(_btnCancel as IControl);
            _cpwChangeToolName.TopMost = true;

            _cpwChangeToolName.SetTheme();

            _btnOk.Click += new EventHandler(OnbtnOkClick);            
            _btnCancel.Click +=new EventHandler(OnbtnCancelClick);
            #endregion

        }
        #endregion

    }
}
