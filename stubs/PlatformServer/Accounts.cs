// Part of the platform stand-in (see PlatformServer.cs): platform accounts, kept in memory for the
// run. Logon, logout, register, name check, account info and its change, password change,
// retrieval and setting, validate-code images, single sign-on credentials and roamed settings.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Xml;
using Logon = Brinovik.Platform.Share.GaldeVel.Logon;
using Logout = Brinovik.Platform.Share.GaldeVel.Logout;
using Register = Brinovik.Platform.Share.GaldeVel.RegisterAccount;
using Check = Brinovik.Platform.Share.GaldeVel.CheckAccount;
using Info = Brinovik.Platform.Share.GaldeVel.GetAccountInfo;
using Update = Brinovik.Platform.Share.GaldeVel.UpdateAccount;
using ModifyName = Brinovik.Platform.Share.GaldeVel.ModifyAccountName;
using ModifyPassword = Brinovik.Platform.Share.GaldeVel.ModifyAccountPassword;
using RetrievePassword = Brinovik.Platform.Share.GaldeVel.RetrieveAccountPassword;
using SetPassword = Brinovik.Platform.Share.GaldeVel.SetAccountPassword;
using ValidateCode = Brinovik.Platform.Share.GaldeVel.GetValidateCode;
using Credential = Brinovik.Platform.Share.GaldeVel.GetCredentialShare;
using Upload = Brinovik.Platform.Share.GaldeVel.RoamInfoUpload;
using Download = Brinovik.Platform.Share.GaldeVel.RoamInfoDownload;

namespace PlatformServer
{
    public partial class PlatformServer
    {
        private readonly Dictionary<string, Account> _accounts = new Dictionary<string, Account>();
        private readonly Random _random = new Random();
        private int _lastAccountId;

        /// <summary>
        /// The code of the validate-code image sent last, which a user would read off the image.
        /// </summary>
        public string LastValidateCode { get; private set; }

        /// <summary>An account: what registration gave, its password and its roamed settings.</summary>
        private class Account
        {
            public string Password;
            public string PasswordAnswer;
            /// <summary>Set by a password retrieval, asked for by setting a new password.</summary>
            public string ActivateCode;
            public Info.Response.UserAccount Info;
            public int Version = 1;
            /// <summary>Roamed settings by type: the data and its version.</summary>
            public Dictionary<string, KeyValuePair<string, int>> Roaming = new Dictionary<string, KeyValuePair<string, int>>();
        }

        private void AddAccountRoutes()
        {
            _routes["/account/logon"] = LogonAccount;
            _routes["/account/logout"] = LogoutAccount;
            _routes["/account/register"] = RegisterAccount;
            _routes["/account/check"] = CheckAccount;
            _routes["/account/info"] = GetAccountInfo;
            _routes["/account/modify"] = UpdateAccount;
            _routes["/account/name"] = ModifyAccountName;
            _routes["/account/password/modify"] = ModifyAccountPassword;
            _routes["/account/password/retrieve"] = RetrieveAccountPassword;
            _routes["/account/password/set"] = SetAccountPassword;
            _routes["/validatecode"] = GetValidateCode;
            _routes["/sso/credential"] = GetShareCredential;
            _routes["/roaming/upload"] = RoamInfoUpload;
            _routes["/roaming/download"] = RoamInfoDownload;
        }

        /// <summary>
        /// 200 for a known account with its password; a name no account holds, with an empty
        /// password, logs on as the anonymous user. 401 otherwise.
        /// </summary>
        private void LogonAccount(Call call)
        {
            Logon.Request.UserAccount user = call.Read<Logon.Request.Request>().UserAccount;
            Logon.Response.Result result = new Logon.Response.Result();
            lock (_lock)
            {
                Account account;
                bool known = _accounts.TryGetValue(user.Name ?? string.Empty, out account);
                if (known ? account.Password == user.Password : string.IsNullOrEmpty(user.Password))
                {
                    Session session = call.Session(true);
                    session.LoggedOn = true;
                    session.User = known ? user.Name : null;
                    result.Code = "200";
                }
                else
                {
                    result.Code = "401";
                }
            }
            call.Reply(result);
        }

