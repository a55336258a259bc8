/*
 * Holds attribute names as string constants shared by the setting classes' readers and writers.
 * Because they are const, they can serve as switch case labels, and changing one changes both the
 * name matched when reading and the name written.
 */
namespace Brinovik.LiveUpdater.ClientSetting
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
		
		public const string ConfigServer = "config-server";
		public const string ProvinceCode = "province-code";
		public const string Version = "version";
		public const string EditionType = "edition-type";
		
		public const string Name = "name";
		public const string Url = "url";
		public const string Type = "type";
		public const string Id = "id";
        public const string LiveupdateWebAddress = "liveupdate-web-address";
    }
}
