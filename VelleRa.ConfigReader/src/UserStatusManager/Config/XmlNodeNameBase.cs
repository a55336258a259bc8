namespace VelleRa.ConfigReader.UserStatusManager.Config
{
    /// <summary>Element names of the platform users file.</summary>
    public abstract class XmlNodeNameBase
    {
        public const string Configuration = "Configuration";
        public const string Status = "status";
        public const string User = "user";
        public const string UserBasic = "user-basic";
        public const string UserDetail = "user-detail";
    }

    /// <summary>Attribute names of the platform users file used by more than one element.</summary>
    public abstract class XmlNodeAttrBase
    {
        public const string LastLogonUser = "last-logon-user";
        public const string AutoLogonUser = "auto-logon-user";
        public const string Version = "version";
        public const string Name = "name";
        public const string Password = "password";
    }
}
