/*
 * Coordinates the client's setting managers through one process-wide instance and keeps the
 * per-user custom settings in step with a copy on the server. Initialize must run first: it stores
 * the controller, registers command 14001 so other parts can fetch this manager through Excute,
 * and creates the managers in InitMgr. Setting CurrentUserName to a new name reloads the
 * user-specific managers and, when roaming is on, sends a version check whose answer leads to
 * DownloadSetting or UploadSetting. Uploads wait on a restartable 10-second timer. They carry the
 * custom and apply settings joined by a separator and Base64-encoded, and the download handler
 * splits them apart again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Text.RegularExpressions;

using VelleRa.Base;
using VelleRa.Common; 
using VelleRa.GeneralSetting;
using VelleRa.ExtensionSetting;
using VelleRa.CustomSetting;
using VelleRa.ApplySetting;
using VelleRa.ClientSetting;

namespace VelleRa
{
    #region 接口定义

    [Serializable]
    public class ClientConfigrationMgr : MarshalByRefObject, ICommandHandler
    {

        #region ClientConfigrationMgr 实现

        /// <summary>
        /// Created lazily by Instance; volatile so that a thread which sees the reference as
        /// non-null also sees the fully constructed object.
        /// </summary>
        private static volatile ClientConfigrationMgr _clientConfigrationMgr;
        private static object _synRoot = new Object();
        private PrimaryController _ctrller;
        /// <summary>
        /// Serializes UploadSetting calls so two callers cannot replace the timer at the same time.
        /// </summary>
        private object _uploadObj = new object();
        /// <summary>
        /// Serializes building and sending download requests.
        /// </summary>
        private object _downloadObj = new object();     
        private bool _hasToolBarInfomationReceive = false;
        private bool _hasSideBarInfomationReceive = false;
        private string _currentUserName = string.Empty;
        /// <summary>
        /// Separator between the custom-settings text and the apply-settings text in the roamed
        /// payload. Upload and download must use the same value, and it must not occur inside
        /// either text, or the download split yields extra parts.
        /// </summary>
        private static string _uploadGuid = "b1190c80-6d3e-4bcf-b702-ef78391c9569";
        private List<string> _hasReceiveToolBarInfomationUser = new List<string>();
        private List<string> _hasReceiveSideBarInfomationUser = new List<string>();
        /// <summary>
        /// Holds the pending upload; UploadSetting replaces it on every call.
        /// </summary>
        private System.Timers.Timer _UploadTimer = new System.Timers.Timer();
        /// <summary>
        /// The manager references are static although InitMgr assigns them, so every
        /// ClientConfigrationMgr object returns the ones set by the latest Initialize.
        /// </summary>
        private static volatile GenernalSettingMgr _genernalSettingMgr;
        private static volatile ExtensionSettingMgr _extensionSettingMgr;
        private static volatile CustomSettingMgr _customSettingMgr;
        private static volatile ApplySettingMgr _applySettingMgr;
        private static volatile ClientSettingMgr _clientSettingMgr;
        private static volatile DefaultSetting _defaultSetting;

        /// <summary>
        /// 常规设置管理器 
        /// </summary>
        public GenernalSettingMgr GenernalSettingMgr
        {
            get
            {
                return _genernalSettingMgr;
            }
        }

        /// <summary>
        /// 扩展设置管理器 
        /// </summary>
        public ExtensionSettingMgr ExtensionSettingMgr
        {
            get
            {
                return _extensionSettingMgr;
            }
        }

        /// <summary>
        /// 个性化设置管理器  
        /// </summary>
        public CustomSettingMgr CustomSettingMgr
        {
            get
            {
                return _customSettingMgr;
            }
        }

        /// <summary>
        /// 应用设置管理器  
        /// </summary>
        public ApplySettingMgr ApplySettingMgr
        {
            get
            {
                return _applySettingMgr;
            }
        }

        /// <summary>
        /// 客户端设置管理器  
        /// </summary>
        public ClientSettingMgr ClientSettingMgr
        {
            get
            {
                return _clientSettingMgr;
            }
        }

        /// <summary>
        /// 默认设置  
        /// </summary>
        public DefaultSetting DefaultSetting
        {
            get
            {
                return _defaultSetting;
            }
        }

        /// <summary>
        /// 是否接收过侧边栏配置信息 
        /// </summary>
        public bool HasSideBarInfomationReceive
        {
            get
            {
                return _hasSideBarInfomationReceive;
            }
            set
            {
                _hasSideBarInfomationReceive = value;
            }
        }

        /// <summary>
        /// 接收过侧边栏配置信息的用户 
        /// </summary>
        public List<string> HasReceiveSideBarInfomationUser
        {
            get
            {
                return _hasReceiveSideBarInfomationUser;
            }
            set
            {
                _hasReceiveSideBarInfomationUser = value;
            }
        }

        /// <summary>
        /// 是否接收过工具栏配置信息 
        /// </summary>
        public bool HasToolBarInfomationReceive
        {
            get
            {
                return _hasToolBarInfomationReceive;
            }
            set
            {
                _hasToolBarInfomationReceive = value;
            }
        }

        public List<string> HasReceiveToolBarInfomationUser
        {
            get
            {
                return _hasReceiveToolBarInfomationUser;
            }
            set
            {
                _hasReceiveToolBarInfomationUser = value;
            }
        }

        public string CurrentUserName
        {
            get
            {
                return _currentUserName;
            }
            set
            {
                // Assigning the same name does nothing; only a change triggers Reload and a
                // version check. Reload uses the managers created in Initialize, so the name must
                // not change before Initialize has run.
                if (! _currentUserName.Equals(value))
                {
                    _currentUserName = value;
                    Reload();

                    // Runs after the new name is stored, because CheckUserSettingVersion reads the
                    // field rather than its argument.
                    CheckUserSettingVersion(value);
                }
            }
        }

        /// <summary>
        /// Double-checked locking. The unlocked test avoids taking the lock once the instance
        /// exists, and the second test inside the lock stops two threads that both saw null from
        /// each creating an instance.
        /// </summary>
        public static ClientConfigrationMgr Instance
        {
            get
            {
                if (_clientConfigrationMgr != null) return _clientConfigrationMgr;

                lock (_synRoot)
                {
                    if (_clientConfigrationMgr != null) return _clientConfigrationMgr;

                    _clientConfigrationMgr = new ClientConfigrationMgr();
                }
                return _clientConfigrationMgr;
            }
        }

        /// <summary>
        /// The custom and apply managers receive CurrentUserName as it is at this moment (the field
        /// starts as an empty string); later name changes reach them through Reload.
        /// </summary>
        private void InitMgr()
        {
            _clientSettingMgr = new ClientSettingMgr();
            _clientSettingMgr.Initialize();

            _defaultSetting = new DefaultSetting(_ctrller);

            _genernalSettingMgr = new GenernalSettingMgr();
            _genernalSettingMgr.Initialize(_ctrller);

            _extensionSettingMgr = new ExtensionSettingMgr();
            _extensionSettingMgr.Initialize(_ctrller);

            _customSettingMgr = new CustomSettingMgr();
            _customSettingMgr.Initialize(CurrentUserName, _ctrller);

            _applySettingMgr = new ApplySettingMgr();
            _applySettingMgr.Initialize(CurrentUserName, _ctrller);
        }

        private void Reload()
        {
            _customSettingMgr.Reload(CurrentUserName);
            _applySettingMgr.Reload(CurrentUserName);
        }

        /// <summary> 
        /// 从服务器获取个性化配置  
        /// </summary>
        private void DownloadSetting()
        {
            // Sends the local version with command 12025; the reply arrives asynchronously at
            // UserSettingDownloadComplete.
            lock(_downloadObj)
            {
                AppCommandArgs AppCmdArgsTmp = new AppCommandArgs();

                List<SyncResult> list = new List<SyncResult>();
                SyncResult sr = new SyncResult();
                sr.Type = "cfg";
                sr.Version = _customSettingMgr.SettingVersion.ToString();
                list.Add(sr);

                AppCmdArgsTmp.AddData("syncResyltList", list); 

                AppCommand appCmdTmp = new AppCommand(this, 12025u, AppCmdArgsTmp);
                appCmdTmp.SetCompleteAsyncHandler(new AppCommandCompleteDelegate(UserSettingDownloadComplete));
                _ctrller.Send(appCmdTmp);
            }
        }

        /// <summary>
        /// 检查用户个性化设置版本信息 
        /// </summary>
        /// <param name="userName">用户名</param>
        private void CheckUserSettingVersion(string userName)
        {
            // 如果当前不允许使用数据漫游，那么不需要做版本检查。
            // 如果当前设置不是使用的超级化客服端设置漫游，那么不需要做版本检查。
            // 如果当前用户名为空(未登录)，那么不需要做版本检查。
            if (! _customSettingMgr.UseDataRoam || ! _customSettingMgr.IsUserSettingRoam || _currentUserName == string.Empty)
            {
                return;
            }

            // 版本检查 
            AppCommandArgs AppCmdArgsTmp = new AppCommandArgs();
  
            // Tag "2" marks this 12024 request as a check, while OnUploadTimerElapsed sends the
            // same command ID with tag "1" and the encoded settings.
            List<UpdataData> list = new List<UpdataData>();
            UpdataData ud = new UpdataData();
            ud.Type  = "cfg";
            ud.Value = string.Empty;    // 版本检查不需要上报
            list.Add(ud);
            AppCmdArgsTmp.AddData("argList", list);
            AppCmdArgsTmp.AddData("tag", "2");

            AppCommand appCmdTmp = new AppCommand(this, 12024u, AppCmdArgsTmp);

            // The reply goes to UserSettingVersionCheckCompleted, which compares the two versions.
            appCmdTmp.SetCompleteAsyncHandler(UserSettingVersionCheckCompleted);
	
            _ctrller.Send(appCmdTmp);
        }

        /// <summary>
        /// 首次连接服务器成功下载个性化配置 
        /// </summary>
        private void UserSettingDownloadComplete(Hashtable htRes)
        {
            // Only a reply with code "200" is used. A null or empty table, or any other code,
            // leaves the local settings and version unchanged.
            if (htRes != null && htRes.Count > 0 && "200" == (String)htRes["code"])
            {
                List<DownloadData> DownloadDataList = (List<DownloadData>)htRes["downloaddatalist"];
                if (DownloadDataList == null)
                {
                    return;
                }

                // Only the first downloaded entry is read; the list is expected to hold at least
                // one.
                string version = DownloadDataList[0].Version;
                string valueOrigin = DownloadDataList[0].Value;

                // Reverses OnUploadTimerElapsed: Base64 to bytes, bytes to UTF-8 text, then split
                // on the separator. Example: custom text "C" and apply text "A" were uploaded as
                // the Base64 of "C" + separator + "A", so retstr becomes {"C", "A"}.
                byte[] b = System.Convert.FromBase64String(valueOrigin);
                string setting = System.Text.Encoding.UTF8.GetString(b);
                  
                // Regex.Split treats the separator as a pattern, but its hex digits and hyphens
                // have no special meaning outside a character class, so it matches as literal
                // text.
                string[] retstr = System.Text.RegularExpressions.Regex.Split(setting, _uploadGuid,System.Text.RegularExpressions.RegexOptions.None);

                _customSettingMgr.DownloadSetting(retstr[0]);
                _applySettingMgr.DownloadSetting(retstr[1]);
               
                // The server's version is stored only after both managers have taken the new text,
                // and SaveWithoutUpdate then persists it.
                _customSettingMgr.SettingVersion = int.Parse(version);
                _customSettingMgr.SaveWithoutUpdate();
            }
        }

        /// <summary>
        /// 检查个性化版本信息  
        /// </summary>
        /// <param name="htRes"></param>
        private void UserSettingVersionCheckCompleted(Hashtable htRes)
        {
            if (htRes != null && htRes.Count > 0 && "200" == (String)htRes["code"])
            {
                List<SyncResult> UpLoadDataList = (List<SyncResult>)htRes["syncresyltlist"];
                if (UpLoadDataList == null)
                {
                    return;
                }

                // Example: local 3 and server 5 starts a download; local 5 and server 3 starts an
                // upload; equal versions do nothing.
                int ServerVersion = int.Parse((UpLoadDataList[0]).Version);
                int LocalVersion = _customSettingMgr.SettingVersion;

                // 服务端的新，更新本地化状态 
                if (LocalVersion < ServerVersion)
                {
                    DownloadSetting();
                }
                else if (LocalVersion > ServerVersion)
                {
                    UploadSetting();
                }
            }
        }

        /// <summary>
        /// 将个性化配置上传到服务器 
        /// </summary>
        public void UploadSetting()
        {
            // Restarts the delay: each call disposes the pending timer and starts a fresh
            // 10-second one. Several calls within 10 seconds therefore lead to a single upload, 10
            // seconds after the last call.
            lock (_uploadObj)
            {
                try
                {
                    _UploadTimer.Dispose();
                    _UploadTimer = new System.Timers.Timer();
                    _UploadTimer.Interval = 10*1000;
                    _UploadTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnUploadTimerElapsed);
                    _UploadTimer.Start();
                }
                catch (System.Exception ex)
                {
                    // A failure here is only traced, and no upload is scheduled.
                    BrinovikTrace.Error(ex.ToString());
                }
            }
        }

        /// <summary>
        /// 个性化配置上传到服务器 
        /// </summary>
        private void UserSettingUploadCompleted(Hashtable htRes)
        {
            if (htRes != null && htRes.Count > 0 && "200" == (String)htRes["code"])
            {
                List<SyncResult> UpLoadDataList = (List<SyncResult>)htRes["syncresyltlist"];
                if (UpLoadDataList == null)
                {
                    return;
                }

                // Adopts the version number the server returned for this upload and saves it
                // locally.
                _customSettingMgr.SettingVersion = int.Parse((UpLoadDataList[0]).Version);
                _customSettingMgr.SaveWithoutUpdate();
            }
        }

        private void OnUploadTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // System.Timers.Timer repeats by default, so it is stopped at once to make each
            // scheduled upload run only once. This handler runs on a thread-pool thread, not the
            // UI thread.
            _UploadTimer.Stop();
            _UploadTimer.Dispose();

            // Settings are read when the timer fires, not when UploadSetting was called, so
            // changes made during the wait are included.
            string setting = _customSettingMgr.GetSettingString() + _uploadGuid + _applySettingMgr.GetSettingString();

            byte[] b = System.Text.Encoding.UTF8.GetBytes(setting);  
            string encodedValue = System.Convert.ToBase64String(b);
  
            AppCommandArgs AppCmdArgsTmp = new AppCommandArgs();

            List<UpdataData> list = new List<UpdataData>();
            UpdataData ud = new UpdataData();
            ud.Type = "cfg";
            ud.Value = encodedValue;
            list.Add(ud);

            AppCmdArgsTmp.AddData("argList", list);
            AppCmdArgsTmp.AddData("tag", "1");

            AppCommand appCmdTmp = new AppCommand(this, 12024u, AppCmdArgsTmp);
            appCmdTmp.SetCompleteAsyncHandler(new AppCommandCompleteDelegate(UserSettingUploadCompleted));
            _ctrller.Send(appCmdTmp);
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// 首先创建所有的管理器
        /// </summary>
        /// <param name="Controller">父类对象</param>
        /// <returns>void</returns>
        public void Initialize(PrimaryController Controller)
        {
            // The controller must be stored before InitMgr, because every manager except
            // ClientSettingMgr is given it.
            _ctrller = Controller;

            // 注册命令，供服务界面提取配置管理器引用  
            _ctrller.RegisterCmdSyncHandler(new uint[1] { 14001u }, this);

            InitMgr();
        }

        /// <summary>
        /// 保存所有的配置
        /// </summary>
        /// <returns>void</returns>
        public void Save()
        {
            // Saves only these four managers; ClientSettingMgr and DefaultSetting are not saved
            // here.
            _applySettingMgr.Save();
            _customSettingMgr.Save();
            _extensionSettingMgr.Save();
            _genernalSettingMgr.Save();
        }

        /// <summary>
        /// 恢复默认设置
        /// </summary>
        public void LoadDefault()
        {
            // Resets the same four managers in the reverse of Save's order; client settings and
            // defaults are left as they are.
            _genernalSettingMgr.LoadDefault();
            _extensionSettingMgr.LoadDefault();
            _customSettingMgr.LoadDefault();
            _applySettingMgr.LoadDefault();
        }
        #endregion

        #region  ICommandHandler 成员

        // 响应命令
        void ICommandHandler.Excute(AppCommand appCmd)
        {
            try
            {
                // Only command 14001 is answered, by attaching this manager under "cfgmgr"; any
                // other ID passes through unchanged.
                uint CommandID = appCmd.CommandID;

                switch (CommandID)
                {   
                        // 服务界面提取配置管理器引用 
                    case 14001u:
                        {
                            appCmd.AddData("cfgmgr", this);
                        }
                        break;            

                    default:
                        break;
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions are traced rather than rethrown, so the Complete call below still
                // runs after a failure and the sender is released.
                BrinovikTrace.Error(ex.ToString());
            }

            // All Done!!!
            appCmd.Complete();
        }

        #endregion
    }
    #endregion
}