        /// <summary>
        /// 200: the user is signed off and the session stays the anonymous user's, as the client
        /// keeps polling it; signing off twice is no error.
        /// </summary>
        private void LogoutAccount(Call call)
        {
            Session session = call.Session(false);
            Logout.Response.Result result = new Logout.Response.Result();
            lock (_lock)
            {
                result.Code = "200";
                if (session != null)
                {
                    session.User = null;
                }
            }
            call.Reply(result);
        }

        /// <summary>426 for a wrong validate code, 409 for a taken name, else the new account's id.</summary>
        private void RegisterAccount(Call call)
        {
            Register.Request.Request request = call.Read<Register.Request.Request>();
            Session session = call.Session(false);
            Register.Response.Result result = new Register.Response.Result();
            lock (_lock)
            {
                string code = request.ValidateCode == null ? null : request.ValidateCode.Value;
                if (session == null || session.ValidateCode == null
                    || !string.Equals(session.ValidateCode, code, StringComparison.OrdinalIgnoreCase))
                {
                    result.Code = "426";
                }
                else if (string.IsNullOrEmpty(request.UserAccount.Name) || _accounts.ContainsKey(request.UserAccount.Name))
                {
                    result.Code = "409";
                }
                else
                {
                    session.ValidateCode = null;
                    Account account = new Account();
                    account.Password = request.UserAccount.Password;
                    account.PasswordAnswer = request.UserAccount.PasswordAnswer;
                    // The registration's attributes are the account info's attributes, less the
                    // password and its answer.
                    XmlElement node = (XmlElement)request.UserAccount.ToXmlNode(null, "user-account");
                    node.RemoveAttribute("password");
                    node.RemoveAttribute("password-answer");
                    node.SetAttribute("id", (++_lastAccountId).ToString());
                    account.Info = new Info.Response.UserAccount();
                    account.Info.FromXmlNode(node);
                    _accounts[request.UserAccount.Name] = account;

                    result.Code = "200";
                    result.UserAccount = new Register.Response.UserAccount();
                    result.UserAccount.Id = account.Info.Id;
                }
            }
            call.Reply(result);
        }

        /// <summary>200 when the name is free, 409 when an account holds it.</summary>
        private void CheckAccount(Call call)
        {
            string name = call.Read<Check.Request.Request>().UserAccount.Name ?? string.Empty;
            Check.Response.Result result = new Check.Response.Result();
            lock (_lock)
            {
                result.Code = _accounts.ContainsKey(name) ? "409" : "200";
            }
            call.Reply(result);
        }

        /// <summary>The logged-on user's account, or null (401 to the caller).</summary>
        private Account SessionAccount(Call call)
        {
            Session session = call.Session(false);
            Account account;
            if (session == null || session.User == null || !_accounts.TryGetValue(session.User, out account))
            {
                return null;
            }
            return account;
        }

        private void GetAccountInfo(Call call)
        {
            call.Read<Info.Request.Request>();
            Info.Response.Result result = new Info.Response.Result();
            lock (_lock)
            {
                Account account = SessionAccount(call);
                result.Code = account == null ? "401" : "200";
                if (account != null)
                {
                    account.Info.Version = account.Version.ToString();
                    result.UserAccount = account.Info;
                }
            }
            call.Reply(result);
        }

