/*
 * Builds a modal settings dialog: a tree lists each enabled plug-in and its settings pages, and
 * the page clicked is shown alone in a content panel. Tree nodes are keyed "root", a plug-in guid,
 * or guid/title for a page, and a click turns that key back into a page by asking the plug-in for
 * its pages again. The confirm, apply and restore-default buttons raise events that plug-ins
 * offering pages subscribed to while the tree was filled, so each plug-in saves, checks or resets
 * its own settings.
 */
using System;
using System.Collections.Generic;
using SolsaVio;
using VelleRa.Base;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace VelleRa.Common.UI
{
    public class ExtensionConfigForm
    {
        private const string RootName = "root";
        private ICompactWindow _cpwExtensionConfig;
        private ITreeView _tvExtensions;
        private IPanel _pnlContent;
        private IButton _btnApply;
        private IButton _btnOk;
        private IButton _btnDefault;

        private IUIFactory _uiFactory;
        private ExtensionManager _exManager = null;

        /// <summary>
        /// Multicast events: every handler receives the same CancelEventArgs, so the Cancel value
        /// left by the last handler decides whether saving is refused.
        /// </summary>
        public event CancelEventHandler SettingOk;
        public event CancelEventHandler SettingApply;
        public event SettingDefaultEventHandler SettingDefault;

        public ExtensionConfigForm(IUIFactory uiFactory, ExtensionManager exManager)
        {
            this._uiFactory = uiFactory;
            this._exManager = exManager;
            this.InitializeComponent();
        }

        /// <summary>
        /// Centers on the primary screen by hand when StartPosition asks for it: a 600×400 window
        /// on a 1920×1080 screen lands at (660, 340). Other start positions keep the window's own
        /// location.
        /// </summary>
        public void ShowDialog()
        {
            if (this._cpwExtensionConfig.StartPosition == FormStartPosition.CenterScreen)
            {
                System.Drawing.Rectangle bounds = Screen.PrimaryScreen.Bounds;
                int left = (bounds.Width - this._cpwExtensionConfig.Width) / 2;
                int top = (bounds.Height - this._cpwExtensionConfig.Height) / 2;
                this._cpwExtensionConfig.Location = new Point(left, top);
            }

            this._cpwExtensionConfig.ShowDialog();
        }




        /// <summary>
        /// Every control comes from the factory by key; the tree is filled last, after the content
        /// panel exists, because plug-ins receive that panel when asked for their pages.
        /// </summary>
        private void InitializeComponent()
        {
            this._cpwExtensionConfig = this._uiFactory.CreateCompactWindow("compact-win-extensionConfigForm");
            this._tvExtensions = this._uiFactory.CreateTreeView("tree-view-config");
            this._pnlContent = this._uiFactory.CreatePanel("panel-content");
            this._btnOk = this._uiFactory.CreateButton("button-ok");
            this._btnApply = this._uiFactory.CreateButton("button-apply");
            this._btnDefault = this._uiFactory.CreateButton("button-default");

            this._btnOk.Text = "确定";
            this._btnOk.Click += new EventHandler(this.OnBtnOk_Click);

            this._btnDefault.Text = "恢复默认";
            this._btnDefault.Click += new EventHandler(this.OnBtnDefault_Click);

            this._btnApply.Text = "应用";
            this._btnApply.Click += new EventHandler(this.OnBtnApply_Click);

            this._cpwExtensionConfig.AddChild(this._tvExtensions);
            this._cpwExtensionConfig.AddChild(this._pnlContent);
            this._cpwExtensionConfig.AddChild(this._btnOk);
            this._cpwExtensionConfig.AddChild(this._btnApply);
            this._cpwExtensionConfig.AddChild(this._btnDefault);

            this._cpwExtensionConfig.AcceptButton = this._btnOk;

            this._cpwExtensionConfig.Text = "配置插件";
            this._cpwExtensionConfig.TopMost = true;
            this._cpwExtensionConfig.SetTheme();

            this.InitializeTreeView();
        }

        private void InitializeTreeView()
        {
            TreeNode rootNode = new TreeNode();
            rootNode.Name = RootName;
            rootNode.Text = "所有插件";

            List<IExtension> list = this._exManager.Extensions;
            ///查找可配置的插件
            TreeNode extensionNode = null;
            TreeNode pageNode = null;
            List<ISettingTabPage> tabPageList = null;
            // Disabled plug-ins get no node; enabled ones get a node named by their guid even when
            // they offer no pages, but then they are not subscribed to the three events.
            foreach (IExtension ex in list)
            {
                if (ex.Enable == false)
                {
                    continue;
                }
                extensionNode = new TreeNode();
                extensionNode.Name = ex.Guid;
                extensionNode.Text = ex.Name;
                rootNode.Nodes.Add(extensionNode);

                tabPageList = ex.GetSettingTabPage(this._uiFactory, this._pnlContent);
                if (tabPageList == null || tabPageList.Count == 0)
                {
                    continue;
                }
                 

                foreach (ISettingTabPage tabPage in tabPageList)
                {
                    pageNode = new TreeNode();
                    pageNode.Text = tabPage.Title;
                    // Page keys are guid/title, e.g. "abc/General" for guid "abc";
                    // GetSettingTabPage splits this again and returns the first page with that
                    // title.
                    pageNode.Name = extensionNode.Name + "/" + tabPage.Title;
                    extensionNode.Nodes.Add(pageNode);
                }

                ///记录确定事件，便于通知插件进行保存设置
                this.SettingOk += ex.SettingOk;
                this.SettingApply += ex.SettingApply;
                this.SettingDefault += ex.SettingDefault;
            }

            this._tvExtensions.Nodes.Add(rootNode);

            this._tvExtensions.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.OnTvExtensions_NodeMouseClick);
        }

        /// <summary>
        /// Only left clicks act. The panel is emptied first, so clicking the root or a plug-in
        /// without pages leaves it blank, while clicking a plug-in with pages shows its first page.
        /// Any exception is passed to BrinovikTrace.Error.
        /// </summary>
        private void OnTvExtensions_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            try
            {
                
                this._pnlContent.Controls.Clear();
                string key = e.Node.Name;
                if (key == RootName)
                {
                    return;
                }
                if (e.Node.Nodes.Count > 0)
                {
                    key = e.Node.Nodes[0].Name;
                }
                ISettingTabPage tabPage = this.GetSettingTabPage(key);

                if (tabPage != null)
                {
                    this._pnlContent.Controls.Add(tabPage.SettingControl);
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
            
            
        }

        /// <summary>
        /// Keys without a slash, such as a bare guid, give null, as do an unknown guid, a null page
        /// list or no title match. The plug-in's page list is requested anew on every lookup, and
        /// the first page whose Title equals the part after the slash is returned.
        /// </summary>
        private ISettingTabPage GetSettingTabPage(string key)
        {
            string[] arrayKey = key.Split('/');
            if (arrayKey.Length < 2)
            {
                return null;
            }
            string exguid = arrayKey[0];
            string name = arrayKey[1];

           IExtension ex = this._exManager.QueryExtension(exguid);
            if (ex == null)
            {
               return null;
            }
           List<ISettingTabPage> list = ex.GetSettingTabPage(this._uiFactory, this._pnlContent);

           if (list == null)
           {
               return null;
           }
            foreach (ISettingTabPage tabPage in list)
            {
                if (tabPage.Title == name)
                {
                   return tabPage;
                }
            }

            return null;
        }

       

        /// <summary>
        /// The window is closed only after plug-ins are notified and none of them cancels, so an
        /// error message appears while the dialog is still open.
        /// </summary>
        private void OnBtnOk_Click(object sender, EventArgs e)
        {
            ///请求保存设置
            if (this.SettingOk == null)
            {
                this._cpwExtensionConfig.Close();
                return;
            }

            CancelEventArgs args = new CancelEventArgs();
            args.Cancel = false;
            this.SettingOk(this, args);
            if (args.Cancel)
            {
                this.DisplayErrorDialog("设置项有错误，无法保存设置");
                return;
            }
            this._cpwExtensionConfig.Close();
        }

        private void OnBtnDefault_Click(object sender, EventArgs e)
        {
            if (this.SettingDefault == null)
            {
                return;
            }

            // Acts on the tree's selected node: the root is ignored, and for a page node only the
            // guid before the slash is sent, so the whole plug-in is named rather than one page.
            // Afterwards the panel is rebuilt for the same node, so the page shown is fetched
            // anew.
            TreeNode selectedNode = this._tvExtensions.SelectedNode;
            if (selectedNode == null)
            {
                return;
            }

            
                string key = selectedNode.Name;
                if (key == RootName)
                {
                    return;
                }

                string[] arrayKey = key.Split('/');
                key = arrayKey[0];
                ///请求保存设置
                SettingDefaultEventArgs args = new SettingDefaultEventArgs(key);
                this.SettingDefault(this, args);
                this.RefreshSettingPanel(selectedNode);
        }
        /// <summary>
        /// Completion callback for an asynchronous SettingDefault call: the node travels as
        /// AsyncState, EndInvoke finishes the call, and the refresh is marshalled onto the window's
        /// thread with BeginInvoke when the callback runs elsewhere.
        /// </summary>
        void SettingDefaultCallback(IAsyncResult ar)
        {
            TreeNode node = ar.AsyncState as TreeNode;

            SettingDefaultEventHandler handler = (SettingDefaultEventHandler)((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate;
            
            handler.EndInvoke(ar);
            ///确保在执行UI操作线程执行
            if (this._cpwExtensionConfig.InvokeRequired)
            {
                object[] argArray = { node };
                IAsyncResult er = this._cpwExtensionConfig.BeginInvoke(new RefreshSettingPanelDelegate(this.RefreshSettingPanel), argArray);
                return;
            }

            this.RefreshSettingPanel(node);
        }
        /// <summary>
        /// Replays a synthetic left click on the node, so refreshing follows the same
        /// clear-and-fill path as a user click.
        /// </summary>
        void RefreshSettingPanel(TreeNode node)
        {
            TreeNodeMouseClickEventArgs args = new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0);
            this.OnTvExtensions_NodeMouseClick(this._cpwExtensionConfig, args);
        }

        /// <summary>
        /// Unlike the confirm button, Apply never closes the window; a cancelled result only shows
        /// the error box.
        /// </summary>
        void OnBtnApply_Click(object sender, EventArgs e)
        {
            if (this.SettingApply == null)
            {
                return;
            }

            ///请求保存设置
            CancelEventArgs args = new CancelEventArgs();
            args.Cancel = false;
            this.SettingApply(this, args);
            if (args.Cancel)
            {
                this.DisplayErrorDialog("设置项有错误，无法保存设置");
            }
        }

        void DisplayErrorDialog(string msg)
        {
            IMessageBox msgErrorDialog = this._uiFactory.CreateMessageBox("");
            msgErrorDialog.Parent = this._cpwExtensionConfig;
            msgErrorDialog.Size = new Size(584, 195);

            msgErrorDialog.Text = msg;
            msgErrorDialog.Show();
        }
    }
}
