/*
 * Handles six payment and subscription commands. Each handler turns the command's string arguments
 * into a typed XML request, posts it with the shared cookie to a service URL from the loaded
 * system configuration, and stores the parsed result back on the command. Initialize must run
 * first: it keeps the controller and registers the six command IDs as asynchronous handlers with
 * this object. Excute then picks one private method by CommandID and marks the command complete.
 * Each private method catches its own exceptions, sets code "0" and logs them, so a failed request
 * still goes on to Complete.
 */
using System;
using VelleRa.Common;
using VelleRa.Base;
using Brinovik.Platform.Share.GaldeVel.GetPaymentUrl.Request;
using Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response;
using Brinovik.Platform.Share.GaldeVel.GetPaymentUrl.Response;
using System.IO;
using Brinovik.Platform.Share.GaldeVel.QueryPaymentHistory.Request;
using Brinovik.Platform.Share.GaldeVel.QueryPaymentHistory.Response;
using Brinovik.Platform.Share.GaldeVel.GetSubscriptionUrl.Request;
using Brinovik.Platform.Share.GaldeVel.GetSubscriptionUrl.Response;
using Brinovik.Platform.Share.GaldeVel.QuerySubscriptionHistory.Request;
using Brinovik.Platform.Share.GaldeVel.QuerySubscriptionHistory.Response;
using Brinovik.Platform.Share.GaldeVel.QueryProductInfo.Request;
using Brinovik.Platform.Share.GaldeVel.QueryProductInfo.Response;
using Brinovik.Platform.Share.GaldeVel.IvrPay.Request;
using Brinovik.Platform.Share.GaldeVel.IvrPay.Response;

namespace VelleRa
{
    /// <summary>
    /// 支付网银协议定义
    /// </summary>
    internal class PaySupportStack: ICommandHandler
    {
        #region Private Fields

        /// <summary>
        /// Controller passed to Initialize. It stays null until then, and RegisterCmd dereferences
        /// it.
        /// </summary>
        private PrimaryController _ctrller;

        #endregion

        #region ICommandHandler Members

        public void Initialize(PrimaryController clientCtrlr)
        {
            // The field must be set before RegisterCmd runs, because RegisterCmd calls through it.
            _ctrller = clientCtrlr;

            RegisterCmd();
        }

