/*
 * Turns account commands from the controller into XML requests to remote identity services over
 * HTTP, then puts the result back on the command. Initialize stores the controller and registers
 * this object for nine command IDs. The controller later calls Excute, which picks one private
 * method by CommandID. Each method builds a request from the command's arguments (and, for
 * register and logon, from client configuration), posts it to a URL taken from the system
 * configuration, loads the XML reply and adds its "code" to the command. VelleRaStack.GlobeCookie
 * is shared state: only Logon replaces it, and the calls that pass it send whatever value is
 * stored at that moment.
 */
using System;
using VelleRa.Common;
using System.IO;
using RegisterAccountRequest = Brinovik.Platform.Share.GaldeVel.RegisterAccount.Request;
using RegisterAccountResponse = Brinovik.Platform.Share.GaldeVel.RegisterAccount.Response;
using LogonRequest = Brinovik.Platform.Share.GaldeVel.Logon.Request;
using LogonResponse = Brinovik.Platform.Share.GaldeVel.Logon.Response;
using LogoutResponse = Brinovik.Platform.Share.GaldeVel.Logout.Response;
using CheckAccountRequest = Brinovik.Platform.Share.GaldeVel.CheckAccount.Request;
using CheckAccountResponse = Brinovik.Platform.Share.GaldeVel.CheckAccount.Response;
using ModifyAccountNameRequest = Brinovik.Platform.Share.GaldeVel.ModifyAccountName.Request;
using ModifyAccountNameResponse = Brinovik.Platform.Share.GaldeVel.ModifyAccountName.Response;
using ModifyAccountPasswordRequest = Brinovik.Platform.Share.GaldeVel.ModifyAccountPassword.Request;
using ModifyAccountPasswordResponse = Brinovik.Platform.Share.GaldeVel.ModifyAccountPassword.Response;
using RetrieveAccountPasswordRequest = Brinovik.Platform.Share.GaldeVel.RetrieveAccountPassword.Request;
using RetrieveAccountPasswordResponse = Brinovik.Platform.Share.GaldeVel.RetrieveAccountPassword.Response;
using SetAccountPasswordRequest = Brinovik.Platform.Share.GaldeVel.SetAccountPassword.Request;
using SetAccountPasswordResponse = Brinovik.Platform.Share.GaldeVel.SetAccountPassword.Response;
using GetAccountInfoRequest = Brinovik.Platform.Share.GaldeVel.GetAccountInfo.Request;
using GetAccountInfoResponse = Brinovik.Platform.Share.GaldeVel.GetAccountInfo.Response;
using VelleRa.Base;

namespace VelleRa
{
    /// <summary>
    /// Single command handler for the account commands; each command's outcome is carried back only
    /// as data added to the same AppCommand, with no return values.
    /// </summary>
    class RegistrarStack : ICommandHandler
    {
        /// <summary>
        /// Set only in Initialize; RegisterCmd dereferences it, so it must be assigned before
        /// registration runs.
        /// </summary>
        private PrimaryController _ctrller;

        /// <summary>
        /// Must be called before any command can reach Excute, because registration happens here.
        /// Storing the controller first is required, since RegisterCmd uses it.
        /// </summary>
        public void Initialize(PrimaryController clientCtrlr)
        {
            _ctrller = clientCtrlr;
            RegisterCmd();
        }

        private void RegisterCmd()
        {
            // Seven account commands are registered through the async call, and Logon and Logout
            // through the sync one. Both calls pass this same instance, so all nine IDs end up in
            // Excute.
            _ctrller.RegisterCmdAsyncHandler(new uint[] {
                     AppCommandID.cmdRegisterAccount,
                     AppCommandID.cmdCheckAccount,
                     AppCommandID.cmdModifyAccountName,
                     AppCommandID.cmdModifyAccountPassword,
                     AppCommandID.cmdRetrieveAccountPassword,
                     AppCommandID.cmdSetAccountPassword,
                     AppCommandID.cmdGetAccountInfo}, this);
            _ctrller.RegisterCmdSyncHandler(new uint[]{
                AppCommandID.cmdLogon,
                AppCommandID.cmdLogout},this);
        }

