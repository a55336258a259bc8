/*
 * Runs a modal confirmation window for deleting download tasks, with an option to delete their
 * files too, built entirely through the UI factory. The constructor creates and wires every
 * control, ShowDialog blocks until the window closes, and the caller then reads DeleteOK and
 * DeleteFile, which the two click handlers set just before closing.
 */
using System;
using System.Windows.Forms;
using SolsaVio;

namespace SyneVex
{
    internal class DeleteTaskForm
    {
        private ICompactWindow _cpwDeleteTask;

        /// <summary>
        /// 提示Logo
        /// </summary>
        private ILabel _lblLogo = null;

        /// <summary>
        /// 提示信息
        /// </summary>
        private ILabel _lblInfo = null;

        /// <summary>
        /// 删除文件选择框
        /// </summary>
        private ICheckBox _chkDeleteFile = null;

        /// <summary>
        /// 确认按钮
        /// </summary>
        private IButton _btnOk = null;

        /// <summary>
        /// 取消按钮
        /// </summary>
        private IButton _btnCancel = null;

        /// <summary>
        /// UI工厂
        /// </summary>
        private IUIFactory _uiFactory;

        /// <summary>
        /// 删除成功
        /// </summary>
        private bool _deleteOK = false;

        /// <summary>
        /// 是否删除文件
        /// </summary>
        private bool _deleteFile = false;

        /// <summary>
        /// 删除成功
        /// </summary>
        public bool DeleteOK
        {
            get { return _deleteOK; }
            set { _deleteOK = value; }
        }

        /// <summary>
        /// 是否删除文件
        /// </summary>
        public bool DeleteFile
        {
            get { return _deleteFile; }
            set { _deleteFile = value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public DeleteTaskForm(IUIFactory uiFactory)
        {
            _uiFactory = uiFactory;

            this.InitializeComponent();
        }


        public void ShowDialog(IMainWindow mainwindow)
        {
            // Under CenterScreen the location is computed here from the primary screen's full
            // bounds: a 400x200 window on a 1920x1080 screen is placed at (760, 440).
            if (this._cpwDeleteTask.StartPosition == FormStartPosition.CenterScreen)
            {
                System.Drawing.Rectangle rect = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
                int x = (rect.Width - _cpwDeleteTask.Width) / 2;
                int y = (rect.Height - _cpwDeleteTask.Height) / 2;
                _cpwDeleteTask.Location = new System.Drawing.Point(x, y);
            }

            if (mainwindow == null)
            {
                this._cpwDeleteTask.ShowDialog();
            }
            else
            {
                this._cpwDeleteTask.ShowDialog(mainwindow);
            }
        }


        private void OnBtnOk_Click(object sender, EventArgs e)
        {
            this._deleteOK = true;
            // The checkbox state is copied only on confirm, so DeleteFile keeps its earlier value
            // after Cancel or after a close by any other route.
            this._deleteFile = this._chkDeleteFile.Checked;

            this._cpwDeleteTask.Close();
        }

        private void OnBtnCancel_Click(object sender, EventArgs e)
        {
            // Closing from the title bar runs neither handler, so DeleteOK keeps its last value,
            // which is false for a new instance.
            this._deleteOK = false;
            this._cpwDeleteTask.Close();
        }

        private void InitializeComponent()
        {
            this._cpwDeleteTask = this._uiFactory.CreateCompactWindow("compact-win-DeleteDownloadTaskForm");

            this._lblLogo = this._uiFactory.CreateIamgeLabel("label-logo", false);
            this._lblInfo = this._uiFactory.CreateLabel("label-info");
            this._chkDeleteFile = this._uiFactory.CreateCheckBox("checkbox-deleteFile");
            this._btnOk = this._uiFactory.CreateButton("button-ok");
            this._btnCancel = this._uiFactory.CreateButton("button-cancel");

            this._lblInfo.AutoSize = true;

            this._lblInfo.Text = "您确实要删除所选中的下载任务吗?";
            this._chkDeleteFile.Text = "同时删除文件";
            this._btnOk.Text = "确定";
            this._btnOk.Click += new EventHandler(OnBtnOk_Click);
            this._btnCancel.Text = "取消";
            this._btnCancel.Click += new EventHandler(OnBtnCancel_Click);

            this._cpwDeleteTask.AddChild(this._lblLogo);
            this._cpwDeleteTask.AddChild(this._lblInfo);
            this._cpwDeleteTask.AddChild(this._chkDeleteFile);
            this._cpwDeleteTask.AddChild(this._btnOk);
            this._cpwDeleteTask.AddChild(this._btnCancel);

            this._cpwDeleteTask.AcceptButton = this._btnOk;
            this._cpwDeleteTask.CancelButton = this._btnCancel;

            this._cpwDeleteTask.Text = "删除下载任务";

            this._cpwDeleteTask.SetTheme();
        }
    }
}
