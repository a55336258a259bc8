/*
 * Builds and runs a modal popup-blocker settings dialog with a list of allowed sites, two
 * checkboxes and a three-level filter combo box. Initialize stores the controller, UI factory and
 * configuration manager. It then calls InitializeComponent, which creates every control through
 * the factory, wires the handlers and copies the configured allowed URLs into _allow. InitDlgUI
 * then fills the controls from that configuration. Adding or deleting a site changes the list box
 * and the configuration's allowed-URL list at once. The checkbox and filter values are written and
 * saved only in the Close handler. ShowSettingDlg relies on the window that Initialize creates, so
 * Initialize must run first.
 */
using VelleRa;
using VelleRa.ExtensionSetting;
using VelleRa.Base;
using VelleRa.Common;
using SolsaVio;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SyneVex
{
    public class BlockSettingDlg
    {
        #region Constructors

        /// <summary>
        /// Construct
        /// </summary>
        public BlockSettingDlg()
        {
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="clientController"></param>
        /// <param name="factory"></param>
        /// <param name="cfgMgr"></param>
        public void Initialize(IPrimaryController clientController, IUIFactory factory, ClientConfigrationMgr cfgMgr)
        {
            // The three references are stored first because InitializeComponent reads _uIFactory
            // and _cfgMgr.
            _clientController = clientController;
            _uIFactory = factory;
            _cfgMgr = cfgMgr;

            // InitializeComponent must precede InitDlgUI, which reads _allow and the controls
            // created there.
            this.InitializeComponent();
            this.InitDlgUI();
        }

        /// <summary>
        /// Show SettingDlg
        /// </summary>
        public void ShowSettingDlg()
        {
            _settingDlg.SetTheme();
            // Shows the window modally, owned by the current main window.
            _settingDlg.ShowDialog(SyneVexCtrlr.Instance.CurrentMainWindowCtrlr.MainWindow);
        }

        #endregion Public Methods

        #region Private Members

        private IPrimaryController _clientController;
        private IUIFactory _uIFactory;
        private ClientConfigrationMgr _cfgMgr;

        /// <summary>
        /// Allowed-URL values copied from configuration in InitializeComponent; AddAllowItems
        /// appends each newly added host, and OnButtonDeleteAllClick walks it to remove entries
        /// from configuration.
        /// </summary>
        private List<string> _allow;

        private ICompactWindow _settingDlg;

        private IGroupBox _gbExcept;
        private IGroupBox _gbFilter;

        private ILabel _lbAllow;
        private ILabel _lbPrompt;
        private ILabel _lbSite;

        private ITextBox _txtAddSite;

        private IButton _btAdd;
        private IButton _btDelete;
        private IButton _btDeleteAll;
        private IButton _btClose;

        private IListBox _lstSite;

        private ICheckBox _ckShowInfoBar;
        private ICheckBox _ckPlaySound;

        private ILabel _lbFilter;
        private IComboBox _cbBoxFilter;

        private ILabel _lbPicture;

        private IMessageBox _messageBox;

        #endregion Private Members

        #region EventHandler

        /// <summary>
        /// ButtonAdd.Click event capture
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnButtonAddClick(object sender, EventArgs e)
        {
            try
            {
                AddAllowItems();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// ButtonDelete.Click event capture
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnButtonDeleteClick(object sender, EventArgs e)
        {
            try
            {
                // The Delete button is enabled only while the list box has a selection (see
                // OnListBoxSiteSelectedValueChanged), so SelectedItem is expected to be set here.
                string item = _lstSite.SelectedItem.ToString();
                _lstSite.Items.Remove(item);

                // The configuration entry is removed by the same string that was shown in the list
                // box.
                _cfgMgr.ExtensionSettingMgr.RemovePopupBlockerAllowUrl(item);

                _btDelete.Enabled = false;
                // Delete All is disabled once the last entry is gone; AddAllowItems enables it
                // again after a successful add.
                if (_lstSite.Items.Count == 0)
                {
                    _btDeleteAll.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// ButtonDeleteAll.Click event capture
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnButtonDeleteAllClick(object sender, EventArgs e)
        {
            try
            {
                _lstSite.Items.Clear();
                // Removes from configuration every value held in _allow, which covers the sites
                // loaded at start and those added during this session.
                foreach (string item in _allow)
                {
                    _cfgMgr.ExtensionSettingMgr.RemovePopupBlockerAllowUrl(item);
                }
                _btDelete.Enabled = false;
                _btDeleteAll.Enabled = false;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// ButtonClose.Click event capture
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnButtonCloseClick(object sender, EventArgs e)
        {
            try
            {
                // The combo index is cast straight to PopupBlockLevel, so index 0, 1, 2 must match
                // the Low, Mid, High order added in InitializeComponent; Save persists all three
                // values before the window closes.
                _cfgMgr.ExtensionSettingMgr.IsBlockPlaySound = _ckPlaySound.Checked;
                _cfgMgr.ExtensionSettingMgr.IsUseBand = _ckShowInfoBar.Checked;
                _cfgMgr.ExtensionSettingMgr.PopupLevel = (PopupBlockLevel)_cbBoxFilter.SelectedIndex;
                _cfgMgr.ExtensionSettingMgr.Save();
                _settingDlg.Close();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// TextBoxAdd.KeyDown event capture
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTextBoxAddKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Enter runs the same path as the Add button.
                if (e.KeyCode == Keys.Return)
                {
                    AddAllowItems();
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// TextBoxAdd.TextChanged event capture
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTextBoxAddTextChanged(object sender, EventArgs e)
        {
            try
            {
                // Only a truly empty text disables Add; whitespace-only text enables it, and
                // AddAllowItems then reports the input as empty after trimming.
                if (_txtAddSite.Text == string.Empty)
                {
                    _btAdd.Enabled = false;
                }
                else
                {
                    _btAdd.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// ListBoxSite.SelectedValueChanged event capture
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnListBoxSiteSelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (_lstSite.SelectedItem == null)
                {
                    _btDelete.Enabled = false;
                }
                else
                {
                    _btDelete.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        #endregion EventHandler

        #region InitDlgUI

        private void InitDlgUI()
        {
            // Entries already in the list box are skipped, so a repeated configuration value is
            // shown once.
            if (_allow != null)
            {
                foreach (string site in _allow)
                {
                    if (!_lstSite.Items.Contains(site))
                    {
                        _lstSite.Items.Add(site);
                    }
                }
            }

            // With no entries, Delete All starts disabled; Delete is already disabled in
            // InitializeComponent.
            if (_lstSite.Items.Count == 0)
            {
                _btDeleteAll.Enabled = false;
            }

            _ckPlaySound.Checked = _cfgMgr.ExtensionSettingMgr.IsBlockPlaySound;
            _ckShowInfoBar.Checked = _cfgMgr.ExtensionSettingMgr.IsUseBand;

            {
                // The stored level's numeric value is used as an index into the three combo items,
                // e.g. level 2 selects the third (high) entry; a value outside 0 to 2 has no
                // matching item.
                int n = (int)_cfgMgr.ExtensionSettingMgr.PopupLevel;
                _cbBoxFilter.Text = _cbBoxFilter.Items[n].ToString();
            }
        }

        #endregion InitDlgUI

        #region InitializeComponent

        /// <summary>
        /// Creates each control from the factory by its name key, nests the controls into the two
        /// group boxes, and sets localized texts. It registers Close as the window's cancel button,
        /// disables Add and Delete until there is text or a selection, wires all handlers, and
        /// loads _allow from the configured allowed-URL collection.
        /// </summary>
        private void InitializeComponent()
        {
            _settingDlg = _uIFactory.CreateCompactWindow("BlockSettingDlg");
            _gbExcept = _uIFactory.CreateGroupBox("BlockSettingDlg_GroupBoxExcept");
            _gbFilter = _uIFactory.CreateGroupBox("BlockSettingDlg_GroupBoxFilter");
            _lbAllow = _uIFactory.CreateLabel("BlockSettingDlg_LabelAllow");
            _lbPrompt = _uIFactory.CreateLabel("BlockSettingDlg_LabelPrompt");
            _lbSite = _uIFactory.CreateLabel("BlockSettingDlg_LabelSite");
            _txtAddSite = _uIFactory.CreateTextBox("BlockSettingDlg_TextSite");
            _btAdd = _uIFactory.CreateButton("BlockSettingDlg_ButtonAdd");
            _btDelete = _uIFactory.CreateButton("BlockSettingDlg_ButtonDelete");
            _btDeleteAll = _uIFactory.CreateButton("BlockSettingDlg_ButtonDeleteAll");
            _btClose = _uIFactory.CreateButton("BlockSettingDlg_ButtonClose");
            _lstSite = _uIFactory.CreateListBox("BlockSettingDlg_ListBoxSite");
            _ckShowInfoBar = _uIFactory.CreateCheckBox("BlockSettingDlg_CheckBoxShowInfoBar");
            _ckPlaySound = _uIFactory.CreateCheckBox("BlockSettingDlg_CheckBoxPlaySound");
            _lbFilter = _uIFactory.CreateLabel("BlockSettingDlg_LabelFilter");
            _cbBoxFilter = _uIFactory.CreateComboBox("BlockSettingDlg_ComboBoxFilter");
            _lbPicture = _uIFactory.CreateLabel("BlockSettingDlg_Picture");

            _lbPicture.BackgroundImage = ResUtil.GetImage(ResEnum.PopupBlock, "BlockSetting");

            _settingDlg.AddChild(_btClose);
            _settingDlg.AddChild(_gbFilter);
            _settingDlg.AddChild(_gbExcept);
            _settingDlg.CancelButton = _btClose;

            _gbFilter.AddChild(_cbBoxFilter);
            _gbFilter.AddChild(_lbFilter);
            _gbFilter.AddChild(_ckShowInfoBar);
            _gbFilter.AddChild(_ckPlaySound);

            _gbExcept.AddChild(_btDeleteAll);
            _gbExcept.AddChild(_btDelete);
            _gbExcept.AddChild(_lstSite);
            _gbExcept.AddChild(_lbSite);
            _gbExcept.AddChild(_btAdd);
            _gbExcept.AddChild(_txtAddSite);
            _gbExcept.AddChild(_lbAllow);
            _gbExcept.AddChild(_lbPrompt);
            _gbExcept.AddChild(_lbPicture);

            _settingDlg.Text = ResUtil.GetString(ResEnum.PopupBlock, "PopupBlock_Setting_Title");
            _gbExcept.Text = ResUtil.GetString(ResEnum.PopupBlock, "PopupBlock_Setting_GroupBoxExcept");
            _gbFilter.Text = ResUtil.GetString(ResEnum.PopupBlock, "PopupBlock_Setting_GroupBoxFilter");

            _lbAllow.Text = ResUtil.GetString(ResEnum.PopupBlock, "PopupBlock_Setting_LabelAllow");
            _lbPrompt.Text = ResUtil.GetString(ResEnum.PopupBlock, "PopupBlock_Setting_LabelPrompt");
            _lbPrompt.MaximumSize = new System.Drawing.Size(340, 100);
            _lbSite.Text = ResUtil.GetString(ResEnum.PopupBlock, "PopupBlock_Setting_LabelSite");

            _btAdd.Text = ResUtil.GetString(ResEnum.PopupBlock, "PopupBlock_Setting_ButtonAdd");
            _btAdd.UseDefaultStyle = true;
            _btAdd.Enabled = false;
            _btDelete.Text = ResUtil.GetString(ResEnum.PopupBlock, "PopupBlock_Setting_ButtonDelete");
            _btDelete.UseDefaultStyle = true;
            _btDelete.Enabled = false;
            _btDeleteAll.Text = ResUtil.GetString(ResEnum.PopupBlock, "PopupBlock_Setting_ButtonAllDelete");
            _btDeleteAll.UseDefaultStyle = true;
            _btClose.Text = ResUtil.GetString(ResEnum.PopupBlock, "PopupBlock_Setting_ButtonClose");

            _ckShowInfoBar.Text = ResUtil.GetString(ResEnum.PopupBlock, "PopupBlock_Setting_CheckBoxInforBar");
            _ckPlaySound.Text = ResUtil.GetString(ResEnum.PopupBlock, "PopupBlock_Setting_CheckBoxSound");

            _lbFilter.Text = ResUtil.GetString(ResEnum.PopupBlock, "PopupBlock_Setting_LabelFilter");

            _cbBoxFilter.Items.AddRange(new object[]
            {                
                ResUtil.GetString(ResEnum.PopupBlock, "PopupBlock_Setting_ComboxFilter_Low"),
                ResUtil.GetString(ResEnum.PopupBlock, "PopupBlock_Setting_ComboxFilter_Mid"),
                ResUtil.GetString(ResEnum.PopupBlock, "PopupBlock_Setting_ComboxFilter_Hight")
            });

            _btAdd.Click += new EventHandler(this.OnButtonAddClick);
            _btDelete.Click += new EventHandler(this.OnButtonDeleteClick);
            _btDeleteAll.Click += new EventHandler(this.OnButtonDeleteAllClick);
            _btClose.Click += new EventHandler(this.OnButtonCloseClick);

            _txtAddSite.KeyDown += new KeyEventHandler(this.OnTextBoxAddKeyDown);
            _txtAddSite.TextChanged += new EventHandler(this.OnTextBoxAddTextChanged);

            _lstSite.SelectedIndexChanged += new EventHandler(this.OnListBoxSiteSelectedValueChanged);

            _allow = this.AllowConvertor(_cfgMgr.ExtensionSettingMgr.AllowUrlList);

            _messageBox = _uIFactory.CreateMessageBox("msgbox1");
        }

        #endregion InitializeComponent

        #region Privates

        /// <summary>
        /// Normalizes the text box entry to a host name, rejects empty input, and adds the host to
        /// the list box, configuration and _allow unless the list box already holds it. The text
        /// box is always cleared and Add disabled afterwards.
        /// </summary>
        private void AddAllowItems()
        {
            #region Check solidus

            char[] charDel1 = "\\".ToCharArray();
            char[] charDel2 = "/".ToCharArray();

            string allow = _txtAddSite.Text.Trim().Trim(charDel1).Trim(charDel2);

            #endregion Check solidus

            #region Check nothing

            if (allow.Length == 0)
            {
                // The message text is split on '*' and rejoined with newlines, e.g. "a*b*c"
                // becomes "a\nb\nc".
                string[] s = ResUtil.GetString(ResEnum.PopupBlock, "PopupBlock_Setting_ErrorMessageBox_Text").Split('*');
                for (int i = 1; i < s.Length; i++)
                {
                    s[0] = s[0] + "\n" + s[i];
                }

                _messageBox.Show(
                    s[0],
                    ResUtil.GetString(ResEnum.PopupBlock, "PopupBlock_Setting_ErrorMessageBox_Caption"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);

                _btAdd.Enabled = false;
                _txtAddSite.Text = string.Empty;
                return;
            }

            #endregion Check nothing

            #region Check format

            string format = string.Empty;

            try
            {
                // A scheme is prefixed when absent so Uri can parse the input as absolute and
                // yield its Host, e.g. "example.com/page" gives host "example.com".
                if (!allow.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !allow.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    allow = "http://" + allow;
                }
                Uri url = new Uri(allow);
                format = url.Host;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
                format = allow.Remove(0, allow.IndexOf("://") + 3);
            }

            #endregion Check format

            #region Send data

            // Duplicates are detected by exact match against the list box items, not against
            // configuration.
            if (!_lstSite.Items.Contains(format))
            {
                _lstSite.Items.Add(format);
                _cfgMgr.ExtensionSettingMgr.AddPopupBlockerAllowUrl(format);
                if (_allow != null && !_allow.Contains(format))
                {
                    _allow.Add(format);
                }
                _btDeleteAll.Enabled = true;
            }
            else
            {
                MessageBox.Show(ResUtil.GetString(ResEnum.PopupBlock, "PopupBlock_Setting_AlreadyMessageBox_Text"));
            }

            // Runs after both the add and the duplicate branch.
            _btAdd.Enabled = false;
            _txtAddSite.Text = string.Empty;

            #endregion Send data
        }

        /// <summary>
        /// Copies each item's Value in order into a new list; an empty collection yields an empty
        /// list.
        /// </summary>
        private List<string> AllowConvertor(AllowCollection allowCollection)
        {
            List<string> list = new List<string>();

            for (int i = 0; i < allowCollection.Count; i++)
            {
                list.Add(allowCollection[i].Value);
            }

            return list;
        }

        #endregion Privates
    }
}
