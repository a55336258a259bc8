/*
 * Requests a shared credential for a given domain from the configured single-sign-on service when
 * the subscribed-info query command is executed. The request carries the optional client IP and
 * the shared VelleRaStack cookies. The credential value and the server code are returned to the
 * caller as entries on the command, which is then completed.
 */
using System;

namespace VelleRa
{
    using System.IO;
    using VelleRa.Base;
using VelleRa.Common;
using GetCredentialShare = Brinovik.Platform.Share.GaldeVel.GetCredentialShare;

    internal class ShareCredential : ICommandHandler
    {
        private PrimaryController _ctrller;

        void ICommandHandler.Excute(AppCommand cmd)
        {
            try
            {
                uint commandid = cmd.CommandID;
                if (commandid == CommandIDEnum.ID_CONDITION_QUERY_SUBSCRIBEINFO)
                {
                    GetShareCredential(cmd);
                }
                cmd.Complete();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        public void Initialize(PrimaryController clientCtrlr)
        {
            this._ctrller = clientCtrlr;
            this.RegisterCmd();
        }

        private void RegisterCmd()
        {
            this._ctrller.RegisterCmdAsyncHandler(new uint[] { CommandIDEnum.ID_CONDITION_QUERY_SUBSCRIBEINFO }, this);
        }

        private void GetShareCredential(AppCommand cmd)
        {
            try
            {
                string ssoDomain = cmd.Arguments.GetData("domain").ToString();
                string clientIp = string.Empty;
                // The client IP is optional: it is used only when the argument exists and is
                // non-null, and otherwise an empty string is sent.
                if (cmd.TestArgumentsData("clientIp") && cmd.Arguments.GetData("clientIp") != null)
                {
                    clientIp = cmd.Arguments.GetData("clientIp").ToString();
                }

                GetCredentialShare.Request.Request request = new GetCredentialShare.Request.Request();
                request.ShareCredential = new GetCredentialShare.Request.ShareCredential();
                request.ShareCredential.ClientIp = clientIp;
                request.ShareCredential.Domain = ssoDomain;

                Stream requestStream = HttpClient.GetXmlStream(
                    VelleRaStack.Instance.SystemConfigStack.Systemconfig.Sso.SsoLoginService.Url
                    , VelleRaStack.GlobeCookie
                    , request.Document);

                // Failures from the request or from parsing are caught below and reported as code
                // "0".
                GetCredentialShare.Response.Result result = new GetCredentialShare.Response.Result();
                result.Load(requestStream);

                cmd.AddData("code", result.Code);
                // A result with no credential element gives an empty string, so on success callers
                // always find a "sharecredential" entry.
                cmd.AddData("sharecredential", result.ShareCredential == null ? string.Empty : result.ShareCredential.Value);
            }
            catch (Exception ex)
            {
                cmd.AddData("code", "0");
                BrinovikTrace.Error(ex.ToString());
            }
        }
    }
}
