/*
 * Fetches a list of resources in one request. Initialize stores the controller and registers
 * GetResource as a synchronous command. Excute sends that command to GetResourceList, which builds
 * a request holding one Resource entry per URI in "urilist". The request goes to the resource
 * service URL from system configuration, and the multipart response is stored under "res".
 */
using System;
using System.Collections.Generic;
using VelleRa.Common;

using Brinovik.Platform.Share.GaldeVel.GetResource.Request;
using Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response;
using VelleRa.Base;

namespace VelleRa
{
    /// <summary>
    /// 资源下载协议定义
    /// </summary>
    internal class ResourceStack : ICommandHandler
    {
        #region Private Fields

        private PrimaryController _ctrller;

        #endregion

        #region ICommandHandler Members

        public void Initialize(PrimaryController clientCtrlr)
        {
            _ctrller = clientCtrlr;

            RegisterCmd();
        }
        /// <summary>
        /// 注册处理命令
        /// </summary>
        private void RegisterCmd()
        {
            // Only GetResource is registered, and it is registered as synchronous.
            _ctrller.RegisterCmdSyncHandler(new uint[] { CommandID.GetResource}, this);

        }
        #endregion

        /// <summary>
        /// 资源的下载
        /// </summary>
        /// <param name="cmd"></param>
        public void GetResourceList(AppCommand cmd)
        {
            try
            {
                // The argument must be a List<string>. Any other type throws InvalidCastException,
                // and a null list makes the foreach throw. Both lead to code "0". An empty list
                // sends a request with no Resource entries.
                List<string> uriList = (List<string>)cmd.Arguments.GetData("urilist");

                Brinovik.Platform.Share.GaldeVel.GetResource.Request.Request request = new Brinovik.Platform.Share.GaldeVel.GetResource.Request.Request();

                request.Resources = new Brinovik.Platform.Share.GaldeVel.GetResource.Request.Resources();

                Brinovik.Platform.Share.GaldeVel.GetResource.Request.Resource resource;
                foreach (string uri in uriList)
                {
                    resource = new Brinovik.Platform.Share.GaldeVel.GetResource.Request.Resource();
                    resource.Uri = uri;
                    request.Resources.Resources.Add(resource);
                }


                // Unlike the payment requests, no cookie is passed to this call.
                HttpMultiPartBody multiPart = HttpClient.GetResource(VelleRaStack.Instance.SystemConfigStack.Systemconfig.BaseService.ResourceService.Url,
                                                                request.Document);
                // Success sets only "res" and no "code" entry. Failure sets only "code" "0".
                cmd.AddData("res", multiPart);

            }
            catch (Exception e)
            {

                cmd.AddData("code", "0");
                BrinovikTrace.Error(e.ToString());
            }
        }

        #region ICommandHandler Members

        /// <summary>
        /// Explicit interface implementation, so it can be called only through an ICommandHandler
        /// reference.
        /// </summary>
        void ICommandHandler.Excute(AppCommand cmd)
        {
            try
            {
                switch (cmd.CommandID)
                {
                    case CommandID.GetResource:
                        GetResourceList(cmd);
                        break;
                }


                //完成处理
                cmd.Complete();

            }
            catch (Exception e)
            {

                BrinovikTrace.Error(e.ToString());
            }
        }

        #endregion
    }
}
