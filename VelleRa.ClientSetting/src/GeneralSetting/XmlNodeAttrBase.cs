using System;

namespace VelleRa.GeneralSetting
{
	/// <summary>
	/// XML node atteribute names defined in General.stxd.
	/// </summary>
	public abstract class XmlNodeAttrBase
	{
		/// <summary>
		/// record
		/// </summary>
		public const string Record = "record";

		/// <summary>
		/// undo-histroy
		/// </summary>
		public const string UndoHistroy = "undo-histroy";

		/// <summary>
		/// cookies
		/// </summary>
		public const string Cookies = "cookies";

		/// <summary>
		/// input-web-address
		/// </summary>
		public const string InputWebAddress = "input-web-address";

		/// <summary>
		/// search-histroy
		/// </summary>
		public const string SearchHistroy = "search-histroy";
		
		/// <summary>
		/// is-use
		/// </summary>
		public const string IsUse = "is-use";

		/// <summary>
		///  is-alert
		/// </summary>
		public const string IsAlert = "is-alert";

		/// <summary>
		/// over-time
		/// </summary>
		public const string OverTime = "over-time";

		/// <summary>
		/// prompt-text
		/// </summary>
		public const string PromptText = "prompt-text";

		/// <summary>
		/// replace-alert
		/// </summary>
		public const string ReplaceAlert = "replace-alert";

		/// <summary>
		/// account
		/// </summary>
		public const string Account = "account";

		/// <summary>
		/// password
		/// </summary>
		public const string Password = "password";

		/// <summary>
		/// name
		/// </summary>
		public const string Name = "name";

		/// <summary>
		/// type
		/// </summary>
		public const string Type = "type";

		/// <summary>
		/// url
		/// </summary>
		public const string Url = "url";

		/// <summary>
		/// swich-type
		/// </summary>
		public const string SwichType = "swich-type";

		/// <summary>
		/// save-password
		/// </summary>
		public const string SavePassword = "save-password";

		/// <summary>
		/// start-page
		/// </summary>
		public const string StartPage = "start-page";

		/// <summary>
		/// auto-start
		/// </summary>
		public const string AutoStart = "auto-start";

		/// <summary>
		/// check-default
		/// </summary>
		public const string CheckDefault = "check-default";

		/// <summary>
		/// auto-dial
		/// </summary>
		public const string AutoDial = "auto-dial";

		/// <summary>
		/// without-logondlg
		/// </summary>
		public const string WithoutLogondlg = "without-logondlg";

		/// <summary>
		/// language
		/// </summary>
		public const string Language = "language";

		/// <summary>
		/// endpoint-guid
		/// </summary>
		public const string EndpointGuid = "endpoint-guid";

		/// <summary>
		/// window-size-high
		/// </summary>
		public const string WindowSizeHigh = "window-size-high";

		/// <summary>
		/// window-size-length
		/// </summary>
		public const string WindowSizeLength = "window-size-length";

		/// <summary>
		/// point-x
		/// </summary>
		public const string PointX = "point-x";

		/// <summary>
		/// point-y
		/// </summary>
		public const string PointY = "point-y";

		/// <summary>
		/// window-status
		/// </summary>
		public const string WindowStatus = "window-status";

		/// <summary>
		/// theme-id
		/// </summary>
		public const string ThemeId = "theme-id";

		/// <summary>
		/// schema-id
		/// </summary>
		public const string SchemaId = "schema-id";

		/// <summary>
		/// is-split-screen
		/// </summary>
		public const string IsSplitScreen = "is-split-screen";

		/// <summary>
		/// is-show-side-bar
		/// </summary>
		public const string IsShowSideBar = "is-show-side-bar";

        /// <summary>
        /// is-active-to-hide
        /// </summary>
        public const string IsActiveToHide = "is-active-to-hide";

		/// <summary>
		/// last-dial-account
		/// </summary>
		public const string LastDialAccount = "last-dial-account";

		/// <summary>
		/// auto-dial-at-start
		/// </summary>
		public const string AutoDialAtStart = "auto-dial-at-start";

        /// <summary>
        /// Attribute name for the current network adapter. The string is the name written into the
        /// XML, so changing it means values stored under the old name no longer match.
        /// </summary>
        public const string CurrentNetworkAdapter = "current-network-adapter";

        /// <summary>
        /// Attribute name for showing the script error dialog. As with the other constants here,
        /// the text must stay the same as the name used in saved XML for existing values to be
        /// found.
        /// </summary>
        public const string ShowScriptErrorDialog = "show-script-error-dialog";

		/// <summary>
		/// Creates a new instance.
		/// </summary>
		protected XmlNodeAttrBase()
		{
		}
	}
}
