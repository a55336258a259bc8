namespace Brinovik.LiveUpdater.GeneralSetting // OverTimeAlert:over-time-alert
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
		/// Creates a new instance of <c>Brinovik.LiveUpdater.GeneralSetting.XmlNodeAttrBase</c> class.
		/// </summary>
		protected XmlNodeAttrBase()
			{ }
		#endregion

		#region Fields
		/// <summary>
		/// Holds a value "record".
		/// </summary>
		public const string Record = "record";

		/// <summary>
		/// Holds a value "undo-histroy".
		/// </summary>
		public const string UndoHistroy = "undo-histroy";

		/// <summary>
		/// Holds a value "cookies".
		/// </summary>
		public const string Cookies = "cookies";

		/// <summary>
		/// Holds a value "input-web-address".
		/// </summary>
		public const string InputWebAddress = "input-web-address";

		/// <summary>
		/// Holds a value "search-histroy".
		/// </summary>
		public const string SearchHistroy = "search-histroy";

		/// <summary>
		/// Holds a value "is-use".
		/// </summary>
		public const string IsUse = "is-use";

		/// <summary>
		/// Holds a value "is-alert".
		/// </summary>
		public const string IsAlert = "is-alert";

		/// <summary>
		/// Holds a value "over-time".
		/// </summary>
		public const string OverTime = "over-time";

		/// <summary>
		/// Holds a value "prompt-text".
		/// </summary>
		public const string PromptText = "prompt-text";

		/// <summary>
		/// Holds a value "replace-alert".
		/// </summary>
		public const string ReplaceAlert = "replace-alert";

		/// <summary>
		/// Holds a value "account".
		/// </summary>
		public const string Account = "account";

		/// <summary>
		/// Holds a value "password".
		/// </summary>
		public const string Password = "password";

		/// <summary>
		/// Holds a value "swich-type".
		/// </summary>
		public const string SwichType = "swich-type";

		/// <summary>
		/// Holds a value "save-password".
		/// </summary>
		public const string SavePassword = "save-password";

		/// <summary>
		/// Holds a value "start-page".
		/// </summary>
		public const string StartPage = "start-page";

		/// <summary>
		/// Holds a value "auto-start".
		/// </summary>
		public const string AutoStart = "auto-start";

		/// <summary>
		/// Holds a value "check-default".
		/// </summary>
		public const string CheckDefault = "check-default";

		/// <summary>
		/// Holds a value "auto-dial".
		/// </summary>
		public const string AutoDial = "auto-dial";

		/// <summary>
		/// Holds a value "without-logondlg".
		/// </summary>
		public const string WithoutLogondlg = "without-logondlg";

		/// <summary>
		/// Holds a value "language".
		/// </summary>
		public const string Language = "language";

		/// <summary>
		/// Holds a value "endpoint-guid".
		/// </summary>
		public const string EndpointGuid = "endpoint-guid";

		/// <summary>
		/// Holds a value "window-size-high".
		/// </summary>
		public const string WindowSizeHigh = "window-size-high";

		/// <summary>
		/// Holds a value "window-size-length".
		/// </summary>
		public const string WindowSizeLength = "window-size-length";

		/// <summary>
		/// Holds a value "point-x".
		/// </summary>
		public const string PointX = "point-x";

		/// <summary>
		/// Holds a value "point-y".
		/// </summary>
		public const string PointY = "point-y";

		/// <summary>
		/// Holds a value "window-status".
		/// </summary>
		public const string WindowStatus = "window-status";

		/// <summary>
		/// Holds a value "theme-id".
		/// </summary>
		public const string ThemeId = "theme-id";

		/// <summary>
		/// Holds a value "schema-id".
		/// </summary>
		public const string SchemaId = "schema-id";

		/// <summary>
		/// Holds a value "is-split-screen".
		/// </summary>
		public const string IsSplitScreen = "is-split-screen";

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
		#endregion
	}
}
