/*
 * Builds a modal dialog listing every installed plug-in with its name, publisher, state, file,
 * description and guid, and lets the user mark each one enabled, disabled or to be uninstalled.
 * While the dialog is open, choices are only written into the state column of the list. Nothing
 * reaches the plug-ins until the confirm button, which walks all rows, applies each state through
 * the extension manager and saves its configuration.
 */
using System;
using System.Collections.Generic;
using SolsaVio;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace VelleRa.Common.UI
{
    public class ExtensionManageForm
    {
        private ICompactWindow _cpwExtensionManage;
        private ILabel _lblLogo;
        private ILabel _lblTitle;
        private IExtenManagerListView _lvExtensions;
        private IGroupBox _gbChangeState;
        private ILabel _lblInfo;
        private IRadioButton _rdoEnable;
        private IRadioButton _rdoDisable;
        private IRadioButton _rdoUninstall;
        private IButton _btnOk;
        private ILinkLabel _lnkDownloadMore;
        private ILinkLabel _lnkLearnMore;

        private IUIFactory _uiFactory;
        private ExtensionManager _exManager = null;
        
        
        public ExtensionManageForm(IUIFactory uiFactory, ExtensionManager exManager)
        {
            this._uiFactory = uiFactory;
            this._exManager = exManager;
            this.InitializeComponent();
        }
        
        public void ShowDialog()
        {
            if (this._cpwExtensionManage.StartPosition == FormStartPosition.CenterScreen)
            {
                System.Drawing.Rectangle bounds = Screen.PrimaryScreen.Bounds;
                int left = (bounds.Width - this._cpwExtensionManage.Width) / 2;
                int top = (bounds.Height - this._cpwExtensionManage.Height) / 2;
                this._cpwExtensionManage.Location = new Point(left, top);
            }

            this._cpwExtensionManage.ShowDialog();
        }


        /// <summary>
        /// The three state radio buttons start disabled and share one click handler; they become
        /// usable once a list selection event fires.
        /// </summary>
        private void InitializeComponent()
        {
            this._cpwExtensionManage = this._uiFactory.CreateCompactWindow("compact-win-ExtensionManageForm");
            this._lblLogo = this._uiFactory.CreateIamgeLabel("label-logo",false);
            this._lblTitle = this._uiFactory.CreateLabel("label-title");
            this._lvExtensions = this._uiFactory.CreateExtenManagerListView("ex-list-view-extensions");
            this._gbChangeState = this._uiFactory.CreateGroupBox("group-box-changeState");
            this._lblInfo = this._uiFactory.CreateLabel("label-info");
            this._rdoEnable = this._uiFactory.CreateRadioButton("radio-button-enable");
            this._rdoDisable = this._uiFactory.CreateRadioButton("radio-button-disable");
            this._rdoUninstall = this._uiFactory.CreateRadioButton("radio-button-uninstall");
            this._btnOk = this._uiFactory.CreateButton("button-ok");
            this._lnkDownloadMore = this._uiFactory.CreateLinkLabel("link-label-downloadMore");
            this._lnkLearnMore = this._uiFactory.CreateLinkLabel("link-label-learnMore");

            this._lblTitle.Text = "查看并管理当前安装的插件。禁用或删除插件可能会阻止某些网页正常工作。";
            
            this._lblInfo.Text = "启用/禁用/卸载插件";
            this._rdoEnable.Text = "启用";
            this._rdoEnable.Enabled = false;
            this._rdoEnable.Click +=new EventHandler(this.OnStateChange);

            this._rdoDisable.Text = "禁用";
            this._rdoDisable.Enabled = false;
            this._rdoDisable.Click += new EventHandler(this.OnStateChange);

            this._rdoUninstall.Text = "卸载";
            this._rdoUninstall.Enabled = false;
            this._rdoUninstall.Click += new EventHandler(this.OnStateChange);

            this.InitializeListView();

            this._lnkDownloadMore.Text = "下载更多的插件";
            this._lnkDownloadMore.Click += new EventHandler(this.OnLnkDownloadMore_Click);

            this._lnkLearnMore.Text = "了解有关插件的更多信息";
            this._lnkLearnMore.Click += new EventHandler(this.OnLnkLearnMore_Click);

            this._btnOk.Text = "确定";
            this._btnOk.Click += new EventHandler(this.OnBtnOk_Click);

            this._gbChangeState.Text = "修改插件状态";
            
            this._gbChangeState.AddChild(this._lblInfo);
            this._gbChangeState.AddChild(this._rdoDisable);
            this._gbChangeState.AddChild(this._rdoEnable);
            this._gbChangeState.AddChild(this._rdoUninstall);

            this._cpwExtensionManage.AddChild(this._lblLogo);
            this._cpwExtensionManage.AddChild(this._lblTitle);
            this._cpwExtensionManage.AddChild(this._lvExtensions);
            this._cpwExtensionManage.AddChild(this._gbChangeState);
            this._cpwExtensionManage.AddChild(this._lnkDownloadMore);
            this._cpwExtensionManage.AddChild(this._lnkLearnMore);
            this._cpwExtensionManage.AddChild(this._btnOk);
            this._cpwExtensionManage.AcceptButton = this._btnOk;

            this._cpwExtensionManage.Text = "管理插件";
            this._cpwExtensionManage.TopMost = true;
            this._cpwExtensionManage.SetTheme();
        }
        
        private void InitializeListView()
        {
            ColumnHeader chNmae = new ColumnHeader();
            chNmae.Text = "名称";
            chNmae.Width = 150;

            ColumnHeader chCompany = new ColumnHeader();
            chCompany.Text = "发行者";
            chCompany.Width = 60;

            ColumnHeader chState = new ColumnHeader();
            chState.Text = "状态";
            chState.Width = 60;

            ColumnHeader chDes = new ColumnHeader();
            chDes.Text = "描述";
            chDes.Width = 180;

            ColumnHeader chAssemblyName = new ColumnHeader();
            chAssemblyName.Text = "文件";
            chAssemblyName.Width = 180;

            ColumnHeader chGuid = new ColumnHeader();
            chGuid.Text = "GUID";
            chGuid.Width = 180;

           

            ///初始化ExtensionListView
            this._lvExtensions.Columns.AddRange(new ColumnHeader[] { chNmae, chCompany, chState, chAssemblyName, chDes ,chGuid});

            // Cell order here must match the column order above: index 2 is the state text and
            // index 5 the guid, which the handlers below read by position.
            List<IExtension> list = this._exManager.Extensions;

            ListViewItem item = null;
            foreach (IExtension ex in list)
            {
                string[] items = new string[] { ex.Name, ex.Company, ex.Enable ? "启用" : "禁用", ex.AssemblyName, ex.Description, ex.Guid };

                item = new ListViewItem(items);
                this._lvExtensions.Items.Add(item);
            }

            // Grouping is applied after all rows exist and repeated with the same argument
            // whenever a state cell changes.
            this._lvExtensions.InitGroups();
            this._lvExtensions.SetGroups(2);

            this._lvExtensions.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(this.OnLvExtensions_ItemSelectionChanged);
        }

        /// <summary>
        /// Mirrors the row's state cell onto the radio buttons; any text other than the enabled or
        /// disabled label, that is the uninstall label, checks the uninstall button.
        /// ItemSelectionChanged also fires for a row losing selection, and this handler treats that
        /// row the same way.
        /// </summary>
        private void OnLvExtensions_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            this._rdoEnable.Enabled = true;
            this._rdoDisable.Enabled = true;
            this._rdoUninstall.Enabled = true;

            string state = e.Item.SubItems[2].Text;
            if (state == "启用")
            {
                this._rdoEnable.Checked = true;
            }
            else if (state=="禁用")
            {
                this._rdoDisable.Checked = true;
            }
            else
            {
                this._rdoUninstall.Checked = true;
            }
        }

        /// <summary>
        /// Edits only the selected row's state cell: the sender picks the label, and any sender
        /// other than the enable or disable button writes the uninstall label.
        /// </summary>
        private void OnStateChange(object sender,EventArgs e)
        {
            ListViewItem item = this._lvExtensions.SelectedItem;
            if (item == null)
            {
                return;
            }

            if (sender == this._rdoEnable)
            {
                item.SubItems[2].Text = "启用";
            }
            else if(sender==this._rdoDisable)
            {
                item.SubItems[2].Text = "禁用";
            }
            else
            {
                item.SubItems[2].Text = "卸载";
            }
            this._lvExtensions.InitGroups();
            this._lvExtensions.SetGroups(2);
        }

        private void OnLnkDownloadMore_Click(object sender, EventArgs e)
        {

        }
        private void OnLnkLearnMore_Click(object sender, EventArgs e)
        {

        }
        
        /// <summary>
        /// The window closes before anything is applied. Every row is processed, changed or not:
        /// rows whose guid the manager does not return are skipped, the enabled and disabled labels
        /// set Enable, any other label unloads the plug-in, and the configuration is saved once
        /// after the loop.
        /// </summary>
        private void OnBtnOk_Click(object sender, EventArgs e)
        {
            this._cpwExtensionManage.Close();

            string guid = null;
            string  oper = null;
            IExtension ex = null;
            foreach (ListViewItem item in this._lvExtensions.Items)
            {
                 oper=item.SubItems[2].Text;
                 guid = item.SubItems[5].Text;
                 ex = this._exManager.QueryExtension(guid);
                 if (ex != null)
                 {
                     if (oper == "启用")
                     {
                         ex.Enable = true;
                     }
                     else if (oper == "禁用")
                     {
                         ex.Enable = false;
                     }
                     else
                     { 
                        this._exManager.UnloadExtension(guid);
                     }
                 }
            }
            this._exManager.SaveConfig();

        }


    }
}
