/*
 * Asks whether a file at a URL should be opened or saved, or the choice cancelled, and returns
 * that answer. ShowSelectForm builds a new window on each call, fills in the file name, type and
 * source host from the URL, and sends an asynchronous request for the remote file's details before
 * blocking in ShowDialog. The completion handler later rewrites the type label with the file size.
 * Each of the three button handlers stores its Result in _dlgResult and closes the window, and
 * ShowSelectForm returns that field once the dialog ends.
 */
using System;
using SolsaVio;
using VelleRa.Common;
using System.IO;
using VelleRa.Base;

namespace SyneVex
{
    /// <summary>
    /// 运行还是保存对话框
    /// </summary>
    internal class OperationSelectForm
    {
        public enum Result : int
        {
            Open,//运行
            Save,//保存
            Cancel //取消
        }

        private IUIFactory _uiFactory;
        private ICompactWindow _operationSelectForm;
        private ILabel _labTypeValue;

        private IPrimaryController _clientCtrl;
        /// <summary>
        /// Starts at Cancel and is not reset by ShowSelectForm, so a close without a button returns
        /// Cancel on the first call and the last chosen value on later calls of the same instance.
        /// </summary>
        private Result _dlgResult = Result.Cancel;//默认值

        /// <summary>
        /// 构造函数
        /// </summary>
        public OperationSelectForm(IUIFactory uiFactory, IPrimaryController clientCtrl)
        {
            _uiFactory = uiFactory;
            _clientCtrl = clientCtrl;
        }

        public Result ShowSelectForm(IMainWindow mainWindow, string url, string cookie)
        {
          

            string strFileName = DownloadCommon.ParseFileName(url);    //文件名
            string webSite = string.Empty;
            Uri uri;
            // TryCreate with Absolute rejects relative or malformed strings without throwing; the
            // source host then stays empty.
            bool b = Uri.TryCreate(url, UriKind.Absolute, out uri);
            if (b && uri != null)
            {
                webSite = uri.Host;
            }

            _operationSelectForm = this._uiFactory.CreateCompactWindow("sidepage_download_OperationSelectForm");
            IButton btnOpen = this._uiFactory.CreateButton("button-open");
            IButton btnSave = this._uiFactory.CreateButton("button-save");
            IButton btnCancel = this._uiFactory.CreateButton("button-cancel");
            ILabel labAsk = this._uiFactory.CreateLabel("label-ask");
            ILabel labName = this._uiFactory.CreateLabel("label-name");
            ITextBox txtName = this._uiFactory.CreateTextBox("text-name-value");
            ILabel labType = this._uiFactory.CreateLabel("label-type");
            this._labTypeValue = this._uiFactory.CreateLabel("label-type-value");
            ILabel labFrom = this._uiFactory.CreateLabel("label-from");
            ILabel labFromValue = this._uiFactory.CreateLabel("label-from-value");
            ILabel labPic = this._uiFactory.CreateLabel("label-pic");


            btnOpen.Text = "打开";
            btnSave.Text = "保存";
            btnCancel.Text = "取消";

            labAsk.Text = "您想运行或保存此文件么？";
            labName.Text = "名称:";
            labType.Text = "类型:";
            labFrom.Text = "来自:";
            txtName.ReadOnly = false;
            labPic.AutoSize = false;

            txtName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            txtName.Text = strFileName; 
            labFromValue.Text = webSite;
            // The type label starts as the extension without its dot, then a space and a loading
            // notice: "a.zip" gives "zip" followed by the notice. The completion handler relies on
            // that first space to cut the notice off.
            this._labTypeValue.Text = Path.GetExtension(strFileName).Replace(".", "") + " 获取大小中...";

            //获取文件图标
            System.Drawing.Icon icon = DownloadCommon.GetFileIcon(strFileName, true);
         
            btnOpen.Click += new EventHandler(OnBtnOpenClick); 
            btnSave.Click += new EventHandler(OnBtnSaveClick);
            btnCancel.Click += new EventHandler(OnBtnCancelClick);

	        _operationSelectForm.AddChild( btnOpen );
		    _operationSelectForm.AddChild( btnSave );
            _operationSelectForm.AddChild(btnCancel);
            _operationSelectForm.AddChild(labAsk);
            _operationSelectForm.AddChild(labName);
            _operationSelectForm.AddChild(txtName);
            _operationSelectForm.AddChild(labType);
            _operationSelectForm.AddChild(this._labTypeValue );
            _operationSelectForm.AddChild(labFrom);
            _operationSelectForm.AddChild(labFromValue);
            _operationSelectForm.AddChild(labPic);

            this._operationSelectForm.CancelButton = btnCancel;
            // Save, not Open, is the accept button, while Cancel is the cancel button.
            _operationSelectForm.AcceptButton = btnSave;
            _operationSelectForm.SetTheme();
            // When no icon is returned for the file name, the picture label is left without an
            // image.
            if (icon != null)
            {
                labPic.Image = icon.ToBitmap();
            }
            // The request is sent before ShowDialog so that the size can be filled in while the
            // dialog is on screen. The GUID is passed as an empty string.
            GetDownloadTaskInfo(url, string.Empty, cookie);

            if (mainWindow == null)
            {
                _operationSelectForm.ShowDialog();
            }
            else
            {
                _operationSelectForm.ShowDialog(mainWindow);
            }

            return this._dlgResult;
        }

