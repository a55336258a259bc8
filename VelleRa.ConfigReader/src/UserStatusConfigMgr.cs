/*
 * Keeps an in-memory user status configuration, a list of users plus a status record naming the
 * last and automatic logon users, and persists it as XML through FileUtil. The constructor loads
 * the file, makes sure a Status object exists, then lets the first user flagged for automatic
 * logon set both status names. Lookups and updates work on the same Users list by exact name
 * match, and AddNewUser and UpdateUserInfo also set Status.AutoLogonUser from the flag they are
 * given. Nothing reaches disk until Save is called.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using VelleRa.Base;
using VelleRa.Common;
using VelleRa.ConfigReader.UserStatusManager.Config;

namespace VelleRa.ConfigReader
{
    class UserStatusConfigMgr
    {
        private Configuration _userStatusConfig;
        public static string CommonUserConfigDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)+@"\Brinovik\Config\Default";
        /// <summary>
        /// FileUtil receives this same name for reading and writing, so load and save address one
        /// file.
        /// </summary>
        private string _localpath = @"UserStatusConfig.date";

        public string LastLogonUser
        {
            get { return _userStatusConfig.Status.LastLogonUser; }
            set { _userStatusConfig.Status.LastLogonUser = value; }
        }

        public string AutoLogonUser
        {
            get { return _userStatusConfig.Status.AutoLogonUser; }
            set { _userStatusConfig.Status.AutoLogonUser = value; }
        }

        /// <summary>
        /// True whenever Status.AutoLogonUser is non-empty; it does not check that such a user
        /// exists in Users.
        /// </summary>
        public bool IsAutoLogon
        {
            get
            {
                if (string.IsNullOrEmpty(_userStatusConfig.Status.AutoLogonUser))
                {
                    return false;
                }
                return true;
            }
        }

        #region 构造函数
        /// <summary>
        /// LoadXml's result is ignored: a missing or unreadable file leaves the fresh
        /// Configuration, and Status is filled in if still null so the status properties do not
        /// dereference null.
        /// </summary>
        public UserStatusConfigMgr()
        {
            _userStatusConfig = new Configuration();
            LoadXml();

            if (_userStatusConfig.Status == null)
            {
                _userStatusConfig.Status = new UserStatusManager.Config.Status();
            }

            // Runs after loading so the stored user flags, not the saved status names, decide the
            // auto logon user; if no user is flagged the loaded names stay.
            CheckAvailablity();
        }
        #endregion

        /// <summary>
        /// 获取所有的用户信息列表
        /// </summary>
        /// <returns></returns>
        public UserCollection GetAllUsersInfo()
        {
            return this._userStatusConfig.Users;
        }

        /// <summary>
        /// 根据用户名查找相应的用户设置信息
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public User GetUserInfo(string userName)
        {
            // First exact, case-sensitive name match wins; null when none.
            foreach (var user in _userStatusConfig.Users)
            {
                if (user.UserBasic.Name == userName)
                {
                    return user;
                }
            }
            return null;
        }

        /// <summary>
        /// Ignores null or empty names. With autoLogon every existing user's flag is cleared, so
        /// the new user is the only one flagged after this call; without it Status.AutoLogonUser is
        /// cleared even if another user stays flagged. Names are not checked for duplicates, so
        /// name lookups would return the earlier entry.
        /// </summary>
        public void AddNewUser(string userName, string passWord, bool savePsw, bool autoLogon)
        {
            if (string.IsNullOrEmpty(userName))
            {
                return;
            }
            if (autoLogon)
            {
                foreach (User existing in _userStatusConfig.Users)
                {
                    existing.UserBasic.AutoLogon = false;
                }
                _userStatusConfig.Status.AutoLogonUser = userName;
            }
            else
            {
                this._userStatusConfig.Status.AutoLogonUser = string.Empty;
            }

            User user = new User();
            user.UserBasic = new UserBasic();
            user.UserBasic.Name = userName;
            user.UserBasic.Password = passWord;
            user.UserBasic.SavePsw = savePsw;
            user.UserBasic.AutoLogon = autoLogon;

            _userStatusConfig.Users.Add(user);
        }

        /// <summary>
        /// Appends the user as given, leaving Status and other users' flags untouched.
        /// </summary>
        public void AddNewUser(UserStatusManager.Config.User user)
        {
            _userStatusConfig.Users.Add(user);
        }

        /// <summary>
        /// Status.AutoLogonUser is set or cleared before the search, even if no user has this name;
        /// other users' AutoLogon flags are left alone and only the first match is changed.
        /// </summary>
        public void UpdateUserInfo(string userName, string password, bool savePsw, bool autoLogon)
        {
            if (autoLogon)
            {
                _userStatusConfig.Status.AutoLogonUser = userName;
            }
            else
            {
                this._userStatusConfig.Status.AutoLogonUser = string.Empty;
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

        /// <summary>
        /// Copies every basic and detail field onto the first stored user with the same name,
        /// leaving Status untouched. Exceptions, such as a null UserDetail on either side, are
        /// logged and swallowed, which can leave that user partly updated.
        /// </summary>
        public void UpdateUserInfo(UserStatusManager.Config.User user)
        {
            try
            {
                foreach (User listuser in _userStatusConfig.Users)
                {
                    if (listuser.UserBasic.Name == user.UserBasic.Name)
                    {
                        listuser.UserBasic.AutoLogon = user.UserBasic.AutoLogon;
                        listuser.UserBasic.Name = user.UserBasic.Name;
                        listuser.UserBasic.Email = user.UserBasic.Email;
                        listuser.UserBasic.Password = user.UserBasic.Password;
                        listuser.UserBasic.SavePsw = user.UserBasic.SavePsw;

                        listuser.UserDetail.Birthday = user.UserDetail.Birthday;
                        listuser.UserDetail.EduDegree = user.UserDetail.EduDegree;
                        listuser.UserDetail.Gender = user.UserDetail.Gender;
                        listuser.UserDetail.HomePage = user.UserDetail.HomePage;
                        listuser.UserDetail.IdCardNo = user.UserDetail.IdCardNo;
                        listuser.UserDetail.MobileNo = user.UserDetail.MobileNo;
                        listuser.UserDetail.Msn = user.UserDetail.Msn;
                        listuser.UserDetail.Nationality = user.UserDetail.Nationality;
                        listuser.UserDetail.NickName = user.UserDetail.NickName;
                        listuser.UserDetail.Occupation = user.UserDetail.Occupation;
                        listuser.UserDetail.PasswordAnwser = user.UserDetail.PasswordAnwser;
                        listuser.UserDetail.PasswordQuestion = user.UserDetail.PasswordQuestion;
                        listuser.UserDetail.PhoneNo = user.UserDetail.PhoneNo;
                        listuser.UserDetail.PostAddress = user.UserDetail.PostAddress;
                        listuser.UserDetail.Postalcode = user.UserDetail.Postalcode;
                        listuser.UserDetail.Province = user.UserDetail.Province;
                        listuser.UserDetail.Qq = user.UserDetail.Qq;
                        listuser.UserDetail.RealName = user.UserDetail.RealName;
                        listuser.UserDetail.Topic = user.UserDetail.Topic;
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 保存用户状态配置 
        /// </summary>
        public void Save()
        {
            // A null stream ends the save silently. The writer is flushed and closed before the
            // stream so all buffered XML reaches it; errors while writing are not caught here.
            Stream outputStream = FileUtil.SaveConfigFile(this._localpath);
            if (outputStream == null)
            {
                return;
            }

            XmlWriter userWriter = XmlWriter.Create(outputStream);
            _userStatusConfig.WriteTo(userWriter, "Configuration");
            userWriter.Flush();
            userWriter.Close();
            outputStream.Close();
        }

        /// <summary>
        /// 加载用户状态文件
        /// </summary>
        private bool LoadXml()
        {
            // The stream is closed in finally on every path; true is returned only when a stream
            // was obtained and Load did not throw, and errors are logged.
            Stream stream = null;

            try
            {
                stream = FileUtil.GetConfigFile(_localpath);
                if (stream != null)
                {
                    this._userStatusConfig.Load(stream);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
                return false;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
        }

        private void CheckAvailablity()
        {
            // The first flagged user in list order sets both status names; the break stops later
            // flagged users from overriding it.
            foreach (var user in _userStatusConfig.Users)
            {
                if (user.UserBasic.AutoLogon)
                {
                    _userStatusConfig.Status.AutoLogonUser = user.UserBasic.Name;
                    _userStatusConfig.Status.LastLogonUser = user.UserBasic.Name;
                    break;
                }
            }
        }
    }
}
