// Ids of the pushed functions, adverts and simple information.
// An alias names the member whose handler takes the command or event; a literal number
// is a value the tree pins down (the comment names who sends or takes it).

namespace VelleRa.Common
{
    /// <summary>
    /// Commands of the pushed functions.
    /// </summary>
    public static class AppCmdID
    {
        public const uint CMD_GET_TABLIST = 4002;    // sent by DefaultSetting
        public const uint CMD_GET_TOOLLIST = 4003;
        public const uint CMD_GET_CHANNELLIST = 4004;
        public const uint CMD_GET_FUNCTIONS = 12011;    // FunctionPushingStack
    }

    /// <summary>
    /// Events of the pushed functions.
    /// </summary>
    public static class AppEventID
    {
        public const uint EVENT_TABFUNCTION_UPDATED = 4002;
        public const uint EVENT_TOOLFUNCTION_UPDATED = 4003;
        public const uint EVENT_CHANNELFUNCTION_UPDATED = 4004;
        public const uint ConfigurationChanged = AppEvents.SidebarChanged;
        public const uint Network_NetStateChanged = BWCC1000_Event.EvtNetStateChangeType;
    }

    /// <summary>
    /// Events of the resource check: the lists are shown again once their resources are here.
    /// </summary>
    public static class AppEventId
    {
        public const uint TabLocalResourceExist = AppEventID.EVENT_TABFUNCTION_UPDATED;
        public const uint ToolLocalResourceExist = AppEventID.EVENT_TOOLFUNCTION_UPDATED;
        public const uint ChannelLocalResourceExist = AppEventID.EVENT_CHANNELFUNCTION_UPDATED;
    }

    /// <summary>
    /// Events of the adverts.
    /// </summary>
    public static class EventID
    {
        public const uint SideWindowInformationChange = 3006;    // PopupAdHandler
        public const uint StatusBarInformationChange = 3007;
        public const uint IconTrayInformationChange = 3008;
    }

    /// <summary>
    /// Commands of the simple information.
    /// </summary>
    public static class EnumCommand
    {
        public static class CommonCmd
        {
            public const uint E_GETGOLDENLISTBEGIN = 4013;
            public const uint E_GETCONTACTTEL = 4014;    // sent by AboutDlg
            public const uint E_GETCONTACTMAN = 4015;
            public const uint E_GETCONTACTMAIL = 4016;    // sent by AboutDlg
            public const uint E_FORCEDHOMEPAGELIST = 4017;
            public const uint E_GETSIMPLEINFOBEGIN = 12013;    // InfoPushingStack
            public const uint E_GETSIMPLEINFOEND = 4010;    // event
        }
    }
}
