using System;
using System.IO;

namespace VelleRa.ConfigReader
{
    /// <summary>
    /// Fixed names of the older client that the readers of its settings need: its settings file
    /// names under ApplicationData\CncExplorer\&lt;user or Default&gt;\Config, its registry places
    /// and its defaults. ClientConfiguration names this class CncClientSettingConfig.
    /// </summary>
    public static class ZennomexClientSettingConfig
    {
        public static readonly string SystemSettingsFile = "SystemSettings.xml";
        public static readonly string UserSettingFile = "UserSettings.xml";
        public static readonly string PopupBlockerSettingsFile = "PopupBlockerSettings.xml";
        public static readonly string UnifiedAuthSettingFile = "UnifiedAuthSettings.xml";

        public static readonly string RegistryAutoRunKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
        public static readonly string RegistryAutoRunValue = "ZENNOMEXExplorer";
        public static readonly string RegistryHomePageKey = @"Software\Microsoft\Internet Explorer\Main";
        public static readonly string RegistryHomePageValue = "Start Page";

        public static readonly string DefaultHomePage = "about:blank";
        public static readonly string WindowsUpdateUrl = "about:blank";
        public static readonly string MaxImUrl = "about:blank";
        public static readonly string ZennomexImExeName = "ZennomexIM.exe";

        /// <summary>Largest number of tabs when the user set none.</summary>
        public static readonly int MaxTabCount = 20;

        /// <summary>Online-time alert, in seconds, when the user set none (23 hours).</summary>
        public static readonly int DefaultAlertOverTime = 23 * 60 * 60;

        private static string _logginedUserName = string.Empty;

        /// <summary>The user whose settings are read; empty for the Default folder.</summary>
        public static string LogginedUserName
        {
            get { return _logginedUserName; }
            set { _logginedUserName = value ?? string.Empty; }
        }

        public static string GetExeFullPath()
        {
            return System.Windows.Forms.Application.ExecutablePath;
        }

        public static string GetExeDirectory()
        {
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, '\\');
        }
    }

    /// <summary>How an ADSL account of the older client dials.</summary>
    public enum AccessTypes
    {
        PPPoE,
        DhcpPlus
    }

    /// <summary>Arguments of AccountManager.UserInforChanged: the user whose information changed.</summary>
    public class UserInforArgs : EventArgs
    {
        private string _userName;

        public UserInforArgs(string userName)
        {
            _userName = userName;
        }

        public string UserName
        {
            get { return _userName; }
        }
    }

    /// <summary>
    /// The ADSL accounts of the 1.0 client, for Translate.Transfer1to25. That client's store is
    /// not part of this tree and nothing here can read it, so the list is empty: the step reports
    /// nothing done and its flag stays unset.
    /// </summary>
    public class v1
    {
        public System.Collections.Generic.List<AdslUserType> GetV1()
        {
            return new System.Collections.Generic.List<AdslUserType>();
        }
    }
}
