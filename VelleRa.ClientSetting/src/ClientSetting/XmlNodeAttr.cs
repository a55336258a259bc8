/*
 * Gathers the XML attribute names of the client setting format as string constants, so code can
 * refer to them without repeating literals; XmlNodeAttr is an empty concrete subclass.
 */
using System;

namespace VelleRa.ClientSetting
{
    public abstract class XmlNodeAttrBase
    {
		public const string PortalUrl = "portal-url";
		public const string InstallPathRegKey = "install-path-reg-key";
		public const string InstallPathRegValue = "install-path-reg-value";
		public const string HelpFileName = "help-file-name";
		public const string DefaultSideAd = "default-side-ad";
		public const string SendReport = "send-report";
		public const string NetBusiness = "net-business";
		public const string OnlineHelp = "online-help";
		public const string TelNumber = "tel-number";
		public const string ConfigServer = "config-server";
		public const string ProvinceCode = "province-code";
		public const string Version = "version";
		public const string EditionType = "edition-type";
		public const string UserProtocol = "user-protocol";
        public const string LogLevel = "log-level";

		public const string Name = "name";
		public const string Url = "url";

		public const string Id = "id";

		public const string LiveupdateWebAddress = "liveupdate-web-address";

		public const string QuestionName = "question-name";

		public const string KeyName = "key-name";
		public const string KeyValue = "key-value";

        /// <summary>
        /// These four equal the literals AdslSuppostBase reads and writes. That class uses its own
        /// literals, so changing a constant here does not change what it parses.
        /// </summary>
        public const string DialEnforceType = "dial-enforce-type";
        public const string SuppostDhcp = "suppost-dhcp";
        public const string DhcpMasterIp = "dhcp-master-ip";
        public const string DhcpSlaverIp = "dhcp-slaver-ip";

        public const string DefaultThemeId = "default-theme-id";
        public const string DefaultSchemeId = "default-scheme-id";
    }

    /// <summary>
    /// Adds no members; it only offers the constants under a non-abstract type.
    /// </summary>
    [Serializable]
    public class XmlNodeAttr : XmlNodeAttrBase
    {

    }
}
