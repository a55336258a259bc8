namespace Brinovik.LiveUpdater.ClientSetting // Configuration:configuration
{
	/// <summary>
	/// A helper class which defines a set of constants for sets of text.
	/// </summary>
	/// <remarks>
	/// This class can be used instead of typesafe-enum because constructor, property, indexer, method, single field and its contents are same at that.
	/// For example, this class can be used for <c>AppSettingsReader.GetValue(string value, Type type)</c> parameters.
	/// </remarks>
	public abstract class XmlNodeAttrBase
	{
		#region Constructors

		/// <summary>
		/// Creates a new instance of <c>Brinovik.LiveUpdater.ClientSetting.XmlNodeAttrBase</c> class.
		/// </summary>
		protected XmlNodeAttrBase()
			{ }
		#endregion

		#region Fields
		/// <summary>
		/// Holds a value "is-use".
		/// </summary>
		public const string IsUse = "is-use";

		/// <summary>
		/// Holds a value "last-page".
		/// </summary>
		public const string LastPage = "last-page";

		/// <summary>
		/// Holds a value "name".
		/// </summary>
		public const string Name = "name";

		/// <summary>
		/// Holds a value "type".
		/// </summary>
		public const string Type = "type";

		/// <summary>
		/// Holds a value "url".
		/// </summary>
		public const string Url = "url";

		/// <summary>
		/// Holds a value "url-format".
		/// </summary>
		public const string UrlFormat = "url-format";

		/// <summary>
		/// Holds a value "id".
		/// </summary>
		public const string Id = "id";
		#endregion
	}
}
