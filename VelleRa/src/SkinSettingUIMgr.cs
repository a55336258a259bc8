/*
 * Builds and drives the skin page of a settings dialog: a list view of themes from a ThemeManager,
 * nine radio buttons for one theme's color schemes, a preview picture and labels, all made through
 * the injected IUIFactory. A list item's check box marks the theme to apply, while the selected
 * item decides which schemes the radios show. _hasCheckedSchema carries the chosen scheme of each
 * theme between Load, the list and radio handlers and Update. When anything differs, Update writes
 * the checked theme and its recorded scheme to _genernalSettingMgr, applies them through the
 * factory and sends a UI_CHANGETHEME command. The constructor runs InitForm before Load, which
 * needs its controls and ThemeManager, then resets HasChanged.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using VelleRa.Base;
using SolsaVio;
using VelleRa.Common;

namespace VelleRa
{
    internal class SkinSettingUIMgr
    {
        private IUIFactory _factory = null;

        private GenernalSettingMgr _genernalSettingMgr = null;
        private ApplySettingMgr _applySettingMgr = null;
        private CustomSettingMgr _customSettingMgr = null;
        private ExtensionSettingMgr _extensionSettingMgr = null;
        
        // 皮肤设置窗格
        // 皮肤管理
        private ThemeManager _themeMgr;
        private ILabel _lblSkinIntro;
        private IListView _lsvSkinList;
        private ILabel _lblDescription;
        private ILabel _lblCopyRight;
        private ILabel _lblVersion;
        private IRadioButton _rdoColor1;
        private IRadioButton _rdoColor2;
        private IRadioButton _rdoColor3;
        private IRadioButton _rdoColor4;
        private IRadioButton _rdoColor5;
        private IRadioButton _rdoColor6;
        private IRadioButton _rdoColor7;
        private IRadioButton _rdoColor8;
        private IRadioButton _rdoColor9;
        private IPictureBox _pbxSkinViewer;
        private IPanel _pnlSkinSetting;

        private bool _hasChanged = false;
        /// <summary>
        /// Radio at index i shows scheme i of the selected theme, so at most nine schemes can be
        /// shown.
        /// </summary>
        private List<IRadioButton> _radiobuttonList = new List<IRadioButton>();
        /// <summary>
        /// Theme ID to chosen scheme ID parsed as an int; Load gives each theme its stored or first
        /// scheme, and a checked radio replaces the entry. An ID that does not parse as an int
        /// leaves no entry.
        /// </summary>
        private Dictionary<string, int> _hasCheckedSchema = new Dictionary<string, int>();
        private List<IThemeMeta> _themeMeta = new List<IThemeMeta>();

        public IPanel PnlSkinSetting
        {
            get { return _pnlSkinSetting; }
        }

        public bool HasChanged
        {
            get { return _hasChanged; }
            set
            {
                // Only false to true raises InputChanged; Update clears the backing field
                // directly, so clearing never raises it.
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

        public SkinSettingUIMgr(IUIFactory factory, GenernalSettingMgr genernalSettingMgr,
            CustomSettingMgr customSettingMgr, ApplySettingMgr applySettingMgr, ExtensionSettingMgr extensionSettingMgr)
        {
            _factory = factory;
            _genernalSettingMgr = genernalSettingMgr;
            _applySettingMgr = applySettingMgr;
            _customSettingMgr = customSettingMgr;
            _extensionSettingMgr = extensionSettingMgr;

            InitForm();
            Load();
            HasChanged = false;
        }

        public void Load()
        {
            // Both the list and the scheme records are cleared, so a repeated Load rebuilds them
            // from the ThemeManager and _genernalSettingMgr.
            _lsvSkinList.Items.Clear();
            // 刷新，清空
            _lsvSkinList.Update();

            _themeMeta.Clear();
            _hasCheckedSchema.Clear();

            _themeMgr.Load();
            _themeMeta = _themeMgr.Themes;
            for (Int32 i = 0; i < _themeMeta.Count; i++)
            {
                ListViewItem item = new ListViewItem();
                ListViewItem.ListViewSubItem itemName = new ListViewItem.ListViewSubItem();
                ListViewItem.ListViewSubItem itemDate = new ListViewItem.ListViewSubItem();

                // Text and sub-items follow the Name, Author and Date columns made in InitForm;
                // the Tag keeps the theme for the handlers, which cast it to ThemeMeta.
                item.Text = _themeMeta[i].Name;
                itemName.Text = _themeMeta[i].Author;
                itemDate.Text = _themeMeta[i].CreatedAt.Date.ToShortDateString();
                item.Tag = _themeMeta[i];

                item.SubItems.Add(itemName);
                item.SubItems.Add(itemDate);

                // The theme whose ID equals the stored ThemeID, matched case-sensitively, is
                // checked and selected and records the stored SchemaID; e.g. "2" records 2, while
                // a non-numeric value records nothing. Dictionary.Add throws if two themes share
                // an ID, and that exception leaves Load.
                if (_themeMeta[i].ID == _genernalSettingMgr.ThemeID)
                {
                    item.Checked = true;
                    item.Selected = true;

                    Int32 schemaKey = 0;
                    if (Int32.TryParse(_genernalSettingMgr.SchemaID, out schemaKey))
                    {
                        _hasCheckedSchema.Add(_genernalSettingMgr.ThemeID, schemaKey);
                    }
                }
                else
                {                    
                    // 初始化时将默认配色方案添加到_hasCheckedSchema

                    if (_themeMeta[i].Schemas.Count > 0)
                    {
                        Int32 schemaKey = 0;
                        if (Int32.TryParse(_themeMeta[i].Schemas[0].ID, out schemaKey))
                        {
                            _hasCheckedSchema.Add(_themeMeta[i].ID, schemaKey);
                        }
                    }
                }

                _lsvSkinList.Items.Add(item);
            }
        }
        // 按一下更新按钮，该函数被调用一次，forEach执行多次
        public void Update()
        {
            try
            {
                // Returns before touching settings unless a handler has marked the page changed.
                if (!HasChanged)
                {
                    return;
                }

                // From here _hasChanged records whether any stored value actually differs; if none
                // does it stays false and nothing is applied or sent.
                _hasChanged = false;
                
                foreach (ListViewItem item in _lsvSkinList.Items)
                {
                    if (item.Checked)
                    {
                        ThemeMeta themeMeta = (ThemeMeta)item.Tag;
                        // Theme IDs are compared ignoring case, so a theme whose ID differs only
                        // in case is not written again.
                        if (!String.Equals(_genernalSettingMgr.ThemeID, themeMeta.ID, StringComparison.OrdinalIgnoreCase))
                        {
                            _hasChanged = true;
                            _genernalSettingMgr.ThemeID = themeMeta.ID;
                        }

                        // TryGetValue writes 0 on a miss, so the miss is set back to -1 and a
                        // theme with no recorded scheme keeps the stored scheme.
                        Int32 schemaKey = -1;
                        if (!_hasCheckedSchema.TryGetValue(themeMeta.ID, out schemaKey))
                        {
                            schemaKey = -1;
                        }
                        // Example: recorded 3 with stored SchemaID "1" writes "3" and marks the
                        // change; recorded 3 with stored "3" writes nothing.
                        if (schemaKey != -1 && !schemaKey.ToString().Equals(_genernalSettingMgr.SchemaID, StringComparison.OrdinalIgnoreCase))
                        {
                            _genernalSettingMgr.SchemaID = schemaKey.ToString();
                            _hasChanged = true;
                        }
                    }
                }

                if (_hasChanged)
                {
                    // The theme is applied locally through the factory before the command carrying
                    // themeid and schemaid is sent through the setting manager's controller.
                    _factory.ChangeTheme(_genernalSettingMgr.ThemeID, _genernalSettingMgr.SchemaID);
                    AppCommandArgs args = new AppCommandArgs();
                    args.AddData("themeid", _genernalSettingMgr.ThemeID);
                    args.AddData("schemaid", _genernalSettingMgr.SchemaID);
                    AppCommand cmd = new AppCommand(null, CommandIDS.UI_CHANGETHEME, args);
                    _genernalSettingMgr.Ctrller.Send(cmd);
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnlsvSkinListItemChecked(object sender, ItemCheckedEventArgs e)
        {
            try
            {
                // Keeps exactly one theme checked. Checking B unchecks every other item; if
                // unchecking A runs this handler again, the else branch sees B checked and
                // returns. Unchecking the only checked item finds no other and checks it again.
                if (e.Item.Checked)
                {
                    foreach (ListViewItem item in _lsvSkinList.Items)
                    {
                        if (item != e.Item)
                        {
                            item.Checked = false;
                        }
                    }
                    // The newly checked theme becomes the selected one too, so the radios show its
                    // schemes.
                    e.Item.Selected = true;
                    HasChanged = true;
                }
                else
                {
                    foreach (ListViewItem item in _lsvSkinList.Items)
                    {
                        if (item != e.Item && item.Checked)
                        {
                            return;
                        }
                    }
                    e.Item.Checked = true;

                    HasChanged = true;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnlsvSkinListSelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // With no selection nothing changes, so the radios and preview keep showing the
                // previous theme.
                if (_lsvSkinList.SelectedItems.Count > 0)
                {
                    ThemeMeta themeMeta = (ThemeMeta)_lsvSkinList.SelectedItems[0].Tag;
                    _lblDescription.Text = themeMeta.Description;
                    // Radios are reset, then the first Schemas.Count are filled in order; more
                    // than nine schemes makes the list index throw, which the catch logs, leaving
                    // the preview unrefreshed.
                    ClearRadioButtons();
                    {
                        Int32 key = 0;
                        for (; key < themeMeta.Schemas.Count; key++)
                        {
                            _radiobuttonList[key].Text = themeMeta.Schemas[key].Name;
                            _radiobuttonList[key].Tag = themeMeta.Schemas[key];
                            _radiobuttonList[key].Visible = true;

                            Int32 schemaKey = Int32.MaxValue;
                            // A radio is checked when its scheme ID, ignoring case, equals the
                            // recorded int as text, e.g. recorded 2 checks scheme "2"; without a
                            // record all stay unchecked.
                            if (_hasCheckedSchema.TryGetValue(themeMeta.ID, out schemaKey))
                            {
                                if (string.Compare(((IThemaSchema)_radiobuttonList[key].Tag).ID,schemaKey.ToString(),true) == 0)
                                {
                                _radiobuttonList[key].Checked = true;
                                }
                            }
                            else
                            {
                                _radiobuttonList[key].Checked = false;
                            }    
                        }
                    }

                    // Called directly to refresh the preview and record for the new theme; this
                    // also marks the page changed, so merely selecting a theme makes Update
                    // compare values.
                    OnrdoColorCheckedChanged(null, null);
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnrdoColorCheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // For a checked radio, shows the scheme's thumbnail and replaces the selected
                // theme's record; a non-numeric scheme ID leaves the theme without a record, so
                // Update then keeps the stored scheme.
                foreach (IRadioButton rdo in _radiobuttonList)
                {
                    if (rdo.Checked)
                    {
                        IThemaSchema thema = (IThemaSchema)rdo.Tag;
                        _pbxSkinViewer.Image = ResUtil.GetImageFromFile(thema.ThumbFile);

                        // Needs a selected list item; with none, the indexer throws, the catch
                        // logs it and HasChanged is not set.
                        String keyTheme = ((ThemeMeta)_lsvSkinList.SelectedItems[0].Tag).ID;
                        if (_hasCheckedSchema.ContainsKey(keyTheme))
                        {
                            _hasCheckedSchema.Remove(keyTheme);
                        }
                        Int32 key = 0;
                        if (Int32.TryParse(thema.ID, out key))
                        {
                            _hasCheckedSchema.Add(keyTheme, key);
                        }                        
                    }
                }
                // Reached even when no radio is checked, so every completed call marks the page
                // changed.
                HasChanged = true;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void InitForm()
        {
            _lblSkinIntro = _factory.CreateLabel("label-skin-intro");
            _lsvSkinList = _factory.CreateListView("list-view-skin-list");
            _pbxSkinViewer = _factory.CreatePictureBox("picture-box-skin-viewer");
            _pnlSkinSetting = _factory.CreateSettingDlgPanel("panel-skin-setting");
            _lblDescription = _factory.CreateLabel("label-skin-description");
            _lblCopyRight = _factory.CreateLabel("label-skin-copyright");
            _lblVersion = _factory.CreateLabel("label-skin-version");
            _rdoColor1 = _factory.CreateRadioButton("radio-button-coler1");
            _rdoColor2 = _factory.CreateRadioButton("radio-button-coler2");
            _rdoColor3 = _factory.CreateRadioButton("radio-button-coler3");
            _rdoColor4 = _factory.CreateRadioButton("radio-button-coler4");
            _rdoColor5 = _factory.CreateRadioButton("radio-button-coler5");
            _rdoColor6 = _factory.CreateRadioButton("radio-button-coler6");
            _rdoColor7 = _factory.CreateRadioButton("radio-button-coler7");
            _rdoColor8 = _factory.CreateRadioButton("radio-button-coler8");
            _rdoColor9 = _factory.CreateRadioButton("radio-button-coler9");
                  
            _pnlSkinSetting.AddChild(_lblSkinIntro);
            _pnlSkinSetting.AddChild(_lsvSkinList);
            _pnlSkinSetting.AddChild(_pbxSkinViewer);

            _pnlSkinSetting.AddChild(_lblDescription);
            _pnlSkinSetting.AddChild(_lblVersion);
            
            _pnlSkinSetting.AddChild(_rdoColor1);
            _pnlSkinSetting.AddChild(_rdoColor2);
            _pnlSkinSetting.AddChild(_rdoColor3);
            _pnlSkinSetting.AddChild(_rdoColor4);
            _pnlSkinSetting.AddChild(_rdoColor5);
            _pnlSkinSetting.AddChild(_rdoColor6);
            _pnlSkinSetting.AddChild(_rdoColor7);
            _pnlSkinSetting.AddChild(_rdoColor8);
            _pnlSkinSetting.AddChild(_rdoColor9);


            // The list order fixes the scheme-to-radio mapping; all radios stay hidden until a
            // theme is selected.
            _radiobuttonList.Clear();
            _radiobuttonList.Add(_rdoColor1);
            _radiobuttonList.Add(_rdoColor2);
            _radiobuttonList.Add(_rdoColor3);
            _radiobuttonList.Add(_rdoColor4);
            _radiobuttonList.Add(_rdoColor5);
            _radiobuttonList.Add(_rdoColor6);
            _radiobuttonList.Add(_rdoColor7);
            _radiobuttonList.Add(_rdoColor8);
            _radiobuttonList.Add(_rdoColor9); 
       
            foreach (IRadioButton item in _radiobuttonList)
            {
                item.Visible = false;
            }

            _rdoColor1.AutoSize = true;
            _rdoColor2.AutoSize = true;
            _rdoColor3.AutoSize = true;
            _rdoColor4.AutoSize = true;
            _rdoColor5.AutoSize = true;
            _rdoColor6.AutoSize = true;
            _rdoColor7.AutoSize = true;
            _rdoColor8.AutoSize = true;
            _rdoColor9.AutoSize = true;

            // Check boxes mark the theme to apply and the single selection picks whose schemes are
            // shown.
            _lsvSkinList.View = System.Windows.Forms.View.Details;
            _lsvSkinList.FullRowSelect = true;
            _lsvSkinList.CheckBoxes = true;
            _lsvSkinList.MultiSelect = false;

            _lblDescription.AutoSize = false;

            _lblSkinIntro.Text = ResUtil.GetString(ResEnum.ClientConfigSetting, "SkinSetting_SkinIntro");
            { ColumnHeader columnHeader1 = new ColumnHeader();
              columnHeader1.Text = ResUtil.GetString(ResEnum.ClientConfigSetting, "SkinSetting_Name");
              columnHeader1.Width = 220;
              _lsvSkinList.Columns.Add(columnHeader1);

              { ColumnHeader columnHeader2 = new ColumnHeader();
                columnHeader2.Text = ResUtil.GetString(ResEnum.ClientConfigSetting, "SkinSetting_Author");
                columnHeader2.Width = 100;
                _lsvSkinList.Columns.Add(columnHeader2);

                { ColumnHeader columnHeader3 = new ColumnHeader();
                  columnHeader3.Text = ResUtil.GetString(ResEnum.ClientConfigSetting, "SkinSetting_Date");
                  columnHeader3.Width = 100;
                  _lsvSkinList.Columns.Add(columnHeader3);


                  // Created here so it exists before Load calls its Load method.
                  _themeMgr = new ThemeManager();

                  _lsvSkinList.SelectedIndexChanged += OnlsvSkinListSelectedIndexChanged;
                  _lsvSkinList.ItemChecked += OnlsvSkinListItemChecked;

                  // HideSelection false keeps the selected row highlighted when the list loses
                  // focus.
                  _lsvSkinList.HideSelection = false;

                  _pbxSkinViewer.BorderStyle = BorderStyle.Fixed3D;

                  // All radios share one handler, which looks for the checked radio itself and
                  // ignores the sender.
                  foreach (IRadioButton rdoControl in _radiobuttonList)
                  {
                      rdoControl.CheckedChanged += OnrdoColorCheckedChanged;
                  }
                }
              }
            }
        }

        /// <summary>
        /// Blanks, hides and unchecks all nine radios before a theme's schemes are filled in.
        /// </summary>
        private void ClearRadioButtons()
        {
            foreach (IRadioButton rdo in _radiobuttonList)
            {
                rdo.Text = String.Empty;
                rdo.Visible = false;
                rdo.Checked = false;
            }
        }
    }
}
