/*
 * Fetches a validation-code image when the create-code command runs. It sends a request with no
 * body to the configured acquire URL along with the shared cookies, then merges the returned
 * cookies back into VelleRaStack. It decodes the Base64 image data from the response and hands it
 * to the caller as a RoamImage, along with the server code.
 */
using System;

namespace VelleRa
{
    using VelleRa.Base;
using VelleRa.Common;
    using Brinovik.Platform.Share.GaldeVel.GetValidateCode.Response;

    public class ValidateCodeStack : ICommandHandler
    {
        private PrimaryController _ctrller;

        void ICommandHandler.Excute(AppCommand appCmd)
        {
            try
            { 
                uint commandid = appCmd.CommandID;
                if (commandid == AppCommandId.CreateVCode)
                {
                    this.GetValidateCode(appCmd);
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
            this._ctrller.RegisterCmdAsyncHandler(new uint[] { AppCommandId.CreateVCode }, this);
        }


        /// <summary>
        /// 获取相关验证码
        /// </summary>
        private void GetValidateCode(AppCommand cmd)
        {
            try
            {
                RequestResult requestResult = HttpClient.GetCookieAndXmlStream(
                                     VelleRaStack.Instance.SystemConfigStack.Systemconfig.BaseService.ValidateCodeAcquireService.Url
                                     , VelleRaStack.GlobeCookie
                                     , null);
                if (requestResult == null)
                {
                    // A null result leaves the command with no data: neither a "code" entry nor an
                    // image.
                    return;
                }
                // Cookies are merged before parsing, so they are kept even if the response body
                // then fails to load or decode.
                VelleRaStack.GlobeCookie = requestResult.ResponseCookie;
                Result result = new Result();
                result.Load(requestResult.ResponseStream);

                // Text that is not valid Base64 makes FromBase64String throw FormatException,
                // which the catch reports as code "0".
                byte[] buffer = Convert.FromBase64String(result.ValidateCode.Value);
                RoamImage roamImage = new RoamImage(buffer);

                cmd.AddData("code", result.Code);
                cmd.AddData("RoamImage", roamImage);
            }
            catch (Exception ex)
            {
                cmd.AddData("code", "0");
                BrinovikTrace.Error(ex.ToString());
            } 

        }
    }
}