        /// <summary>The attributes sent replace those of the account info.</summary>
        private void UpdateAccount(Call call)
        {
            Update.Request.Request request = call.Read<Update.Request.Request>();
            Update.Response.Result result = new Update.Response.Result();
            lock (_lock)
            {
                Account account = SessionAccount(call);
                result.Code = account == null ? "401" : "200";
                if (account != null && request.UserAccount != null)
                {
                    XmlElement info = (XmlElement)account.Info.ToXmlNode(null, "user-account");
                    foreach (XmlAttribute attribute in request.UserAccount.ToXmlNode(null, "user-account").Attributes)
                    {
                        info.SetAttribute(attribute.Name, attribute.Value);
                    }
                    account.Info = new Info.Response.UserAccount();
                    account.Info.FromXmlNode(info);
                    account.Version++;
                    result.UserAccount = new Update.Response.UserAccount();
                    result.UserAccount.Id = account.Info.Id;
                }
            }
            call.Reply(result);
        }

        /// <summary>Renames the logged-on user's account: 401 for a wrong password, 409 for a taken name.</summary>
        private void ModifyAccountName(Call call)
        {
            ModifyName.Request.UserAccount user = call.Read<ModifyName.Request.Request>().UserAccount;
            ModifyName.Response.Result result = new ModifyName.Response.Result();
            lock (_lock)
            {
                Account account = SessionAccount(call);
                if (account == null || account.Password != user.Password)
                {
                    result.Code = "401";
                }
                else if (string.IsNullOrEmpty(user.Name) || _accounts.ContainsKey(user.Name))
                {
                    result.Code = "409";
                }
                else
                {
                    _accounts.Remove(account.Info.Name);
                    account.Info.Name = user.Name;
                    _accounts[user.Name] = account;
                    call.Session(false).User = user.Name;
                    result.Code = "200";
                }
            }
            call.Reply(result);
        }

        private void ModifyAccountPassword(Call call)
        {
            ModifyPassword.Request.UserAccount user = call.Read<ModifyPassword.Request.Request>().UserAccount;
            ModifyPassword.Response.Result result = new ModifyPassword.Response.Result();
            lock (_lock)
            {
                Account account = SessionAccount(call);
                result.Code = account == null || account.Password != user.OldPassword ? "401" : "200";
                if (result.Code == "200")
                {
                    account.Password = user.NewPassword;
                }
            }
            call.Reply(result);
        }

        /// <summary>
        /// With the right question and answer the account gets an activation code, which the
        /// platform would send to the user; here it is written to the console.
        /// </summary>
        private void RetrieveAccountPassword(Call call)
        {
            RetrievePassword.Request.UserAccount user = call.Read<RetrievePassword.Request.Request>().UserAccount;
            RetrievePassword.Response.Result result = new RetrievePassword.Response.Result();
            lock (_lock)
            {
                Account account;
                if (!_accounts.TryGetValue(user.Name ?? string.Empty, out account))
                {
                    result.Code = "404";
                }
                else if (account.Info.PasswordQuestion != user.PasswordQuestion || account.PasswordAnswer != user.PasswordAnswer)
                {
                    result.Code = "401";
                }
                else
                {
                    account.ActivateCode = _random.Next(100000, 1000000).ToString();
                    Console.WriteLine("Activation code for {0}: {1}", user.Name, account.ActivateCode);
                    result.Code = "200";
                }
            }
            call.Reply(result);
        }

        private void SetAccountPassword(Call call)
        {
            SetPassword.Request.UserAccount user = call.Read<SetPassword.Request.Request>().UserAccount;
            SetPassword.Response.Result result = new SetPassword.Response.Result();
            lock (_lock)
            {
                Account account;
                if (!_accounts.TryGetValue(user.Name ?? string.Empty, out account))
                {
                    result.Code = "404";
                }
                else if (account.ActivateCode == null || account.ActivateCode != user.ActivateCode)
                {
                    result.Code = "401";
                }
                else
                {
                    account.ActivateCode = null;
                    account.Password = user.Password;
                    result.Code = "200";
                }
            }
            call.Reply(result);
        }

