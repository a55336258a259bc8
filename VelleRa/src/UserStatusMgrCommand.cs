/*
 * Routes commands from the PrimaryController to the UserStatusMgr singleton. Query commands write
 * their answers into the command under "value", "name" or "password". The other commands open
 * dialogs, start the logout confirmation, queue an anonymous logon or set the statistics keepalive
 * interval. QueueParament carries one queued request kind and its account through the manager's
 * queue.
 */
using System;
using System.Windows.Forms;

using VelleRa.Base;
using VelleRa.Common;
using SolsaVio;

using Brinovik.Platform.Share.GaldeVel.Logon.Request;

namespace VelleRa
{
    public class UserStatusMgrCommand : MarshalByRefObject,
        ICommandHandler
    {
        #region IHandler 成员

        void ICommandHandler.Excute(AppCommand appCmd)
        {
            try
            {
                switch (appCmd.CommandID)
                {
                    // 是否第一次登录
                    case Management.HasLogin:
                        // HasLogin reports IsFirstLogon, which is true after any successful logon,
                        // including an anonymous one. IsLogin below is false for anonymous
                        // sessions.
                        appCmd.AddData(
                            "value",
                            UserStatusMgr.Instance.IsFirstLogon);
                        break;
                    // 判断是否登录
                    case Management.IsLogin:
                        appCmd.AddData(
                            "value",
                            UserStatusMgr.Instance.IsLogon);
                        break;
                    // 取得用户名
                    case Management.GetName:
                        // For an anonymous session the name is empty. GetPassword returns the
                        // stored password as is.
                        appCmd.AddData(
                            "name",
                            UserStatusMgr.Instance.CurrentUserName);
                        break;
                    // 取得密码
                    case Management.GetPassword:
                        appCmd.AddData(
                            "password",
                            UserStatusMgr.Instance.CurrentPassword);
                        break;
                    // 是否自动登录 
                    case  Management.GetAutoLogon:
                        appCmd.AddData(
                            "value",
                            UserStatusMgr.Instance.ConfigMgr.IsAutoLogon);
                        break;
                    // 退出          
                    case Management.LogoutAsync:
                        // This only starts the confirmation; the logout follows later, and only if
                        // the answer is Yes.
                        UserStatusMgr.Instance.BeforeLogout();
                        break;
                    // 自动登录
                    case UserMessageBox.AutoLogon:
                        UserStatusMgr.Instance.AutoLogon();
                        break;
                    //登录        
                    case UserMessageBox.LogonManagement:
                        LogonType type;
                        // The "type" argument is optional. Without it, None is used, which leaves
                        // an already open login dialog's type unchanged.
                        if (appCmd.TestArgumentsData("type"))
                        {
                            type = (LogonType)appCmd.Arguments.GetData("type");
                        }
                        else
                        {
                            type = LogonType.None;
                        }
                        UserStatusMgr.Instance.StartLogon(type);
                        break;
                    // 用户信息修改

                    case UserMessageBox.InfoModifyManagement:
                        UserStatusMgr.Instance.OpenUserInfoModifyForm();
                        break;
                    //用户注册    
                    case  UserMessageBox.RegisterManagement:
                        UserStatusMgr.Instance.OpenRegistForm();
                        break;

                    case Management.SetKeepAliveInfo:
                       // A null value leaves the interval unchanged. A value Convert.ToInt32
                       // cannot convert throws and is logged.
                       object obj = appCmd.Arguments.GetData("value");
                       if (obj != null)
                       {
                           UserStatusMgr.Instance.BjKeepAliveInterval = Convert.ToInt32(obj);
                       }
                       break;
                    case Management.LogonOnly:
                        UserStatusMgr.Instance.Logon();
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a failed cast of "type", is logged, and the command
                // gets no answer data.
                BrinovikTrace.Error(ex.ToString());
            }
        }

        #endregion
    }

    /// <summary>
    /// For Logout requests, User stays null; only Logon requests set it.
    /// </summary>
    internal class QueueParament
    {
        #region 变量及定义

        /// <summary>
        /// 命令
        /// </summary>
        private UserStatusCmd _cmd;

        /// <summary>
        /// 用户信息
        /// </summary>
        private UserAccount _user;

        #endregion
        #region 属性

        /// <summary>
        /// 取得创建或设置用户信息
        /// </summary>
        public UserAccount User
        {
            get { return _user; }
            set { _user = value; }
        }
        /// <summary>
        /// 取得命令
        /// </summary>
        public UserStatusCmd Cmd
        {
            get { return _cmd; }
            set { _cmd = value; }
        }
        #endregion
    }
}
