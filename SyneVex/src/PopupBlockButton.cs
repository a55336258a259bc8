/*
 * Builds the status-bar button that switches popup blocking on and off, plus a right-click menu
 * for picking the block level, both kept in step with the settings held by
 * ClientConfigrationMgr.ExtensionSettingMgr. The constructor creates the UI objects through the
 * factory. CreateButton then wires the events, fills the menu and syncs both controls with the
 * stored settings. Clicking the button flips IsPopupBlock and saves it. Clicking a menu item
 * writes PopupLevel and saves it. The hover tooltip shows _tipText, which UpdatePopupButton
 * rewrites from the current setting. Every event handler logs exceptions through BrinovikTrace
 * instead of letting them reach the UI thread.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using VelleRa;
using SolsaVio;
using VelleRa.Base;
using VelleRa.Common;

namespace SyneVex {
    internal class PopupBlockButton {

        private IPrimaryController    _clientController;
        private IUIFactory            _iUIFactory;
        private ClientConfigrationMgr _clientConfigrationMgr;
        private IToolStripButton      _toolStripButtonPopup;
        private IContextMenuStrip     _contextMenuStripBlockLevel;
        private IToolStripMenuItem    _menuItemLowLevel;
        private IToolStripMenuItem    _menuItemMidLevel;
        private IToolStripMenuItem    _menuItemHighLevel;

        private ToolTip _toolTip = new ToolTip();
        /// <summary>
        /// Hover text shown by OnMouseEnter; it changes only when UpdatePopupButton runs, not on
        /// each click.
        /// </summary>
        private string  _tipText;

        /// <summary>
        /// Initialize runs here, so the factory objects exist before CreateButton touches them; the
        /// constructor needs a usable factory and config manager.
        /// </summary>
        internal PopupBlockButton(IPrimaryController clientController, IUIFactory iUIFactory, ClientConfigrationMgr cfgMgr) {
            this._clientController        = clientController;
            this._iUIFactory              = iUIFactory;
            this._clientConfigrationMgr   = cfgMgr;
            this.Initialize();      
        }
 
        /// <summary>
        /// Wires the button and menu events and builds the menu in low, middle, high order. It then
        /// syncs both controls with the stored settings before handing the button to the caller.
        /// </summary>
        internal IToolStripButton CreateButton() {
            // CheckOnClick lets each click flip the check mark by itself, so the mark can change
            // before the setting is read again.
            _toolStripButtonPopup.CheckOnClick = true;
            _toolStripButtonPopup.Click                                         += new System.EventHandler(this.OnPopupButtonClick);
            _toolStripButtonPopup.MouseUp                                       += new MouseEventHandler(this.OnPopupButtonMouseUp);
            _toolStripButtonPopup.MouseEnter                                    += new System.EventHandler(this.OnMouseEnter);
            _toolStripButtonPopup.MouseLeave                                    += new System.EventHandler(this.OnMouseLeave);

            _contextMenuStripBlockLevel.Name                                    = "BlockLevelMenu";
            _contextMenuStripBlockLevel.Items.AddRange(new ToolStripItem[]{_menuItemLowLevel.Item, _menuItemMidLevel.Item, _menuItemHighLevel.Item });

            // The labels are the low, middle and high block levels; each level has its own Click
            // handler.
            _menuItemLowLevel.Text                                              = "低";
            _menuItemLowLevel.CheckOnClick                                      = true;
            _menuItemLowLevel.Click                                             += new System.EventHandler(this.OnLowLevelItemClick); 
 
            _menuItemMidLevel.Text                                              = "中";
            _menuItemMidLevel.CheckOnClick                                      = true;
            _menuItemMidLevel.Click                                             += new System.EventHandler(this.OnMidLevelItemClick);
            
            _menuItemHighLevel.Text                                             = "高";
            _menuItemHighLevel.CheckOnClick                                     = true;
            _menuItemHighLevel.Click                                            += new System.EventHandler(this.OnHighLevelItemClick);
            
            // Both syncs run last, so the first visible state comes from the saved settings rather
            // than the "normal" state set in Initialize.
            this.UpdatePopupButton();
            this.UpdateBlockLevelMenu();

            return _toolStripButtonPopup;
        }

        /// <summary>
        /// Maps IsPopupBlock to the button: true gives business state "normal", a check mark and a
        /// two-line tip covering left and right click; false gives "blocked", no check mark and a
        /// left-click-only tip.
        /// </summary>
        internal void UpdatePopupButton(){
            if (_clientConfigrationMgr.ExtensionSettingMgr.IsPopupBlock)
            {
                _toolStripButtonPopup.BusinessState                         = "normal";
                _toolStripButtonPopup.CheckState                            = CheckState.Checked;
                _tipText = "左击：关闭阻止弹出程序" + "\n" + "右击：选择阻止弹出级别";
            }
            else
            {
                _toolStripButtonPopup.BusinessState                         = "blocked";
                _toolStripButtonPopup.CheckState                            = CheckState.Unchecked;
                _tipText = "左击：开启阻止弹出程序";
            }
        }

        void OnPopupButtonClick(object sender, System.EventArgs e){
            try
            {
                // Flips the stored flag, e.g. true becomes false, and saves at once. This handler
                // does not refresh BusinessState or _tipText; that happens only when
                // UpdatePopupButton is called.
                _clientConfigrationMgr.ExtensionSettingMgr.IsPopupBlock      = _clientConfigrationMgr.ExtensionSettingMgr.IsPopupBlock ? false : true;
                _clientConfigrationMgr.ExtensionSettingMgr.Save();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 升级完成处理函数. 
        /// </summary>
        void OnPopupBlockUpdateComplete(Hashtable htResult) {
        }

        /// <summary>
        /// A right click opens the level menu only while the button is checked. The test reads the
        /// button's CheckState, not the stored setting, so the two must agree.
        /// </summary>
        void OnPopupButtonMouseUp(object sender, MouseEventArgs e) {
            try{
                if (e.Button.Equals(MouseButtons.Right))
                {
                    if (_toolStripButtonPopup.CheckState.Equals(CheckState.Unchecked))
                    {
                        return;
                    }
                    // Menu checks are rebuilt from the stored PopupLevel just before showing,
                    // which undoes any stale marks left by CheckOnClick on the items.
                    this.UpdateBlockLevelMenu();
                    // Opens at the cursor's screen position and unfolds up and to the right.
                    _contextMenuStripBlockLevel.Show(Control.MousePosition, ToolStripDropDownDirection.AboveRight);
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Stores High and saves. With CheckOnClick, only the clicked item's mark changes here; the
        /// other marks are reset the next time the menu opens.
        /// </summary>
        void OnHighLevelItemClick(object sender, System.EventArgs e){
            try
            {
                _clientConfigrationMgr.ExtensionSettingMgr.PopupLevel        = PopupBlockLevel.High;
                _clientConfigrationMgr.ExtensionSettingMgr.Save();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Same as the high handler but stores Middle.
        /// </summary>
        void OnMidLevelItemClick(object sender, System.EventArgs e){
            try
            {
                _clientConfigrationMgr.ExtensionSettingMgr.PopupLevel        = PopupBlockLevel.Middle;
                _clientConfigrationMgr.ExtensionSettingMgr.Save();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }


        /// <summary>
        /// Same as the high handler but stores Low.
        /// </summary>
        void OnLowLevelItemClick(object sender, System.EventArgs e){
             try
             {
                 _clientConfigrationMgr.ExtensionSettingMgr.PopupLevel       = PopupBlockLevel.Low;
                 _clientConfigrationMgr.ExtensionSettingMgr.Save();
             }
             catch (Exception ex)
             {
                 BrinovikTrace.Error(ex.ToString());
             }
        }

        /// <summary>
        /// Hides the shared status-bar tooltip; any error is logged, not rethrown.
        /// </summary>
        private void OnMouseLeave(object sender, System.EventArgs e)
        {
            try
            {
                StatusBarToolsProvider.HideToolTip();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnMouseEnter(object sender, System.EventArgs e)
        {
            try
            {
                // The cast assumes the sender is the wrapped button; any other sender throws, and
                // the catch below logs it.
                IToolStripButton button                            = (IToolStripButton)sender;
                // Places the tooltip at the button's left X bound, using whatever text the last
                // UpdatePopupButton call left.
                StatusBarToolsProvider.ShowToolTip(_tipText, button.Bounds.X);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void Initialize()
        {
            // Creates the button and its menu parts. The business states must be registered by
            // InitBusinessState before any BusinessState value is set.
            this._toolStripButtonPopup                             = this._iUIFactory.CreateToolStripButton("block");
            this._toolStripButtonPopup.InitBusinessState(new string[] { "normal", "blocked" });
            this._toolStripButtonPopup.BusinessState               = "normal";
            this._contextMenuStripBlockLevel                       = this._iUIFactory.CreateContextMenuStrip("");
            this._menuItemLowLevel                                 = this._iUIFactory.CreateToolStripMenuItem("");
            this._menuItemMidLevel                                 = this._iUIFactory.CreateToolStripMenuItem("");
            this._menuItemHighLevel                                = this._iUIFactory.CreateToolStripMenuItem("");
    
            this._toolStripButtonPopup.Name                        = "block";
            this._toolStripButtonPopup.DisplayStyle                = ToolStripItemDisplayStyle.Image;
            
        }

        /// <summary>
        /// Clears all three marks first, then checks the one matching PopupLevel. There is no
        /// default case, so any other level value leaves every item unchecked.
        /// </summary>
        private void UpdateBlockLevelMenu()
        {
            try
            {
                this._menuItemLowLevel.CheckState          = CheckState.Unchecked;
                this._menuItemMidLevel.CheckState          = CheckState.Unchecked;
                this._menuItemHighLevel.CheckState         = CheckState.Unchecked;
                switch (_clientConfigrationMgr.ExtensionSettingMgr.PopupLevel)
                {
                    case PopupBlockLevel.High:   this._menuItemHighLevel.CheckState    = CheckState.Checked; break;
                    case PopupBlockLevel.Middle: this._menuItemMidLevel.CheckState     = CheckState.Checked; break;
                    case PopupBlockLevel.Low:    this._menuItemLowLevel.CheckState     = CheckState.Checked; break;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
    }
}