        /// <summary>A new four-digit code for the session, drawn as a PNG image sent in Base64.</summary>
        private void GetValidateCode(Call call)
        {
            Session session = call.Session(true);
            string code;
            lock (_lock)
            {
                code = _random.Next(1000, 10000).ToString();
                session.ValidateCode = code;
                LastValidateCode = code;
            }
            byte[] image;
            using (Bitmap bitmap = new Bitmap(60, 22))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Font font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold))
            using (MemoryStream stream = new MemoryStream())
            {
                graphics.Clear(Color.White);
                graphics.DrawString(code, font, Brushes.DarkBlue, 6f, 2f);
                bitmap.Save(stream, ImageFormat.Png);
                image = stream.ToArray();
            }
            ValidateCode.Response.Result result = new ValidateCode.Response.Result();
            result.Code = "200";
            result.ValidateCode = new ValidateCode.Response.ValidateCode();
            result.ValidateCode.Value = Convert.ToBase64String(image);
            call.Reply(result);
        }

        /// <summary>A one-off credential for a partner domain, for a named logged-on user only.</summary>
        private void GetShareCredential(Call call)
        {
            call.Read<Credential.Request.Request>();
            Credential.Response.Result result = new Credential.Response.Result();
            lock (_lock)
            {
                result.Code = SessionAccount(call) == null ? "401" : "200";
            }
            if (result.Code == "200")
            {
                result.ShareCredential = new Credential.Response.ShareCredential();
                result.ShareCredential.Value = Guid.NewGuid().ToString("N");
            }
            call.Reply(result);
        }

        /// <summary>
        /// Tag 1 stores each type's data as its next version; any other tag (2) only asks for the
        /// versions held. Either way the reply lists each type with its version (0: none held).
        /// </summary>
        private void RoamInfoUpload(Call call)
        {
            Upload.Request.Request request = call.Read<Upload.Request.Request>();
            bool store = call.Request.QueryString["tag"] == "1";
            Upload.Response.Result result = new Upload.Response.Result();
            lock (_lock)
            {
                Account account = SessionAccount(call);
                result.Code = account == null ? "401" : "200";
                if (account != null)
                {
                    result.RoamingInfos = new Upload.Response.RoamingInfos();
                    foreach (Upload.Request.RoamingInfo info in request.RoamingInfos.RoamingInfos)
                    {
                        KeyValuePair<string, int> held;
                        account.Roaming.TryGetValue(info.Type, out held);
                        if (store)
                        {
                            held = new KeyValuePair<string, int>(info.Data, held.Value + 1);
                            account.Roaming[info.Type] = held;
                        }
                        Upload.Response.RoamingInfo item = new Upload.Response.RoamingInfo();
                        item.Type = info.Type;
                        item.Version = held.Value.ToString();
                        result.RoamingInfos.RoamingInfos.Add(item);
                    }
                }
            }
            call.Reply(result);
        }

        /// <summary>Each type asked for that is held, with its data and version.</summary>
        private void RoamInfoDownload(Call call)
        {
            Download.Request.Request request = call.Read<Download.Request.Request>();
            Download.Response.Result result = new Download.Response.Result();
            lock (_lock)
            {
                Account account = SessionAccount(call);
                result.Code = account == null ? "401" : "200";
                if (account != null)
                {
                    result.RoamingInfos = new Download.Response.RoamingInfos();
                    foreach (Download.Request.RoamingInfo info in request.RoamingInfos.RoamingInfos)
                    {
                        KeyValuePair<string, int> held;
                        if (account.Roaming.TryGetValue(info.Type, out held))
                        {
                            Download.Response.RoamingInfo item = new Download.Response.RoamingInfo();
                            item.Type = info.Type;
                            item.Data = held.Key;
                            item.Version = held.Value.ToString();
                            result.RoamingInfos.RoamingInfos.Add(item);
                        }
                    }
                }
            }
            call.Reply(result);
        }
    }
}
