/*
 * Holds element names as constants, used as case labels when matching children and as names when
 * writing them. CncmaxIm and UserCareList are also the fallback names when no name is given.
 */
namespace Brinovik.LiveUpdater.ClientSetting
{
    public abstract class XmlNodeNameBase
    {
        public const string Configuration = "configuration";
	    public const string CncmaxIm = "cncmax-im";
		public const string StandardEdition = "standard-edition";
		public const string AdslEdition = "adsl-edition";
		public const string FixedName = "fixed-name";
		public const string Base = "base";
		public const string SearchEngine = "search-engine";
		public const string SearchEngineItem = "search-engine-item";
		public const string RssReader = "rss-reader";
        public const string UserCareList = "user-care-list";
        public const string UserCareInformation = "user-care-information";
        public const string Liveupdate = "liveupdate";
    }
}
