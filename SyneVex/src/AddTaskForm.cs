/*
 * Collects a download URL, a target folder and a file name in a modal window built from IUIFactory
 * controls, and exposes the accepted values through read-only properties after the window closes.
 * A constructor stores the defaults and builds the controls, and ShowDialog then runs the window.
 * Typing a URL proposes a file name derived from it and checked against the folder shown. OK
 * copies the trimmed text into the fields and sets AddOk only when all three values are non-empty,
 * so callers should test AddOk before using the other properties.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using SolsaVio;
using VelleRa.Base;

namespace SyneVex
{
    internal class AddTaskForm
    {
        #region 组件
        private ICompactWindow _cpwAddTask;
        private ILabel _lblUrl;
        private ILabel _lblDirectory;
        private ILabel _lblFilename;
        private ILabel _lblMsg;
        private ICheckBox _chkDelAfterDownload;
        private ICheckBox _chkOpenAfterDownload;
        private ITextBox _txtUrl;
        private ITextBox _txtDirectory;
        private ITextBox _txtFilename;
        private IButton _btnOk;
        private IButton _btnCancel;
        private IButton _btnOpen;
        private IUIFactory _uiFactory;
        #endregion

        #region 成员
        /// <summary>
        /// Hold the defaults passed to the constructor until OK is pressed, then the trimmed values
        /// from the text boxes.
        /// </summary>
        private string _url = string.Empty;
        private string _fileName = string.Empty;
        private string _localPath = string.Empty;
        private bool _addOk;
        /// <summary>
        /// Set only when OK passes validation, so they stay false after Cancel or after closing the
        /// window.
        /// </summary>
        private bool _autoOpen;
        private bool _autoDelete;


        public string Url
        {
            get { return _url; }
        }
        public string FileName
        {
            get { return _fileName; }
        }
        public string LocalPath
        {
            get { return _localPath; }
        }
        public bool AutoOpen
        {
            get { return _autoOpen; }
        }
        public bool AutoDelete
        {
            get { return _autoDelete; }
        }
        /// <summary>
        /// Starts false and becomes true only in OnBtnOk_Click after validation; closing the window
        /// any other way leaves it false.
        /// </summary>
        public bool AddOk
        {
            get
            {
                return _addOk;
            }
        }
        #endregion

        #region 构造
        /// <summary>
        /// defaultFolder seeds the read-only directory box, and a null folder is shown as empty
        /// text.
        /// </summary>
        public AddTaskForm( IUIFactory uiFactory, string defaultFolder )
        {
            _addOk = false;
            _uiFactory = uiFactory;
            _localPath = defaultFolder;

            InitializeComponent();
        }

        /// <summary>
        /// remotePath goes into the URL box after the TextChanged handler is attached, so a file
        /// name is proposed as soon as the window is built.
        /// </summary>
        public AddTaskForm( IUIFactory uiFactory, string defaultFolder, string remotePath )
        {
            _addOk = false;
            _uiFactory = uiFactory;
            _localPath = defaultFolder;
            _url = remotePath;

            InitializeComponent();
        }

        #endregion

        #region 成员函数
        public void ShowDialog( IMainWindow mainwindow )
        {
            // For a centred window the position is computed from the primary screen: a 1920x1080
            // screen and a 400x300 window give (760, 390).
            if ( _cpwAddTask.StartPosition == FormStartPosition.CenterScreen )
            {
                Rectangle pSize = Screen.PrimaryScreen.Bounds;
                int x = ( pSize.Width - _cpwAddTask.Width ) / 2;
                int y = ( pSize.Height - _cpwAddTask.Height ) / 2;
                _cpwAddTask.Location = new Point( x, y );
            }
            // Without a main window the dialog is shown with no owner.
            if ( null == mainwindow )
                _cpwAddTask.ShowDialog();
            else
                _cpwAddTask.ShowDialog( mainwindow );
        }
        #endregion

        #region 事件处理
        private void OnTxtUrl_TextChanged( object sender, EventArgs e )
        {
            // TrimEnd removes only trailing whitespace, so leading spaces stay in the URL passed
            // to ParseFileName.
            string url = _txtUrl.Text.TrimEnd();

            string fileName = DownloadCommon.ParseFileName( url );
            // The name is checked against the folder currently shown in the directory box.
            fileName = DownloadCommon.CheckFileExist( fileName, _txtDirectory.Text.TrimEnd() );//检查文件是否重名 有则修改如1.rm 为1(1).rm
            _txtFilename.Text = fileName;
        }

        private void OnBtnOpen_Click( object sender, EventArgs e )
        {
            // The directory box is read-only, so this dialog is the only way to change the folder;
            // an empty selection keeps the old one, and the proposed file name is not recomputed
            // here.
            FolderBrowserDialog folderSelect = new FolderBrowserDialog();
            folderSelect.Description = "请选择下载文件的存放位置";
            folderSelect.ShowDialog();
            if ( !string.IsNullOrEmpty( folderSelect.SelectedPath ) )
                _txtDirectory.Text = folderSelect.SelectedPath;
        }
        private void OnBtnOk_Click( object sender, EventArgs e )
        {
            // The fields are overwritten before validation, so a rejected OK still leaves the
            // trimmed text in Url, LocalPath and FileName while AddOk stays false.
            _url = _txtUrl.Text.TrimEnd();
            _localPath = _txtDirectory.Text.TrimEnd();
            _fileName = _txtFilename.Text.TrimEnd();
            // On failure the window stays open with the error label showing.
            if ( !CheckValid( _url, _localPath, _fileName ) )
                return;

            ClearErrorMsg();
            _addOk = true;
            _autoDelete = _chkDelAfterDownload.Checked;
            _autoOpen = _chkOpenAfterDownload.Checked;
            _cpwAddTask.Close();
        }

        private void OnBtnCancel_Click( object sender, EventArgs e )
        {
            _addOk = false;
            _cpwAddTask.Close();
        }
        #endregion

        #region 组件初始化

        /// <summary>
        /// The directory text is set before the URL text, so the first name proposal is checked
        /// against the default folder.
        /// </summary>
        void InitializeComponent()
        {
            _cpwAddTask = _uiFactory.CreateCompactWindow( "compact-win-AddDownloadTaskForm" );
            _lblUrl = _uiFactory.CreateLabel( "label-url" );
            _lblDirectory = _uiFactory.CreateLabel( "label-directory" );
            _lblFilename = _uiFactory.CreateLabel( "label-filename" );
            _lblMsg = _uiFactory.CreateLabel( "label-msg" );
            _chkDelAfterDownload = _uiFactory.CreateCheckBox( "checkbox-openAfterDownlaod" );
            _chkOpenAfterDownload = _uiFactory.CreateCheckBox( "checkbox-deleteAfterDownload" );
            _txtUrl = _uiFactory.CreateTextBox( "textbox-url" );
            _txtDirectory = _uiFactory.CreateTextBox( "textbox-localPath" );
            _txtFilename = _uiFactory.CreateTextBox( "textbox-filename" );
            _btnOk = _uiFactory.CreateButton( "button-ok" );
            _btnCancel = _uiFactory.CreateButton( "button-cancel" );
            _btnOpen = _uiFactory.CreateButton( "button-open" );

            _lblUrl.Text = "下载地址:";
            _txtUrl.TextChanged += new EventHandler( OnTxtUrl_TextChanged );
            _lblDirectory.Text = "目录:";
            _lblFilename.Text = "文件名:";
            _chkOpenAfterDownload.Text = "下载后自动打开文件";
            _chkDelAfterDownload.Text = "完成后从下载列表删除";
            _lblMsg.Visible = false;
            _lblMsg.AutoSize = true;
            _btnOpen.Text = "浏览";
            _btnOpen.Click += new EventHandler( OnBtnOpen_Click );
            _btnOk.Text = "确定";
            _btnOk.Click += new EventHandler( OnBtnOk_Click );
            _btnCancel.Text = "取消";
            _btnCancel.Click += new EventHandler( OnBtnCancel_Click );
            _txtDirectory.ReadOnly = true;
            _txtDirectory.Text = _localPath == null ? string.Empty : _localPath;
            _txtUrl.Text = _url;
            #region 添加组件


            _cpwAddTask.AddChild( _lblDirectory );
            _cpwAddTask.AddChild( _lblFilename );
            _cpwAddTask.AddChild( _lblUrl );
            _cpwAddTask.AddChild( _lblMsg );

            _cpwAddTask.AddChild( _txtDirectory );
            _cpwAddTask.AddChild( _txtFilename );
            _cpwAddTask.AddChild( _txtUrl );

            _cpwAddTask.AddChild( _chkOpenAfterDownload );
            _cpwAddTask.AddChild( _chkDelAfterDownload );

            _cpwAddTask.AddChild( _btnOk );
            _cpwAddTask.AddChild( _btnOpen );
            _cpwAddTask.AddChild( _btnCancel );
            #endregion

            _cpwAddTask.AcceptButton = _btnOk;
            _cpwAddTask.CancelButton = _btnCancel;

            _cpwAddTask.Text = "新下载任务";
            _cpwAddTask.TopMost = true;

            _cpwAddTask.CancelButton = _btnCancel;
            _cpwAddTask.AcceptButton = _btnOk;

            _cpwAddTask.SetTheme();

            _lblMsg.ForeColor = Color.Red;
        }

        #endregion

        /// <summary>
        /// Checks run in the order URL, folder, file name, and only the first empty value is
        /// reported; a whitespace-only entry has already been trimmed to empty.
        /// </summary>
        private bool CheckValid( string url, string localPah, string filename )
        {
            if ( string.IsNullOrEmpty( url ) )
            {
                DisplayErrorMsg( "下载的地址不能为空!" );
                return false;
            }
            if ( string.IsNullOrEmpty( localPah ) )
            {
                DisplayErrorMsg( "本地保存路径不能为空!" );
                return false;
            }
            if ( string.IsNullOrEmpty( filename ) )
            {
                DisplayErrorMsg( "下载文件名不能为空!" );
                return false;
            }

            return true;
        }

        private void DisplayErrorMsg( string msg )
        {
            _lblMsg.Text = msg;
            _lblMsg.Visible = true;
        }

        private void ClearErrorMsg()
        {
            _lblMsg.Text = string.Empty;
            _lblMsg.Visible = false;
        }
    }
}
