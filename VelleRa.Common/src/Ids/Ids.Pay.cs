// Ids of the pay and subscribe dialogs.
// An alias names the member whose handler takes the command or event; a literal number
// is a value the tree pins down (the comment names who sends or takes it).

namespace VelleRa.Common
{
    /// <summary>
    /// Commands of the pay dialogs (PayProcessMgr).
    /// </summary>
    public static class UourExplorer
    {
        public const uint OpenPaytypeUrl = 17001;
        public const uint OpenIvrpayUrl = 17002;    // sent by BrowserTabPage
        public const uint OpenSubscribeUrl = 17003;
        public const uint OpenIvrcardpayUrl = 17004;    // sent by BrowserTabPage
        public const uint OpenUIControlUrl = ClientCmdID.ClientCmd_ProcessPay;
    }

    /// <summary>
    /// Commands of the IVR pay dialogs.
    /// </summary>
    public static class AppCommandId
    {
        public const uint PayTypes = ClientCommandID.GET_PAYTYPES;
        public const uint CreateVCode = 12019;    // ValidateCodeStack
        public const uint IvrPay = CommandID.IvrPay;
        public const uint OpenUrl = ClientCmdID.ClientCmd_ProcessPay;
    }
}
