/*
 * Sends a keep-alive request with no body to the configured keep-alive URL whenever the registered
 * network command is executed. It merges the cookies the server returns into the shared
 * VelleRaStack collection, so later requests from the other handlers carry them.
 */
using System;

namespace VelleRa
{
    using VelleRa.Base;
using VelleRa.Common;
using Brinovik.Platform.Share.GaldeVel.KeepAlive.Response;

    internal class KeepAlive : ICommandHandler
    {
        private PrimaryController _ctrller;

        void ICommandHandler.Excute(AppCommand appCmd)
        {
            try
            {
                uint commandid = appCmd.CommandID;
                if (commandid == Network.DataReq)
                {
                    SendKeepAlive(appCmd);
                }
                appCmd.Complete();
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
            // Registered as a synchronous handler, unlike the other command handlers here, which
            // register asynchronously.
            this._ctrller.RegisterCmdSyncHandler(new uint[] { Network.DataReq }, this);
        }

        private void SendKeepAlive(AppCommand cmd)
        {
            try
            {
                RequestResult requestResult = HttpClient.GetCookieAndXmlStream(
                   VelleRaStack.Instance.SystemConfigStack.Systemconfig.UserIdentity.KeepAliveService.Url
                   , VelleRaStack.GlobeCookie
                   , null);
                if (requestResult == null)
                {
                    // With no result the command completes with no "code" entry at all, rather
                    // than code "0".
                    return;
                }
                // The setter adds these cookies into the existing collection rather than replacing
                // it.
                VelleRaStack.GlobeCookie = requestResult.ResponseCookie;

                Result result = new Result();
                result.Load(requestResult.ResponseStream);

                cmd.AddData("code", result.Code);
                cmd.AddData("res", result);
            }
            catch (Exception ex)
            {
                cmd.AddData("code", "0");
                BrinovikTrace.Error(ex.ToString());
            }
        }
    }
}