        private void OnBtnCancelClick(object sender, EventArgs e)
        {
            this._dlgResult = Result.Cancel;
            this._operationSelectForm.Close();
        }

        private void OnBtnSaveClick(object sender, EventArgs e)
        {
            this._dlgResult = Result.Save;
            this._operationSelectForm.Close();
        }

        private void OnBtnOpenClick(object sender, EventArgs e)
        {
            this._dlgResult = Result.Open;
            this._operationSelectForm.Close();
        }

        /// <summary>
        /// 根据URL获取下载任务信息
        /// </summary>
        private void GetDownloadTaskInfo(string url, string guid, string cookie)
        {
            try
            {
                // An empty URL sends no request, so the loading notice stays in the type label.
                if (String.IsNullOrEmpty(url))
                {
                    return;
                }

                AppCommandArgs args = new AppCommandArgs();
                args.AddData("url", url);
                args.AddData("guid", guid);
                args.AddData("cookie", cookie);

                AppCommand cmd = new AppCommand(this, CmdTransfer.CMD_SERVER_GETREMOTEFILEINFO, args);
                // The completion handler is registered together with ClientStaticDefine.UiControl,
                // and it writes to _labTypeValue directly.
                cmd.SetCompleteUIHandler(GetDownloadTaskInfoComplete, ClientStaticDefine.UiControl);
                _clientCtrl.Send(cmd);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }


        private void GetDownloadTaskInfoComplete(System.Collections.Hashtable htRes)
        {
            try
            {
                // A null or empty response, or one missing its "value" or "key" entry, leaves the
                // label unchanged.
                if (htRes == null || htRes.Count <= 0)
                {
                    return;
                }

                if (htRes["value"] == null || htRes["key"] == null)
                {
                    return;
                }

               
                // If the value is not a RemoteTaskInfo, the cast throws and the catch below logs
                // it.
                RemoteTaskInfo remoteTaskInfo = (RemoteTaskInfo)htRes["value"];
                string key = htRes["key"].ToString();

                string strTypeValue = this._labTypeValue.Text;
                // "zip" followed by the notice gives index 3 and keeps "zip", to which the size
                // caption and the size are appended. With no extension the text starts with a
                // space, index is 0, and only the size caption and size remain.
                int index = strTypeValue.IndexOf(" ");
                if (index >= 0)
                {
                    strTypeValue = strTypeValue.Substring(0, index);
                }

                strTypeValue += " 大小:";
                strTypeValue += ParseFileSize(remoteTaskInfo.Size);
                this._labTypeValue.Text = strTypeValue;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 格式化文件大小
        /// </summary>
        private string ParseFileSize(long size)
        {
            // Integer division keeps the largest unit with a nonzero count, truncated: 500 gives
            // "500B", 1536 gives "1KB", and 1536000 gives 1500 KB and then "1MB".
            string strFileSize = string.Empty;

            strFileSize = size + "B";

            long kb = size / 1024;
            if (kb > 0)
            {
                strFileSize = kb + "KB";
            }


            long mb = kb / 1024;
            if (mb > 0)
            {
                strFileSize = mb + "MB";
            }

            return strFileSize;
        }

    }
}
