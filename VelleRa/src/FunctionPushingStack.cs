/*
 * Answers the get-functions command by posting the caller's tool, tab and channel versions as an
 * XML request to the configured function-pushing URL, together with the client edition, endpoint,
 * region and version from the configuration singleton. Initialize stores the controller and
 * registers this object as the asynchronous handler for that one command ID. The controller later
 * calls Excute, which fills the command's data and then completes it. The shared cookie collection
 * on VelleRaStack is sent with the request but is not updated here.
 */
using System;

namespace VelleRa
{
    using System.IO;
    using VelleRa.Base;
using VelleRa.Common;
using GetFunctions = Brinovik.Platform.Share.GaldeVel.GetFunctions;

    internal class FunctionPushingStack : ICommandHandler
    {
        /// <summary>
        /// Controller passed to Initialize; it is used only to register this handler, so Initialize
        /// must run before any command can reach Excute.
        /// </summary>
        private PrimaryController _ctrller;

        void ICommandHandler.Excute(AppCommand appCmd)
        {
            try
            {
                uint commandid = appCmd.CommandID;
                if (commandid == AppCmdID.CMD_GET_FUNCTIONS)
                {
                    GetFunctions(appCmd);
                }
                // Complete runs for any command ID, including ones that are not matched.
                // GetFunctions catches its own exceptions, so a failed request still ends with the
                // command completed.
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
            this._ctrller.RegisterCmdAsyncHandler(new uint[] { AppCmdID.CMD_GET_FUNCTIONS }, this);
        }

        private void GetFunctions(AppCommand cmd)
        {
            try
            {
                // Each version argument is converted with ToString, so a null value throws here
                // and the catch block reports code "0".
                string toolsVer = cmd.Arguments.GetData("toolsVersion").ToString();
                string tabsVer = cmd.Arguments.GetData("tabsVersion").ToString();
                string channelVer = cmd.Arguments.GetData("channelVersion").ToString();

                GetFunctions.Request.Request request = new GetFunctions.Request.Request();
                request.Client = new GetFunctions.Request.Client();
                request.Client.EditionType = ClientConfigrationMgr.Instance.ClientSettingMgr.EditionType;
                request.Client.EndpointId = ClientConfigrationMgr.Instance.GenernalSettingMgr.EndpointID;
                request.Client.Region = ClientConfigrationMgr.Instance.ClientSettingMgr.Region;
                request.Client.Version = ClientConfigrationMgr.Instance.ClientSettingMgr.Version;

                request.Functions = new GetFunctions.Request.Functions();
                GetFunctions.Request.Function function = new GetFunctions.Request.Function();
                function.Type = "tool";
                function.Version = toolsVer;
                request.Functions.Functions.Add(function);

                GetFunctions.Request.Function function1 = new GetFunctions.Request.Function();
                function1.Type = "tab";
                function1.Version = tabsVer;
                request.Functions.Functions.Add(function1);

                GetFunctions.Request.Function function2 = new GetFunctions.Request.Function();
                function2.Type = "channel";
                function2.Version = channelVer;
                request.Functions.Functions.Add(function2);

                Stream requestStream = HttpClient.GetXmlStream(
                    VelleRaStack.Instance.SystemConfigStack.Systemconfig.PushingService.FuncPushingService.Url
                    , VelleRaStack.GlobeCookie
                    , request.Document);
                // A null stream leaves no response body to parse, so the caller sees code "0" and
                // no "res" entry.
                if (requestStream == null)
                {
                    cmd.AddData("code", "0");
                    return;
                }

                GetFunctions.Response.Result result = new GetFunctions.Response.Result();
                result.Load(requestStream);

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
