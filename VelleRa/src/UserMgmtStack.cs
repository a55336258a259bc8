/*
 * Carries out three account-related commands by turning each AppCommand into an XML request,
 * posting it to a service URL read from the loaded system configuration, and writing the parsed
 * reply back into the same command. Initialize stores the controller and registers the three
 * command IDs with it. After that the controller calls Excute, which dispatches on the command ID
 * to one of three private handlers and then completes the command. Each handler sends its request
 * with VelleRaStack.GlobeCookie and sets a "code" entry, logging any exception and reporting it as
 * code "0". The upload handler returns a List<SyncResult> of type and version pairs, the same type
 * the download handler reads as its input list.
 */
using System;
using System.Collections.Generic;
using System.IO;

using VelleRa.Base;
using VelleRa.Common;

using SystemConfigResponse = Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response;
using UpdateAccountRequest = Brinovik.Platform.Share.GaldeVel.UpdateAccount.Request;
using UpdateAccountResponse = Brinovik.Platform.Share.GaldeVel.UpdateAccount.Response;
using RoamInfoUploadRequest = Brinovik.Platform.Share.GaldeVel.RoamInfoUpload.Request;
using RoamInfoUploadResponse = Brinovik.Platform.Share.GaldeVel.RoamInfoUpload.Response;
using RoamInfoDownloadRequest = Brinovik.Platform.Share.GaldeVel.RoamInfoDownload.Request;
using RoamInfoDownloadResponse = Brinovik.Platform.Share.GaldeVel.RoamInfoDownload.Response;

namespace VelleRa
{
    /// <summary>
    /// Handles only the command IDs it registers and holds no state beyond the controller
    /// reference.
    /// </summary>
    class UserMgmtStack : ICommandHandler
    {
        /// <summary>
        /// Set once by Initialize and used only for registration, so Initialize must run before any
        /// command can be routed here.
        /// </summary>
        private PrimaryController _ctrller;

        public void Initialize(PrimaryController clientCtrlr)
        {
            this._ctrller = clientCtrlr;

            // Registration comes after the field is set because RegisterCmd reads _ctrller.
            this.RegisterCmd();
        }

        private void RegisterCmd()
        {
         // One call binds all three command IDs to this instance, so the switch in Excute must
         // list the same IDs.
         this._ctrller.RegisterCmdAsyncHandler(new uint[]{AppCommandID.UpdateAccount,
                                                             AppCommandID.RoamingInfoUploadRequest,
                                                             AppCommandID.RoamingInfoDownloadRequest}, this);
        }

