namespace Brinovik.LiveUpdater.GeneralSetting // OverTimeAlert:over-time-alert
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
		/// Creates a new instance of <c>Brinovik.LiveUpdater.GeneralSetting.XmlNodeNameBase</c> class.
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
		/// Holds a value "clear-when-exit".
		/// </summary>
		public const string ClearWhenExit = "clear-when-exit";

		/// <summary>
		/// Holds a value "over-time-alert".
		/// </summary>
		public const string OverTimeAlert = "over-time-alert";

		/// <summary>
		/// Holds a value "adsl".
		/// </summary>
		public const string Adsl = "adsl";

		/// <summary>
		/// Holds a value "general".
		/// </summary>
		public const string General = "general";

		/// <summary>
		/// Holds a value "genernal".
		/// </summary>
		public const string Genernal = "genernal";

		/// <summary>
		/// Holds a value "ui-provider".
		/// </summary>
		public const string UiProvider = "ui-provider";

		/// <summary>
		/// Holds a value "last-pages".
		/// </summary>
		public const string LastPages = "last-pages";

		/// <summary>
		/// Holds a value "page".
		/// </summary>
		public const string Page = "page";
		#endregion
	}
}