        /// <summary>
        /// 注册处理命令
        /// </summary>
        private void RegisterCmd()
        {
             // All six IDs are registered in one call with this object as the handler, and they
             // match the six cases in Excute's switch. Registration is asynchronous here, while
             // ResourceStack registers its command as synchronous.
             _ctrller.RegisterCmdAsyncHandler(new uint[] { CommandID.GetPaymentURL, CommandID.QueryPaymentHistory,
                                                          CommandID.GetSubscriptionUrl, CommandID.QuerySubscriptionHistory,
                                                          CommandID.QueryProductInfo, CommandID.IvrPay}, this);

        }
        #endregion
        /// <summary>
        /// 获取充值地址
        /// </summary>
        /// <param name="cmd"></param>
        private void GetPaymentURL(AppCommand cmd)
        {
            try
            {
                // Every argument is read as GetData(key).ToString(). If GetData yields null for a
                // key, ToString throws, and the catch block reports code "0" without sending
                // anything.
                string type = cmd.Arguments.GetData("type").ToString();
                string seqNo = cmd.Arguments.GetData("seqNo").ToString();
                string amount = cmd.Arguments.GetData("amount").ToString();
                string excessDisburse = cmd.Arguments.GetData("excessDisburse").ToString();
                string cpru = cmd.Arguments.GetData("cpru").ToString();
                //构造请求报文
                Brinovik.Platform.Share.GaldeVel.GetPaymentUrl.Request.Request req = new Brinovik.Platform.Share.GaldeVel.GetPaymentUrl.Request.Request();
                // Client and Payment are created before their properties are set, because the
                // request does not create them here.
                req.Client = new Brinovik.Platform.Share.GaldeVel.GetPaymentUrl.Request.Client();
                // The region code comes from client settings, not from the command arguments.
                req.Client.RegionCode = ClientConfigrationMgr.Instance.ClientSettingMgr.Region;
                req.Payment = new Brinovik.Platform.Share.GaldeVel.GetPaymentUrl.Request.Payment();
                // Amount and the other payment fields are passed on as the strings received, with
                // no parsing or range check here.
                req.Payment.Amount = amount;
                req.Payment.Cpru = cpru;
                req.Payment.ExcessDisburse = excessDisburse;
                req.Payment.SeqNo = seqNo;
                req.Payment.Type = type;

                //发送请求
               Stream responseStream= HttpClient.GetXmlStream(VelleRaStack.Instance.SystemConfigStack.Systemconfig.PaySubscribe.PayUrlAcquireService.Url,
                   VelleRaStack.GlobeCookie, req.Document);

                //解析返回
               Brinovik.Platform.Share.GaldeVel.GetPaymentUrl.Response.Result res = new Brinovik.Platform.Share.GaldeVel.GetPaymentUrl.Response.Result();
               // Load parses the XML response stream into res. Code and Payment are read only
               // after this call.
               res.Load(responseStream);

               // The server's result code is passed through unchanged, so callers see whatever
               // code the service returned.
               cmd.AddData("code", res.Code);
               // When the response has no Payment element, an empty string is stored, so the "url"
               // entry is never null on this path.
               cmd.AddData("url", res.Payment == null ? string.Empty : res.Payment.Url);
            }
            catch (Exception e)
            {
                // Any exception, whether thrown while reading arguments, sending or parsing, ends
                // here. The failure code "0" is set and the full exception text is logged.
                cmd.AddData("code", "0");
                BrinovikTrace.Error(e.ToString());
            }
        }
        /// <summary>
        /// 查询充值记录
        /// </summary>
        /// <param name="cmd"></param>
        private void QueryPaymentHistory(AppCommand cmd)
        {
            try
            {
                // Start and end times are forwarded as strings. Their format and order are not
                // checked here.
                string startTime = cmd.Arguments.GetData("startTime").ToString();
                string endTime = cmd.Arguments.GetData("endTime").ToString();
                //构造请求报文
                Brinovik.Platform.Share.GaldeVel.QueryPaymentHistory.Request.Request req = new Brinovik.Platform.Share.GaldeVel.QueryPaymentHistory.Request.Request();
                // This request carries only the time range, with no Client or region element.
                req.Payment = new Brinovik.Platform.Share.GaldeVel.QueryPaymentHistory.Request.Payment();
                req.Payment.StartTime = startTime;
                req.Payment.EndTime = endTime;
                //发送请求
                Stream responseStream = HttpClient.GetXmlStream(VelleRaStack.Instance.SystemConfigStack.Systemconfig.PaySubscribe.PayHistoryQueryService.Url,
                    VelleRaStack.GlobeCookie, req.Document);

                //解析返回
                Brinovik.Platform.Share.GaldeVel.QueryPaymentHistory.Response.Result res = new Brinovik.Platform.Share.GaldeVel.QueryPaymentHistory.Response.Result();
                res.Load(responseStream);

                cmd.AddData("code", res.Code);
                // The whole parsed Result is stored under "res", so the caller reads the history
                // entries from that object, not from separate keys.
                cmd.AddData("res", res);


            }
            catch (Exception e)
            {
                // Same failure path as the other handlers: code "0" plus a logged exception.
                cmd.AddData("code", "0");
                BrinovikTrace.Error(e.ToString());
            }
        }

