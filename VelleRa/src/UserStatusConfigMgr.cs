/*
 * Keeps the user-status configuration in memory and persists it as XML in a config file named
 * UserStatusConfig.date. The constructor loads the file through FileUtil into a Configuration and
 * creates an empty Status if none was read, so the members below can use Status without a null
 * check. The properties and methods read and change the stored user list and the last-logon and
 * auto-logon names in place. Nothing reaches the file until Save is called. Users are matched by
 * exact, case-sensitive comparison of UserBasic.Name.
 */
using System;
using System.IO;
using System.Xml;
using VelleRa.Base;
using VelleRa.Common;
using VelleRa.UserStatusManager.Config;

namespace VelleRa
{
    class UserStatusConfigMgr
    {
        /// <summary>
        /// Root of the loaded document; Status holds the logon names and Users the per-user
        /// entries.
        /// </summary>
        Configuration _userStatusConfig;

        /// <summary>
        /// 已登录成功用户
        /// </summary>
        public String LastLogonUser
        {
            get { return _userStatusConfig.Status.LastLogonUser; }
            set { _userStatusConfig.Status.LastLogonUser = value; }
        }

        /// <summary>
        ///  默认设置为自动登录用户
        /// </summary>
        public String AutoLogonUser
        {
            get { return _userStatusConfig.Status.AutoLogonUser; }
            set { _userStatusConfig.Status.AutoLogonUser = value; }
        }