        private void UpdateAccount(AppCommand cmd)
        {
            try
            {
                // The caller supplies a prepared request object under the "request" key; a value
                // of another type makes the cast throw, which ends in code "0".
                UpdateAccountRequest.Request request = (UpdateAccountRequest.Request)cmd.Arguments.GetData("request");
                if (request.Client == null)
                {
                    request.Client = new UpdateAccountRequest.Client();
                }

                // Whatever Client the caller set is replaced by a fresh one, so edition type,
                // endpoint ID, region and version always come from the local client configuration
                // rather than from the command.
                request.Client = new UpdateAccountRequest.Client();
                ((UpdateAccountRequest.ClientBase)request.Client).EditionType = ClientConfigrationMgr.Instance.ClientSettingMgr.EditionType;
                ((UpdateAccountRequest.ClientBase)request.Client).EndpointId = ClientConfigrationMgr.Instance.GenernalSettingMgr.EndpointID;
                ((UpdateAccountRequest.ClientBase)request.Client).Region = ClientConfigrationMgr.Instance.ClientSettingMgr.Region;
                ((UpdateAccountRequest.ClientBase)request.Client).Version = ClientConfigrationMgr.Instance.ClientSettingMgr.Version;
                
                // The URL is read from the system configuration on every call; if that
                // configuration object is null, the member access throws and the catch below
                // reports code "0".
                System.IO.Stream stream = HttpClient.GetXmlStream(((SystemConfigResponse.AccountModifyServiceBase)((SystemConfigResponse.UserDataBase)((SystemConfigResponse.SystemConfigBase)VelleRaStack.Instance.SystemConfigStack.Systemconfig).UserData).AccountModifyService).Url,
                                                                   VelleRaStack.GlobeCookie,
                                                                   ((UpdateAccountRequest.RequestBase)request).Document);

                // Load parses the XML reply stream into the result object, and the server's code
                // is passed on as given.
                Brinovik.Platform.Share.GaldeVel.UpdateAccount.Response.Result result = new Brinovik.Platform.Share.GaldeVel.UpdateAccount.Response.Result();
                ((UpdateAccountResponse.ResultBase)result).Load(stream);

                cmd.AddData("code", ((UpdateAccountResponse.ResultBase)result).Code);
                // An account ID is reported only when the reply contains a user account; otherwise
                // "id" is the empty string.
                cmd.AddData("id", ((UpdateAccountResponse.ResultBase)result).UserAccount == null ? string.Empty : ((UpdateAccountResponse.UserAccountBase)((UpdateAccountResponse.ResultBase)result).UserAccount).Id);
            }
            catch (System.Exception ex)
            {
                // "0" is the failure code for every exception in this handler, including transport
                // and parse errors; the exception text goes only to the trace log.
                cmd.AddData("code", "0");
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void RoamInfoUpload(AppCommand cmd)
        {
            try
            {
                // Each UpdataData item in this list becomes one RoamingInfo entry carrying its
                // Type and Value.
                List<UpdataData> drList = (List<UpdataData>)cmd.Arguments.GetData("argList");
                // The tag defaults to "2" and is replaced by the caller's "tag" argument when
                // present. It is appended as a query string, so with no tag the URL ends in
                // "?tag=2", and a tag argument of 5 gives "?tag=5".
                string tag = "2";
                if (cmd.TestArgumentsData("tag"))
                {
                    tag = cmd.Arguments.GetData("tag").ToString();
                }

                RoamInfoUploadRequest.Request request = new RoamInfoUploadRequest.Request();
                request.Client = new RoamInfoUploadRequest.Client();
                ((RoamInfoUploadRequest.ClientBase)request.Client).EditionType = ClientConfigrationMgr.Instance.ClientSettingMgr.EditionType;
                ((RoamInfoUploadRequest.ClientBase)request.Client).EndpointId = ClientConfigrationMgr.Instance.GenernalSettingMgr.EndpointID;
                ((RoamInfoUploadRequest.ClientBase)request.Client).Region = ClientConfigrationMgr.Instance.ClientSettingMgr.Region;
                ((RoamInfoUploadRequest.ClientBase)request.Client).Version = ClientConfigrationMgr.Instance.ClientSettingMgr.Version;
                // The collection is created before the loop because each entry is added to its
                // inner RoamingInfos list.
                request.RoamingInfos = new RoamInfoUploadRequest.RoamingInfos();

                RoamInfoUploadRequest.RoamingInfo ri;
                foreach (UpdataData ud in drList)
                {
                    ri = new RoamInfoUploadRequest.RoamingInfo();
                    ((RoamInfoUploadRequest.RoamingInfoBase)ri).Type = ud.Type;
                    ((RoamInfoUploadRequest.RoamingInfoBase)ri).Data = ud.Value;
                    ((RoamInfoUploadRequest.RoamingInfosBase)request.RoamingInfos).RoamingInfos.Add(ri);
                }
                
                System.IO.Stream stream = HttpClient.GetXmlStream(((SystemConfigResponse.RoamingInfoUploadServiceBase)((SystemConfigResponse.UserDataBase)((SystemConfigResponse.SystemConfigBase)VelleRaStack.Instance.SystemConfigStack.Systemconfig).UserData).RoamingInfoUploadService).Url + "?tag=" + tag,
                                                                   VelleRaStack.GlobeCookie,
                                                                   ((RoamInfoUploadRequest.RequestBase)request).Document);

                // A null stream means no reply was read. The handler reports code "0" and adds no
                // "syncresyltlist" entry, unlike the branch below.
                if (stream == null)
                {
                    cmd.AddData("code", "0");
                    return;
                }

                Brinovik.Platform.Share.GaldeVel.RoamInfoUpload.Response.Result result = new Brinovik.Platform.Share.GaldeVel.RoamInfoUpload.Response.Result();
                ((RoamInfoUploadResponse.ResultBase)result).Load(stream);

                List<SyncResult> syncResyltList = new List<SyncResult>();
                // When the reply has no roaming section, the server's code is passed on and
                // "syncresyltlist" is set to null rather than to an empty list.
                if(((RoamInfoUploadResponse.ResultBase)result).RoamingInfos == null)
                {
                    cmd.AddData("code", ((RoamInfoUploadResponse.ResultBase)result).Code);
                    cmd.AddData("syncresyltlist", null);
                    return;
                }
                SyncResult temp;
                // Only Type and Version are kept from each returned entry, giving the pairs a
                // later download request takes as input.
                foreach (Brinovik.Platform.Share.GaldeVel.RoamInfoUpload.Response.RoamingInfo roaming in ((RoamInfoUploadResponse.RoamingInfosBase)((RoamInfoUploadResponse.ResultBase)result).RoamingInfos).RoamingInfos)
                {
                    temp = new SyncResult();
                    temp.Type = ((RoamInfoUploadResponse.RoamingInfoBase)roaming).Type;
                    temp.Version = ((RoamInfoUploadResponse.RoamingInfoBase)roaming).Version;
                    syncResyltList.Add(temp);
                }
                cmd.AddData("code", ((RoamInfoUploadResponse.ResultBase)result).Code);
                cmd.AddData("syncresyltlist", syncResyltList);
            }
            catch (System.Exception ex)
            {
                // Any exception here, including a null or wrongly typed "argList", is logged and
                // reported as code "0".
                cmd.AddData("code", "0");
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void RoamInfoDownload(AppCommand cmd)
        {
            try
            {
                // The input list is read under "syncResyltList"; a null list makes the foreach
                // below throw, which ends in code "0".
                List<SyncResult> syncResyltList = (List<SyncResult>)cmd.Arguments.GetData("syncResyltList");

                RoamInfoDownloadRequest.Request request = new RoamInfoDownloadRequest.Request();
                // Unlike the other two requests, this one sets no Client block, so only the type
                // and version pairs are sent.
                request.RoamingInfos = new RoamInfoDownloadRequest.RoamingInfos();

                RoamInfoDownloadRequest.RoamingInfo ri;
                foreach (SyncResult ud in syncResyltList)
                {
                    ri = new RoamInfoDownloadRequest.RoamingInfo();
                    ((RoamInfoDownloadRequest.RoamingInfoBase)ri).Type = ud.Type;
                    ((RoamInfoDownloadRequest.RoamingInfoBase)ri).Version = ud.Version;

                    ((RoamInfoDownloadRequest.RoamingInfosBase)request.RoamingInfos).RoamingInfos.Add(ri);
                }

                // The tag is fixed at "0" here, whereas the upload handler lets the caller choose
                // it.
                System.IO.Stream stream = HttpClient.GetXmlStream(((SystemConfigResponse.RoamingInfoDownloadServiceBase)((SystemConfigResponse.UserDataBase)((SystemConfigResponse.SystemConfigBase)VelleRaStack.Instance.SystemConfigStack.Systemconfig).UserData).RoamingInfoDownloadService).Url + "?tag=0",
                                                                   VelleRaStack.GlobeCookie,
                                                                   ((RoamInfoDownloadRequest.RequestBase)request).Document);
                // The reply is parsed the same way as in the upload handler.
                Brinovik.Platform.Share.GaldeVel.RoamInfoDownload.Response.Result result = new Brinovik.Platform.Share.GaldeVel.RoamInfoDownload.Response.Result();
                ((RoamInfoDownloadResponse.ResultBase)result).Load(stream);
                 
                List<DownloadData> downloaddatalist = new List<DownloadData>();
                // A missing roaming section gives the server's code and a null "downloaddatalist",
                // as in the upload handler.
                if (((RoamInfoDownloadResponse.ResultBase)result).RoamingInfos == null)
                {
                    cmd.AddData("code", ((RoamInfoDownloadResponse.ResultBase)result).Code);
                    cmd.AddData("downloaddatalist", null);
                    return;
                }
                DownloadData temp;
                // Each returned entry becomes a DownloadData holding its type, its data as Value,
                // and its version.
                foreach (Brinovik.Platform.Share.GaldeVel.RoamInfoDownload.Response.RoamingInfo roaming in ((RoamInfoDownloadResponse.RoamingInfosBase)((RoamInfoDownloadResponse.ResultBase)result).RoamingInfos).RoamingInfos)
                {
                    temp = new DownloadData();
                    temp.Type = ((RoamInfoDownloadResponse.RoamingInfoBase)roaming).Type;
                    temp.Value = ((RoamInfoDownloadResponse.RoamingInfoBase)roaming).Data;
                    temp.Version = ((RoamInfoDownloadResponse.RoamingInfoBase)roaming).Version;
                    downloaddatalist.Add(temp);
                }
                cmd.AddData("code", ((RoamInfoDownloadResponse.ResultBase)result).Code);
                cmd.AddData("downloaddatalist", downloaddatalist);
            }
            catch (System.Exception ex)
            {
                // Every exception in this handler is logged and reported as code "0".
                cmd.AddData("code", "0");
                BrinovikTrace.Error(ex.ToString());
            }
        }

        #region ICommandHandler 成员

        void ICommandHandler.Excute(AppCommand cmd)
        {
            try
            {
                // An ID not listed here runs no handler, and the command is still completed
                // without any data added.
                switch (cmd.CommandID)
                {
                    case AppCommandID.UpdateAccount:
                        this.UpdateAccount(cmd);
                        break;
                    case AppCommandID.RoamingInfoUploadRequest:
                        this.RoamInfoUpload(cmd);
                        break;
                    case AppCommandID.RoamingInfoDownloadRequest:
                        this.RoamInfoDownload(cmd);
                        break;
                }
                // Complete runs after the handler returns even when the handler failed, because
                // each handler catches its own exceptions and records code "0" first.
                cmd.Complete();
            }
            catch (System.Exception ex)
            {
                // Here the exception is only logged. No code is added, and Complete is skipped if
                // the throw came before it.
                BrinovikTrace.Error(ex.ToString());
            }
        }

        #endregion
    }
}
