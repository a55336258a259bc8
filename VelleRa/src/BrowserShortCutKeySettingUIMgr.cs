/*
 * Shows and edits the web addresses bound to the nine Ctrl + digit browser shortcuts. InitForm
 * builds the labels and text boxes through the UI factory and nests them in a group box inside the
 * panel that the host dialog reads from PnlBrowserShortCutKey. Load fills the boxes from the
 * applied settings and LoadDefault fills them from the default settings; both end by clearing the
 * change flag. Editing any box sets HasChanged, which raises InputChanged once. Update turns the
 * non-empty boxes into a new dictionary and replaces the applied shortcut list with it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SolsaVio;
using VelleRa.Common;
using VelleRa.Base;
using VelleRa.ApplySetting;
using VelleRa.ExtensionSetting;
using System.Windows.Forms;

namespace VelleRa
{
    /// <summary>
    /// 系统界面 - 浏览器快捷键
    /// </summary>
    internal class BrowserShortCutKeySettingUIMgr
    {
        /// <summary>
        /// Used only by InitForm, which creates every control from this factory by a string id.
        /// </summary>
        private IUIFactory _factory = null;
        

        /// <summary>
        /// Backing field for HasChanged; it becomes true when any key box is edited after the last
        /// Load or LoadDefault.
        /// </summary>
        private bool _hasChanged = false;

        /// <summary>
        /// Holds the two header labels, the nine key labels and the nine text boxes, and is itself
        /// the only child added to the panel.
        /// </summary>
        private IGroupBox _gbxSetShortCutKey = null;
        private ILabel _lblShortCutKey = null;
        private ILabel _lblUrl = null;
        private ILabel _lblKey1 = null;
        private ILabel _lblKey2 = null;
        private ILabel _lblKey3 = null;
        private ILabel _lblKey4 = null;
        private ILabel _lblKey5 = null;
        private ILabel _lblKey6 = null;
        private ILabel _lblKey7 = null;
        private ILabel _lblKey8 = null;
        private ILabel _lblKey9 = null;
        /// <summary>
        /// Text box N holds the address for the label "Ctrl + N" and is stored under the Nth key
        /// string used in Load, LoadDefault and Update.
        /// </summary>
        private ITextBox _tbxKey1 = null;
        private ITextBox _tbxKey2 = null;
        private ITextBox _tbxKey3 = null;
        private ITextBox _tbxKey4 = null;
        private ITextBox _tbxKey5 = null;
        private ITextBox _tbxKey6 = null;
        private ITextBox _tbxKey7 = null;
        private ITextBox _tbxKey8 = null;
        private ITextBox _tbxKey9 = null;
        /// <summary>
        /// Root control of this page, created in InitForm and handed out through
        /// PnlBrowserShortCutKey.
        /// </summary>
        private IPanel _pnlBrowserShortCutKey = null;


        /// <summary>
        /// Raised by the HasChanged setter only when the flag goes from false to true.
        /// </summary>
        public event EventHandler InputChanged;

        public IPanel PnlBrowserShortCutKey
        {
            get
            {
                return _pnlBrowserShortCutKey;
            }
        }
        /// <summary>
        /// The setter does nothing when the value is unchanged and raises InputChanged only on a
        /// switch to true, so three edits in a row raise it once. Setting it to false raises
        /// nothing and re-arms it for the next edit.
        /// </summary>
        public bool HasChanged
        {
            get
            {
                return _hasChanged;
            }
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
        /// <summary>
        /// InitForm must run before Load, because Load writes into the text boxes that InitForm
        /// creates and they are null until then.
        /// </summary>
        public BrowserShortCutKeySettingUIMgr(IUIFactory factory, GenernalSettingMgr genernalSettingMgr,
           CustomSettingMgr customSettingMgr, ApplySettingMgr applySettingMgr,
           ExtensionSettingMgr extensionSettingMgr)
        {
            _factory = factory;
            this.InitForm();
            this.Load();
        }

        /// <summary>
        /// Copies the applied shortcut list into the nine boxes. A key missing from the dictionary
        /// empties its box, so text from an earlier load or edit is not left behind.
        /// </summary>
        public void Load()
        {
            Dictionary<String, String> dictionary = ClientConfigrationMgr.Instance.ApplySettingMgr.BrowserShortCutKeyList;
            // The initial value is only a placeholder; each TryGetValue below overwrites it
            // through its out parameter.
            String Address = string.Empty;
            // Each of the nine key strings is paired with one text box, and the same pairs appear
            // in LoadDefault and Update. A key changed here must be changed in both of those too,
            // or saved and loaded values will land in different boxes.
            if (dictionary.TryGetValue("1+0+0+49", out Address))
                _tbxKey1.Text = Address;
            else
                _tbxKey1.Text = string.Empty;
            if (dictionary.TryGetValue("1+0+0+50", out Address))
                _tbxKey2.Text = Address;
            else
                _tbxKey2.Text = string.Empty;
            if (dictionary.TryGetValue("1+0+0+51", out Address))
                _tbxKey3.Text = Address;
            else
                _tbxKey3.Text = string.Empty;
            if (dictionary.TryGetValue("1+0+0+52", out Address))
                _tbxKey4.Text = Address;
            else
                _tbxKey4.Text = string.Empty;
            if (dictionary.TryGetValue("1+0+0+53", out Address))
                _tbxKey5.Text = Address;
            else
                _tbxKey5.Text = string.Empty;
            if (dictionary.TryGetValue("1+0+0+54", out Address))
                _tbxKey6.Text = Address;
            else
                _tbxKey6.Text = string.Empty;
            if (dictionary.TryGetValue("1+0+0+55", out Address))
                _tbxKey7.Text = Address;
            else
                _tbxKey7.Text = string.Empty;
            if (dictionary.TryGetValue("1+0+0+56", out Address))
                _tbxKey8.Text = Address;
            else
                _tbxKey8.Text = string.Empty;
            if (dictionary.TryGetValue("1+0+0+57", out Address))
                _tbxKey9.Text = Address;
            else
                _tbxKey9.Text = string.Empty;
            // Runs after all nine assignments, so any change flag raised while the boxes were
            // being filled is cleared and the page counts as unchanged after a load.
            HasChanged = false;
        }

        /// <summary>
        /// Works like Load but reads the default settings. It only fills the boxes; the applied
        /// list is untouched until Update is called.
        /// </summary>
        public void LoadDefault()
        {
            Dictionary<String, String> dictionary = ClientConfigrationMgr.Instance.DefaultSetting.BrowserShortCutKeyList;
            String Address = string.Empty;
            if (dictionary.TryGetValue("1+0+0+49", out Address))
                _tbxKey1.Text = Address;
            else
                _tbxKey1.Text = string.Empty;
            if (dictionary.TryGetValue("1+0+0+50", out Address))
                _tbxKey2.Text = Address;
            else
                _tbxKey2.Text = string.Empty;
            if (dictionary.TryGetValue("1+0+0+51", out Address))
                _tbxKey3.Text = Address;
            else
                _tbxKey3.Text = string.Empty;
            if (dictionary.TryGetValue("1+0+0+52", out Address))
                _tbxKey4.Text = Address;
            else
                _tbxKey4.Text = string.Empty;
            if (dictionary.TryGetValue("1+0+0+53", out Address))
                _tbxKey5.Text = Address;
            else
                _tbxKey5.Text = string.Empty;
            if (dictionary.TryGetValue("1+0+0+54", out Address))
                _tbxKey6.Text = Address;
            else
                _tbxKey6.Text = string.Empty;
            if (dictionary.TryGetValue("1+0+0+55", out Address))
                _tbxKey7.Text = Address;
            else
                _tbxKey7.Text = string.Empty;
            if (dictionary.TryGetValue("1+0+0+56", out Address))
                _tbxKey8.Text = Address;
            else
                _tbxKey8.Text = string.Empty;
            if (dictionary.TryGetValue("1+0+0+57", out Address))
                _tbxKey9.Text = Address;
            else
                _tbxKey9.Text = string.Empty;
            // The page is marked unchanged even when the defaults differ from the applied values,
            // so InputChanged is not raised by this call.
            HasChanged = false;

        }
        /// <summary>
        /// Builds a new dictionary from the boxes and replaces the whole applied list with it. An
        /// empty box adds no entry, so clearing a box removes that shortcut; with only boxes 1 and
        /// 3 filled, the new list has two entries.
        /// </summary>
        public void Update()
        {
            try
            {
                Dictionary<String, String> dictionary = new Dictionary<string, string>();
                // The stored value is what CommonMethodsDefine.Validater returns for the text, not
                // the raw text. The nine keys differ from each other, so Add never meets a
                // duplicate key here.
                if (!String.IsNullOrEmpty(_tbxKey1.Text))
                    dictionary.Add("1+0+0+49", CommonMethodsDefine.Validater(_tbxKey1.Text));
                if (!String.IsNullOrEmpty(_tbxKey2.Text))
                    dictionary.Add("1+0+0+50", CommonMethodsDefine.Validater(_tbxKey2.Text));
                if (!String.IsNullOrEmpty(_tbxKey3.Text))
                    dictionary.Add("1+0+0+51", CommonMethodsDefine.Validater(_tbxKey3.Text));
                if (!String.IsNullOrEmpty(_tbxKey4.Text))
                    dictionary.Add("1+0+0+52", CommonMethodsDefine.Validater(_tbxKey4.Text));
                if (!String.IsNullOrEmpty(_tbxKey5.Text))
                    dictionary.Add("1+0+0+53", CommonMethodsDefine.Validater(_tbxKey5.Text));
                if (!String.IsNullOrEmpty(_tbxKey6.Text))
                    dictionary.Add("1+0+0+54", CommonMethodsDefine.Validater(_tbxKey6.Text));
                if (!String.IsNullOrEmpty(_tbxKey7.Text))
                    dictionary.Add("1+0+0+55", CommonMethodsDefine.Validater(_tbxKey7.Text));
                if (!String.IsNullOrEmpty(_tbxKey8.Text))
                    dictionary.Add("1+0+0+56", CommonMethodsDefine.Validater(_tbxKey8.Text));
                if (!String.IsNullOrEmpty(_tbxKey9.Text))
                    dictionary.Add("1+0+0+57",CommonMethodsDefine.Validater(_tbxKey9.Text));

                // The list is assigned only as the last step, so if any earlier Validater call
                // throws, the exception is logged and the applied list keeps its previous value.
                ClientConfigrationMgr.Instance.ApplySettingMgr.BrowserShortCutKeyList = dictionary;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Shared TextChanged handler for all nine key boxes; it only marks the page as changed.
        /// </summary>
        void OnControlsTextChanged(object sender, EventArgs e)
        {
            try
            {
                HasChanged = true;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        /// <summary>
        /// Creates each control through the factory by its id, nests them, sets the captions, and
        /// attaches the change handlers last.
        /// </summary>
        void InitForm()
        {
            

            this._gbxSetShortCutKey = this._factory.CreateGroupBox("group-box-set-short-cut-key");
            this._pnlBrowserShortCutKey = this._factory.CreateSettingDlgPanel("panel-browser-short-cut-key-setting");
            this._lblShortCutKey = this._factory.CreateLabel("label-browser-short-cut-key-name");
            this._lblUrl = this._factory.CreateLabel("label-browser-short-cut-key-value");
            this._lblKey1 = this._factory.CreateLabel("label-browser-short-cut-key-ctrl1");
            this._lblKey2 = this._factory.CreateLabel("label-browser-short-cut-key-ctrl2");
            this._lblKey3 = this._factory.CreateLabel("label-browser-short-cut-key-ctrl3");
            this._lblKey4 = this._factory.CreateLabel("label-browser-short-cut-key-ctrl4");
            this._lblKey5 = this._factory.CreateLabel("label-browser-short-cut-key-ctrl5");
            this._lblKey6 = this._factory.CreateLabel("label-browser-short-cut-key-ctrl6");
            this._lblKey7 = this._factory.CreateLabel("label-browser-short-cut-key-ctrl7");
            this._lblKey8 = this._factory.CreateLabel("label-browser-short-cut-key-ctrl8");
            this._lblKey9 = this._factory.CreateLabel("label-browser-short-cut-key-ctrl9");
            this._tbxKey1 = this._factory.CreateTextBox("text-box-browser-short-cut-key-ctrl1");
            this._tbxKey2 = this._factory.CreateTextBox("text-box-browser-short-cut-key-ctrl2");
            this._tbxKey3 = this._factory.CreateTextBox("text-box-browser-short-cut-key-ctrl3");
            this._tbxKey4 = this._factory.CreateTextBox("text-box-browser-short-cut-key-ctrl4");
            this._tbxKey5 = this._factory.CreateTextBox("text-box-browser-short-cut-key-ctrl5");
            this._tbxKey6 = this._factory.CreateTextBox("text-box-browser-short-cut-key-ctrl6");
            this._tbxKey7 = this._factory.CreateTextBox("text-box-browser-short-cut-key-ctrl7");
            this._tbxKey8 = this._factory.CreateTextBox("text-box-browser-short-cut-key-ctrl8");
            this._tbxKey9 = this._factory.CreateTextBox("text-box-browser-short-cut-key-ctrl9");


            // The labels and text boxes go into the group box, and then the group box goes into
            // the panel, which is the control exposed to the host.
            this._gbxSetShortCutKey.AddChild(this._lblShortCutKey);
            this._gbxSetShortCutKey.AddChild(this._lblUrl);
            this._gbxSetShortCutKey.AddChild(this._lblKey1);
            this._gbxSetShortCutKey.AddChild(this._lblKey2);
            this._gbxSetShortCutKey.AddChild(this._lblKey3);
            this._gbxSetShortCutKey.AddChild(this._lblKey4);
            this._gbxSetShortCutKey.AddChild(this._lblKey5);
            this._gbxSetShortCutKey.AddChild(this._lblKey6);
            this._gbxSetShortCutKey.AddChild(this._lblKey7);
            this._gbxSetShortCutKey.AddChild(this._lblKey8);
            this._gbxSetShortCutKey.AddChild(this._lblKey9);
            this._gbxSetShortCutKey.AddChild(this._tbxKey1);
            this._gbxSetShortCutKey.AddChild(this._tbxKey2);
            this._gbxSetShortCutKey.AddChild(this._tbxKey3);
            this._gbxSetShortCutKey.AddChild(this._tbxKey4);
            this._gbxSetShortCutKey.AddChild(this._tbxKey5);
            this._gbxSetShortCutKey.AddChild(this._tbxKey6);
            this._gbxSetShortCutKey.AddChild(this._tbxKey7);
            this._gbxSetShortCutKey.AddChild(this._tbxKey8);
            this._gbxSetShortCutKey.AddChild(this._tbxKey9);
            this._pnlBrowserShortCutKey.AddChild(this._gbxSetShortCutKey);

            // The nine key captions are fixed text. The two header labels and the group caption
            // below come from the string resources.
            this._lblKey1.Text = "Ctrl + 1";
            this._lblKey2.Text = "Ctrl + 2";
            this._lblKey3.Text = "Ctrl + 3";
            this._lblKey4.Text = "Ctrl + 4";
            this._lblKey5.Text = "Ctrl + 5";
            this._lblKey6.Text = "Ctrl + 6";
            this._lblKey7.Text = "Ctrl + 7";
            this._lblKey8.Text = "Ctrl + 8";
            this._lblKey9.Text = "Ctrl + 9";
            // The two header labels size themselves to the resource text set a few lines below.
            this._lblShortCutKey.AutoSize = true;
            this._lblUrl.AutoSize = true;

            
            
            this._lblShortCutKey.Text = ResUtil.GetString(ResEnum.Brinovik_Setting, "BrowserShortCutKey_shortKey");
            this._lblUrl.Text = ResUtil.GetString(ResEnum.Brinovik_Setting, "BrowserShortCutKey_Address");
            this._gbxSetShortCutKey.Text = ResUtil.GetString(ResEnum.Brinovik_Setting, "BrowserShortCutKey_SetKey");

            //绑定更新事件
            this._tbxKey1.TextChanged += new EventHandler(OnControlsTextChanged);
            this._tbxKey2.TextChanged += new EventHandler(OnControlsTextChanged);
            this._tbxKey3.TextChanged += new EventHandler(OnControlsTextChanged);
            this._tbxKey4.TextChanged += new EventHandler(OnControlsTextChanged);
            this._tbxKey5.TextChanged += new EventHandler(OnControlsTextChanged);
            this._tbxKey6.TextChanged += new EventHandler(OnControlsTextChanged);
            this._tbxKey7.TextChanged += new EventHandler(OnControlsTextChanged);
            this._tbxKey8.TextChanged += new EventHandler(OnControlsTextChanged);
            this._tbxKey9.TextChanged += new EventHandler(OnControlsTextChanged);
        }
    }
}