        //订购充值
        /// <summary>
        /// 获取订购地址
        /// </summary>
        /// <param name="cmd"></param>
        private void GetSubscriptionUrl(AppCommand cmd)
        {
            try
            {
                // The argument key here is "paymentType", not "type" as in GetPaymentURL. It fills
                // Subscription.PaymentType.
                string type = cmd.Arguments.GetData("paymentType").ToString();
                string seqNo = cmd.Arguments.GetData("seqNo").ToString();
                string prodCode = cmd.Arguments.GetData("prodCode").ToString();
                string prodCount = cmd.Arguments.GetData("prodCount").ToString();
                string cpru = cmd.Arguments.GetData("cpru").ToString();
                //构造请求报文
                Brinovik.Platform.Share.GaldeVel.GetSubscriptionUrl.Request.Request req = new Brinovik.Platform.Share.GaldeVel.GetSubscriptionUrl.Request.Request();
                req.Client = new Brinovik.Platform.Share.GaldeVel.GetSubscriptionUrl.Request.Client();
                // The region comes from client settings, as in GetPaymentURL.
                req.Client.RegionCode = ClientConfigrationMgr.Instance.ClientSettingMgr.Region;
                req.Subscription = new Brinovik.Platform.Share.GaldeVel.GetSubscriptionUrl.Request.Subscription();
                req.Subscription.Cpru = cpru;
                req.Subscription.PaymentType = type;
                req.Subscription.ProdCode = prodCode;
                // Product count and code stay strings. Whether they are numeric or positive is not
                // checked before sending.
                req.Subscription.ProdCount = prodCount;
                req.Subscription.SeqNo = seqNo;

                //发送请求
                Stream responseStream = HttpClient.GetXmlStream(VelleRaStack.Instance.SystemConfigStack.Systemconfig.PaySubscribe.SubscribeService.Url,
                    VelleRaStack.GlobeCookie, req.Document);

                //解析返回
                Brinovik.Platform.Share.GaldeVel.GetSubscriptionUrl.Response.Result res = new Brinovik.Platform.Share.GaldeVel.GetSubscriptionUrl.Response.Result();
                // The response is parsed from the stream before reading Code and Subscription.
                res.Load(responseStream);

                cmd.AddData("code", res.Code);
                // A missing Subscription element gives an empty "url" entry rather than null.
                cmd.AddData("url", res.Subscription == null ? string.Empty : res.Subscription.Url);
            }
            catch (Exception e)
            {
                // Failure code "0" is set and the exception is logged.
                cmd.AddData("code", "0");
                BrinovikTrace.Error(e.ToString());
            }
        }
        /// <summary>
        /// 查询订购记录
        /// </summary>
        /// <param name="cmd"></param>
        private void QuerySubscriptionHistory(AppCommand cmd)
        {
            try
            {
                string startTime = cmd.Arguments.GetData("startTime").ToString();
                string endTime = cmd.Arguments.GetData("endTime").ToString();
                //构造请求报文
                Brinovik.Platform.Share.GaldeVel.QuerySubscriptionHistory.Request.Request req = new Brinovik.Platform.Share.GaldeVel.QuerySubscriptionHistory.Request.Request();
                // Only the time range is sent, in a Subscription element.
                req.Subscription = new Brinovik.Platform.Share.GaldeVel.QuerySubscriptionHistory.Request.Subscription();
                req.Subscription.StartTime = startTime;
                req.Subscription.EndTime = endTime;
                //发送请求
                Stream responseStream = HttpClient.GetXmlStream(VelleRaStack.Instance.SystemConfigStack.Systemconfig.PaySubscribe.SubscribeHistoryService.Url,
                    VelleRaStack.GlobeCookie, req.Document);

                //解析返回
                Brinovik.Platform.Share.GaldeVel.QuerySubscriptionHistory.Response.Result res = new Brinovik.Platform.Share.GaldeVel.QuerySubscriptionHistory.Response.Result();
                res.Load(responseStream);

                cmd.AddData("code", res.Code);
                // The full Result object is handed back under "res" for the caller to read.
                cmd.AddData("res", res);


            }
            catch (Exception e)
            {
                cmd.AddData("code", "0");
                BrinovikTrace.Error(e.ToString());
            }
        }
        /// <summary>
        /// 查询产品信息
        /// </summary>
        /// <param name="cmd"></param>
        private void QueryProductInfo(AppCommand cmd)
        {
            try
            {
                // Two arguments select the product. Both are sent as received.
                string coopPltfDomain = cmd.Arguments.GetData("coopPltfDomain").ToString();
                string prodCode = cmd.Arguments.GetData("prodCode").ToString();
                //构造请求报文
                Brinovik.Platform.Share.GaldeVel.QueryProductInfo.Request.Request req = new Brinovik.Platform.Share.GaldeVel.QueryProductInfo.Request.Request();
                req.Product = new Brinovik.Platform.Share.GaldeVel.QueryProductInfo.Request.Product();
                req.Product.CoopPltfDomain = coopPltfDomain;
                req.Product.ProdCode = prodCode;
                //发送请求
                Stream responseStream = HttpClient.GetXmlStream(VelleRaStack.Instance.SystemConfigStack.Systemconfig.PaySubscribe.ProdDescQueryService.Url,
                    VelleRaStack.GlobeCookie, req.Document);

                //解析返回
                Brinovik.Platform.Share.GaldeVel.QueryProductInfo.Response.Result res = new Brinovik.Platform.Share.GaldeVel.QueryProductInfo.Response.Result();
                res.Load(responseStream);

                cmd.AddData("code", res.Code);
                // The parsed product Result is stored whole under "res".
                cmd.AddData("res", res);

            }
            catch (Exception e)
            {
                cmd.AddData("code", "0");
                BrinovikTrace.Error(e.ToString());
            }
        }

