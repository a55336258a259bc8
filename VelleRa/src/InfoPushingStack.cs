/*
 * Handles two asynchronous commands that fetch pushed information from the server: one sends the
 * side-window, status-bar and icon-tray versions, the other sends a single simple-information
 * version. Each builds a request carrying the client edition, endpoint, region and version from
 * the configuration singleton. It posts that request with the shared VelleRaStack cookies to its
 * own configured URL and loads the XML reply into a result. Excute routes by command ID and then
 * completes the command. Results reach the caller as "code" and "res" entries on the command, with
 * "0" standing for a failure.
 */
using System;

namespace VelleRa
{
    using System.IO;
    using VelleRa.Base;
using VelleRa.Common;
using GetInfomations = Brinovik.Platform.Share.GaldeVel.GetInfomations;
using GetSimpleInfomations = Brinovik.Platform.Share.GaldeVel.GetSimpleInfomations;

    public class InfoPushingStack : ICommandHandler
    {
        static object _syncRoot = new object();
        /// <summary>
        /// Set by Initialize and used only to register this handler with the controller.
        /// </summary>
        private PrimaryController _ctrller;

        void ICommandHandler.Excute(AppCommand appCmd)
        {
            try
            {
                // Command IDs other than the two registered ones fall through the switch without
                // adding data and are still completed.
                switch (appCmd.CommandID)
                {
                    case CommandID.GetInformations:
                        GetInfomations(appCmd);
                        break;
                    case EnumCommand.CommonCmd.E_GETSIMPLEINFOBEGIN:
                        this.GetSimpleInfomation(appCmd);
                        break;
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
            // Both IDs map to this same instance, so Excute must tell them apart by CommandID.
            _ctrller.RegisterCmdAsyncHandler(new uint[] { CommandID.GetInformations, EnumCommand.CommonCmd.E_GETSIMPLEINFOBEGIN }, this);
        }

        private void GetInfomations(AppCommand cmd)
        {
            try
            {
                // Each of the three version arguments becomes the Version of its matching info
                // section below: side window, status bar, icon tray. ToString on a null argument
                // throws, and the catch turns that into code "0".
                string effectiveVer = cmd.Arguments.GetData("sideWindowInfoVersion").ToString();
                string statusVer = cmd.Arguments.GetData("statusBarInfoVersion").ToString();
                string widgetVer = cmd.Arguments.GetData("iconTrayInfoVersion").ToString();

                GetInfomations.Request.Request request = new GetInfomations.Request.Request();
                request.Client = new GetInfomations.Request.Client();
                request.Client.EditionType = ClientConfigrationMgr.Instance.ClientSettingMgr.EditionType;
                request.Client.EndpointId = ClientConfigrationMgr.Instance.GenernalSettingMgr.EndpointID;
                request.Client.Region = ClientConfigrationMgr.Instance.ClientSettingMgr.Region;
                request.Client.Version = ClientConfigrationMgr.Instance.ClientSettingMgr.Version;

                request.Infomations = new GetInfomations.Request.Infomations();
                request.Infomations.SideWindowInfos = new GetInfomations.Request.SideWindowInfos();
                request.Infomations.SideWindowInfos.Version = effectiveVer;
                request.Infomations.StatusBarInfos = new GetInfomations.Request.StatusBarInfos();
                request.Infomations.StatusBarInfos.Version = statusVer;
                request.Infomations.IconTrayInfos = new GetInfomations.Request.IconTrayInfos();
                request.Infomations.IconTrayInfos.Version = widgetVer;

                // The returned stream goes straight to Load. Any exception from the request or
                // from parsing is caught below and reported as code "0".
                Stream strm = HttpClient.GetXmlStream(
                    VelleRaStack.Instance.SystemConfigStack.Systemconfig.PushingService.InfoPushingService.Url
                    , VelleRaStack.GlobeCookie
                    , request.Document);

                GetInfomations.Response.Result result = new GetInfomations.Response.Result();
                result.Load(strm);

                // On success the caller receives the server's own code together with the whole
                // parsed result object under "res".
                cmd.AddData("code", result.Code);
                cmd.AddData("res", result);
            }
            catch (Exception ex)
            {
                cmd.AddData("code", "0");
                BrinovikTrace.Error(ex.ToString());
            }
        }

        #region 消息提醒获取

        /// <summary>
        /// Builds the same request shape as GetInfomations, but with one SimpleInfomations version
        /// instead of three sections, and posts it to a separate service URL.
        /// </summary>
        private void GetSimpleInfomation(AppCommand cmd)
        {
            try
            {
                string simpleinfomationversion = cmd.Arguments.GetData("simpleInfomationsVersion").ToString();
                GetSimpleInfomations.Request.Request request = new GetSimpleInfomations.Request.Request();
                request.Client = new GetSimpleInfomations.Request.Client();
                request.Client.EditionType = ClientConfigrationMgr.Instance.ClientSettingMgr.EditionType;
                request.Client.EndpointId = ClientConfigrationMgr.Instance.GenernalSettingMgr.EndpointID;
                request.Client.Region = ClientConfigrationMgr.Instance.ClientSettingMgr.Region;
                request.Client.Version = ClientConfigrationMgr.Instance.ClientSettingMgr.Version;

                request.SimpleInfomations = new GetSimpleInfomations.Request.SimpleInfomations();
                request.SimpleInfomations.Version = simpleinfomationversion;

                Stream requestStream = HttpClient.GetXmlStream(
                    VelleRaStack.Instance.SystemConfigStack.Systemconfig.PushingService.SimpleInfoPushingService.Url
                    , VelleRaStack.GlobeCookie
                    , request.Document);
                // A null stream short-circuits to code "0" with no "res" entry, so callers must
                // check the code before reading the result.
                if (requestStream == null)
                {
                    cmd.AddData("code", "0");
                    return;
                }


                GetSimpleInfomations.Response.Result result = new GetSimpleInfomations.Response.Result();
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

        #endregion
    }
}