        /// <summary>
        /// Unlike the other handlers, this one receives a ready-made request object under "request"
        /// and fills in only its client block before sending it. It reports "code" and "id".
        /// </summary>
        private void RegisterAccount(AppCommand cmd)
        {
            try
            {
                RegisterAccountRequest.Request request = (RegisterAccountRequest.Request)cmd.Arguments.GetData("request");
                // The caller may omit the Client block; creating one here keeps the five
                // assignments below from throwing. Any values the caller did set in an existing
                // Client are overwritten by configuration.
                if (request.Client == null) request.Client = new RegisterAccountRequest.Client();
                request.Client.EditionType = ClientConfigrationMgr.Instance.ClientSettingMgr.EditionType;
                request.Client.EndpointId = ClientConfigrationMgr.Instance.GenernalSettingMgr.EndpointID;
                request.Client.Region = ClientConfigrationMgr.Instance.ClientSettingMgr.Region;
                request.Client.Version = ClientConfigrationMgr.Instance.ClientSettingMgr.Version;
                request.Client.Channel = ClientConfigrationMgr.Instance.GenernalSettingMgr.Channel;
                // The current GlobeCookie is sent, but rst.ResponseCookie is never stored, so
                // registering leaves the shared cookie unchanged.
                RequestResult rst = HttpClient.GetCookieAndXmlStream(VelleRaStack.Instance.SystemConfigStack.Systemconfig.UserIdentity.AccountRegisterService.Url, VelleRaStack.GlobeCookie, request.Document);
                RegisterAccountResponse.Result result = new RegisterAccountResponse.Result();
                result.Load(rst.ResponseStream);
                cmd.AddData("code", result.Code);
                // An empty string stands in when the reply has no UserAccount. On the exception
                // path no "id" key is added at all, only code "0".
                cmd.AddData("id", result.UserAccount == null ? string.Empty : result.UserAccount.Id);
            }
            catch (Exception ex)
            {
                // "0" is the code each handler reports for any exception, such as a missing
                // argument, a failed request or an unreadable reply. The exception text goes only
                // to the trace log.
                cmd.AddData("code", "0");
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void CheckAccount(AppCommand cmd)
        {
            try
            {
                // If GetData yields null for a missing key, ToString throws and the catch reports
                // code "0".
                string strUerName = cmd.Arguments.GetData("userAccount").ToString();
                CheckAccountRequest.Request request = new CheckAccountRequest.Request();
                request.UserAccount = new CheckAccountRequest.UserAccount();
                request.UserAccount.Name = strUerName;
                // Sent without GlobeCookie, so the check does not depend on any session.
                Stream dataStream = HttpClient.GetXmlStream(VelleRaStack.Instance.SystemConfigStack.Systemconfig.UserIdentity.AccountCheckService.Url, request.Document);
                CheckAccountResponse.Result result = new CheckAccountResponse.Result();
                result.Load(dataStream);
                cmd.AddData("code", result.Code);
            }
            catch (Exception ex)
            {
                cmd.AddData("code", "0");
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Sends the id, name, password and ADSL account together with client configuration, and on
        /// a reply replaces the shared session cookie that later calls send.
        /// </summary>
        private void Logon(AppCommand cmd)
        {
            try
            {
                string userID = cmd.Arguments.GetData("id").ToString();
                string userName = cmd.Arguments.GetData("name").ToString();
                string password = cmd.Arguments.GetData("password").ToString();
                string adslAccount = cmd.Arguments.GetData("adslAccount").ToString();
                LogonRequest.Request request = new LogonRequest.Request();
                request.Client = new LogonRequest.Client();
                request.Client.EditionType = ClientConfigrationMgr.Instance.ClientSettingMgr.EditionType;
                request.Client.EndpointId = ClientConfigrationMgr.Instance.GenernalSettingMgr.EndpointID;
                request.Client.Region = ClientConfigrationMgr.Instance.ClientSettingMgr.Region;
                request.Client.Version = ClientConfigrationMgr.Instance.ClientSettingMgr.Version;
                request.Client.Channel = ClientConfigrationMgr.Instance.GenernalSettingMgr.Channel;
                request.UserAccount = new LogonRequest.UserAccount();
                request.UserAccount.Id = userID;
                request.UserAccount.Name = userName;
                request.UserAccount.Password = password;
                request.UserAccount.AdslAccount = adslAccount;
                RequestResult rst = HttpClient.GetCookieAndXmlStream(VelleRaStack.Instance.SystemConfigStack.Systemconfig.UserIdentity.AccountLogonService.Url, VelleRaStack.GlobeCookie, request.Document);
                // A null result is reported as code "0" and returns before the cookie assignment,
                // so the previous GlobeCookie stays in place.
                if (rst == null)
                {
                    cmd.AddData("code", "0");
                    return;
                }
                // The cookie is replaced before the body is parsed. If Load then throws, code "0"
                // is reported, yet later calls still carry this new cookie.
                VelleRaStack.GlobeCookie = rst.ResponseCookie;
                LogonResponse.Result result = new LogonResponse.Result();
                result.Load(rst.ResponseStream);
                cmd.AddData("code", result.Code);
            }
            catch (Exception ex)
            {
                cmd.AddData("code", "0");
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void Logout(AppCommand cmd)
        {
            try
            {
                // Sends only the cookie, with no request body. GlobeCookie is not cleared here, so
                // it keeps its value until the next successful Logon reply replaces it.
                Stream dataStream = HttpClient.GetXmlStream(VelleRaStack.Instance.SystemConfigStack.Systemconfig.UserIdentity.AccountLogoutService.Url, VelleRaStack.GlobeCookie);
                LogoutResponse.Result result = new LogoutResponse.Result();
                result.Load(dataStream);
                cmd.AddData("code", result.Code);
            }
            catch (Exception ex)
            {
                cmd.AddData("code", "0");
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Sends the name and password with the session cookie, so its result depends on the cookie
        /// stored by the last Logon.
        /// </summary>
        private void ModifyAccountName(AppCommand cmd)
        {
            try
            {
                string userName = cmd.Arguments.GetData("name").ToString();
                string password = cmd.Arguments.GetData("password").ToString();
                ModifyAccountNameRequest.Request request = new ModifyAccountNameRequest.Request();
                request.UserAccount = new ModifyAccountNameRequest.UserAccount();
                request.UserAccount.Name = userName;
                request.UserAccount.Password = password;
                Stream dataStream = HttpClient.GetXmlStream(VelleRaStack.Instance.SystemConfigStack.Systemconfig.UserIdentity.AccountNameModifyService.Url, VelleRaStack.GlobeCookie, request.Document);
                ModifyAccountNameResponse.Result result = new ModifyAccountNameResponse.Result();
                result.Load(dataStream);
                cmd.AddData("code", result.Code);
            }
            catch (Exception ex)
            {
                cmd.AddData("code", "0");
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void ModifyAccountPassword(AppCommand cmd)
        {
            try
            {
                // Argument keys differ from the request field names: "oldPassword" fills
                // OldPassword and "newPassword" fills NewPassword.
                string oldPassword = cmd.Arguments.GetData("oldPassword").ToString();
                string password = cmd.Arguments.GetData("newPassword").ToString();
                ModifyAccountPasswordRequest.Request request = new ModifyAccountPasswordRequest.Request();
                request.UserAccount = new ModifyAccountPasswordRequest.UserAccount();
                request.UserAccount.OldPassword = oldPassword;
                request.UserAccount.NewPassword = password;
                // Carries GlobeCookie like the name change; both old and new passwords go in the
                // same request.
                Stream dataStream = HttpClient.GetXmlStream(VelleRaStack.Instance.SystemConfigStack.Systemconfig.UserIdentity.AccountPasswordModifyService.Url, VelleRaStack.GlobeCookie, request.Document);
                ModifyAccountPasswordResponse.Result result = new ModifyAccountPasswordResponse.Result();
                result.Load(dataStream);
                cmd.AddData("code", result.Code);
            }
            catch (Exception ex)
            {
                cmd.AddData("code", "0");
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Sends name, question and answer without any cookie, so it can be used with no stored
        /// session.
        /// </summary>
        private void RetrieveAccountPassword(AppCommand cmd)
        {
            try
            {
                string userName = cmd.Arguments.GetData("name").ToString();
                string question = cmd.Arguments.GetData("passwordQuestion").ToString();
                string answer = cmd.Arguments.GetData("passwordAnswer").ToString();
                RetrieveAccountPasswordRequest.Request request = new RetrieveAccountPasswordRequest.Request();
                request.UserAccount = new RetrieveAccountPasswordRequest.UserAccount();
                request.UserAccount.Name = userName;
                request.UserAccount.PasswordQuestion = question;
                request.UserAccount.PasswordAnswer = answer;
                // GetXmlStream is called here without the cookie argument, unlike the
                // session-bound calls.
                Stream dataStream = HttpClient.GetXmlStream(VelleRaStack.Instance.SystemConfigStack.Systemconfig.UserIdentity.AccountPasswordRetrieveService.Url, request.Document);
                RetrieveAccountPasswordResponse.Result result = new RetrieveAccountPasswordResponse.Result();
                result.Load(dataStream);
                cmd.AddData("code", result.Code);
            }
            catch (Exception ex)
            {
                cmd.AddData("code", "0");
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Sends name, activation code and new password without a cookie; all three arguments must
        /// be present, or the ToString calls throw and code "0" is reported.
        /// </summary>
        private void SetAccountPassword(AppCommand cmd)
        {
            try
            {
                string userName = cmd.Arguments.GetData("name").ToString();
                string activateCode = cmd.Arguments.GetData("activateCode").ToString();
                string password = cmd.Arguments.GetData("password").ToString();
                SetAccountPasswordRequest.Request request = new SetAccountPasswordRequest.Request();
                request.UserAccount = new SetAccountPasswordRequest.UserAccount();
                request.UserAccount.ActivateCode = activateCode;
                request.UserAccount.Name = userName;
                request.UserAccount.Password = password;
                // No cookie is passed; the activation code is the only proof sent with the
                // password.
                Stream dataStream = HttpClient.GetXmlStream(VelleRaStack.Instance.SystemConfigStack.Systemconfig.UserIdentity.AccountPasswordSetService.Url, request.Document);
                SetAccountPasswordResponse.Result result = new SetAccountPasswordResponse.Result();
                result.Load(dataStream);
                cmd.AddData("code", result.Code);
            }
            catch (Exception ex)
            {
                cmd.AddData("code", "0");
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void GetAccountInfo(AppCommand cmd)
        {
            try
            {
                // The "version" argument is copied into the request's UserAccount.Version; it has
                // nothing to do with the client Version set from configuration in Register and
                // Logon.
                string version = cmd.Arguments.GetData("version").ToString();
                GetAccountInfoRequest.Request request = new GetAccountInfoRequest.Request();
                request.UserAccount = new GetAccountInfoRequest.UserAccount();
                request.UserAccount.Version = version;
                Stream dataStream = HttpClient.GetXmlStream(VelleRaStack.Instance.SystemConfigStack.Systemconfig.UserIdentity.AccountInfoQueryService.Url, VelleRaStack.GlobeCookie, request.Document);
                GetAccountInfoResponse.Result result = new GetAccountInfoResponse.Result();
                result.Load(dataStream);
                cmd.AddData("code", result.Code);
                // Besides the code, the whole parsed Result object is added under "res" so the
                // caller can read its fields. "res" is added only when Load succeeded; on failure
                // just code "0" is present.
                cmd.AddData("res", result);
            }
            catch (Exception ex)
            {
                cmd.AddData("code", "0");
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Entry point the controller calls for every registered ID; it routes the command to one
        /// handler and then completes it.
        /// </summary>
        void ICommandHandler.Excute(AppCommand cmd)
        {
            try
            {
                // An ID with no matching case adds nothing to the command and still reaches
                // Complete below.
                switch (cmd.CommandID)
                {
                    case AppCommandID.cmdRegisterAccount:
                        RegisterAccount(cmd);
                        break;

                    case AppCommandID.cmdCheckAccount:
                        CheckAccount(cmd);
                        break;

                    case AppCommandID.cmdLogon:
                        Logon(cmd);
                        break;

                    case AppCommandID.cmdLogout:
                        Logout(cmd);
                        break;

                    case AppCommandID.cmdModifyAccountName:
                        ModifyAccountName(cmd);
                        break;

                    case AppCommandID.cmdModifyAccountPassword:
                        ModifyAccountPassword(cmd);
                        break;

                    case AppCommandID.cmdRetrieveAccountPassword:
                        RetrieveAccountPassword(cmd);
                        break;

                    case AppCommandID.cmdSetAccountPassword:
                        SetAccountPassword(cmd);
                        break;

                    case AppCommandID.cmdGetAccountInfo:
                        GetAccountInfo(cmd);
                        break;
                }
                // Runs after the handler has added its "code". Because each handler catches its
                // own exceptions, this runs even when a request failed. It is skipped only if
                // something outside those handlers throws, such as Complete itself.
                cmd.Complete();
            }
            catch (Exception ex)
            {
                // Such an exception is only logged and the command is left without Complete.
                BrinovikTrace.Error(ex.ToString());
            }
        }
    }
}