        /// <summary>
        /// Sends an IVR payment. The request combines the IVR code and source, the payment amount,
        /// excess disburse and sequence number, and a validation code. The server code and the full
        /// parsed Result go back on the command.
        /// </summary>
        private void IvrPay(AppCommand cmd)
        {
            try
            {
                string seqNo = cmd.Arguments.GetData("seqNo").ToString();
                string amount = cmd.Arguments.GetData("amount").ToString();
                string excessDisburse = cmd.Arguments.GetData("excessDisburse").ToString();
                // The IVR code is read from Arguments under the key "code". The result code is
                // later written with AddData under the same name, so keep the two apart when
                // editing.
                string ivrCode = cmd.Arguments.GetData("code").ToString();
                string vCode = cmd.Arguments.GetData("vCode").ToString();
                string src = cmd.Arguments.GetData("src").ToString();
                //构造请求报文
                Brinovik.Platform.Share.GaldeVel.IvrPay.Request.Request req = new Brinovik.Platform.Share.GaldeVel.IvrPay.Request.Request();
                // Ivr, Payment and ValidateCode are three separate elements, each created before
                // its fields are set.
                req.Ivr = new Brinovik.Platform.Share.GaldeVel.IvrPay.Request.Ivr();
                req.Ivr.Code = ivrCode;
                req.Ivr.Src = src;
                req.Payment = new Brinovik.Platform.Share.GaldeVel.IvrPay.Request.Payment();
                req.Payment.Amount = amount;
                req.Payment.ExcessDisburse = excessDisburse;
                req.Payment.SeqNo = seqNo;
                req.ValidateCode = new Brinovik.Platform.Share.GaldeVel.IvrPay.Request.ValidateCode();
                // The verification code from "vCode" goes into the ValidateCode element, not into
                // Ivr or Payment.
                req.ValidateCode.Value = vCode;

                //发送请求
                Stream responseStream = HttpClient.GetXmlStream(VelleRaStack.Instance.SystemConfigStack.Systemconfig.PaySubscribe.IvrPayService.Url,
                    VelleRaStack.GlobeCookie, req.Document);

                //解析返回
                Brinovik.Platform.Share.GaldeVel.IvrPay.Response.Result res = new Brinovik.Platform.Share.GaldeVel.IvrPay.Response.Result();
                // The response stream is parsed before Code is read.
                res.Load(responseStream);

                cmd.AddData("code", res.Code);
                cmd.AddData("res", res);



            }
            catch (Exception e)
            {
                // Failure code "0" is set and the exception is logged.
                cmd.AddData("code", "0");
                BrinovikTrace.Error(e.ToString());
            }
        }



        #region ICommandHandler Members

        /// <summary>
        /// Dispatches by CommandID to one handler method. An ID matching no case does nothing and
        /// still reaches Complete.
        /// </summary>
        public void Excute(AppCommand appCmd)
        {
            try
            {
                switch (appCmd.CommandID)
                {
                    //获取充值地址
                    case CommandID.GetPaymentURL:
                        GetPaymentURL(appCmd);
                        break;
                    //获取充值记录
                    case CommandID.QueryPaymentHistory:
                        QueryPaymentHistory(appCmd);
                        break;
                    //获取订购地址
                    case CommandID.GetSubscriptionUrl:
                        GetSubscriptionUrl(appCmd);
                        break;
                    //获取订购记录
                    case CommandID.QuerySubscriptionHistory:
                        QuerySubscriptionHistory(appCmd);
                        break;
                    //获取产品信息
                    case CommandID.QueryProductInfo:
                        QueryProductInfo(appCmd);
                        break;
                    
                    //IVR支付
                    case CommandID.IvrPay:
                        IvrPay(appCmd);
                        break;

                }


                
                
                // Complete runs after every handled or unmatched command, because the handler
                // methods catch their own exceptions.
                appCmd.Complete();


            }
            catch (Exception e)
            {

                // This is reached only if the dispatch or Complete itself throws. In that case
                // Complete is not called again.
                BrinovikTrace.Error(e.ToString());
            }
        }

        #endregion
    }
}
