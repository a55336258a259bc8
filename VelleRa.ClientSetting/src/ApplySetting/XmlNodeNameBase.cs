namespace VelleRa.ApplySetting
{
	/// <summary>
	/// Element names for the key-binding settings XML. Matching is case-sensitive, so "Key" and the
	/// spellings here must match the file exactly.
	/// </summary>
	public abstract class XmlNodeNameBase
	{
        public const string Configuration = "configuration";

        public const string MouseMoveControl = "mouse-move-control";
        public const string MouseMove = "mouse-move";

        public const string ShortCutKey = "short-cut-key";
        public const string Key = "Key";

        public const string BrowserShortCutKey = "browser-short-cut-key";
		public const string BrowserKey = "browser-key";

        public const string SearchBar = "search-bar";
		public const string SearchHistroy = "search-histroy";

        public const string AddressBar = "address-bar";
		public const string BrowserHistroy = "browser-histroy";
	}

	/// <summary>
	/// Attribute names for the same XML, matched exactly.
	/// </summary>
	public abstract class XmlNodeAttrBase
	{
        public const string InUse = "in-use";

        public const string Name = "name";
        public const string Value = "value";
        public const string Function = "function";
        public const string Index = "index";

        public const string SearchKey = "search-key";

        public const string Url = "url";
		public const string Title = "title";
    }
}
