using Kumaraji.Xml.Stxd;
using Xunit;
using SysCfgReq = Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Request;
using SysCfgRes = Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response;
using KeepAliveRes = Brinovik.Platform.Share.GaldeVel.KeepAlive.Response;
using RelationReq = Brinovik.Platform.Share.GaldeVel.QuerySubscriptionRelationByUser.Request;
using ReceivePaymentRes = Brinovik.Platform.Share.GaldeVel.ReceivePaymentResult.Response;

namespace VelleRa.Tests
{
    public class GaldeVelTests
    {
        // The config request as the live updater builds it, written out and read back.
        [Fact]
        public void SystemConfigRequestRoundTrips()
        {
            SysCfgReq.Request request = new SysCfgReq.Request();
            request.Client = new SysCfgReq.Client();
            request.Client.Version = "3.0";
            request.Client.Region = "north";
            request.SystemConfig = new SysCfgReq.SystemConfig();
            request.SystemConfig.BaseService = new SysCfgReq.BaseService();
            request.SystemConfig.BaseService.Version = string.Empty;

            SysCfgReq.Request back = new SysCfgReq.Request();
            back.LoadXml(request.ToString());

            Assert.Equal("3.0", back.Client.Version);
            Assert.Equal("north", back.Client.Region);
            Assert.Equal(string.Empty, back.SystemConfig.BaseService.Version);
            Assert.Null(back.SystemConfig.UserData);
        }

        // A request with two subscriptions, read and written back, still holds both.
        [Fact]
        public void RequestKeepsEverySubscription()
        {
            string xml = "<request><subscription user-account=\"a\" /><subscription user-account=\"b\" /></request>";
            RelationReq.Request request = new RelationReq.Request();
            request.LoadXml(xml);
            Assert.Equal(xml, request.ToString());
        }

        // A result with two payments, read and written back, still holds both.
        [Fact]
        public void ResultKeepsEveryPayment()
        {
            string xml = "<result><payment seq-no=\"1\" /><payment seq-no=\"2\" /></result>";
            ReceivePaymentRes.Result result = new ReceivePaymentRes.Result();
            result.LoadXml(xml);
            Assert.Equal(xml, result.ToString());
        }

        // An optional attribute equal to its default (null) is left out; a set one is written.
        [Fact]
        public void AttributeAtItsDefaultIsLeftOut()
        {
            KeepAliveRes.IconTrayInfos infos = new KeepAliveRes.IconTrayInfos();
            Assert.Null(infos.ToXmlNode(null, null).Attributes["version"]);
            infos.Version = "2";
            Assert.Equal("2", infos.ToXmlNode(null, null).Attributes["version"].Value);
        }

        // A service entry without its required url is rejected by the reader.
        [Fact]
        public void MissingRequiredAttributeRaisesParsingException()
        {
            SysCfgRes.AccountPasswordModifyService service = new SysCfgRes.AccountPasswordModifyService();
            StxdParsingException ex = Assert.Throws<StxdParsingException>(
                () => service.LoadXml("<account-password-modify-service version=\"1\"/>"));
            Assert.Equal("url", ex.AttributeName);
        }
    }
}
