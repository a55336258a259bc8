// Ids of the download manager.
// An alias names the member whose handler takes the command or event; a literal number
// is a value the tree pins down (the comment names who sends or takes it).

namespace VelleRa.Common
{
    /// <summary>
    /// Commands and events of the download manager (ManagerProxy).
    /// </summary>
    public static class CommandDefine
    {
        public const uint NewDownloadTask = 11001;
        public const uint PauseDownloadTask = 11002;
        public const uint RemoveDownloadTask = 11003;
        public const uint RenameDownloadTask = 11004;
        public const uint ResumeDownloadTask = 11005;
        public const uint StartDownloadTask = 11006;
        public const uint GetDownloadTaskInfo = 11007;
        public const uint SetDownloadSetting = 11008;
        public const uint GetDownloadSetting = 11009;
        public const uint SaveTaskList = 11010;
        public const uint GetDownloadTaskList = 11011;
        public const uint MsgBubbleWindowMsg = BrinovikCommand.ShowUserMessage;
        public const uint NotifyDownloadStatusChanged = 11101;    // event
        public const uint NotifyDownloadListChanged = 11102;    // event
        public const uint NotifyDownloadProgressChanged = 11103;    // event
    }

    /// <summary>
    /// Download ids as the browser's download side tab names them.
    /// </summary>
    public static class VelleRaCommand
    {
        public static class EventIds
        {
            public const uint EVT_DOWNLOAD_STATUSINFO = CommandDefine.NotifyDownloadStatusChanged;
            public const uint EVT_GET_DOWNLOAD_LIST = CommandDefine.NotifyDownloadListChanged;
            public const uint EVT_DOWNLOAD_PROCESSINFO = CommandDefine.NotifyDownloadProgressChanged;
        }

        public static class Plugin
        {
            public const uint CMD_CLIENT_ADD_DOWNLOAD_TASK = CommandDefine.NewDownloadTask;
            public const uint CMD_CLIENT_PUASE_DOWNLOAD_TASK = CommandDefine.PauseDownloadTask;
            public const uint CMD_CLIENT_REMOVE_DOWNLOAD_TASK = CommandDefine.RemoveDownloadTask;
            public const uint CMD_CLIENT_RESUTE_DOWNLOAD_TASK = CommandDefine.ResumeDownloadTask;
            public const uint CMD_CLIENT_START_DOWNLOAD_TASK = CommandDefine.StartDownloadTask;
            public const uint CMD_CLIENT_GET_DOWNLOAD_TASK_INFO = CommandDefine.GetDownloadTaskInfo;
            public const uint CMD_DOWNLOAD_SAVE_TASK_LIST = CommandDefine.SaveTaskList;
            public const uint CMD_DOWNLOAD_GET_DOWNLOAD_TASK_SETTING = CommandDefine.GetDownloadSetting;
            public const uint CMD_DOWNLOAD_SET_DOWNLOAD_TASK_SETTING = CommandDefine.SetDownloadSetting;
            public const uint CMD_DOWNLOAD_GETTASKLIST = CommandDefine.GetDownloadTaskList;
        }

        public static class UICommandIds
        {
            public const uint CMD_DOWNLOAD_GET_DOWNLOAD_INFORMATION = 12;    // a page's download, sent by BrowserTabPage
        }
    }

    /// <summary>
    /// Commands of the download dialog.
    /// </summary>
    public static class CmdTransfer
    {
        public const uint CMD_SERVER_GETREMOTEFILEINFO = CommandDefine.GetDownloadTaskInfo;
    }
}
