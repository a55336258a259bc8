/*
 * Declares the pay-or-subscribe mode and a service that sends payment and subscription requests.
 * Each public method packs its parameters into AppCommandArgs under fixed keys and builds an
 * AppCommand with its command ID. It sends the command through the controller stored by
 * Initialize, so Initialize must be called first. Each request is paired with a private completion
 * handler that receives a Hashtable result. Every handler returns at once on a null table;
 * otherwise it reads the response code and either the "doc" XML or the "url" entry.
 */
using VelleRa.Common;
using Kumaraji.Xml.Stxd;
using System.Collections;
using VelleRa.Base;

namespace SyneVex
{
    public enum PaySubscribe
    {
        /// <summary>
        /// Numeric values match the "type" string in PayProcessMgr, where "1" selects Subscribe.
        /// </summary>
        Pay = 0,            // 支付
        Subscribe = 1,      // 订购
    }

    // 支付服务，包括产品订购等
    public class PayProcessService
    {
        /// <summary>
        /// Null until Initialize runs; every request method dereferences it.
        /// </summary>
        private PrimaryController _primaryCtrlr;

        public void Initialize(PrimaryController primaryCtrlr)
        {
            _primaryCtrlr = primaryCtrlr;
        }

        // 获取历史支付信息
        public void GetPaymentHistory(string startTime, string endTime)
        {
            // The two time strings are passed through as given; nothing here checks their format
            // or order.
            AppCommandArgs args = new AppCommandArgs();
            args.AddData("startTime", startTime);
            args.AddData("endTime", endTime);

            AppCommand cmd = new AppCommand(
                this, ClientCommandID.GetPaymentHistory, args);
            cmd.SetCompleteSyncHandler(new AppCommandCompleteDelegate(GetPaymentHistoryComplete));
            _primaryCtrlr.Send(cmd);
        }

        // 获取平台信息
        public void GetPlftDescInfo(string coopPltfDomain, string prodCode)
        {
            // Results are delivered to GetPlftDescInfoComplete.
            AppCommandArgs args = new AppCommandArgs();
            args.AddData("coopPltfDomain", coopPltfDomain);
            args.AddData("prodCode", prodCode);

            AppCommand cmd = new AppCommand(
                this, ClientCommandID.GetPlftDescInfo, args);
            cmd.SetCompleteSyncHandler(new AppCommandCompleteDelegate(GetPlftDescInfoComplete));
            _primaryCtrlr.Send(cmd);
        }

        // 获取支付URL
        public void GetPaymentURL(
            string type, string seqNo, string amount, string excessDisburse)
        {
            // Arguments use the same keys as PayTypeDlg's pay-mode request, without its cpru
            // entry.
            AppCommandArgs args = new AppCommandArgs();
            args.AddData("type", type);
            args.AddData("seqNo", seqNo);
            args.AddData("amount", amount);
            args.AddData("excessDisburse", excessDisburse);

            AppCommand cmd = new AppCommand(
                this, ClientCommandID.GetPaymentURL, args);
            cmd.SetCompleteSyncHandler(new AppCommandCompleteDelegate(GetPaymentURLComplete));
            _primaryCtrlr.Send(cmd);
        }

        /// <summary>
        /// Sent with ClientCommandID.GetSubscriptionUrl and answered in GetSubscriptionUrlComplete.
        /// </summary>
        public void GetSubscriptionUrl(
            string paymentType, string seqNo, string prodCode, string prodCount)
        {
            AppCommandArgs args = new AppCommandArgs();
            args.AddData("paymentType", paymentType);
            args.AddData("seqNo", seqNo);
            args.AddData("prodCode", prodCode);
            args.AddData("prodCount", prodCount);

            AppCommand cmd = new AppCommand(
                this, ClientCommandID.GetSubscriptionUrl, args);
            cmd.SetCompleteSyncHandler(new AppCommandCompleteDelegate(GetSubscriptionUrlComplete));
            _primaryCtrlr.Send(cmd);
        }

        // 获取订购历史信息
        public void GetSubscriptionHistory(
            string startTime, string endTime)
        {
            // This request uses CommandID.QuerySubscriptionHistory, not a ClientCommandID value
            // like the other methods.
            AppCommandArgs args = new AppCommandArgs();
            args.AddData("startTime", startTime);
            args.AddData("endTime", endTime);

            AppCommand cmd = new AppCommand(
                this, CommandID.QuerySubscriptionHistory, args);
            cmd.SetCompleteSyncHandler(new AppCommandCompleteDelegate(GetSubscriptionHistoryComplete));
            _primaryCtrlr.Send(cmd);
        }

        private void GetPlftDescInfoComplete(Hashtable htRes)
        {
            if (null == htRes)
            {
                return;
            }

            // A non-null result must contain "code", or ToString throws; "doc" is cast directly to
            // IXmlDocument.
            string responseCode = htRes["code"].ToString();
            IXmlDocument xmldoc = (IXmlDocument)htRes["doc"];
        }

        private void GetSubscriptionHistoryComplete(Hashtable htRes)
        {
            if (null == htRes)
            {
                return;
            }

            // Same rule as the other handlers: "code" must exist and "doc" must be an IXmlDocument
            // or null.
            string responseCode = htRes["code"].ToString();
            IXmlDocument xmldoc = (IXmlDocument)htRes["doc"];
        }

        private void GetSubscriptionUrlComplete(Hashtable htRes)
        {
            if (null == htRes)
            {
                return;
            }

            // Both "code" and "url" must be present in a non-null result, or ToString throws.
            string responseCode = htRes["code"].ToString();
            string url = htRes["url"].ToString();
        }

        private void GetPaymentHistoryComplete(Hashtable htRes)
        {
            if (null == htRes)
            {
                return;
            }

            // Reads the code and document the same way as the other history handler.
            string responseCode = htRes["code"].ToString();
            IXmlDocument xmldoc = (IXmlDocument)htRes["doc"];
        }

        private void GetPaymentURLComplete(Hashtable htRes) 
        {
            if (null == htRes)
            {
                return;
            }

            // Requires both "code" and "url" entries in a non-null result.
            string responseCode = htRes["code"].ToString();
            string url = htRes["url"].ToString();
        }
    }
}
