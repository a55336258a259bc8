namespace Brinovik.LiveUpdater.ClientSetting // Configuration:configuration
{
	/// <summary>
	/// A helper class which defines a set of constants for sets of text.
	/// </summary>
	/// <remarks>
	/// This class can be used instead of typesafe-enum because constructor, property, indexer, method, single field and its contents are same at that.
	/// For example, this class can be used for <c>AppSettingsReader.GetValue(string value, Type type)</c> parameters.
	/// </remarks>
	public abstract class XmlNodeNameBase
	{
		#region Constructors

		/// <summary>
		/// Creates a new instance of <c>Brinovik.LiveUpdater.ClientSetting.XmlNodeNameBase</c> class.
		/// </summary>
		protected XmlNodeNameBase()
			{ }
		#endregion

		#region Fields

		/// <summary>
		/// Holds a value "configuration".
		/// </summary>
		public const string Configuration = "configuration";

		/// <summary>
		/// Holds a value "cncmax-im".
		/// </summary>
		public const string CncmaxIm = "cncmax-im";

		/// <summary>
		/// Holds a value "fixed-name".
		/// </summary>
		public const string FixedName = "fixed-name";

		/// <summary>
		/// Holds a value "base".
		/// </summary>
		public const string Base = "base";

		/// <summary>
		/// Holds a value "search-engine".
		/// </summary>
		public const string SearchEngine = "search-engine";

		/// <summary>
		/// Holds a value "rss-reader".
		/// </summary>
		public const string RssReader = "rss-reader";

		/// <summary>
		/// Holds a value "user-care-list".
		/// </summary>
		public const string UserCareList = "user-care-list";

		/// <summary>
		/// Holds a value "liveupdate".
		/// </summary>
		public const string Liveupdate = "liveupdate";

		/// <summary>
		/// Holds a value "user-care-information".
		/// </summary>
		public const string UserCareInformation = "user-care-information";
		#endregion
	}
}