        /// <summary>
        /// 是否自动登录
        /// </summary>
        public Boolean IsAutoLogon
        {
            // True whenever an auto-logon name is stored, whether or not a user with that name is
            // in the list.
            get
            {
                if (String.IsNullOrEmpty(_userStatusConfig.Status.AutoLogonUser))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        public UserStatusConfigMgr()
        {
            _userStatusConfig = new Configuration();
            // The result of LoadXml is ignored. If the file is missing or loading throws,
            // construction continues with the Configuration as it then stands.
            LoadXml();

            if (_userStatusConfig.Status == null)
            {
                 _userStatusConfig.Status = new Status();
            }
        }
        /// <summary>
        /// 获取所有用户列表的信息（返回指针）
        /// </summary>
        /// <returns></returns>
        public UserCollection GetAllUsersInfo()
        {
            // Changes made through the returned collection stay in this object and are written by
            // the next Save.
            return _userStatusConfig.Users;
        }
        /// <summary>
        /// 获取某用户的信息
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public User GetUserInfo(String userName)
        {
            // Linear scan that returns the first match, or null when no user has that name.
            foreach (User user in _userStatusConfig.Users)
            {
                if (user.UserBasic.Name == userName)
                {
                    return user;
                }
            }
            return null;
        }
        /// <summary>
        /// 增加新用户
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="passWord"></param>
        /// <param name="savePsw"></param>
        /// <param name="autoLogon"></param>
        public void AddNewUser(String userName, String passWord, Boolean savePsw, Boolean autoLogon)
        {

            // Null or empty names are ignored, and Status is left untouched.
            if (String.IsNullOrEmpty(userName))
            {
                return;
            }

            //设置自动登录
            if (autoLogon == true)
            {
                // Auto logon is exclusive. Choosing it replaces any earlier auto-logon user, and
                // declining it clears the setting even when another user held it.
                _userStatusConfig.Status.AutoLogonUser = userName;
            }
            else
            {
                _userStatusConfig.Status.AutoLogonUser = String.Empty;
            }

            // Names are not checked for duplicates. Adding an existing name appends a second
            // entry, and GetUserInfo and both UpdateUserInfo overloads only ever reach the first.
            User newUser = new User();
            newUser.UserBasic = new UserBasic();
            newUser.UserBasic.Name = userName;
            newUser.UserBasic.Password = passWord;
            newUser.UserBasic.SavePsw = savePsw;
            newUser.UserBasic.AutoLogon = autoLogon;

            _userStatusConfig.Users.Add(newUser);
        }

        public void AddNewUser(User user)
        {
            // Adds the object as it is, without changing the auto-logon user or checking the name.
            _userStatusConfig.Users.Add(user);
        }

        public void UpdateUserInfo(String userName, String password, Boolean savePsw, Boolean autoLogon)
        {

            // Status changes even when no user with this name is in the list; in that case nothing
            // else changes.
            if (autoLogon)
            {
                _userStatusConfig.Status.AutoLogonUser = userName;
            }
            else
            {
                _userStatusConfig.Status.AutoLogonUser = String.Empty;
            }

            foreach (User user in _userStatusConfig.Users)
            {
                if (user.UserBasic.Name == userName)
                {
                    user.UserBasic.Password = password;
                    user.UserBasic.SavePsw = savePsw;
                    user.UserBasic.AutoLogon = autoLogon;
                    return;
                }
            }
        }

        public void UpdateUserInfo(User user)
        {
            try
            {
                foreach (User tmpuser in _userStatusConfig.Users)
                {
                    // Copies field by field into the stored entry instead of replacing it, so the
                    // entry keeps its place and identity in the collection.
                    if (tmpuser.UserBasic.Name == user.UserBasic.Name)
                    {
                        tmpuser.UserBasic.AutoLogon = user.UserBasic.AutoLogon;
                        tmpuser.UserBasic.Name = user.UserBasic.Name;
                        tmpuser.UserBasic.Email = user.UserBasic.Email;
                        tmpuser.UserBasic.Password = user.UserBasic.Password;
                        tmpuser.UserBasic.SavePsw = user.UserBasic.SavePsw;
                        // If the incoming user has no detail, the stored detail is left as it is.
                        // Otherwise a stored detail is created when absent and every listed field
                        // is overwritten.
                        if (user.UserDetail != null)
                        {
                            if (tmpuser.UserDetail == null)
                            {
                                tmpuser.UserDetail = new UserDetail();
                            }
                            tmpuser.UserDetail.Birthday = user.UserDetail.Birthday;
                            tmpuser.UserDetail.EduDegree = user.UserDetail.EduDegree;
                            tmpuser.UserDetail.Gender = user.UserDetail.Gender;
                            tmpuser.UserDetail.HomePage = user.UserDetail.HomePage;
                            tmpuser.UserDetail.IdCardNo = user.UserDetail.IdCardNo;
                            tmpuser.UserDetail.MobileNo = user.UserDetail.MobileNo;
                            tmpuser.UserDetail.Msn = user.UserDetail.Msn;
                            tmpuser.UserDetail.Nationality = user.UserDetail.Nationality;
                            tmpuser.UserDetail.NickName = user.UserDetail.NickName;
                            tmpuser.UserDetail.Occupation = user.UserDetail.Occupation;
                            tmpuser.UserDetail.PasswordAnwser = user.UserDetail.PasswordAnwser;
                            tmpuser.UserDetail.PasswordQuestion = user.UserDetail.PasswordQuestion;
                            tmpuser.UserDetail.PhoneNo = user.UserDetail.PhoneNo;
                            tmpuser.UserDetail.PostAddress = user.UserDetail.PostAddress;
                            tmpuser.UserDetail.Postalcode = user.UserDetail.Postalcode;
                            tmpuser.UserDetail.Province = user.UserDetail.Province;
                            tmpuser.UserDetail.Qq = user.UserDetail.Qq;
                            tmpuser.UserDetail.RealName = user.UserDetail.RealName;
                            tmpuser.UserDetail.Topic = user.UserDetail.Topic;
                        }
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions, for example from a null user or a null UserBasic, are traced and not
                // rethrown.
                BrinovikTrace.Error(ex.ToString());
            }

        }
        /// <summary>
        /// 保存配置文件
        /// </summary>
        public void Save()
        {
            // A null stream from FileUtil ends the save without writing. Otherwise the whole
            // configuration is written under a Configuration root element.
            Stream stream = FileUtil.SaveConfigFile("UserStatusConfig.date");
            if (stream == null) return;

            System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(stream);
            _userStatusConfig.WriteTo(writer, "Configuration");

            // The writer is flushed and closed before the stream so that all buffered XML reaches
            // it.
            writer.Flush();
            writer.Close();
            stream.Close();
        }

        /// <summary>
        /// Returns true only when a stream was found and Load finished without throwing.
        /// </summary>
        private Boolean LoadXml()
        {

            try
            {
                Stream stream = FileUtil.GetConfigFile("UserStatusConfig.date");
                if (stream != null)
                {
                    _userStatusConfig.Load(stream);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// 检查可用性
        /// </summary>
        private void CheckAvailablity()
        {
            // Takes the first user flagged AutoLogon and makes that name both the auto-logon and
            // the last-logon user. When no user is flagged, Status is left as it is.
            foreach (User user in _userStatusConfig.Users)
            {
                if (user.UserBasic.AutoLogon)
                {
                    _userStatusConfig.Status.AutoLogonUser = user.UserBasic.Name;
                    _userStatusConfig.Status.LastLogonUser = user.UserBasic.Name;
                    return;
                }
            }
        }
    }
}
