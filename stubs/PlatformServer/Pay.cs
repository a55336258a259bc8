// Part of the platform stand-in (see PlatformServer.cs): pay and subscribe. Nothing is ever paid
// here: the pay and subscribe addresses lead to a page saying so, IVR pay answers 402, and the
// histories are empty. The products it sells are read from products.xml in the data folder. Only
// a test may switch AnswerPaid on.
using System;
using System.Xml;
using PayUrlReq = Brinovik.Platform.Share.GaldeVel.GetPaymentUrl.Request;
using PayUrl = Brinovik.Platform.Share.GaldeVel.GetPaymentUrl.Response;
using PayHistoryReq = Brinovik.Platform.Share.GaldeVel.QueryPaymentHistory.Request;
using PayHistory = Brinovik.Platform.Share.GaldeVel.QueryPaymentHistory.Response;
using SubscribeUrlReq = Brinovik.Platform.Share.GaldeVel.GetSubscriptionUrl.Request;
using SubscribeUrl = Brinovik.Platform.Share.GaldeVel.GetSubscriptionUrl.Response;
using SubscribeHistoryReq = Brinovik.Platform.Share.GaldeVel.QuerySubscriptionHistory.Request;
using SubscribeHistory = Brinovik.Platform.Share.GaldeVel.QuerySubscriptionHistory.Response;
using ProductReq = Brinovik.Platform.Share.GaldeVel.QueryProductInfo.Request;
using Product = Brinovik.Platform.Share.GaldeVel.QueryProductInfo.Response;
using IvrReq = Brinovik.Platform.Share.GaldeVel.IvrPay.Request;
using Ivr = Brinovik.Platform.Share.GaldeVel.IvrPay.Response;

namespace PlatformServer
{
    public partial class PlatformServer
    {
        private const string ProductsFile = "products.xml";

        /// <summary>
        /// Test-only switch: when a test sets it, IVR pay answers paid (200). It is off unless a
        /// test's own call sets it; no setting or argument of the program turns it on.
        /// </summary>
        public bool AnswerPaid { get; set; }

        private void AddPayRoutes()
        {
            _routes["/pay/url"] = GetPaymentUrl;
            _routes["/pay/history"] = QueryPaymentHistory;
            _routes["/pay/ivr"] = IvrPay;
            _routes["/pay/page"] = UnpaidPage;
            _routes["/subscribe/url"] = GetSubscriptionUrl;
            _routes["/subscribe/history"] = QuerySubscriptionHistory;
            _routes["/subscribe/product"] = QueryProductInfo;
            foreach (string block in new string[] { "sso", "pay", "subscribe", "ivr", "paycard" })
            {
                _routes["/block/" + block] = BlockPage;
            }
        }

        /// <summary>The address to pay at: a page of this server that takes no payment.</summary>
        private void GetPaymentUrl(Call call)
        {
            PayUrlReq.Payment payment = call.Read<PayUrlReq.Request>().Payment;
            PayUrl.Result result = new PayUrl.Result();
            result.Code = "200";
            result.Payment = new PayUrl.Payment();
            result.Payment.Url = BaseUrl + "/pay/page?seqNo=" + Uri.EscapeDataString(payment.SeqNo ?? string.Empty);
            call.Reply(result);
        }

        private void GetSubscriptionUrl(Call call)
        {
            SubscribeUrlReq.Subscription subscription = call.Read<SubscribeUrlReq.Request>().Subscription;
            SubscribeUrl.Result result = new SubscribeUrl.Result();
            result.Code = "200";
            result.Subscription = new SubscribeUrl.Subscription();
            result.Subscription.Url = BaseUrl + "/pay/page?seqNo=" + Uri.EscapeDataString(subscription.SeqNo ?? string.Empty);
            call.Reply(result);
        }

        private void UnpaidPage(Call call)
        {
            call.Html("Not paid", "This platform stand-in takes no payment: order " + call.Request.QueryString["seqNo"] + " stays unpaid.");
        }

        /// <summary>The page behind a block address, for a browser that does not intercept it.</summary>
        private void BlockPage(Call call)
        {
            call.Html("Platform", "This address is handled by the browser itself.");
        }

        private void QueryPaymentHistory(Call call)
        {
            call.Read<PayHistoryReq.Request>();
            PayHistory.Result result = new PayHistory.Result();
            result.Code = "200";
            result.Payments = new PayHistory.Payments();
            call.Reply(result);
        }

        private void QuerySubscriptionHistory(Call call)
        {
            call.Read<SubscribeHistoryReq.Request>();
            SubscribeHistory.Result result = new SubscribeHistory.Result();
            result.Code = "200";
            result.Subscriptions = new SubscribeHistory.Subscriptions();
            call.Reply(result);
        }

        /// <summary>
        /// The product of products.xml in the data folder with the code asked for (its name, price
        /// and description), or 400 for a code not listed there; it is never subscribed (no
        /// subscription element).
        /// </summary>
        private void QueryProductInfo(Call call)
        {
            ProductReq.Product asked = call.Read<ProductReq.Request>().Product;
            Product.Result result = new Product.Result();
            result.Code = "400";
            XmlDocument products = new XmlDocument();
            products.LoadXml(ReadData(ProductsFile));
            foreach (XmlElement product in products.DocumentElement.GetElementsByTagName("product"))
            {
                if (product.GetAttribute("prod-code") == asked.ProdCode)
                {
                    result.Code = "200";
                    result.Product = new Product.Product();
                    result.Product.FromXmlNode(product);
                    result.Product.PltfDesc = asked.CoopPltfDomain;
                }
            }
            call.Reply(result);
        }

        /// <summary>426 for a wrong validate code; otherwise 402 (not paid), or 200 when a test set AnswerPaid.</summary>
        private void IvrPay(Call call)
        {
            IvrReq.Request request = call.Read<IvrReq.Request>();
            Session session = call.Session(false);
            Ivr.Result result = new Ivr.Result();
            lock (_lock)
            {
                string code = request.ValidateCode == null ? null : request.ValidateCode.Value;
                bool validated = session != null && session.ValidateCode != null
                    && string.Equals(session.ValidateCode, code, StringComparison.OrdinalIgnoreCase);
                if (session != null)
                {
                    session.ValidateCode = null;
                }
                result.Code = !validated ? "426" : AnswerPaid ? "200" : "402";
            }
            if (result.Code == "200")
            {
                result.Payment = new Ivr.Payment();
                result.Payment.SeqNo = request.Payment.SeqNo;
                result.Ivr = new Ivr.Ivr();
                result.Ivr.Price = request.Payment.Amount;
            }
            call.Reply(result);
        }
    }
}
