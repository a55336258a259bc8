/*
 * Captures one key combination in a modal window and hands it back to the caller through KeyValue.
 * ShowDialog receives a map of key strings that are already taken, clears any earlier result and
 * opens the window. Each key press then becomes two things: a readable label for the text box, and
 * a key string from GetShortCutKeyStringData. A press is accepted only if it is not in the map,
 * passes CheckShortCutKeyIsValid and is not a bare modifier. An accepted press enables OK, which
 * copies the pending key into KeyValue; Cancel, or closing without OK, leaves KeyValue empty.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using VelleRa.Base;
using SolsaVio;


namespace VelleRa
{
    /// <summary>
    /// 按键检查对话框
    /// </summary>
    internal class CheckInputDialog
    {
        #region 变量
        /// <summary>
        /// Used only by InitForm, which the constructor calls, to create the window and its
        /// controls by name.
        /// </summary>
        private IUIFactory _factory;

        private ITextBox _tbxKeyBox;
        private ILabel _lblStatusShow;
        private ILabel _lblStatus;
        /// <summary>
        /// The committed result exposed by KeyValue; an empty string means no key was chosen, and
        /// OndgvShortCutKeyCellBeginEdit then leaves the grid cell unchanged.
        /// </summary>
        private string _keyValue;
        /// <summary>
        /// The last press that passed every check in OncpwKeyLestenerKeyDown. ShowDialog clears it,
        /// so a key accepted in an earlier session can never be committed by a later OK.
        /// </summary>
        private string _pendingKeyValue;
        private IButton _btnOk;
        private IButton _btnCancel;
        /// <summary>
        /// Supplied afresh on each ShowDialog call; when a press collides with a key in it, its
        /// value is shown in the status label as the function that already owns the key.
        /// </summary>
        private Dictionary<string, string> _usedKey;
        private ICompactWindow _cpwKeyLestener;
        #endregion

        #region 属性
        /// <summary>
        /// 检查出的按键数值
        /// </summary>
        public string KeyValue
        {
            get { return _keyValue; }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="factory"></param>
        public CheckInputDialog(IUIFactory factory)
        {
            _factory = factory;
            InitForm();

        }
        /// <summary>
        /// 显示对话框
        /// </summary>
        /// <param name="usedKey"></param>
        public void ShowDialog(Dictionary<string, string> usedKey)
        {
            // Both results are reset before the window opens, so a window closed without OK leaves
            // KeyValue empty for the caller.
            _usedKey = usedKey;
            _keyValue = string.Empty;
            _pendingKeyValue = string.Empty;
            // OndgvShortCutKeyCellBeginEdit reads KeyValue right after this method returns.
            _cpwKeyLestener.ShowDialog();
            _cpwKeyLestener.Focus();
        }

        #region 对话框事件
        /// <summary>
        /// 界面按了取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnbtnCancelClick(object sender, EventArgs e)
        {
            try
            {
                // The same controls are shown again on the next ShowDialog, so the status label
                // and text box are cleared here before closing.
                _lblStatusShow.Text = string.Empty;
                _tbxKeyBox.Clear();
                // Clearing _keyValue means Cancel discards the selection even after a valid key
                // has enabled OK.
                _keyValue = string.Empty;
                _cpwKeyLestener.Close();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        /// <summary>
        /// 接收到确定按钮单击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnbtnOkClick(object sender, EventArgs e)
        {
            try
            {
                // Same clean-up as Cancel, so the next session starts with a blank label and text
                // box.
                _lblStatusShow.Text = string.Empty;
                // OK commits the last accepted key press to _keyValue and clears the visible text.
                _keyValue = _pendingKeyValue;
                _tbxKeyBox.Clear();
                _cpwKeyLestener.Close();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        /// <summary>
        /// 接收到按键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OncpwKeyLestenerKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // The label is assembled in a fixed order, Ctrl, then Alt, then Shift, then the
                // key name. For example, Ctrl+Shift+S gives "Ctrl + Shift + S", and Ctrl pressed
                // alone gives "Ctrl + ".
                string text = string.Empty;
                // The key string is built before any checks, so the used-key lookup uses the same
                // format as the grid's cell Tags.
                // The key is read as KeyCode: Mono's KeyValue, unlike Windows', carries the modifier
                // bits as well.
                string keyValue = ClientConfigrationMgr.Instance.ApplySettingMgr.GetShortCutKeyStringData(e.Control, e.Alt, e.Shift, (int)e.KeyCode);
                if (e.Control)
                {
                    text = text + "Ctrl" + " + ";
                }
                if (e.Alt)
                {
                    text = text + "Alt" + " + ";
                }
                if (e.Shift)
                {
                    text = text + "Shift" + " + ";
                }
                // ControlKey, Menu and ShiftKey are Ctrl, Alt and Shift; pressing a modifier alone shows
                // only the modifier prefix.
                if ((e.KeyCode != Keys.ControlKey) && (e.KeyCode != Keys.Menu) && (e.KeyCode != Keys.ShiftKey))
                {
                    text = text + GetShortCutKeyName((int)e.KeyCode);
                }
                // The label is cleared first, so a message from an earlier rejected press does not
                // linger once this press is accepted.
                _lblStatusShow.Text = string.Empty;
                _tbxKeyBox.Text = text;
                // The used-key check runs before the validity check, so a taken combination shows
                // the function it belongs to instead of the generic illegal-key message.
                if (_usedKey.ContainsKey(keyValue))
                {
                    _lblStatusShow.Text = _usedKey[keyValue];
                    _btnOk.Enabled = false;
                    return;
                }
                //检查按键是否合法
                if (!CheckShortCutKeyIsValid(e))
                {
                    _lblStatusShow.Text = ResUtil.GetString(ResEnum.Default, "ShortCutKey_ShortCutKeyIllegal");
                    _btnOk.Enabled = false;
                    return;
                }
                // CheckShortCutKeyIsValid lets a bare modifier through: Ctrl and Alt set their own
                // flags, and ShiftKey is below D0. This separate test keeps OK disabled until a
                // non-modifier key arrives with the modifiers.
                if (((e.KeyCode == Keys.ControlKey) || (e.KeyCode == Keys.Menu)) || (e.KeyCode == Keys.ShiftKey))
                {
                    _btnOk.Enabled = false;
                    return;
                }
                // Only this path sets the pending key, so a later rejected press leaves the previously
                // accepted key in place while OK stays disabled; OK alone commits it.
                _pendingKeyValue = keyValue;
                _btnOk.Enabled = true;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        /// <summary>
        /// 初始化对话框
        /// </summary>
        private void InitForm()
        {
            // The window and all its children are created once per dialog instance and reused by
            // every ShowDialog call.
            _tbxKeyBox = _factory.CreateTextBox("text-box-input-key-shower");
            _lblStatusShow = _factory.CreateLabel("label-key-function-shower");
            _lblStatus = _factory.CreateLabel("label-key-function");
            _btnOk = _factory.CreateButton("button-ok");
            _btnCancel = _factory.CreateButton("button-cancel");
            _cpwKeyLestener = _factory.CreateCompactWindow("compact-window-short-cut-key-listener");
            // 设置语言
            _lblStatus.Text = ResUtil.GetString(ResEnum.Default, "ShortCutKey_ContainFunction");
            _cpwKeyLestener.Text = ResUtil.GetString(ResEnum.Default, "ShortCutKey_PressKey");
            _btnOk.Text = ResUtil.GetString(ResEnum.Default, "ShortCutKey_Ok");
            _btnCancel.Text = ResUtil.GetString(ResEnum.Default, "ShortCutKey_Cancel");
            // 初始化状态
            _tbxKeyBox.Enabled = false;
            _btnOk.Enabled = false;
            _cpwKeyLestener.TopMost = true;
            // KeyPreview and the KeyDown binding below let the window itself receive presses, and
            // every key is captured there.
            _cpwKeyLestener.KeyPreview = true;
            //将界面组件加入到对话框面板
            _cpwKeyLestener.AddChild(_tbxKeyBox);
            _cpwKeyLestener.AddChild(_lblStatusShow);
            _cpwKeyLestener.AddChild(_lblStatus);
            _cpwKeyLestener.AddChild(_btnOk);
            _cpwKeyLestener.AddChild(_btnCancel);
            // 设置对话框背景样式
            _cpwKeyLestener.SetTheme();
            #region 绑定事件
            // The handlers are attached once, here; nothing in this class detaches them.
            _cpwKeyLestener.KeyDown += OncpwKeyLestenerKeyDown;
            _btnOk.Click += OnbtnOkClick;
            _btnCancel.Click += OnbtnCancelClick;
            #endregion
        }
        /// <summary>
        /// 检查用户输入的快捷键是否合法
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        private bool CheckShortCutKeyIsValid(KeyEventArgs args)
        {
            //eg:if user press the key:F1 
            if (args.KeyCode >= System.Windows.Forms.Keys.F1 && args.KeyCode <= System.Windows.Forms.Keys.F24)
            {
                return true;
            }
            //按下Control键,Alt键时有效，除了“Shift+数值/大小写字母”
            if (args.Alt || args.Control)
            {
                return true;
            }
            else if (args.Shift)
            {
                // With Shift as the only modifier, a key is accepted only outside the D0..Z range.
                // Shift+A and Shift+5 therefore return false, while Shift+Up (38, below D0's 48)
                // and Shift+Escape return true.
                if (args.KeyCode < System.Windows.Forms.Keys.D0 || args.KeyCode > System.Windows.Forms.Keys.Z)
                {
                    return true;
                }
            }
            // Reached for keys with no modifier other than F1–F24, and for Shift with a digit or
            // letter; a plain A press returns false.
            return false;
        }
        /// <summary>
        /// 根据数据得到按键的名称
        /// </summary>
        /// <param name="keyValue"></param>
        /// <returns></returns>
        private string GetShortCutKeyName(int keyValue)
        {
            // Turns a key code into the text shown in the dialog. Fixed labels cover Escape,
            // Backspace, "=", "-", the digits, the numpad digits and the arrows; any other code
            // uses its Keys enum name, so 112 gives "F1". The numpad and arrow labels here are
            // literals, while the method of the same name in ShortCutKeySettingUIMgr reads them
            // from resources, so the dialog and the grid can label those keys differently.
            switch (keyValue)
            {
                case 27:
                    return "ESC";
                case 8:
                    return "BackSpace";
                case 187:
                    return "=";
                case 189:
                    return "-";
                case 48:
                    return "0";
                case 49:
                    return "1";
                case 50:
                    return "2";
                case 51:
                    return "3";
                case 52:
                    return "4";
                case 53:
                    return "5";
                case 54:
                    return "6";
                case 55:
                    return "7";
                case 56:
                    return "8";
                case 57:
                    return "9";
                case 96:
                    return "小键盘0";
                case 97:
                    return "小键盘1";
                case 98:
                    return "小键盘2";
                case 99:
                    return "小键盘3";
                case 100:
                    return "小键盘4";
                case 101:
                    return "小键盘5";
                case 102:
                    return "小键盘6";
                case 103:
                    return "小键盘7";
                case 104:
                    return "小键盘8";
                case 105:
                    return "小键盘9";
                case 38:
                    return "向上";
                case 40:
                    return "向下";
                case 37:
                    return "向左";
                case 39:
                    return "向右";
                default:
                    return ((Keys)keyValue).ToString();
            }
        }
        #endregion
    }
}
